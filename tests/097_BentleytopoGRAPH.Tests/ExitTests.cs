using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The host's exit: the add-in's settings outlive the session.</summary>
    public class ExitTests
    {
        /// <summary>
        /// The program started as a user starts it (bin/Host.exe, beside the parts' build), in the folder given, which
        /// also holds the user's data; the input typed, it ends at the end of input.
        /// </summary>
        private static void RunProgram (string folder, string input)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists (Path.Combine (bin, "Directory.Build.props")) || File.Exists (Path.Combine (bin, "..", "Directory.Build.props")))
                bin = Path.GetDirectoryName (bin.TrimEnd ('/'));
            ProcessStartInfo start = new ProcessStartInfo ("mono", "\"" + Path.Combine (bin, "bin", "Host.exe") + "\"")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["XDG_DATA_HOME"] = folder;
            using (Process host = Process.Start (start))
            {
                host.StandardInput.Write (input);
                host.StandardInput.Close ();
                host.StandardOutput.ReadToEnd ();
                host.WaitForExit ();
            }
        }

        /// <summary>
        /// A setting changed in a session (TG JOINPOINTS turns point joining off) is what the next session reads, when
        /// the session ends with EXIT and no other RD= came first: the add-in saves it as the design file closes.
        /// </summary>
        [Fact]
        public void ASettingChangedInTheSessionIsKeptAfterExit ()
        {
            string folder = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (folder);
            RunProgram (folder, "tg joinpoints\nexit\n");

            // The next session's settings, read as the add-in reads them as it starts.
            AppCfg next = (AppCfg)Activator.CreateInstance (typeof (AppCfg), true);
            Assert.True (next.JoinPoints);
            next.Load (Path.Combine (folder, "HostProgram"));
            Assert.False (next.JoinPoints);
        }
    }
}
