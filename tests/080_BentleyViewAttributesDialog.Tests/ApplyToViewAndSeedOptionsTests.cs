using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.CadInputQueue;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.ViewAttributesDialog.Core;
using Xunit;

namespace Bentley.ViewAttributesDialog.Tests
{
    /// <summary>The apply-to-view tool and the view seed options group, run as a user runs them.</summary>
    public class ApplyToViewAndSeedOptionsTests
    {
        [DllImport ("libustation.so")]
        private static extern unsafe int mdlView_getFlags (byte* flags, int viewIndex);

        [DllImport ("libustation.so")]
        private static extern int mdlView_getClipVolumeAttribute (int viewIndex, int direction, int attribute);

        [DllImport ("libustation.so", CharSet = CharSet.Unicode)]
        private static extern int mdlView_getSeedOption (int viewIndex, int option, StringBuilder buffer, int size);

        [DllImport ("libustation.so", CharSet = CharSet.Unicode)]
        private static extern int mdlView_setSeedOption (int viewIndex, int option, string value);

        public ApplyToViewAndSeedOptionsTests ()
        {
            if (!HostSession.IsAddInLoaded ("VAD"))
                HostSession.LoadAddIn (typeof (ViewAttributesDialogAddIn).Assembly.Location);
        }

        private static unsafe uint FlagBits (int viewIndex)
        {
            byte* flags = stackalloc byte[64];
            Assert.Equal (0, mdlView_getFlags (flags, viewIndex));
            return *(uint*) flags;
        }

        [Fact]
        public void ApplyToViewToolCopiesTheSourceViewToThePickedView ()
        {
            HostSession.ProcessKeyin ("VAD SETATTRIBUTE 1 GRID true");
            HostSession.ProcessKeyin ("VAD SETCLIPVOLUMEATTRIBUTE 1 Backward Locate On");
            Assert.True (HostSession.ProcessKeyin ("VAD INSTALLAPPLYTOVIEWTOOL 1"));
            Assert.True (PlacementCommand.IsActive);
            CadInput.SendDataPoint (new DPoint3d (), 3); // view 3 is index 2
            Assert.False (PlacementCommand.IsActive);
            Assert.Equal (FlagBits (1), FlagBits (2));
            Assert.Equal (1, mdlView_getClipVolumeAttribute (2, 1, 2));
        }

        [Fact]
        public void ViewSeedOptionsGroupWritesTheViewAndFollowsOutsideChangesOnReload ()
        {
            ViewAttributesDialogAddIn addIn = ViewAttributesDialogAddIn.Instance;
            if (addIn.IsDialogOpen ())
                HostSession.ProcessKeyin ("VAD CLOSE");
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 2");
            ViewAttributesGroupPanel group = addIn.Dialog.Groups.First (g => g.GetType ().Name == "ViewSeedOptionsGroupPanel");
            group.DisplayState = GroupDisplayState.Expanded;
            TabPage page = group.ContentPanel.Controls.OfType<TabControl> ().Single ().TabPages[0];
            ComboBox[] pickers = page.Controls[0].Controls.OfType<ComboBox> ().ToArray ();

            pickers[1].Items.Add ("Civil");
            pickers[1].SelectedIndex = 0;
            StringBuilder value = new StringBuilder (128);
            mdlView_getSeedOption (2, 1, value, value.Capacity);
            Assert.Equal ("Civil", value.ToString ());

            mdlView_setSeedOption (2, 2, "Design");
            Assert.True (HostSession.ProcessKeyin ("VAD RELOADDIALOG 2"));
            Assert.Equal ("Design", pickers[2].Text);
            HostSession.ProcessKeyin ("VAD CLOSE");
        }
    }
}
