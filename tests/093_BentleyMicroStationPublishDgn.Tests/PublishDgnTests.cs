using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Bentley.ECObjects.Schema;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.PublishDgn;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PublishDgn.Tests
{
    /// <summary>The add-in loaded into this process by the host's core; its dialog is answered by a timer.</summary>
    public class PublishDialogTests
    {
        private static readonly object s_lock = new object ();

        internal static void Load ()
        {
            lock (s_lock)
                if (null == PublishDgnAddIn.Instance)
                {
                    // Transformations are on: the configuration names the workflow helper the tests supply.
                    HostSession.DefineConfigurationVariable (TransformUtility.WorkflowHelperConfigVar, typeof (TestWorkflowHelper).AssemblyQualifiedName);
                    HostSession.LoadAddIn (typeof (PublishDgnAddIn).Assembly.Location);
                }
        }

        private static T Find<T> (Control parent, string name) where T : Control
        {
            return (T) parent.Controls.Find (name, true).Single ();
        }

        /// <summary>Runs the keyin; answer runs on the publish dialog once it shows, then it closes with Cancel.</summary>
        internal static bool AnswerDialog (Action<Form> answer)
        {
            bool shown = false;
            using (Timer timer = new Timer ())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f is MainPublishDialog && f.Visible);
                    if (null == form)
                        return;
                    timer.Stop ();
                    shown = true;
                    try { answer (form); }
                    finally { if (form.Visible) form.DialogResult = DialogResult.Cancel; }
                };
                timer.Start ();
                Assert.True (HostSession.ProcessKeyin ("PUBLISHDGN DIALOG"));
            }
            return shown;
        }

        [Fact]
        public void DialogKeyin_SubscriberMayCancel_PublishClosesOnlyOnValidPackageSettings ()
        {
            lock (s_lock)
            {
                Load ();
                PublishDgnAddIn.ShowingPublishDialogDelegate cancel = (s, e) => e.Cancel = true;
                PublishDgnAddIn.Instance.ShowingPublishDialog += cancel;
                Assert.False (AnswerDialog (form => { }));
                PublishDgnAddIn.Instance.ShowingPublishDialog -= cancel;

                DialogResult invalid = DialogResult.Abort, valid = DialogResult.Abort;
                Assert.True (AnswerDialog (form =>
                {
                    Find<CheckBox> (form, "checkBoxCreatePackage").Checked = true;
                    Find<TextBox> (form, "textBoxPackageFileDisplayName").Text = "a/b";
                    Find<Button> (form, "btnPublish").PerformClick ();
                    invalid = form.DialogResult;
                    Find<TextBox> (form, "textBoxPackageFileDisplayName").Text = "Site";
                    Find<Button> (form, "btnPublish").PerformClick ();
                    valid = form.DialogResult;
                }));
                Assert.Equal (DialogResult.None, invalid);
                Assert.Equal (DialogResult.OK, valid);
            }
        }

        // An added panel's group is as wide as the panel, and closing it leaves room for the open groups.
        [Fact]
        public void PanelsOfOtherAddIns_AreShownUntilRemoved_AndTitlesAreUnique ()
        {
            lock (s_lock)
            {
                Load ();
                PublishDgnAddIn.Instance.AddGroupPanelToPublishDialog ("Raster Settings", new Panel { Name = "rasterPanel", Width = 300 });
                Assert.Throws<ApplicationException> (() => PublishDgnAddIn.Instance.AddGroupPanelToPublishDialog ("Raster Settings", new Panel ()));
                bool shownWhileAdded = false, shownAfterRemoval = true;
                bool openGroupsFit = false;
                int width = 0;
                AnswerDialog (form =>
                {
                    Control[] found = form.Controls.Find ("groupPanelForrasterPanel", true);
                    shownWhileAdded = 1 == found.Length;
                    width = shownWhileAdded ? found[0].Width : 0;
                    openGroupsFit = Find<Control> (form, "groupPanelContainer").Height >= Find<Control> (form, "groupPanelPackageSettings").Height + Find<Control> (form, "groupPanelPublishSettings").Height;
                });
                PublishDgnAddIn.Instance.RemoveGroupPanelFromPublishDialog ("Raster Settings");
                AnswerDialog (form => shownAfterRemoval = 0 != form.Controls.Find ("groupPanelForrasterPanel", true).Length);
                Assert.True (shownWhileAdded);
                Assert.True (width >= 300, "the group is as wide as its panel: " + width);
                Assert.True (openGroupsFit, "the open groups fit in the dialog");
                Assert.False (shownAfterRemoval);
            }
        }

        [Fact]
        public unsafe void PublishingEvents_GiveSubscribersTheArguments_AndOverridesComeBack ()
        {
            lock (s_lock)
            {
                Load ();
                PublishDgnAddIn addIn = PublishDgnAddIn.Instance;
                List<string> seen = new List<string> ();
                addIn.PublishFileSetStarted += (s, e) => seen.Add ("started " + e.DgnFileName);
                addIn.PublishFileSetCompleted += (s, e) => seen.Add ("completed " + e.Succeeded + e.Failed + e.UpToDate + e.AlreadyPublished);
                addIn.PackageFileSetStarted += (s, e) => seen.Add ("package " + e.PackageFileName);
                addIn.PackageFileSetCompleted += (s, e) => seen.Add ("packaged " + e.Status);
                addIn.PackagingMasterFile += (s, e) => seen.Add ("master " + e.OriginalFileName + ">" + e.PackageMasterFileName);
                addIn.EmbeddingFile += (s, e) => seen.Add ("embed " + e.OriginalFileName);

                addIn.OnPublishFileSetStarted ("a.dgn");
                addIn.OnPublishFileSetCompleted (1, 2, 3, 4);
                addIn.OnPackageFileSetStarted ("p.idgn");
                addIn.OnPackageFileSetCompleted (0);
                fixed (char* original = "a.dgn", package = "p.idgn")
                {
                    addIn.OnPackagingMasterFile (null, original, package);
                    addIn.OnEmbeddingFile (null, original, package);
                }
                Assert.Equal (new[] { "started a.dgn", "completed 1234", "package p.idgn", "packaged 0", "master a.dgn>p.idgn", "embed a.dgn" }, seen);

                // No handler sets a URL: the caller's stays.
                string url = "file://old";
                addIn.OnOverrideProvenanceTarget (ref url, "a.dgn");
                addIn.OnOverrideProvenanceSource (ref url, "a.dgn");
                Assert.Equal ("file://old", url);
                PublishDgnAddIn.OverrideProvenanceSourceEventHandler source = (s, e) => e.FileURL = "https://server/" + e.FileName;
                addIn.OverrideProvenanceSource += source;
                addIn.OnOverrideProvenanceSource (ref url, "a.dgn");
                addIn.OverrideProvenanceSource -= source;
                Assert.Equal ("https://server/a.dgn", url);
            }
        }

        [Fact]
        public void FeatureTrackKeyin_IsTakenAndDoesNothing ()
        {
            Load ();
            Assert.True (HostSession.ProcessKeyin ("PUBLISHDGN FEATURETRACK"));
        }
    }

    public class SettingsFileTests
    {
        [Fact]
        public void SavedSettingsLoadBack_WithTheirEvents_AndClearResetsThem ()
        {
            string dir = Path.Combine (Path.GetTempPath (), "publishdgn-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (dir);
            string file = Path.Combine (dir, "settings.xml");
            File.WriteAllText (file, "<PublishDgnSettings />");

            SettingsManager manager = new SettingsManager (dir, null, false);
            manager.LoadSettings (file); // holds no settings yet: defaults stay, the file is taken as the settings file
            manager.CurrentPublishSettings.PublishDesignLinks = true;
            manager.CurrentPackageSettings.CreatePackage = true;
            manager.CurrentPackageSettings.SetPassword ("s3cret");
            manager.CurrentPackageSettings.License_type = License_Type.Password;
            XmlDocument saved = null;
            manager.SavingSettings += (s, e) => saved = e.Document;
            manager.IsDirty = true;
            manager.SaveSettings (false);
            Assert.False (manager.IsDirty);
            Assert.NotNull (saved);
            Assert.DoesNotContain ("s3cret", File.ReadAllText (file));

            SettingsManager reader = new SettingsManager (dir, null, false);
            bool loadingRaised = false, resetRaised = false;
            reader.LoadingSettings += (s, e) => loadingRaised = null != e.Document.SelectSingleNode ("//PackageSettings");
            reader.ResetUISettings += (s, e) => resetRaised = true;
            reader.LoadSettings (file);
            string name = null, stamp = null;
            Assert.True (reader.GetSettingsFileNameAndTimeStamp (ref name, ref stamp));
            Assert.Equal (file, name);
            Assert.Equal (saved.SelectSingleNode ("//TimeStamp").InnerText, stamp);
            Assert.True (loadingRaised);
            Assert.True (reader.CurrentPublishSettings.PublishDesignLinks);
            Assert.Equal ("s3cret", reader.CurrentPackageSettings.Password);
            Assert.Equal (License_Type.Password, reader.CurrentPackageSettings.License_type);

            reader.ClearSettings ();
            Assert.True (resetRaised);
            Assert.Null (reader.SettingsFileName);
            Assert.False (reader.CurrentPackageSettings.CreatePackage);

            reader.LoadSettings (Path.ChangeExtension (file, ".txt")); // not XML: nothing loaded
            Assert.Null (reader.SettingsFileName);
            Directory.Delete (dir, true);
        }

        [Fact]
        public void APasswordWithAccentedLettersLoadsBackUnchanged ()
        {
            string dir = Path.Combine (Path.GetTempPath (), "publishdgn-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (dir);
            string file = Path.Combine (dir, "settings.xml");
            File.WriteAllText (file, "<PublishDgnSettings />");

            SettingsManager manager = new SettingsManager (dir, null, false);
            manager.LoadSettings (file);
            manager.CurrentPackageSettings.SetPassword ("Gr\u00FC\u00DFe-caf\u00E9");
            manager.IsDirty = true;
            manager.SaveSettings (false);

            SettingsManager reader = new SettingsManager (dir, null, false);
            reader.LoadSettings (file);
            Assert.Equal ("Gr\u00FC\u00DFe-caf\u00E9", reader.CurrentPackageSettings.Password);
            Directory.Delete (dir, true);
        }
    }

    public class SchemaDiscoveryTests
    {
        [Fact]
        public void HandledSchemasComeWithTheirReferencesAndSupplementals_StandardOnesLeftOut ()
        {
            ECSchema standard = new ECSchema ("Bentley_Standard_CustomAttributes", 1, 0, "bsca");
            ECSchema common = new ECSchema ("Common", 1, 2, "c");
            ECSchema supplemental = new ECSchema ("Plant_Supplemental_Overrides", 1, 0, "s");
            ECSchema plant = new ECSchema ("Plant", 2, 0, "p");
            plant.AddReferencedSchema (common);
            plant.AddReferencedSchema (standard);
            plant.SupplementalInformation = new SupplementalSchemaInfo (plant.FullName, new[] { supplemental.FullName });
            InMemoryLocater.Schemas.Add (supplemental);
            Bentley.ECObjects.ECObjects.AddSchemaLocater (new InMemoryLocater ());

            List<IECSchema> all = TransformUtility.GetAllHandledAndReferencedSchemas (new List<IECSchema> { plant, plant, standard });

            Assert.Equal (new[] { "Common.01.02", "Plant.02.00", "Plant_Supplemental_Overrides.01.00" }, all.Select (s => s.FullName).OrderBy (n => n));
            Assert.False (TransformUtility.ContainsMergedSchemaInfoAttribute (plant));
            Assert.Equal (DateTime.Now.Date.AddDays (1), TransformUtility.GetMinExpiryTime ());
        }

        private class InMemoryLocater : IECSchemaLocater
        {
            internal static readonly List<IECSchema> Schemas = new List<IECSchema> ();

            public IECSchema LocateSchema (string schemaName, int versionMajor, int versionMinor)
            {
                return Schemas.FirstOrDefault (s => s.Name == schemaName && s.VersionMajor == versionMajor && s.VersionMinor == versionMinor);
            }
        }
    }
}
