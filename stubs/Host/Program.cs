// Stand-in for the CAD host program's process: creates the hosting domain, enters managed code through the
// hosting loader as the real host does, runs the keyins given with -k and then those typed on standard input.
using System;
using System.Collections.Generic;
using Bentley.MicroStation.Hosting;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main (string[] args)
        {
            List<string> keyins = new List<string> ();
            bool readInput = true;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-k" && i + 1 < args.Length)
                    keyins.Add (args[++i]);
                else if (args[i] == "-n")
                    readInput = false;
            }

            AppDomain hostDomain = Loader.CreateAppDomainFromApplicationBase (AppDomain.CurrentDomain.BaseDirectory, null, "MicroStation");
            Loader.Initialize (hostDomain);
            try
            {
                var console = (Bentley.Internal.MicroStation.KeyinConsole)hostDomain.CreateInstanceAndUnwrap (
                    typeof (Bentley.Internal.MicroStation.KeyinConsole).Assembly.FullName, typeof (Bentley.Internal.MicroStation.KeyinConsole).FullName);
                console.Run (keyins.ToArray (), readInput);
            }
            finally
            {
                Loader.Terminate (true);
            }
            return 0;
        }
    }
}
