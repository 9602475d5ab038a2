using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.GeoCoordinates;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using Xunit;

namespace GeoCoordinates.Tests
{
    /// <summary>Keyins typed into the program, as a user does.</summary>
    public class GCSKeyinTests
    {
        internal static string InstallFolder ()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists (Path.Combine (dir, "Directory.Build.props")) || File.Exists (Path.Combine (dir, "..", "Directory.Build.props")))
                dir = Path.GetDirectoryName (dir.TrimEnd ('/'));
            return Path.Combine (dir, "bin");
        }

        private static string RunHost (params string[] keyins)
        {
            ProcessStartInfo start = new ProcessStartInfo ("mono", "Host.exe -n " + string.Join (" ", keyins.Select (k => "-k \"" + k + "\"")))
            {
                WorkingDirectory = InstallFolder (),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process host = Process.Start (start))
            {
                host.StandardInput.Close ();
                string output = host.StandardOutput.ReadToEnd ();
                host.WaitForExit ();
                return output;
            }
        }

        [Fact]
        public void AssignStoresTheNamedSystemThatPaperScaleThenChanges ()
        {
            string output = RunHost ("geocoordinate paperscale correct 1:500", "geocoordinate assign noquery EPSG:27700",
                                     "geocoordinate paperscale reproject 1:500", "geocoordinate assign matchunits NY83-LI", "geocoordinate paperscale correct 1:x");
            Assert.Contains ("Loaded GCSDIALOG", output);
            Assert.Contains ("Error: The active model has no geographic coordinate system", output);
            Assert.Contains ("Info: Coordinate system OSGB assigned to model Default", output);
            Assert.Contains ("Info: Paper scale 500 set for model Default", output);
            Assert.Contains ("Info: Coordinate system NY83-LI assigned to model Default", output);
            Assert.Contains ("Error: Not a paper scale: 1:x", output);
        }

        [Fact]
        public void AssignRefusesUnknownOrMissingNamesAndReferencesNeedAttachments ()
        {
            string output = RunHost ("geocoordinate assign reproject NO-SUCH", "geocoordinate assign noquery", "geocoordinate toreference",
                                     "geocoordinate assign noquery LL84", "geocoordinate toreference", "geocoordinate select reference");
            Assert.Contains ("Error: Unknown coordinate system: NO-SUCH", output);
            Assert.Contains ("Error: Give the name of a coordinate system", output);
            Assert.Contains ("Error: The active model has no geographic coordinate system", output);
            Assert.Contains ("Error: The active model has no reference attachments", output);
            Assert.Contains ("Error: No reference attachment has a geographic coordinate system", output);
        }
    }

    /// <summary>The add-in loaded into this process by the host's core; its dialogs are answered by a timer.</summary>
    public class GCSDialogTests
    {
        private static readonly object s_lock = new object ();
        private static bool s_loaded;

        internal static void Load ()
        {
            lock (s_lock)
            {
                if (!s_loaded)
                    HostSession.LoadAddIn (typeof (GCSAddIn).Assembly.Location);
                s_loaded = true;
            }
        }

        /// <summary>Runs the keyin; when the form of that name shows, answer runs on it, then it closes with result (None: the
        /// answer closes it).</summary>
        internal static void AnswerDialog (string keyin, string formName, Action<Form> answer, DialogResult result)
        {
            bool shown = false;
            using (Timer timer = new Timer ())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.Name == formName && f.Visible);
                    if (null == form)
                        return;
                    timer.Stop ();
                    shown = true;
                    answer (form);
                    if (DialogResult.None != result)
                        form.DialogResult = result;
                };
                timer.Start ();
                Assert.True (HostSession.ProcessKeyin (keyin));
            }
            Assert.True (shown, formName + " was not shown");
        }

        private static unsafe BaseGeoCoordinateSystem ActiveGCS ()
        {
            MstnGCS* gcs = Module1.MstnGCS_FromModel ((DgnModelRef*)ModelReference.Active.Handle, true);
            return null == gcs ? null : new BaseGeoCoordinateSystem (new IntPtr (gcs));
        }

        [Fact]
        public void DialogShowsTheActiveSystemAndDetailsEditStoresTheEdit ()
        {
            lock (s_lock)
            {
                Load ();
                Assert.True (HostSession.ProcessKeyin ("geocoordinate assign noquery UTM84-32N"));
                AnswerDialog ("geocoordinate dialog", "GCSDialog", form =>
                {
                    GCSSelectionPanel panel = form.Controls.OfType<GCSSelectionPanel> ().Single ();
                    Assert.Equal ("UTM84-32N", panel.SelectedGCS.Name);
                }, DialogResult.OK);
                Assert.Equal ("UTM84-32N", ActiveGCS ().Name);

                // Details only: an edit is not taken.
                AnswerDialog ("geocoordinate showdetails", "GCSProperties", form =>
                {
                    BaseGeoCoordinateSystem shown = (BaseGeoCoordinateSystem)form.Controls.OfType<PropertyGrid> ().Single ().SelectedObject;
                    shown.OriginLatitude = 10.0;
                }, DialogResult.OK);
                Assert.Equal (0.0, ActiveGCS ().OriginLatitude);

                AnswerDialog ("geocoordinate editactive", "GCSProperties", form =>
                {
                    BaseGeoCoordinateSystem shown = (BaseGeoCoordinateSystem)form.Controls.OfType<PropertyGrid> ().Single ().SelectedObject;
                    shown.OriginLatitude = 10.0;
                }, DialogResult.OK);
                Assert.Equal (10.0, ActiveGCS ().OriginLatitude);
            }
        }

        [Fact]
        public void ASystemChosenInTheDialogIsAssignedByItsOkButton ()
        {
            lock (s_lock)
            {
                Load ();
                Assert.True (HostSession.ProcessKeyin ("geocoordinate assign noquery LL84"));
                AnswerDialog ("geocoordinate dialog", "GCSDialog", form =>
                {
                    FindAll<TextBox> (form).Single ().Text = "32633";
                    FindAll<ListView> (form).Single ().Items[0].Selected = true;
                    Button ok = FindAll<Button> (form).FirstOrDefault (b => DialogResult.OK == b.DialogResult);
                    if (null == ok)
                        form.DialogResult = DialogResult.Cancel;
                    else
                        ok.PerformClick ();
                }, DialogResult.None);
                Assert.Equal ("UTM84-33N", ActiveGCS ().Name);
            }
        }

        [Fact]
        public void SettingsDialogSavesTheEditedDefaultsOnlyOnOk ()
        {
            lock (s_lock)
            {
                Load ();
                double before = ReprojectionSettingsECObjects.Instance.GetDefaultReferenceSettingsInstance ()["StrokeTolerance"].DoubleValue;
                Action<Form> edit = form =>
                {
                    ReprojectionSettingsPanel panel = FindAll<ReprojectionSettingsPanel> (form).First ();
                    panel.Settings["StrokeTolerance"].NativeValue = before + 0.25;
                };
                AnswerDialog ("geocoordinate settings", "ReprojectionSettings", edit, DialogResult.Cancel);
                Assert.Equal (before, ReprojectionSettingsECObjects.Instance.GetDefaultReferenceSettingsInstance ()["StrokeTolerance"].DoubleValue);
                AnswerDialog ("geocoordinate settings", "ReprojectionSettings", edit, DialogResult.OK);
                Assert.Equal (before + 0.25, ReprojectionSettingsECObjects.Instance.GetDefaultReferenceSettingsInstance ()["StrokeTolerance"].DoubleValue);
                IECInstance restored = ReprojectionSettingsECObjects.Instance.GetDefaultReferenceSettingsInstance ();
                restored["StrokeTolerance"].NativeValue = before;
                ReprojectionSettingsECObjects.Instance.SetDefaultReferenceSettingsInstance (restored, true);
            }
        }

        /// <summary>Opens a new design file (rd=) and assigns the system with the keyin's variant.</summary>
        private static void AssignInNewFile (string assign)
        {
            Assert.True (HostSession.ProcessKeyin ("rd=" + Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ("N") + ".dgn")));
            Assert.True (HostSession.ProcessKeyin ("geocoordinate assign " + assign));
        }

        private static unsafe GeoPoint LatLong (double x, double y)
        {
            double uors = ModelReference.Active.UorPerMaster;
            _dPoint3d point = new _dPoint3d { x = x * uors, y = y * uors };
            GeoPoint latLong;
            MstnGCS* gcs = Module1.MstnGCS_FromModel ((DgnModelRef*)ModelReference.Active.Handle, true);
            Module1.MstnGCS_LatLongFromUors (gcs, &point, &latLong);
            return latLong;
        }

        [Fact]
        public void MatchUnitsConvertsTheFalseOriginSoMetresReadTheSamePlace ()
        {
            lock (s_lock)
            {
                Load ();
                AssignInNewFile ("matchunits NY83-LI");
                GeoPoint latLong = LatLong (300000, 60960);
                Assert.Equal (40.7156294, latLong.latitude, 6);
                Assert.Equal (-74.0, latLong.longitude, 6);
            }
        }

        [Fact]
        public void ReprojectMovesTheModelsShapeToTheNewSystem ()
        {
            lock (s_lock)
            {
                Load ();
                AssignInNewFile ("noquery UTM84-18N");
                foreach (string keyin in new[] { "place shape", "xy=478816.525,4483284.746", "xy=478916.525,4483284.746", "xy=478916.525,4483384.746", "reset" })
                    Assert.True (HostSession.ProcessKeyin (keyin));
                Bentley.Internal.MicroStation.Elements.Element shape = ModelReference.Active.Elements.Last ();
                Assert.True (HostSession.ProcessKeyin ("geocoordinate assign reproject LL84"));
                double uors = ModelReference.Active.UorPerMaster;
                Assert.Equal (-75.25, shape.Points[0].x / uors, 6);
                Assert.Equal (40.5, shape.Points[0].y / uors, 6);
            }
        }

        private static System.Collections.Generic.IEnumerable<T> FindAll<T> (Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in FindAll<T> (child))
                    yield return found;
            }
        }
    }

    /// <summary>The settings the host's reference code asks for, per attachment.</summary>
    public class ReprojectionSettingsTests
    {
        [Fact]
        public unsafe void AttachmentSettingsWinElseACopyOfTheDefaultsRebuiltAfterTwentySeconds ()
        {
            GCSDialogTests.Load ();
            ReprojectionSettingsManager* manager = Module1.s_reprojectionSettingsManager;
            ModelReference reference = ModelReference.Active.AttachReference ("Reprojection" + Guid.NewGuid ().ToString ("N"));
            DgnModelRef* modelRef = (DgnModelRef*)reference.Handle;

            // No stored settings: a copy of the cached defaults, never the cached object itself.
            ReprojectionSettings* settings = (ReprojectionSettings*)Module1.GetReprojectionSettings (manager, modelRef);
            IGeoCoordinateReprojectionSettings* cached = Module1.GetDefaultReferenceSettings (manager);
            Assert.True (settings != (ReprojectionSettings*)cached);
            Assert.Equal (((ReprojectionSettings*)cached)->m_strokeTolerance, settings->m_strokeTolerance);

            // Settings stored on the attachment win.
            Assert.Equal (0, Module1.SaveDefaultSettingsToReference (manager, modelRef));
            IECInstance stored = ReprojectionSettingsECObjects.Instance.GetReprojectionSettingsInstance (modelRef);
            stored["StrokeTolerance"].NativeValue = 2.5;
            stored["ScaleText"].IntValue = 0;
            stored["StrokeArcs"].IntValue = (int)ReprojectionOption.ReprojectionOptionNever;
            settings = (ReprojectionSettings*)Module1.GetReprojectionSettings (manager, modelRef);
            Assert.Equal (2.5, settings->m_strokeTolerance);
            Assert.Equal (0, settings->m_scaleText);
            Assert.Equal (ReprojectionOption.ReprojectionOptionNever, settings->m_strokeArcs);

            // A stored record missing a value is unreadable: the defaults are used.
            stored.RemoveValue (stored["StrokeTolerance"]);
            settings = (ReprojectionSettings*)Module1.GetReprojectionSettings (manager, modelRef);
            Assert.Equal (((ReprojectionSettings*)cached)->m_strokeTolerance, settings->m_strokeTolerance);

            // The cached defaults stay for 20 s after their rebuild, then are rebuilt from the saved defaults.
            IECInstance defaults = ReprojectionSettingsECObjects.Instance.GetDefaultReferenceSettingsInstance ();
            double saved = defaults["StrokeTolerance"].DoubleValue;
            defaults["StrokeTolerance"].NativeValue = saved + 1.0;
            manager->m_lastRebuildTicks = DateTime.Now.Ticks - TimeSpan.FromSeconds (15).Ticks;
            Assert.Equal (saved, ((ReprojectionSettings*)Module1.GetDefaultReferenceSettings (manager))->m_strokeTolerance);
            manager->m_lastRebuildTicks = DateTime.Now.Ticks - TimeSpan.FromSeconds (25).Ticks;
            Assert.Equal (saved + 1.0, ((ReprojectionSettings*)Module1.GetDefaultReferenceSettings (manager))->m_strokeTolerance);
            defaults["StrokeTolerance"].NativeValue = saved;
        }
    }
}
