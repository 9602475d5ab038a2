using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.PublishDgn;
using Bentley.RasterManager;
using Bentley.Ustn.Raster;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace RasterManagerTests
{
    public class RasterManagerTests
    {
        static RasterManagerTests ()
        {
            // The publishing add-in loads before the raster manager, as the host configuration lists them.
            HostSession.LoadAddIn (typeof (PublishDgnAddIn).Assembly.Location);
            HostSession.LoadAddIn (typeof (RasterManager).Assembly.Location);
        }

        /// <summary>Runs the action; when a visible form of that name shows, answer runs on it and it closes with result.</summary>
        static bool Answer (Action action, string formName, Action<Form> answer, DialogResult result)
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
                    form.DialogResult = result;
                };
                timer.Start ();
                action ();
            }
            return shown;
        }

        [Fact]
        public void RunAddsTheRasterPanelToThePublishDialog ()
        {
            // The title is taken: the raster manager's panel is there.
            Assert.Throws<ApplicationException> (() => PublishDgnAddIn.Instance.AddGroupPanelToPublishDialog ("Raster Settings", new Panel ()));
        }

        [Fact]
        public void RasterKeyinsRunTheirCommands ()
        {
            Assert.True (HostSession.ProcessKeyin ("rastermanager saveasfilesettings"));
            Assert.True (HostSession.ProcessKeyin ("rastermanager annotationsettings"));
            Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f is AnnotationsSettingsForm);
            Assert.NotNull (form);
            Assert.Equal ("Annotations Settings", form.Text);
        }

        [Fact]
        public void ProtectedRasterUsesTheCachedLoginElseAsksForIt ()
        {
            PasswordManager manager = PasswordManager.Get ();
            manager.Append ("/data/secure.ecw", "ann", "s3cret");
            string user = null, password = null;
            manager.Retrieve (ref user, ref password, "/data/secure.ecw", false, "Login", "protected");
            Assert.Equal ("ann", user);
            Assert.Equal ("s3cret", password);

            // An unknown file asks with the login form; its answer is kept for the next time.
            user = null; password = null;
            string other = "/data/other.ecw";
            bool asked = Answer (() => manager.Retrieve (ref user, ref password, other, false, "Login", "protected"), "LoginForm", f =>
            {
                f.Controls.Find ("Login", true).Cast<TextBox> ().Single ().Text = "bob";
                f.Controls.Find ("Password", true).Cast<TextBox> ().Single ().Text = "pw";
            }, DialogResult.OK);
            Assert.True (asked);
            Assert.Equal ("bob", user);
            Assert.Equal ("pw", password);
            string cachedUser = null, cachedPassword = null;
            manager.Retrieve (ref cachedUser, ref cachedPassword, other, false, "Login", "protected");
            Assert.Equal ("pw", cachedPassword);
        }

        [Fact]
        public unsafe void DefaultAttachOptionsPackTheirFlagsIntoTheStateWord ()
        {
            defaultAttachOptions native = new defaultAttachOptions ();
            using (MRasterAttachOptions options = new MRasterAttachOptions (&native))
            {
                options.Locked = true;
                options.DefaultZValueFrom = 9;
                options.GeoPriority = 2;
                Assert.Equal (1 << 14 | 1 << 11, native.state);
                Assert.Equal (1, options.DefaultZValueFrom);
                Assert.Equal (1, options.GeoPriority);
                options.GeoPriority = 4;
                options.Locked = false;
                Assert.Equal (4, options.GeoPriority);
                Assert.False (options.Locked);

                // Contrast is kept in the engine's signed range and read back rounded away from zero.
                options.Contrast = -50;
                Assert.Equal (-64, native.contrast);
                Assert.Equal (-50, options.Contrast);
                Assert.True (options.get_Capability (GEOCAPABILITY.ATTACHMENT));
            }
        }

        [Fact]
        public unsafe void AnAttachmentWithoutRasterIsAnErrorAndAGroupTagHasNoItem ()
        {
            RasterAttachItem* items = stackalloc RasterAttachItem[2];
            HIERaster raster = new HIERaster ();
            items[0] = new RasterAttachItem ();
            items[1] = new RasterAttachItem ();
            items[1].dgnRaster = &raster;
            items[1].defaultAttachmentStatus = 3;
            items[1].numberOfPages = 2;
            RasterAttachAgenda agenda = new RasterAttachAgenda { items = items, count = 2 };

            RasterTag failed = new RasterTag (&agenda, 0);
            Assert.True (failed.Item.HasError);
            Assert.False (failed.Item.HasWarning);
            RasterTag loaded = new RasterTag (&agenda, 1);
            Assert.False (loaded.Item.HasError);
            Assert.True (loaded.Item.HasWarning);
            Assert.True (loaded.Item.MultipageRaster);
            Assert.Null (new RasterTag (&agenda, 9999999).Item);
        }

        [Fact]
        public void EcwpAddressesAreOfferedAgainNextTime ()
        {
            bool asked = Answer (() => new ECWPForm ().ShowDialog (), "ECWPForm",
                f => { f.Controls.Find ("urlComboBox", true).Single ().Text = "ecwp://images.local/one.ecw"; ((Button)f.Controls.Find ("attachBtn", true).Single ()).PerformClick (); },
                DialogResult.OK);
            Assert.True (asked);
            using (ECWPForm again = new ECWPForm ())
                Assert.Equal ("ecwp://images.local/one.ecw", again.Filename);
        }
    }
}
