using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;
using Bentley.UI.Controls.WinForms;
using Bentley.ViewAttributesDialog.Core;
using Xunit;

namespace Bentley.ViewAttributesDialog.Tests
{
    /// <summary>The dialog's presentation and clip-volume groups, opened by keyin on a view.</summary>
    public class DialogPanelsTests
    {
        [DllImport ("libustation.so")]
        private static extern unsafe int mdlView_getFlags (byte* flags, int viewIndex);

        [DllImport ("libustation.so")]
        private static extern int mdlView_getClipVolumeAttribute (int viewIndex, int direction, int attribute);

        public DialogPanelsTests ()
        {
            if (!HostSession.IsAddInLoaded ("VAD"))
                HostSession.LoadAddIn (typeof (ViewAttributesDialogAddIn).Assembly.Location);
        }

        private static unsafe bool FlagSet (int viewIndex, int bit)
        {
            byte* flags = stackalloc byte[64];
            Assert.Equal (0, mdlView_getFlags (flags, viewIndex));
            return 0 != (*(uint*) flags & (1u << bit));
        }

        private static ViewAttributesGroupPanel Group (string typeName)
        {
            return ViewAttributesDialogAddIn.Instance.Dialog.Groups.Single (g => g.GetType ().Name == typeName);
        }

        private static void Invoke (Control control, string method, EventArgs args)
        {
            control.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType () }, null).Invoke (control, new object[] { args });
        }

        [Fact]
        public unsafe void EachToggleChangesTheViewAndFollowsOutsideChanges ()
        {
            ModelReference.Active.DisplayStyles.Add (new DisplayStyleHolder ("Wireframe", 4, "View"));
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 2");
            try
            {
                // Presentation: the Fill toggle (flag 13) and the HUD markers button (flag 15).
                Control presentation = Group ("PresentationGroupPanel");
                IconToggle fill = Descendants (presentation).OfType<IconToggle> ().Single (t => "Fill" == Convert.ToString (t.Tag));
                Invoke (fill, "OnClick", EventArgs.Empty);
                Assert.True (FlagSet (2, 13));
                HostSession.ProcessKeyin ("VAD SETATTRIBUTE 2 FILL false");
                Assert.False (fill.Toggled);
                IconPopup hudMarkers = Descendants (presentation).OfType<IconPopup> ().Single ();
                Invoke (hudMarkers, "OnMouseUp", new MouseEventArgs (MouseButtons.Left, 1, 1, 1, 0));
                Assert.True (FlagSet (2, 15));
                Assert.True (hudMarkers.Toggled);
                // Its drop-down lists the marker categories; unchecking one hides its markers in the view.
                HUDMarkerCategory* category = HUDMarkerCategory.Create ("Saved Views", "View");
                HUDMarkerCategory.AddChild (WorkingSettings.HUDMarkers, category);
                Invoke (hudMarkers, "OnMouseUp", new MouseEventArgs (MouseButtons.Left, 1, hudMarkers.Width - 2, 1, 0));
                Control picker = (Control) presentation.GetType ().GetField ("m_hudMarkersPopupContent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (presentation);
                TreeView tree = Descendants (picker).OfType<TreeView> ().Single ();
                Assert.Equal ("Saved Views", tree.Nodes[0].Text);
                tree.SelectedNode = tree.Nodes[0];
                Invoke (tree, "OnKeyDown", new KeyEventArgs (Keys.Space));
                Assert.False (Viewport.IsHUDMarkerFromCategoryEnabled (category, 2));

                // Clip volume, forward section: the display toggle and the display style.
                Control clipVolume = Group ("DynamicViewSettingsGroupPanel");
                Control forward = (Control) clipVolume.GetType ().GetField ("m_forwardSectionSettingsPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (clipVolume);
                IconToggle display = (IconToggle) forward.GetType ().GetProperty ("DisplayToggle").GetValue (forward);
                Invoke (display, "OnClick", EventArgs.Empty);
                Assert.Equal (1, mdlView_getClipVolumeAttribute (2, 0, 0));
                ImageComboBox styles = (ImageComboBox) forward.GetType ().GetProperty ("DisplayStyleComboBox").GetValue (forward);
                styles.SelectedItem = styles.Items.Cast<object> ().Single (i => "Wireframe" == i.ToString ());
                Assert.Equal (4, mdlView_getClipVolumeAttribute (2, 0, 3));
                HostSession.ProcessKeyin ("VAD SETCLIPVOLUMEATTRIBUTE 2 Forward Display Off");
                ViewAttributesDialogAddIn.SynchronizeViewSettings (null);
                Assert.False (display.Toggled);
            }
            finally
            {
                HostSession.ProcessKeyin ("VAD CLOSE");
                ModelReference.Active.DisplayStyles.Clear ();
            }
        }

        [Fact]
        public void WithAPlugInGroupTheDialogShowsItsOwnGroupsAcrossItsWidth ()
        {
            HostSession.DefineConfigurationVariable ("MS_VIEWATTRIBUTES_PLUGINASSEMBLIES", typeof (PlugInGroup).Assembly.Location);
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 2");
            try
            {
                Core.ViewAttributesDialog dialog = ViewAttributesDialogAddIn.Instance.Dialog;
                Application.DoEvents ();
                Assert.Contains (dialog.Groups, g => g is PlugInGroup);
                Assert.Contains (dialog.Groups, g => "PresentationGroupPanel" == g.GetType ().Name);
                Assert.All (dialog.Groups, g => Assert.True (g.Width >= g.ContentPanel.PreferredSize.Width && g.Width > 1));
            }
            finally
            {
                HostSession.ProcessKeyin ("VAD CLOSE");
                HostSession.DefineConfigurationVariable ("MS_VIEWATTRIBUTES_PLUGINASSEMBLIES", "");
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants (Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants (child))
                    yield return grandChild;
            }
        }
    }

    /// <summary>A plug-in group as an add-in gives the dialog.</summary>
    [ViewAttributesPlugin]
    public class PlugInGroup : ViewAttributesGroupPanel
    {
        public PlugInGroup ()
        {
            Title = "Plug-in";
            ContentPanel.Controls.Add (new Label { Text = "Plug-in setting", AutoSize = true });
        }
    }
}
