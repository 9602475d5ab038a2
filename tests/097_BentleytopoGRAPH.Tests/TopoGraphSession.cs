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
            string output = null;
            Answer (formName, answer, result, () => output = Keyins (keyins));
            return output;
        }

        /// <summary>
        /// Runs the action while a timer answers the modal dialog named formName (its Name or type name) as a user
        /// would: answer fills it, then it closes with result (none: answer closes it). Fails when it was not shown.
        /// </summary>
        public static void Answer (string formName, Action<Form> answer, DialogResult result, Action action)
        {
            bool shown = false;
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
                    if (DialogResult.None != result)
                        form.DialogResult = result;
                };
                timer.Start ();
                action ();
            }
            Assert.True (shown, formName + " was not shown");
        }

        /// <summary>The control of that name within parent (the only one).</summary>
        public static T Find<T> (Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find (name, true).Single ();
        }

        /// <summary>
        /// Opens a new design file of that name, in a folder of its own, with the host's RD= keyin as a user does (the
        /// add-in makes its project and default drawing); returns its path.
        /// </summary>
        public static string OpenNewDesignFile (string name = "new.dgn")
        {
            string folder = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (folder);
            string file = Path.Combine (folder, name);
            Keyins ("rd=" + file);
            return file;
        }

        /// <summary>Opens a new design file (see OpenNewDesignFile) and returns the add-in's model of it.</summary>
        public static ITGModel OpenNewModel ()
        {
            OpenNewDesignFile ();
            return TGApplicationBase.Instance.ModelManager.FindModel (Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm).</summary>
        public static string MessageText (Form box)
        {
            return (string)box.GetType ().GetField ("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (box);
        }

        /// <summary>A shape through the corners (x, y pairs, master units) in the active model, as the host's place shape tool draws it; its id.</summary>
        public static long PlaceShape (params double[] xy)
        {
            Bentley.Interop.MicroStationDGN.Point3d[] vertices = Enumerable.Range (0, xy.Length / 2).Select (i => new Bentley.Interop.MicroStationDGN.Point3d { X = xy[2 * i], Y = xy[2 * i + 1] }).ToArray ();
            Bentley.Interop.MicroStationDGN.ShapeElement shape = Bentley.MicroStation.InteropServices.Utilities.ComApp.CreateShapeElement1 (null, ref vertices, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeNotFilled);
            Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.AddElement (shape);
            return shape.ID;
        }

        /// <summary>As the host's config (stubs/Host/host.cfg) defines it: the cell library of the TG point symbols.</summary>
        public static void DefinePointCells ()
        {
            HostSession.DefineConfigurationVariable ("MS_CELLLIST", Path.Combine (Path.GetDirectoryName (typeof (TGApplication).Assembly.Location), "TG.cel"));
        }
    }
}
