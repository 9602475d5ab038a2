using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Xunit;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The add-in as the host loads it at start (once for the test run), its keyins sent through the host, and what
    /// the host printed meanwhile (messages on standard output, a handler's exception on standard error).
    /// </summary>
    public static class TopoGraphSession
    {
        /// <summary>Loads Bentley.topoGRAPH.dll through the host stand-in, once; later calls return the loaded add-in.</summary>
        public static TGApplication Load ()
        {
            TGApplication loaded = TGApplicationBase.Instance as TGApplication;
            if (null != loaded && HostSession.LoadedAddIns.Contains (loaded))
                return loaded;
            // The user's settings (the add-in's .cfg among them) in a folder of this run: other runs write theirs meanwhile.
            System.Environment.SetEnvironmentVariable ("XDG_DATA_HOME", Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N")));
            // As the host's config (stubs/Host/host.cfg) defines it: the element templates the project makes.
            HostSession.DefineConfigurationVariable ("MS_TEMPLATEDATA", "TemplateData.xml");
            return (TGApplication)HostSession.LoadAddIn (typeof (TGApplication).Assembly.Location);
        }

        /// <summary>Runs the keyins through the host (each must be taken by a handler) and returns what was printed.</summary>
        public static string Keyins (params string[] keyins)
        {
            Load ();
            return Output (delegate
            {
                foreach (string keyin in keyins)
                    Assert.True (HostSession.ProcessKeyin (keyin), keyin);
            });
        }

        /// <summary>Runs the action and returns what it printed on standard output and standard error.</summary>
        public static string Output (Action action)
        {
            TextWriter savedOut = Console.Out, savedError = Console.Error;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            Console.SetError (output);
            try
            {
                action ();
            }
            finally
            {
                Console.SetOut (savedOut);
                Console.SetError (savedError);
            }
            return output.ToString ();
        }

        /// <summary>
        /// Runs the keyins while a timer answers the modal dialog named formName (its Name) as a user would: answer
        /// fills it, then it closes with result. Returns what was printed; fails when the dialog was not shown.
        /// </summary>
        public static string AnswerDialog (string formName, Action<Form> answer, DialogResult result, params string[] keyins)
        {
            bool shown = false;
            string output;
            using (Timer timer = new Timer ())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => (f.Name == formName || f.GetType ().Name == formName) && f.Visible);
                    if (null == form)
                        return;
                    timer.Stop ();
                    shown = true;
                    if (null != answer)
                        answer (form);
                    form.DialogResult = result;
                };
                timer.Start ();
                output = Keyins (keyins);
            }
            Assert.True (shown, formName + " was not shown");
            return output;
        }
    }
}
