/*
 * Uninstalls the game after picking a language for its messages, ensuring administrator rights and
 * getting the user's confirmation. If the process is not elevated, it relaunches itself through
 * the "runas" verb with a --elevated flag and exits, so only the elevated copy does the work.
 * After confirmation it stops running game processes, deletes shortcuts and registry keys, and
 * hands removal of its own folder to a delayed cmd.exe so the folder can go once this process has
 * exited.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VargarUninstaller {
    public static class Program {
        /// <summary>
        /// Each array is indexed by position: 0 title, 1 confirmation prompt, 2 completion text, 3
        /// completion caption, 4 administrator-required error; every language must keep this order
        /// and count.
        /// </summary>
        private static readonly Dictionary<string, string[]> Strings = new Dictionary<string, string[]> {
            { "en", new[] { "Uninstall Vargar", "Are you sure you want to uninstall Vargar from this PC?\n(Your online account & island progress remain safely saved in the cloud.)", "Vargar has been uninstalled cleanly.", "Uninstall Complete", "Uninstallation requires Administrator privileges." } },
            { "pt-BR", new[] { "Desinstalar Vargar", "Deseja realmente desinstalar o Vargar deste PC?\n(Sua conta online e o progresso da sua ilha continuam salvos na nuvem.)", "Vargar foi desinstalado com sucesso.", "Desinstalação Concluída", "A desinstalação requer permissão de Administrador." } },
            { "es", new[] { "Desinstalar Vargar", "¿Desea desinstalar Vargar de este PC?\n(Su cuenta y progreso siguen guardados en la nube.)", "Vargar se ha desinstalado correctamente.", "Desinstalación Completa", "La desinstalación requiere permisos de Administrador." } },
            { "fr", new[] { "Désinstaller Vargar", "Voulez-vous désinstaller Vargar de ce PC ?\n(Votre compte et vos îles restent sauvegardés dans le cloud.)", "Vargar a été désinstallé avec succès.", "Désinstallation Terminée", "La désinstallation nécessite des privilèges Administrateur." } },
            { "de", new[] { "Vargar deinstallieren", "Möchten Sie Vargar wirklich von diesem PC entfernen?\n(Ihr Konto und Fortschritt bleiben in der Cloud gespeichert.)", "Vargar wurde vollständig deinstalliert.", "Deinstallation abgeschlossen", "Die Deinstallation erfordert Administratorrechte." } },
            { "it", new[] { "Disinstalla Vargar", "Vuoi davvero disinstallare Vargar da questo PC?\n(Il tuo account e i progressi rimangono al sicuro nel cloud.)", "Vargar è stato disinstallato correttamente.", "Disinstallazione Completata", "La disinstallazione richiede privilegi di Amministratore." } },
            { "ru", new[] { "Удалить Vargar", "Вы уверены, что хотите удалить Vargar с этого ПК?\n(Ваш аккаунт и прогресс сохранены в облаке.)", "Vargar успешно удалён.", "Удаление завершено", "Для удаления требуются права Администратора." } },
            { "ja", new[] { "Vargar のアンインストール", "この PC から Vargar をアンインストールしますか？\n（オンラインアカウントと島の進行状況はクラウドに安全に保存されています。）", "Vargar を正常にアンインストールしました。", "アンインストール完了", "アンインストールには管理者権限が必要です。" } },
            { "ko", new[] { "Vargar 제거", "이 PC에서 Vargar를 제거하시겠습니까?\n(온라인 계정과 섬 진행 상황은 클라우드에 안전하게 보관됩니다.)", "Vargar가 성공적으로 제거되었습니다.", "제거 완료", "제거하려면 관리자 권한이 필요합니다." } },
            { "zh-CN", new[] { "卸载 Vargar", "确定要从此电脑卸载 Vargar 吗？\n（您的在线账号和岛屿进度将安全保存在云端。）", "Vargar 已成功卸载。", "卸载完成", "卸载需要管理员权限。" } }
        };

        /// <summary>
        /// Returns only keys present in Strings, preferring the language stored at install time and
        /// otherwise mapping the UI culture by prefix.
        /// </summary>
        private static string ResolveLang() {
            try {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Vargar")) {
                    if (key != null) {
                        string lang = key.GetValue("InstalledLanguage") as string;
                        // The lookup uses the dictionary's default case-sensitive comparer, so a
                        // stored "PT-BR" is rejected and the culture fallback runs instead.
                        if (!string.IsNullOrEmpty(lang) && Strings.ContainsKey(lang)) {
                            return lang;
                        }
                    }
                }
            } catch {}

            // Lowercasing makes the prefix tests case-insensitive; the invariant culture has an
            // empty name and so ends at "en". For example "pt-PT" becomes "pt-pt", matches "pt"
            // and yields "pt-BR".
            string cultureName = System.Globalization.CultureInfo.CurrentUICulture != null ? System.Globalization.CultureInfo.CurrentUICulture.Name.ToLowerInvariant() : "en";
            if (cultureName.StartsWith("pt")) return "pt-BR";
            if (cultureName.StartsWith("es")) return "es";
            if (cultureName.StartsWith("fr")) return "fr";
            if (cultureName.StartsWith("de")) return "de";
            if (cultureName.StartsWith("it")) return "it";
            if (cultureName.StartsWith("ru")) return "ru";
            if (cultureName.StartsWith("ja")) return "ja";
            if (cultureName.StartsWith("ko")) return "ko";
            if (cultureName.StartsWith("zh")) return "zh-CN";
            return "en";
        }

        private static bool IsAdministrator() {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        [STAThread]
        public static void Main(string[] args) {
            string currentLang = ResolveLang();
            // ResolveLang always returns an existing key, so the "en" branch is only a guard.
            string[] s = Strings.ContainsKey(currentLang) ? Strings[currentLang] : Strings["en"];

            if (!IsAdministrator()) {
                // The flag marks a copy that was already relaunched, which stops an endless
                // relaunch loop when elevation does not give administrator membership.
                bool hasElevatedArg = args != null && Array.Exists(args, delegate(string a) { return string.Equals(a, "--elevated", StringComparison.OrdinalIgnoreCase); });
                if (!hasElevatedArg) {
                    try {
                        var startInfo = new ProcessStartInfo {
                            FileName = Application.ExecutablePath,
                            Arguments = "--elevated",
                            UseShellExecute = true,
                            Verb = "runas"
                        };
                        // Returning right away leaves all work to the elevated copy; if the user
                        // declines the elevation prompt, Process.Start throws and the catch falls
                        // through to the error message.
                        Process.Start(startInfo);
                        return;
                    } catch {}
                }
                // Reached when the relaunch failed or when the process still lacks administrator
                // rights despite --elevated.
                MessageBox.Show(s[4], s[0], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult confirm = MessageBox.Show(s[1], s[0], MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Anything but Yes, including closing the box, leaves the system unchanged.
            if (confirm != DialogResult.Yes) return;

            try {
                // 1. Kill running game executables
                Process[] procs = Process.GetProcessesByName("TheVargar");
                // Failures for single processes are ignored; waiting up to 2000 ms gives the game
                // time to release its files before the folder is removed.
                foreach (var p in procs) {
                    try { p.Kill(); p.WaitForExit(2000); } catch {}
                }

                // 2. Remove desktop and Start Menu shortcuts
                string[] shortcuts = new string[] {
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), "Vargar.lnk"),
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Vargar.lnk"),
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), "Vargar.lnk"),
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "Vargar.lnk")
                };
                // Both the all-users and the current-user locations are tried, and a missing or
                // locked file is skipped.
                foreach (var sc in shortcuts) {
                    try { if (File.Exists(sc)) File.Delete(sc); } catch {}
                }

                // 3. Remove Registry keys (System Uninstall + bapho class key)
                try { Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Vargar", false); } catch {}
                // Passing false makes a missing key a no-op; the key named bapho is cleared from
                // both the machine and the user hive.
                try { Registry.LocalMachine.DeleteSubKeyTree(@"Software\Classes\bapho", false); } catch {}
                try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\bapho", false); } catch {}

                // Shown before the removal is scheduled, so the delayed rmdir starts only as this
                // process is about to exit and no longer waits on the box.
                MessageBox.Show(s[2], s[3], MessageBoxButtons.OK, MessageBoxIcon.Information);

                // 4. Schedule self-deletion and exit
                string installDir = Path.GetDirectoryName(Application.ExecutablePath);
                // The folder is the one holding this executable, so it cannot be removed while
                // this process runs.
                if (!string.IsNullOrEmpty(installDir) && Directory.Exists(installDir)) {
                    // Pinging localhost three times gives a delay of about two seconds before
                    // rmdir /s /q deletes the folder tree quietly.
                    string batCmd = "/c ping 127.0.0.1 -n 3 >nul & rmdir /s /q \"%UNINSTALL_TARGET_DIR%\"";
                    ProcessStartInfo selfDeleteInfo = new ProcessStartInfo("cmd.exe", batCmd) {
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };
                    // The path is passed as an environment variable that cmd expands inside the
                    // quotes, so it is not spliced into the command text. EnvironmentVariables can
                    // only be set because UseShellExecute is false.
                    selfDeleteInfo.EnvironmentVariables["UNINSTALL_TARGET_DIR"] = installDir;
                    Process.Start(selfDeleteInfo);
                }
            } catch (Exception ex) {
                // Catches failures outside the per-step handlers, such as process enumeration, and
                // reports them in English only.
                MessageBox.Show("Uninstall error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
