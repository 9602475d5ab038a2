using System;
using System.Diagnostics;
using System.IO;
using Bentley.MicroStation.Hosting;
using Exception = System.Exception;
using Xunit;

namespace Hosting.Tests
{
    public class LoaderTests
    {
        /// <summary>The folder the parts are built into, as the host program's install folder.</summary>
        internal static string InstallFolder ()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists (Path.Combine (dir, "Directory.Build.props")) || File.Exists (Path.Combine (dir, "..", "Directory.Build.props")))
                dir = Path.GetDirectoryName (dir.TrimEnd ('/'));
            return Path.Combine (dir, "bin");
        }

        /// <summary>Starts the program as a user does and types the keyins on its standard input.</summary>
        internal static string RunHost (string input, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo ("mono", "Host.exe " + string.Join (" ", args))
            {
                WorkingDirectory = InstallFolder (),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables.Remove ("DISPLAY");
            using (Process host = Process.Start (start))
            {
                host.StandardInput.Write (input);
                host.StandardInput.Close ();
                string output = host.StandardOutput.ReadToEnd ();
                host.WaitForExit ();
                Assert.Equal (0, host.ExitCode);
                return output;
            }
        }

        [Fact]
        public void StartLoadsTheListedAddInsAndAnswersTypedKeyins ()
        {
            string output = RunHost ("no such keyin\nexit\n", "-k", "\"civileh nothing\"");
            Assert.Contains ("Loaded CIVILEH", output);
            Assert.Contains ("Unknown keyin: civileh nothing", output);
            Assert.Contains ("Unknown keyin: no such keyin", output);
        }

        [Fact]
        public void FailedStartPrintsTheDiagnosticAndThrowsAndNoSecondStartAfterTerminate ()
        {
            string emptyBase = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ());
            Directory.CreateDirectory (emptyBase);
            AppDomain domain = Loader.CreateAppDomainFromApplicationBase (emptyBase, null, "NoHost");
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter ();
            Console.SetOut (printed);
            try
            {
                Assert.ThrowsAny<Exception> (() => Loader.Initialize (domain));
            }
            finally
            {
                Console.SetOut (console);
            }
            Assert.Contains ("Exception Message : ", printed.ToString ());
            Assert.Contains ("Managed call stack:", printed.ToString ());

            Loader.Terminate (true);
            Exception again = Assert.ThrowsAny<Exception> (() => Loader.Initialize (AppDomain.CurrentDomain));
            Assert.Contains ("only be initialized/terminated once", again.Message);
        }

        [Fact]
        public void DiagnosticStringListsTheDeepestInnerExceptionFirst ()
        {
            string text = Loader.GetDiagnosticString (new InvalidOperationException ("A", new ArgumentException ("B", new FormatException ("C"))));
            int c = text.IndexOf ("Inner Exception 2 Message : C");
            int b = text.IndexOf ("Inner Exception 1 Message : B");
            int a = text.IndexOf ("Exception Message : A");
            Assert.True (c >= 0 && c < b && b < a, text);
            Assert.Contains ("Inner Exception 1 Type    : System.ArgumentException", text);
            Assert.Contains ("Exception Type    : System.InvalidOperationException", text);
        }
    }
}
