using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the README does (the host, Example.dll) in its own process with its own
    /// save folder, types the given lines and returns what it printed.
    /// </summary>
    public static class GameRun
    {
        /// <summary>Logo, sign-in, guest play, loading: ends on MainGamePanel.</summary>
        public const string ToMain = "wait 4\nclick m_BtnGuest\nwait 4\n";

        /// <summary>The card list; its first open shows the daily-login pop 3 s later, which is closed.</summary>
        public const string OpenList = "click m_BtnScratch\nwait 4\nclick CommonPopPanel/m_BtnClose\nwait 1\n";

        public const string ToList = ToMain + OpenList;

        public static string NewSave()
        {
            string dir = Path.Combine(Path.GetTempPath(), "scratch-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string save, string script)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = save,
            };
            psi.Environment["PERSISTENT_DATA_PATH"] = save;
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                var output = p.StandardOutput.ReadToEndAsync();
                p.StandardInput.Write(script.Replace("\r", ""));
                p.StandardInput.Close();
                Assert.True(p.WaitForExit(180000), "the game did not end");
                return output.Result + err.Result;
            }
        }

        /// <summary>The lines that the last "show" printed under the named panel.</summary>
        public static string[] Panel(string output, string panel)
        {
            string[] lines = output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            int start = Array.LastIndexOf(lines, "== " + panel);
            Assert.True(start >= 0, panel + " is not shown:\n" + output);
            return lines.Skip(start + 1).TakeWhile(l => l.StartsWith("  ")).Select(l => l.Trim()).ToArray();
        }
    }
}
