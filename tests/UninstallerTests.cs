/*
 * Runs the uninstaller on a throwaway Mono machine and checks which messages it shows and what it
 * removes. Each Machine builds its own temp root, seeds the registry folders and shortcuts, and
 * starts a fake game. It launches the uninstaller with a chosen locale, optionally as another user
 * or without the stubs folder on PATH.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace VargarTests
{
    public class UninstallerTests
    {
        // A scratch machine: the install folder with a copy of the uninstaller, HKLM and HKCU keys,
        // the shortcuts and a running game.
        private class Machine : IDisposable
        {
            public readonly string Root = Path.Combine(Path.GetTempPath(), "vargar-" + Guid.NewGuid().ToString("N"));
            public readonly string InstallDir, Home, WorkDir, MachineStore;
            public readonly string[] Kept;
            public readonly Process Game;
            private readonly string runAs;

            public Machine(string installedLanguage, bool unprivileged = false)
            {
                InstallDir = Dir("Vargar");
                Home = Dir("home");
                WorkDir = Dir("work");
                MachineStore = Dir("registry");
                File.Copy(typeof(VargarUninstaller.Program).Assembly.Location, Path.Combine(InstallDir, "VargarUninstaller.exe"));
                // Each key is a folder with a values.xml; this one holds the InstalledLanguage
                // that ResolveLang reads first.
                string uninstallKey = Dir(@"registry/LocalMachine/software/microsoft/windows/currentversion/uninstall/vargar");
                File.WriteAllText(Path.Combine(uninstallKey, "values.xml"), "<values><value name=\"InstalledLanguage\" type=\"string\">" + installedLanguage + "</value></values>");
                // The tests index Kept: 0 the install folder, 1 the uninstall key, 2 and 3 the
                // machine and user bapho keys, 4 the desktop shortcut, 5 a shortcut in the working
                // folder.
                Kept = new[] {
                    InstallDir, uninstallKey, Dir("registry/LocalMachine/software/classes/bapho"), Dir("home/.mono/registry/CurrentUser/software/classes/bapho"),
                    Touch(Path.Combine(Dir("home/Desktop"), "Vargar.lnk")), Touch(Path.Combine(WorkDir, "Vargar.lnk"))
                };
                // A copy of sleep named TheVargar is what Process.GetProcessesByName finds and
                // kills; it runs for 600 seconds.
                File.Copy("/bin/sleep", Path.Combine(Root, "TheVargar"));
                if (unprivileged)
                {
                    // setpriv switches to user and group 65534 with supplementary groups cleared,
                    // and the game is started that way too.
                    runAs = "--reuid=65534 --regid=65534 --clear-groups ";
                    string xauthority = Environment.GetEnvironmentVariable("XAUTHORITY");
                    // This copy, owned by the switched user after the chown below, lets it reach
                    // the X display through XAUTHORITY.
                    if (xauthority != null) File.Copy(xauthority, Path.Combine(Root, "Xauthority"));
                    Desktop.Run("chown", "-R 65534:65534 " + Root);
                }
                Game = Run(Path.Combine(Root, "TheVargar"), "600", new Dictionary<string, string>());
            }

            private string Dir(string relative)
            {
                return Directory.CreateDirectory(Path.Combine(Root, relative)).FullName;
            }

            private static string Touch(string file)
            {
                File.WriteAllText(file, "");
                return file;
            }

            private Process Run(string fileName, string arguments, Dictionary<string, string> env)
            {
                if (runAs == null) return Desktop.Start(fileName, arguments, WorkDir, env);
                if (File.Exists(Path.Combine(Root, "Xauthority"))) env["XAUTHORITY"] = Path.Combine(Root, "Xauthority");
                return Desktop.Start("setpriv", runAs + fileName + " " + arguments, WorkDir, env);
            }

            public Process Uninstall(string lang, bool withCmd = true)
            {
                string path = Environment.GetEnvironmentVariable("PATH");
                // HOME places the CurrentUser hive and the desktop, MONO_REGISTRY_PATH the
                // LocalMachine one, and LANG sets the UI culture the uninstaller falls back on.
                // withCmd puts the stubs folder before PATH; without it, starting cmd.exe fails.
                return Run("mono", Path.Combine(InstallDir, "VargarUninstaller.exe"), new Dictionary<string, string> {
                    { "LANG", lang }, { "HOME", Home }, { "MONO_REGISTRY_PATH", MachineStore },
                    { "PATH", withCmd ? Path.Combine(Desktop.RepoRoot(), "stubs") + ":" + path : path }
                });
            }

            public void AssertUntouched()
            {
                foreach (string kept in Kept) Assert.True(File.Exists(kept) || Directory.Exists(kept), kept + " is gone");
                Assert.False(Game.HasExited);
            }

            public void Dispose()
            {
                // pkill -f matches full command lines, so any process whose command line contains
                // the root, such as the game and the uninstaller, ends before the folder is
                // deleted.
                Desktop.Run("pkill", "-f " + Root);
                Directory.Delete(Root, true);
            }
        }

        [Fact]
        public void MessagesFollowTheInstalledLanguageAndDecliningChangesNothing()
        {
            using (Machine machine = new Machine("de"))
            using (Process uninstaller = machine.Uninstall("fr_FR.UTF-8"))
            {
                // The installed de beats the fr locale; Escape closes the prompt without Yes.
                Desktop.Key(Desktop.WaitForWindow("Vargar deinstallieren"), "Escape");
                Assert.True(uninstaller.WaitForExit(30000));
                machine.AssertUntouched();
            }
            // The stored code must match the table's letter case, so the UI culture decides here.
            using (Machine machine = new Machine("PT-BR"))
            using (Process uninstaller = machine.Uninstall("it_IT.UTF-8"))
            {
                // Tab moves the focus from Yes to No, and Return presses it.
                Desktop.Key(Desktop.WaitForWindow("Disinstalla Vargar"), "Tab Return");
                Assert.True(uninstaller.WaitForExit(30000));
                machine.AssertUntouched();
            }
        }

        [Fact]
        public void ConfirmedUninstallStopsTheGameAndRemovesEverything()
        {
            using (Machine machine = new Machine("de"))
            using (Process uninstaller = machine.Uninstall("en_US.UTF-8"))
            {
                // Return presses Yes, the default button; the completion caption is German though
                // the locale is English.
                Desktop.Key(Desktop.WaitForWindow("Vargar deinstallieren"), "Return");
                string done = Desktop.WaitForWindow("Deinstallation abgeschlossen");
                Assert.True(machine.Game.WaitForExit(5000));
                // Index 0 is skipped because the install folder is removed only later.
                for (int i = 1; i < machine.Kept.Length; i++) Assert.False(File.Exists(machine.Kept[i]) || Directory.Exists(machine.Kept[i]), machine.Kept[i]);
                // The folder holds the running exe, so its removal waits until the box is closed.
                Thread.Sleep(4000);
                Assert.True(Directory.Exists(machine.InstallDir));
                Desktop.Key(done, "Return");
                Assert.True(uninstaller.WaitForExit(30000));
                // Removal follows the process exit and the ping delay, so it is polled.
                Assert.True(Desktop.WaitUntil(delegate { return !Directory.Exists(machine.InstallDir); }));
            }
        }

        [Fact]
        public void WithoutAdministratorRightsNothingIsRemoved()
        {
            using (Machine machine = new Machine("en", true))
            using (machine.Uninstall("en_US.UTF-8"))
            {
                // The prompt and the administrator error share this title.
                string box = Desktop.WaitForWindow("Uninstall Vargar");
                // The administrator-required box has only an OK button; the confirmation has Yes and No.
                Assert.NotEmpty(Desktop.Windows("OK"));
                Assert.Empty(Desktop.Windows("Yes"));
                Desktop.Key(box, "Return");
                machine.AssertUntouched();
            }
        }

        [Fact]
        public void WithoutCmdTheErrorShowsAfterTheEarlierSteps()
        {
            // With withCmd false the stubs folder is left off PATH, so the final cmd.exe start
            // throws.
            using (Machine machine = new Machine("en"))
            using (Process uninstaller = machine.Uninstall("en_US.UTF-8", false))
            {
                Desktop.Key(Desktop.WaitForWindow("Uninstall Vargar"), "Return");
                // The completion box still shows because it comes before the self-deletion start.
                Desktop.Key(Desktop.WaitForWindow("Uninstall Complete"), "Return");
                // The outer catch reports the failure in English with this caption.
                string error = Desktop.WaitForWindow("Error");
                Assert.True(machine.Game.HasExited);
                // The steps before the failure ran: the uninstall key and the working-folder
                // shortcut are gone.
                Assert.False(Directory.Exists(machine.Kept[1]) || File.Exists(machine.Kept[5]));
                Desktop.Key(error, "Return");
                Assert.True(uninstaller.WaitForExit(30000));
                Assert.True(Directory.Exists(machine.InstallDir));
            }
        }
    }
}
