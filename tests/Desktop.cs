/*
 * Starts programs and helper tools as child processes, finds X windows by exact caption, sends
 * them keys and polls conditions. Tests chain Start, WaitForWindow and Key, and WaitUntil bounds
 * each wait at about thirty seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace VargarTests
{
    // Runs the built programs as their own processes on the X display and works their windows with xdotool.
    internal static class Desktop
    {
        public static Process Start(string fileName, string arguments, string workDir, IDictionary<string, string> env)
        {
            // EnvironmentVariables only applies with UseShellExecute false; each pair overrides or
            // adds to the inherited environment.
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, WorkingDirectory = workDir };
            foreach (KeyValuePair<string, string> pair in env) info.EnvironmentVariables[pair.Key] = pair.Value;
            return Process.Start(info);
        }

        public static string Run(string fileName, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            using (Process p = Process.Start(info))
            {
                // Reading all output before WaitForExit keeps a full pipe from stalling the child.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        // Window ids by caption; captions with other letters than ASCII are compared here, not by xdotool.
        public static List<string> Windows(string caption)
        {
            List<string> found = new List<string>();
            // Prints one line per window with a non-empty name: its id, a space, then its caption.
            string listing = Run("bash", "-c 'for w in $(xdotool search --name .); do echo \"$w $(xdotool getwindowname $w)\"; done'");
            foreach (string line in listing.Split('\n'))
            {
                // Splitting at the first space keeps spaces inside captions; lines without an id,
                // like the empty last one, are skipped.
                int space = line.IndexOf(' ');
                if (space > 0 && line.Substring(space + 1) == caption) found.Add(line.Substring(0, space));
            }
            return found;
        }

        public static string WaitForWindow(string caption)
        {
            List<string> found = null;
            Assert.True(WaitUntil(delegate { found = Windows(caption); return found.Count > 0; }), "no window " + caption);
            return found[0];
        }

        public static void Key(string window, string keys)
        {
            Run("xdotool", "key --window " + window + " " + keys);
        }

        public static bool WaitUntil(Func<bool> condition)
        {
            // Sixty checks 500 ms apart plus a final one give about thirty seconds.
            for (int i = 0; i < 60; i++)
            {
                if (condition()) return true;
                Thread.Sleep(500);
            }
            return condition();
        }

        // The folder of the built programs' sources, found upwards from the test's own.
        public static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }
}
