/*
 * Runs the installer under a German locale and checks that its window caption follows the detected
 * language and then the list choice.
 */
using System.Collections.Generic;
using System.Diagnostics;
using VargarInstaller;
using Xunit;

namespace VargarTests
{
    public class SetupStartTests
    {
        [Fact]
        public void WindowShowsTheDetectedLanguageAndFollowsTheChoice()
        {
            string exe = typeof(WorldI18n).Assembly.Location;
            using (Process setup = Desktop.Start("mono", "\"" + exe + "\"", Desktop.RepoRoot(), new Dictionary<string, string> { { "LANG", "de_DE.UTF-8" }, { "LC_ALL", "de_DE.UTF-8" } }))
            {
                try
                {
                    string window = Desktop.WaitForWindow(WorldI18n.Get("de", "winTitle"));
                    // The list has the focus, so Down selects the next language, which this test
                    // expects to be Italian.
                    Desktop.Key(window, "Down");
                    Desktop.WaitForWindow(WorldI18n.Get("it", "winTitle"));
                }
                finally
                {
                    // Kill runs even when a wait fails.
                    setup.Kill();
                }
            }
        }
    }
}
