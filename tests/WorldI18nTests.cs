/*
 * Checks the fallback order of WorldI18n.Get and which culture DetectSystemLanguage prefers, with
 * each detection run in its own application domain.
 */
using System;
using System.Globalization;
using System.Threading;
using VargarInstaller;
using Xunit;

// The language detection tests change the process locale; the programs started by other tests inherit it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VargarTests
{
    public class WorldI18nTests
    {
        [Fact]
        public void GetServesTheLanguageThenEnglishThenTheKey()
        {
            Assert.Equal("Parcourir...", WorldI18n.Get("fr", "browse"));
            Assert.Equal("Next", WorldI18n.Get("nl", "next"));
            // The language code is matched by exact case, so PT-BR falls back to English like the
            // unknown nl.
            Assert.Equal("Next", WorldI18n.Get("PT-BR", "next"));
            // A key with no text in any language comes back as itself.
            Assert.Equal("unknownId", WorldI18n.Get("de", "unknownId"));
        }

        [Fact]
        public void DetectSystemLanguageMapsCurrentThenInstalledCulture()
        {
            // A supported current UI culture wins over the installed locale.
            Assert.Equal("de", Detect("fr_FR.UTF-8", "de-DE"));
            // An unsupported current culture falls back to the installed locale.
            Assert.Equal("fr", Detect("fr_FR.UTF-8", "nl-NL"));
            Assert.Equal("pt-BR", Detect("sv_SE.UTF-8", "pt-PT"));
            Assert.Equal("zh-CN", Detect("sv_SE.UTF-8", "zh-TW"));
            // An English current culture counts as a match and stops the installed fr.
            Assert.Equal("en", Detect("fr_FR.UTF-8", "en-GB"));
            // With neither culture supported, the result is en.
            Assert.Equal("en", Detect("sv_SE.UTF-8", "nl-NL"));
        }

        // The installed UI culture is read from the locale once per application domain, so each
        // call detects in a new domain whose locale is the installed one.
        private static string Detect(string installedLocale, string currentCulture)
        {
            string saved = Environment.GetEnvironmentVariable("LC_ALL");
            Environment.SetEnvironmentVariable("LC_ALL", installedLocale);
            // Copying the setup information lets the new domain load the same assemblies.
            AppDomain domain = AppDomain.CreateDomain("detect", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack takes no arguments, so the culture and the result pass as domain
                // data.
                domain.SetData("current", currentCulture);
                domain.DoCallBack(DetectInDomain);
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("LC_ALL", saved);
            }
        }

        private static void DetectInDomain()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo((string)domain.GetData("current"));
            domain.SetData("result", WorldI18n.DetectSystemLanguage());
        }
    }
}
