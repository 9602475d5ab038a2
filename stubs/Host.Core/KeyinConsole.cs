// Stand-in for the host program: its keyin field. Created in the hosting domain by the launcher, it runs the
// keyins given on the command line, then each line typed on standard input until "exit" or its end, pumping
// window messages in between so that dialogs the keyins open stay live.
using System;
using System.Threading;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    public class KeyinConsole : MarshalByRefObject
    {
        public void Run (string[] keyins, bool readInput)
        {
            // As the host does: an add-in's exception in a window's event is reported and the session goes on (Mono,
            // with no handler and no interactive user, ends every message loop and closes every window).
            Application.ThreadException += (sender, e) => HostSession.ReportException (e.Exception);
            foreach (string keyin in keyins)
                Process (keyin);
            if (!readInput)
                return;

            Control pump;
            try
            {
                pump = new Control ();
                pump.CreateControl ();
            }
            catch (Exception)
            {
                // No window system: keyins run without a message loop.
                string line;
                while (null != (line = Prompt ()) && Process (line))
                {
                }
                return;
            }

            ApplicationContext context = new ApplicationContext ();
            Thread reader = new Thread (() =>
            {
                string line;
                while (null != (line = Prompt ()) && (bool)pump.Invoke (new Func<bool> (() => Process (line))))
                {
                }
                pump.BeginInvoke (new Action (context.ExitThread));
            });
            reader.IsBackground = true;
            reader.Start ();
            Application.Run (context);
        }

        private static string Prompt ()
        {
            Console.Out.Write ("> ");
            Console.Out.Flush ();
            return Console.In.ReadLine ();
        }

        /// <summary>Runs one keyin; false for "exit".</summary>
        private static bool Process (string keyin)
        {
            string trimmed = keyin.Trim ();
            if (trimmed.Equals ("exit", StringComparison.OrdinalIgnoreCase) || trimmed.Equals ("quit", StringComparison.OrdinalIgnoreCase))
                return false;
            try
            {
                if (trimmed.Length > 0)
                    HostSession.ProcessKeyin (trimmed);
            }
            catch (Exception ex)
            {
                // As the host does: an add-in's exception is reported and the session goes on.
                HostSession.ReportException (ex);
            }
            Console.Out.Flush ();
            return true;
        }

        public override object InitializeLifetimeService ()
        {
            return null;
        }
    }
}
