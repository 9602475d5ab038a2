using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.PublishDgn;
using Bentley.RasterManager;
using Bentley.Ustn.Raster;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.UI.Controls.WinForms;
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

        // The panel shows the Hilite rows; a transparency edited there is kept and shown when the panel opens again.
        [Fact]
        public void AnnotationSettingsKeyinShowsTheHiliteRowsAndKeepsATransparency ()
        {
            Assert.True (HostSession.ProcessKeyin ("rastermanager annotationsettings"));
            Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f is AnnotationsSettingsForm);
            Assert.NotNull (form);
            Assert.Equal ("Annotations Settings", form.Text);
            Assert.Equal (new[] { "Dynamic", "Transparency" }, AllControls (form).OfType<ECPropertyPane> ().Single ().ShownValues.Select (v => v.AccessString));
            Shown (form, "Transparency").NativeValue = 40.0;
            form.Close ();
            Assert.True (HostSession.ProcessKeyin ("rastermanager annotationsettings"));
            Assert.Equal (40.0, Shown (Application.OpenForms.Cast<Form> ().Single (f => f is AnnotationsSettingsForm), "Transparency").NativeValue);
        }

        // A transparency typed outside 0..100 is stored held within it.
        [Fact]
        public void AnnotationSettingsHoldTheTransparencyWithinZeroToHundred ()
        {
            Assert.True (HostSession.ProcessKeyin ("rastermanager annotationsettings"));
            Form form = Application.OpenForms.Cast<Form> ().Single (f => f is AnnotationsSettingsForm);
            Shown (form, "Transparency").NativeValue = 150.0;
            Assert.Equal (100.0, Shown (form, "Transparency").NativeValue);
            Shown (form, "Transparency").NativeValue = -5.0;
            Assert.Equal (0.0, Shown (form, "Transparency").NativeValue);
            form.Close ();
        }

        static IECPropertyValue Shown (Form form, string accessString)
        {
            ECPropertyPane pane = AllControls (form).OfType<ECPropertyPane> ().Single ();
            return pane.ShownValues.Single (v => v.AccessString == accessString);
        }

        [Fact]
        public void SaveAsSettingsKeyinEditsTheHostsSettingsAndKeepsThemOnlyOnOk ()
        {
            string[] fileTypes = null;
            Assert.True (Answer (() => HostSession.ProcessKeyin ("rastermanager saveasfilesettings"), "SaveAsSettingsForm", f =>
            {
                // The host's record: TIFF, tiled; its seven file types offered by name, sorted.
                IECPropertyValue fileType = Shown (f, "FileType");
                Assert.Equal (0, fileType.IntValue);
                fileTypes = new FileTypeTypeConverter ().GetMembers (new ECEnumerablePropertyDescriptor ("FileType", fileType)).Select (m => m.DisplayString).ToArray ();
                Shown (f, "Tiled").NativeValue = false;
                Shown (f, "FileType").IntValue = 2;
            }, DialogResult.OK));
            Assert.Equal (new[] { "BMP", "GIF", "Intergraph RLE", "JPEG", "JPEG 2000", "PNG", "TIFF" }, fileTypes);

            // Kept: the next opening shows PNG, untiled; a cancelled change is not kept.
            Assert.True (Answer (() => HostSession.ProcessKeyin ("rastermanager saveasfilesettings"), "SaveAsSettingsForm", f =>
            {
                Assert.Equal (2, Shown (f, "FileType").IntValue);
                Assert.Equal (false, Shown (f, "Tiled").NativeValue);
                Shown (f, "FileType").IntValue = 5;
            }, DialogResult.Cancel));
            // (Read here, checked after: the keyin reports an exception thrown within the dialog.)
            int fileTypeShown = -1;
            Assert.True (Answer (() => HostSession.ProcessKeyin ("rastermanager saveasfilesettings"), "SaveAsSettingsForm", f => fileTypeShown = Shown (f, "FileType").IntValue, DialogResult.Cancel));
            Assert.Equal (2, fileTypeShown);
        }

        /// <summary>The grid's row of that label, anywhere under the grid's root.</summary>
        static GridItem Row (GridItem item, string label)
        {
            if (item.Label == label)
                return item;
            foreach (GridItem child in item.GridItems)
                if (null != Row (child, label))
                    return Row (child, label);
            return null;
        }

        [Fact]
        public void SaveAsSettingsRowsShowTheConvertersNamesAndTakeThem ()
        {
            string fileTypeText = null, geocodingText = null;
            int fileTypeSet = -1;
            Assert.True (Answer (() => HostSession.ProcessKeyin ("rastermanager saveasfilesettings"), "SaveAsSettingsForm", f =>
            {
                GridItem root = AllControls (f).OfType<PropertyGrid> ().Single ().SelectedGridItem;
                while (null != root.Parent)
                    root = root.Parent;
                // As the grid takes a name picked from the row's list (GridEntry.SetValue, internal to the grid).
                GridItem fileType = Row (root, "FileType");
                object[] args = { "GIF", null };
                fileType.GetType ().GetMethod ("SetValue", new[] { typeof (object), typeof (string).MakeByRefType () }).Invoke (fileType, args);
                fileTypeSet = Shown (f, "FileType").IntValue;
                fileTypeText = (string)fileType.GetType ().GetProperty ("ValueText").GetValue (fileType);
                GridItem geocoding = Row (root, "Geocoding");
                geocodingText = (string)geocoding.GetType ().GetProperty ("ValueText").GetValue (geocoding);
            }, DialogResult.Cancel));
            Assert.Equal (4, fileTypeSet);
            Assert.Equal ("GIF", fileTypeText);
            Assert.Equal ("Current Model", geocodingText);
        }

        static int Open (string entryPoint, IntPtr record, string formName, Action<Form> answer, DialogResult result)
        {
            int status = -1;
            Assert.True (Answer (() => status = (int)RasterEngine.Call (entryPoint, record), formName, answer, result));
            return status;
        }

        [Fact]
        public unsafe void AttachOptionDialogsWriteTheOptionsBackOnlyOnOk ()
        {
            // The agenda of a raster being attached: the dialog lists it and edits its options.
            HIERaster raster = new HIERaster ();
            RasterAttachItem* items = stackalloc RasterAttachItem[1];
            items[0] = new RasterAttachItem { dgnRaster = &raster, Priority = 1 };
            string file = "/data/site.tif";
            for (int i = 0; i < file.Length; i++)
                items[0].filespec[i] = file[i];
            RasterAttachAgenda agenda = new RasterAttachAgenda { items = items, count = 1 };
            Assert.Equal (0, Open ("RasterManager_openAttachmentSettingDialog", (IntPtr)(&agenda), "AttachSettingsForm", f =>
            {
                MultiSelectTreeView tree = (MultiSelectTreeView)f.Controls.Find ("TreeView", true).Single ();
                Assert.Equal (file, tree.Nodes[0].Nodes[0].Text);
                tree.SelectNode (tree.Nodes[0].Nodes[0], false);
                AllControls (f).OfType<ECPropertyPane> ().Single ().ShownValues.Single (v => v.AccessString == "Priority").IntValue = 5;
            }, DialogResult.OK));
            Assert.Equal (5, items[0].Priority);
            Assert.Equal (32768, Open ("RasterManager_openAttachmentSettingDialog", (IntPtr)(&agenda), "AttachSettingsForm", f => { }, DialogResult.Cancel));

            // The host's default options: Locked is packed into the state word.
            defaultAttachOptions defaults = new defaultAttachOptions ();
            Assert.Equal (0, Open ("RasterManager_openDefaultAttachmentOptionDialog", (IntPtr)(&defaults), "DefaultAttachSettingsForm",
                f => Shown (f, "Locked").NativeValue = true, DialogResult.OK));
            Assert.Equal (1 << 14, defaults.state & (1 << 14));
        }

        [Fact]
        public unsafe void MapDialogsReturnTheChosenLayerAndShowTheProviders ()
        {
            VirtualEarthLayer layer = VirtualEarthLayer.Roads;
            Action<Form, int> click = (f, tag) =>
            {
                Control toggle = AllControls (f).First (c => c is Bentley.UI.Controls.WinForms.IconToggle && tag.Equals (c.Tag));
                typeof (Control).GetMethod ("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke (toggle, new object[] { EventArgs.Empty });
            };
            Assert.Equal (0, Open ("RasterManager_openVirtualEarthDialog", (IntPtr)(&layer), "VirtualEarthForm", f => click (f, 2), DialogResult.OK));
            Assert.Equal (VirtualEarthLayer.Hybrid, layer);
            Assert.Equal (32768, Open ("RasterManager_openVirtualEarthDialog", (IntPtr)(&layer), "VirtualEarthForm", f => click (f, 1), DialogResult.Cancel));
            Assert.Equal (VirtualEarthLayer.Hybrid, layer);

            string shown = null;
            Assert.True (Answer (() => RasterEngine.Call ("ShowBingMapsProvidersDialog", "Imagery: Provider A"), "BingMapsProvidersForm",
                f => shown = f.Controls.Find ("providerTextBox", true).Single ().Text, DialogResult.OK));
            Assert.Equal ("Imagery: Provider A", shown);
        }

        static System.Collections.Generic.IEnumerable<Control> AllControls (Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls (child))
                    yield return grandChild;
            }
        }

        [Fact]
        public unsafe void ServerAndLayerDialogsReturnTheAddressAndTheLayersShown ()
        {
            char* address = stackalloc char[260];
            Assert.Equal (0, Open ("RasterManager_openECWP", (IntPtr)address, "ECWPForm",
                f => f.Controls.Find ("urlComboBox", true).Single ().Text = "ecwp://images.local/two.ecw", DialogResult.OK));
            Assert.Equal ("ecwp://images.local/two.ecw", new string (address));

            RasterElement raster = new RasterElement (ModelReference.Active, "http://maps.local/wms", 256, 256) { LayersFormat = "WMS" };
            raster.Layers.Add (new RasterLayer { Name = "roads", Title = "Roads", StyleName = "default", StyleTitle = "Default", Opaque = true });
            raster.Layers.Add (new RasterLayer { Name = "rivers", Title = "Rivers" });
            Assert.Equal (0, Open ("RasterManager_openLayersSettings", (IntPtr)raster.RasterP, "LayersSettingsForm", f =>
            {
                ListView list = AllControls (f).OfType<ListView> ().Single ();
                Assert.Equal (new[] { "Roads", "roads", "Default", "default", "Yes" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem> ().Select (i => i.Text));
                list.Items[1].Checked = false;
                ((Button)AllControls (f).Single (c => c is Button && "Ok" == c.Text)).PerformClick ();
            }, DialogResult.OK));
            Assert.True (raster.Layers[0].Displayed);
            Assert.False (raster.Layers[1].Displayed);
        }

        static IECPropertyValue SaveAsValue (SaveAsPropertyPane pane, string accessString)
        {
            return pane.ShownValues.Single (v => v.AccessString == accessString);
        }

        [Fact]
        public unsafe void SaveAsListsOfferWhatTheFileTypeAndEverySelectedRecordAllow ()
        {
            IntPtr first = System.Runtime.InteropServices.Marshal.AllocHGlobal (4096), second = System.Runtime.InteropServices.Marshal.AllocHGlobal (4096);
            try
            {
                for (int i = 0; i < 4096; i++)
                    ((byte*)first)[i] = ((byte*)second)[i] = 0;
                MRasterSaveAsSettings tiff = new MRasterSaveAsSettings ((RasterSaveAsSettings*)first) { ColorModeMask = 0x0b };
                MRasterSaveAsSettings jpeg = new MRasterSaveAsSettings ((RasterSaveAsSettings*)second) { ColorModeMask = 0x0e, FileType = 1 };
                SaveAsPropertyPane tiffPane = new SaveAsPropertyPane (false), jpegPane = new SaveAsPropertyPane (false);
                tiffPane.SetRasterSaveAsSettings (tiff);
                jpegPane.SetRasterSaveAsSettings (jpeg);

                // Colour modes: only those both records' masks allow (bits 1 and 3).
                Assert.Equal (new[] { 1, 3 }, new ColorModeTypeConverter ().GetMembers (new ECEnumerablePropertyDescriptor ("ColorMode",
                    SaveAsValue (tiffPane, "ColorMode"), SaveAsValue (jpegPane, "ColorMode"))).Select (m => m.Value));
                // Compressions follow the file type; a type the engine does not name offers none.
                Assert.Equal (6, new CompressionTypeConverter ().GetMembers (new ECEnumerablePropertyDescriptor ("Compression", SaveAsValue (tiffPane, "Compression"))).Count);
                Assert.Equal (new[] { "JPEG" }, new CompressionTypeConverter ().GetMembers (new ECEnumerablePropertyDescriptor ("Compression", SaveAsValue (jpegPane, "Compression"))).Select (m => m.DisplayString));
                jpeg.FileType = 40;
                Assert.Empty (new CompressionTypeConverter ().GetMembers (new ECEnumerablePropertyDescriptor ("Compression", SaveAsValue (jpegPane, "Compression"))));

                // The file type is read-only unless the caller allows changing it; the colour count counts for 256 colours only.
                Assert.True (SaveAsValue (tiffPane, "FileType").Property.IsReadOnly);
                Assert.True (SaveAsValue (tiffPane, "NumberOfColors").IsNull);
                tiff.ColorMode = 2;
                Assert.False (SaveAsValue (tiffPane, "NumberOfColors").IsNull);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal (first);
                System.Runtime.InteropServices.Marshal.FreeHGlobal (second);
            }
        }

        [Fact]
        public unsafe void AttachPaneShowsBinaryColoursForBinaryImagesOnlyAndViewsAsNumbers ()
        {
            HIERaster raster = new HIERaster ();
            RasterAttachItem* items = stackalloc RasterAttachItem[2];
            items[0] = new RasterAttachItem { dgnRaster = &raster, Binary = true };
            items[1] = new RasterAttachItem { dgnRaster = &raster };
            AttachPropertyPane pane = new AttachPropertyPane (false);
            pane.SetAttachOptionsList (new System.Collections.ArrayList { new MRasterAttachItem (&items[0]), new MRasterAttachItem (&items[1]) });
            IECPropertyValue[] index0 = pane.ShownValues.Where (v => v.AccessString == "Index0").ToArray ();
            Assert.False (index0[0].IsNull);
            Assert.True (index0[1].IsNull);

            IECPropertyValue views = pane.ShownValues.First (v => v.AccessString == "Views");
            views.StringValue = "2, 4,9";
            Assert.Equal ("2,4", views.StringValue);
            Assert.Equal (new[] { false, true, false, true, false, false, false, false }, Enumerable.Range (0, 8).Select (i => items[0].GetViewState (i)));
        }

        [Fact]
        public unsafe void ProtectedRasterUsesTheCachedLoginElseAsksForIt ()
        {
            PasswordManager manager = PasswordManager.Get ();
            // The host hands over the login the file was opened with.
            fixed (char* hostUser = "ann", hostPassword = "s3cret", hostFile = "/data/secure.ecw")
                RasterEngine.Call ("RasterManager_setLogin", (IntPtr)hostUser, (IntPtr)hostPassword, (IntPtr)hostFile);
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

                // A level name longer than the native name buffer is cut to fit it; the fields after it keep their values.
                options.Style = 3;
                options.LevelName = new string ('L', 520);
                Assert.Equal (new string ('L', 511), options.LevelName);
                Assert.Equal (3, native.display.style);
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
