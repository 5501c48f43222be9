/*
 * Holds the setup wizard's display text as one fixed table per language, picks a language code
 * from the machine's UI cultures, and looks up strings by key. DetectSystemLanguage maps the
 * current UI culture name, then the installed one, to one of the table's language codes. Get takes
 * such a code and a text key and returns the stored string. All shared state is static data built
 * once when the class is first used and never written afterwards, so the two methods need no setup
 * and can be called in any order. A lookup with an unknown language or key does not fail: it falls
 * back to the English table and finally to the key itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VargarInstaller
{
    // ---------------- MULTI-LANGUAGE INTERNATIONALIZATION DICTIONARY ----------------
    internal static class WorldI18n
    {
        /// <summary>
        /// Language choices in display order, each pairing a code with its native-language label,
        /// with English first. Every code here is also a top-level key of Dict and is one of the
        /// values DetectSystemLanguage can return. A code taken from this list therefore always
        /// finds its own table in Get and never drops to the English fallback.
        /// </summary>
        public static readonly LangItem[] Languages = new LangItem[]
        {
            new LangItem("en", "English (Native Default)"),
            new LangItem("pt-BR", "Português (Brasil)"),
            new LangItem("es", "Español"),
            new LangItem("fr", "Français"),
            new LangItem("de", "Deutsch"),
            new LangItem("it", "Italiano"),
            new LangItem("ru", "Русский"),
            new LangItem("ja", "日本語"),
            new LangItem("ko", "한국어"),
            new LangItem("zh-CN", "简体中文")
        };

        /// <summary>
        /// Outer key is the language code and inner key is the text id. Both levels use the default
        /// comparer, which is ordinal and case-sensitive, so "pt-br" or "EN" is not found and Get
        /// serves English for them. All ten inner tables carry the same thirty ids. Values are
        /// returned exactly as stored, so their own line breaks (\r\n in most multi-line texts, \n
        /// in adminMsg) and spacing come through untouched. Examples are the trailing ": " in most
        /// "extracting" values and the leading space in "launchAfter"; Get never trims them.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> Dict = new Dictionary<string, Dictionary<string, string>>()
        {
            {
                "en", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — Official Setup (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — Official Setup" },
                    { "step1", "Step 1 of 4: Welcome, Default Language & Licence Terms" },
                    { "step2", "Step 2 of 4: System Diagnostics & Security Verification" },
                    { "step3", "Step 3 of 4: Installation Directory & Trusted Publisher" },
                    { "step4", "Step 4 of 4: Installing Vargar..." },
                    { "doneStep", "Vargar v3.52.0 is ready to play!" },
                    { "welcomeH", "WELCOME TO THE VORTEX WORLD v3.52.0" },
                    { "diagH", "SYSTEM DIAGNOSTICS & HALVERN STUDIOS VERIFICATION" },
                    { "dirH", "SELECT DESTINATION DIRECTORY (ADMINISTRATOR)" },
                    { "dirDesc", "Vargar will be installed into the following protected folder:" },
                    { "browse", "Browse..." },
                    { "space", "Required disk space: ~2 MB (Ultra-Compact Self-Updating Client)\r\nShortcuts: Desktop & Start Menu + Automatic Default Language Sync" },
                    { "trustCert", "Install official Halvern Studios public certificate (.cer) in Windows store (Trusted Publisher)" },
                    { "agreeNext", "I Agree & Next" },
                    { "next", "Next" },
                    { "back", "Back" },
                    { "cancel", "Cancel" },
                    { "installNow", "Install Now" },
                    { "installing", "Installing..." },
                    { "finish", "Finish" },
                    { "prep", "Preparing secure installation folder..." },
                    { "extracting", "Extracting: " },
                    { "applyingLang", "Applying default installation language..." },
                    { "sysInt", "Configuring shortcuts, protocol & Windows integration..." },
                    { "complete", "Installation completed successfully!" },
                    { "launchAfter", " Launch Vargar now" },
                    { "adminTitle", "Administrator Permission Required — Vargar" },
                    { "adminMsg", "Vargar Setup can only be installed with Administrator privileges.\n\nRight-click VargarSetup.exe and select 'Run as administrator'." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — OFFICIAL SETUP & LICENCE (EN)\r\nDeveloper: Mira Kestel / Halvern Studios (halvern.example)\r\nDigital Signature: Halvern Studios Authenticode SHA-256 + RFC 3161 Timestamp\r\n\r\n1. ULTRA-COMPACT SELF-UPDATING PC CLIENT:\r\nInstall once: all infinite open-world updates, 4-tier wing gliders, Pro 3D Build Tools, Cut Hole, Mirrors, Personal Space Sandbox, Dungeons & 10 live languages synchronise automatically.\r\n\r\n2. DEFAULT LANGUAGE SELECTION:\r\nYour system language was auto-detected above. You can change it at any time inside Setup or live in-game.\r\n\r\n3. TRUE BORDERLESS FULLSCREEN & FAIR PLAY:\r\nLaunches in pure PC game mode (F11 / Alt+Enter). All progression is safeguarded in the cloud.\r\n\r\nClick 'I Agree & Next' to continue." }
                }
            },
            {
                "pt-BR", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — Instalador Oficial (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — Instalador Oficial" },
                    { "step1", "Passo 1 de 4: Boas-vindas, Idioma Padrão e Termos" },
                    { "step2", "Passo 2 de 4: Diagnóstico de Sistema e Segurança" },
                    { "step3", "Passo 3 de 4: Pasta de Instalação e Certificado Seguro" },
                    { "step4", "Passo 4 de 4: Instalando Vargar..." },
                    { "doneStep", "Vargar v3.52.0 pronto para jogar!" },
                    { "welcomeH", "BEM-VINDO AO THE VORTEX WORLD v3.52.0" },
                    { "diagH", "DIAGNÓSTICO DE SISTEMA & VERIFICAÇÃO HALVERN STUDIOS" },
                    { "dirH", "ESCOLHA A PASTA DE INSTALAÇÃO (ADMINISTRADOR)" },
                    { "dirDesc", "Vargar será instalado no seguinte diretório protegido:" },
                    { "browse", "Procurar..." },
                    { "space", "Espaço necessário em disco: ~2 MB (Cliente Ultra-Compacto Auto-Atualizável)\r\nAtalhos: Área de Trabalho e Menu Iniciar + Idioma Padrão Sincronizado" },
                    { "trustCert", "Instalar certificado público oficial Halvern Studios (.cer) no Windows (Editor Confiável)" },
                    { "agreeNext", "Aceito e Avançar" },
                    { "next", "Avançar" },
                    { "back", "Voltar" },
                    { "cancel", "Cancelar" },
                    { "installNow", "Instalar Agora" },
                    { "installing", "Instalando..." },
                    { "finish", "Concluir" },
                    { "prep", "Preparando pasta segura de instalação..." },
                    { "extracting", "Extraindo: " },
                    { "applyingLang", "Aplicando idioma padrão escolhido..." },
                    { "sysInt", "Configurando atalhos, protocolo e registro no Windows..." },
                    { "complete", "Instalação concluída com sucesso!" },
                    { "launchAfter", " Iniciar Vargar agora" },
                    { "adminTitle", "Permissão de Administrador Obrigatória — Vargar" },
                    { "adminMsg", "O instalador do Vargar só pode ser executado com permissão de Administrador.\n\nClique com o botão direito em VargarSetup.exe e escolha 'Executar como administrador'." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — TERMOS OFICIAIS (PT-BR)\r\nDesenvolvedor: Mira Kestel / Halvern Studios (halvern.example)\r\nAssinatura Digital: Halvern Studios Authenticode SHA-256 + RFC 3161\r\n\r\n1. CLIENTE PC ULTRA-COMPACTO & AUTO-ATUALIZÁVEL:\r\nInstale uma única vez: todas as novidades do mundo infinito, planadores aerodinâmicos, Ferramentas Pro 3D, Cut Hole, Espelhos, Space Sandbox, Dungeons e 10 idiomas chegam automaticamente.\r\n\r\n2. IDIOMA PADRÃO AUTOMÁTICO:\r\nO idioma do seu Windows foi detectado automaticamente no seletor acima. Você pode trocá-lo agora ou ao vivo dentro do jogo.\r\n\r\n3. TELA CHEIA NATIVA & JOGO JUSTO:\r\nExecuta em modo jogo puro (F11 / Alt+Enter) com progresso protegido na nuvem.\r\n\r\nClique em 'Aceito e Avançar' para continuar." }
                }
            },
            {
                "es", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — Instalador Oficial (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — Instalador Oficial" },
                    { "step1", "Paso 1 de 4: Bienvenida, Idioma y Licencia" },
                    { "step2", "Paso 2 de 4: Diagnóstico de Sistema y Seguridad" },
                    { "step3", "Paso 3 de 4: Carpeta de Instalación y Certificado" },
                    { "step4", "Paso 4 de 4: Instalando Vargar..." },
                    { "doneStep", "¡Vargar v3.52.0 listo para jugar!" },
                    { "welcomeH", "BIENVENIDO A THE VORTEX WORLD v3.52.0" },
                    { "diagH", "DIAGNÓSTICO DE SISTEMA Y VERIFICACIÓN HALVERN STUDIOS" },
                    { "dirH", "SELECCIONE LA CARPETA DE INSTALACIÓN" },
                    { "dirDesc", "Vargar se instalará en la siguiente carpeta protegida:" },
                    { "browse", "Examinar..." },
                    { "space", "Espacio necesario: ~2 MB (Cliente Ultra-Compacto Auto-Actualizable)\r\nAccesos directos: Escritorio y Menú Inicio + Idioma Predeterminado" },
                    { "trustCert", "Instalar certificado público oficial Halvern Studios (.cer) en Windows" },
                    { "agreeNext", "Acepto y Seguir" },
                    { "next", "Siguiente" },
                    { "back", "Atrás" },
                    { "cancel", "Cancelar" },
                    { "installNow", "Instalar Ahora" },
                    { "installing", "Instalando..." },
                    { "finish", "Finalizar" },
                    { "prep", "Preparando carpeta de instalación..." },
                    { "extracting", "Extrayendo: " },
                    { "applyingLang", "Aplicando idioma predeterminado..." },
                    { "sysInt", "Configurando accesos directos e integración Windows..." },
                    { "complete", "¡Instalación completada con éxito!" },
                    { "launchAfter", " Iniciar Vargar ahora" },
                    { "adminTitle", "Permisos de Administrador Requeridos" },
                    { "adminMsg", "El instalador de Vargar solo se ejecuta como Administrador." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — LICENCIA OFICIAL (ES)\r\nDesarrollador: Mira Kestel / Halvern Studios (halvern.example)\r\nCliente PC ultra-compacto y auto-actualizable con 10 idiomas en vivo, mundo abierto infinito, planeadores, estudio 3D y progreso en la nube.\r\n\r\nHaz clic en 'Acepto y Seguir' para continuar." }
                }
            },
            {
                "fr", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — Installateur Officiel (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — Installateur Officiel" },
                    { "step1", "Étape 1 sur 4 : Bienvenue, Langue & Licence" },
                    { "step2", "Étape 2 sur 4 : Diagnostics Système & Sécurité" },
                    { "step3", "Étape 3 sur 4 : Dossier d'Installation & Certificat" },
                    { "step4", "Étape 4 sur 4 : Installation de Vargar..." },
                    { "doneStep", "Vargar v3.52.0 est prêt !" },
                    { "welcomeH", "BIENVENUE DANS THE VORTEX WORLD v3.52.0" },
                    { "diagH", "DIAGNOSTICS SYSTÈME & VÉRIFICATION HALVERN STUDIOS" },
                    { "dirH", "CHOISIR LE DOSSIER D'INSTALLATION" },
                    { "dirDesc", "Vargar sera installé dans le dossier protégé suivant :" },
                    { "browse", "Parcourir..." },
                    { "space", "Espace requis : ~2 Mo (Client PC Ultra-Compact Auto-Mis à jour)" },
                    { "trustCert", "Installer le certificat public Halvern Studios (.cer) dans Windows" },
                    { "agreeNext", "Accepter & Suivant" },
                    { "next", "Suivant" },
                    { "back", "Retour" },
                    { "cancel", "Annuler" },
                    { "installNow", "Installer" },
                    { "installing", "Installation..." },
                    { "finish", "Terminer" },
                    { "prep", "Préparation du dossier..." },
                    { "extracting", "Extraction : " },
                    { "applyingLang", "Application de la langue par défaut..." },
                    { "sysInt", "Création des raccourcis et intégration Windows..." },
                    { "complete", "Installation terminée avec succès !" },
                    { "launchAfter", " Lancer Vargar maintenant" },
                    { "adminTitle", "Droits Administrateur Requis" },
                    { "adminMsg", "Cet installateur nécessite des privilèges Administrateur." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — LICENCE OFFICIELLE (FR)\r\nAuteur : Mira Kestel / Halvern Studios (halvern.example)\r\nClient PC ultra-compact auto-actualisable, 10 langues, monde ouvert infini et progression cloud.\r\n\r\nCliquez sur 'Accepter & Suivant' pour continuer." }
                }
            },
            {
                "de", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — Offizielles Setup (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — Offizielles Setup" },
                    { "step1", "Schritt 1 von 4: Willkommen, Sprache & Lizenz" },
                    { "step2", "Schritt 2 von 4: Systemdiagnose & Sicherheit" },
                    { "step3", "Schritt 3 von 4: Installationsordner & Zertifikat" },
                    { "step4", "Schritt 4 von 4: Vargar wird installiert..." },
                    { "doneStep", "Vargar v3.52.0 ist spielbereit!" },
                    { "welcomeH", "WILLKOMMEN BEI THE VORTEX WORLD v3.52.0" },
                    { "diagH", "SYSTEMDIAGNOSE & HALVERN STUDIOS VERIFIZIERUNG" },
                    { "dirH", "INSTALLATIONSORDNER WÄHLEN" },
                    { "dirDesc", "Vargar wird in folgendem geschützten Ordner installiert:" },
                    { "browse", "Ändern..." },
                    { "space", "Speicherbedarf: ~2 MB (Ultrakompakter Auto-Update PC-Client)" },
                    { "trustCert", "Offizielles Halvern Studios Zertifikat (.cer) in Windows installieren" },
                    { "agreeNext", "Akzeptieren & Weiter" },
                    { "next", "Weiter" },
                    { "back", "Zurück" },
                    { "cancel", "Abbrechen" },
                    { "installNow", "Jetzt installieren" },
                    { "installing", "Installiere..." },
                    { "finish", "Fertigstellen" },
                    { "prep", "Ordner wird vorbereitet..." },
                    { "extracting", "Entpacke: " },
                    { "applyingLang", "Standardsprache wird gespeichert..." },
                    { "sysInt", "Verknüpfungen & Windows-Integration werden erstellt..." },
                    { "complete", "Installation erfolgreich abgeschlossen!" },
                    { "launchAfter", " Vargar jetzt starten" },
                    { "adminTitle", "Administratorrechte erforderlich" },
                    { "adminMsg", "Dieses Setup erfordert Administratorrechte." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — OFFIZIELLE LIZENZ (DE)\r\nEntwickler: Mira Kestel / Halvern Studios (halvern.example)\r\nUltrakompakter Auto-Update PC-Client mit 10 Sprachen, endloser Open World und Cloud-Speicher." }
                }
            },
            {
                "it", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — Installer Ufficiale (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — Installer Ufficiale" },
                    { "step1", "Passaggio 1 di 4: Benvenuto, Lingua e Licenza" },
                    { "step2", "Passaggio 2 di 4: Diagnostica Sistema e Sicurezza" },
                    { "step3", "Passaggio 3 di 4: Cartella di Installazione" },
                    { "step4", "Passaggio 4 di 4: Installazione di Vargar..." },
                    { "doneStep", "Vargar v3.52.0 è pronto!" },
                    { "welcomeH", "BENVENUTO IN THE VORTEX WORLD v3.52.0" },
                    { "diagH", "DIAGNOSTICA SISTEMA & VERIFICA HALVERN STUDIOS" },
                    { "dirH", "SELEZIONA CARTELLA DI INSTALLAZIONE" },
                    { "dirDesc", "Vargar verrà installato nella seguente cartella protetta:" },
                    { "browse", "Sfoglia..." },
                    { "space", "Spazio richiesto: ~2 MB (Client PC Ultra-Compatto Auto-Aggiornante)" },
                    { "trustCert", "Installa certificato pubblico Halvern Studios (.cer) in Windows" },
                    { "agreeNext", "Accetta e Avanti" },
                    { "next", "Avanti" },
                    { "back", "Indietro" },
                    { "cancel", "Annulla" },
                    { "installNow", "Installa Ora" },
                    { "installing", "Installazione..." },
                    { "finish", "Fine" },
                    { "prep", "Preparazione cartella..." },
                    { "extracting", "Estrazione: " },
                    { "applyingLang", "Salvataggio lingua predefinita..." },
                    { "sysInt", "Creazione collegamenti e integrazione Windows..." },
                    { "complete", "Installazione completata con successo!" },
                    { "launchAfter", " Avvia Vargar ora" },
                    { "adminTitle", "Permessi di Amministratore Richiesti" },
                    { "adminMsg", "Questo installer richiede privilegi di Amministratore." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — LICENZA UFFICIALE (IT)\r\nSviluppatore: Mira Kestel / Halvern Studios (halvern.example)\r\nClient PC ultra-compatto auto-aggiornante con 10 lingue e salvataggio cloud." }
                }
            },
            {
                "ru", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — Официальный установщик (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — Официальный установщик" },
                    { "step1", "Шаг 1 из 4: Приветствие, Язык и Лицензия" },
                    { "step2", "Шаг 2 из 4: Диагностика системы и безопасность" },
                    { "step3", "Шаг 3 из 4: Папка установки и сертификат" },
                    { "step4", "Шаг 4 из 4: Установка Vargar..." },
                    { "doneStep", "Vargar v3.52.0 готов к игре!" },
                    { "welcomeH", "ДОБРО ПОЖАЛОВАТЬ В THE VORTEX WORLD v3.52.0" },
                    { "diagH", "ДИАГНОСТИКА СИСТЕМЫ HALVERN STUDIOS" },
                    { "dirH", "ВЫБЕРИТЕ ПАПКУ УСТАНОВКИ" },
                    { "dirDesc", "Vargar будет установлен в следующую защищённую папку:" },
                    { "browse", "Обзор..." },
                    { "space", "Требуется места: ~2 МБ (Ультракомпактный автообновляемый клиент)" },
                    { "trustCert", "Установить публичный сертификат Halvern Studios (.cer) в Windows" },
                    { "agreeNext", "Принять и далее" },
                    { "next", "Далее" },
                    { "back", "Назад" },
                    { "cancel", "Отмена" },
                    { "installNow", "Установить" },
                    { "installing", "Установка..." },
                    { "finish", "Готово" },
                    { "prep", "Подготовка папки установки..." },
                    { "extracting", "Распаковка: " },
                    { "applyingLang", "Сохранение языка по умолчанию..." },
                    { "sysInt", "Создание ярлыков и интеграция с Windows..." },
                    { "complete", "Установка успешно завершена!" },
                    { "launchAfter", " Запустить Vargar сейчас" },
                    { "adminTitle", "Требуются права Администратора" },
                    { "adminMsg", "Для установки Vargar требуются права Администратора." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — ОФИЦИАЛЬНАЯ ЛИЦЕНЗИЯ (RU)\r\nРазработчик: Mira Kestel / Halvern Studios (halvern.example)\r\nУльтракомпактный клиент с автообновлением, 10 языками и облачным сохранением." }
                }
            },
            {
                "ja", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — 公式セットアップ (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — 公式セットアップ" },
                    { "step1", "ステップ 1/4: ようこそ・既定の言語と利用規約" },
                    { "step2", "ステップ 2/4: システム診断とセキュリティ確認" },
                    { "step3", "ステップ 3/4: インストール先フォルダと証明書" },
                    { "step4", "ステップ 4/4: Vargar をインストール中..." },
                    { "doneStep", "Vargar v3.52.0 の準備が完了しました！" },
                    { "welcomeH", "THE VORTEX WORLD v3.52.0 へようこそ" },
                    { "diagH", "システム診断・HALVERN STUDIOS 検証" },
                    { "dirH", "インストール先フォルダを選択" },
                    { "dirDesc", "Vargar は以下の保護フォルダにインストールされます:" },
                    { "browse", "参照..." },
                    { "space", "必要空き容量: 約 2 MB (超軽量・自動更新 PC クライアント)" },
                    { "trustCert", "Halvern Studios 公式公開証明書 (.cer) を Windows に登録する" },
                    { "agreeNext", "同意して次へ" },
                    { "next", "次へ" },
                    { "back", "戻る" },
                    { "cancel", "キャンセル" },
                    { "installNow", "今すぐインストール" },
                    { "installing", "インストール中..." },
                    { "finish", "完了" },
                    { "prep", "インストールフォルダを準備中..." },
                    { "extracting", "展開中: " },
                    { "applyingLang", "既定の言語を適用中..." },
                    { "sysInt", "ショートカットと Windows 連携を設定中..." },
                    { "complete", "インストールが正常に完了しました！" },
                    { "launchAfter", " 今すぐ Vargar を起動" },
                    { "adminTitle", "管理者権限が必要です" },
                    { "adminMsg", "Vargar のインストールには管理者権限が必要です。" },
                    { "terms", "THE VORTEX WORLD v3.52.0 — 公式利用規約 (JA)\r\n開発: Mira Kestel / Halvern Studios (halvern.example)\r\n10言語対応・自動更新の超軽量オープンワールド MMORPG PC クライアント。" }
                }
            },
            {
                "ko", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — 공식 설치 프로그램 (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — 공식 설치 프로그램" },
                    { "step1", "1/4 단계: 환영, 기본 언어 및 약관" },
                    { "step2", "2/4 단계: 시스템 진단 및 보안 검증" },
                    { "step3", "3/4 단계: 설치 경로 및 인증서" },
                    { "step4", "4/4 단계: Vargar 설치 중..." },
                    { "doneStep", "Vargar v3.52.0 실행 준비 완료!" },
                    { "welcomeH", "THE VORTEX WORLD v3.52.0 에 오신 것을 환영합니다" },
                    { "diagH", "시스템 진단 및 HALVERN STUDIOS 검증" },
                    { "dirH", "설치 폴더 선택" },
                    { "dirDesc", "Vargar 가 다음 보호 폴더에 설치됩니다:" },
                    { "browse", "찾아보기..." },
                    { "space", "필요 디스크 공간: 약 2 MB (초경량 자동 업데이트 클라이언트)" },
                    { "trustCert", "Windows에 Halvern Studios 공식 인증서 (.cer) 설치" },
                    { "agreeNext", "동의 및 다음" },
                    { "next", "다음" },
                    { "back", "이전" },
                    { "cancel", "취소" },
                    { "installNow", "지금 설치" },
                    { "installing", "설치 중..." },
                    { "finish", "완료" },
                    { "prep", "설치 폴더 준비 중..." },
                    { "extracting", "압축 해제 중: " },
                    { "applyingLang", "기본 언어 적용 중..." },
                    { "sysInt", "바로 가기 및 Windows 연동 구성 중..." },
                    { "complete", "설치가 성공적으로 완료되었습니다!" },
                    { "launchAfter", " 지금 Vargar 실행" },
                    { "adminTitle", "관리자 권한 필요" },
                    { "adminMsg", "Vargar 설치는 관리자 권한으로만 실행할 수 있습니다." },
                    { "terms", "THE VORTEX WORLD v3.52.0 — 공식 라이선스 (KO)\r\n개발사: Mira Kestel / Halvern Studios (halvern.example)\r\n10개 언어 지원 및 자동 업데이트를 제공하는 초경량 오픈 월드 MMORPG 클라이언트." }
                }
            },
            {
                "zh-CN", new Dictionary<string, string>()
                {
                    { "winTitle", "Vargar v3.52.0 — 官方安装程序 (x64)" },
                    { "hdrTitle", "Vargar v3.52.0 — 官方安装程序" },
                    { "step1", "第 1/4 步：欢迎、默认语言与许可协议" },
                    { "step2", "第 2/4 步：系统诊断与安全验证" },
                    { "step3", "第 3/4 步：安装目录与受信任证书" },
                    { "step4", "第 4/4 步：正在安装 Vargar..." },
                    { "doneStep", "Vargar v3.52.0 已准备就绪！" },
                    { "welcomeH", "欢迎来到 THE VORTEX WORLD v3.52.0" },
                    { "diagH", "系统诊断与 HALVERN STUDIOS 安全验证" },
                    { "dirH", "选择安装目录（管理员权限）" },
                    { "dirDesc", "Vargar 将安装到以下受保护的目录：" },
                    { "browse", "浏览..." },
                    { "space", "所需磁盘空间：约 2 MB（超轻量自动更新 PC 客户端）" },
                    { "trustCert", "安装 Halvern Studios 官方公钥证书 (.cer) 到 Windows" },
                    { "agreeNext", "同意并继续" },
                    { "next", "下一步" },
                    { "back", "上一步" },
                    { "cancel", "取消" },
                    { "installNow", "立即安装" },
                    { "installing", "安装中..." },
                    { "finish", "完成" },
                    { "prep", "正在准备安装目录..." },
                    { "extracting", "正在解压：" },
                    { "applyingLang", "正在应用默认语言设置..." },
                    { "sysInt", "正在配置快捷方式与 Windows 集成..." },
                    { "complete", "安装已成功完成！" },
                    { "launchAfter", " 立即启动 Vargar" },
                    { "adminTitle", "需要管理员权限" },
                    { "adminMsg", "Vargar 安装程序仅支持以管理员权限运行。" },
                    { "terms", "THE VORTEX WORLD v3.52.0 — 官方许可协议 (简体中文)\r\n开发商：Mira Kestel / Halvern Studios (halvern.example)\r\n支持 10 种实时语言与自动更新的超轻量无限开放世界 MMORPG 客户端。" }
                }
            }
        };

        /// <summary>
        /// Returns one of the ten Dict codes, never null and never a code outside the table. The
        /// current UI culture is consulted first and the installed UI culture second. The first
        /// name whose prefix matches decides the result, and "en" is the default when neither
        /// matches.
        /// </summary>
        public static string DetectSystemLanguage()
        {
            // The current UI culture comes before the installed one, so a per-user display
            // language wins over the language Windows was installed with. Either entry becomes ""
            // when the culture object is null. Each entry is also "" for the invariant culture,
            // whose Name is empty; the loop skips both cases.
            string[] cultures = new string[]
            {
                System.Globalization.CultureInfo.CurrentUICulture != null ? System.Globalization.CultureInfo.CurrentUICulture.Name : "",
                System.Globalization.CultureInfo.InstalledUICulture != null ? System.Globalization.CultureInfo.InstalledUICulture.Name : ""
            };

            // Each name is tested against every prefix before the next name is tried. For example,
            // current "nl-NL" and installed "de-DE" give "de", because nl-NL matches nothing and
            // the loop moves on to the installed culture.
            foreach (string c in cultures)
            {
                // Skipping empty names lets the installed culture decide when the current one has
                // no name.
                if (string.IsNullOrEmpty(c)) continue;
                // Lower-casing first means a name in any letter case, such as "PT-br", still meets
                // the lower-case prefixes below. The mapped code is returned in the table's own
                // spelling, not the culture's.
                string lower = c.ToLowerInvariant();
                // Any Portuguese culture, including "pt-PT", maps to the Brazilian table because
                // it is the only Portuguese one. The matching is a plain two-letter prefix test,
                // so any culture name starting with these letters counts.
                if (lower.StartsWith("pt")) return "pt-BR";
                if (lower.StartsWith("es")) return "es";
                if (lower.StartsWith("fr")) return "fr";
                if (lower.StartsWith("de")) return "de";
                if (lower.StartsWith("it")) return "it";
                if (lower.StartsWith("ru")) return "ru";
                if (lower.StartsWith("ja")) return "ja";
                if (lower.StartsWith("ko")) return "ko";
                // Every Chinese culture name, for example "zh-TW" or "zh-Hant-HK", starts with
                // "zh" and is served the simplified-Chinese table, the only Chinese one.
                if (lower.StartsWith("zh")) return "zh-CN";
                // English is tested explicitly rather than left to the default. An English current
                // culture therefore ends the search at once and is not overridden by a different
                // installed culture. For example, current "en-GB" with installed "fr-FR" gives
                // "en", not "fr".
                if (lower.StartsWith("en")) return "en";
            }
            // Reached only when neither culture name starts with a listed prefix, for example
            // "nl-NL" with "sv-SE", or when both names are empty.
            return "en";
        }

        /// <summary>
        /// Resolves text in three tiers: the requested language's table, then the English table,
        /// then the key string itself. A caller always gets a non-null result for any non-null key,
        /// so labels never come back empty just because a translation is absent. Examples:
        /// Get("fr", "browse") gives "Parcourir...", Get("nl", "next") gives "Next", and Get("de",
        /// "unknownId") gives "unknownId". A null key makes the dictionary lookups throw
        /// ArgumentNullException.
        /// </summary>
        public static string Get(string lang, string key)
        {
            // Holds whichever inner table serves this call, either the requested language's or
            // English.
            Dictionary<string, string> dict;
            // A null language is treated as "en" before the lookup, because Dictionary.TryGetValue
            // throws on a null key. An unmatched code such as "nl" or a differently cased "PT-BR"
            // simply fails the lookup.
            if (!Dict.TryGetValue(lang ?? "en", out dict))
            {
                // Any language code without its own table reads from English. The indexer cannot
                // throw here because "en" is always present in Dict.
                dict = Dict["en"];
            }

            // Receives the translated text from whichever TryGetValue succeeds first.
            string val;
            // The normal path: the chosen table has the id, so its own translation is returned.
            if (dict.TryGetValue(key, out val)) return val;
            // Second tier, reached when the chosen table lacks the id. A text id present only in
            // the English table still shows English rather than the raw id. When the chosen table
            // is already English, this repeats the same failed lookup and falls through.
            if (Dict["en"].TryGetValue(key, out val)) return val;
            // Last tier: returning the id itself keeps a visible, searchable marker on screen
            // instead of an empty label or an exception when no table has the key.
            return key;
        }
    }
}
