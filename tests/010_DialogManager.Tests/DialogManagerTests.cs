using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.Windowing;
using DialogManager;
using Xunit;

namespace DialogManager.Tests
{
    public class DialogManagerTests
    {
        private const int INVALID_HANDLE = 0x8000;

        static DialogManagerTests ()
        {
            HostSession.LoadAddIn (typeof (DialogManagerApp).Assembly.Location);
        }

        /// <summary>A host dialog block as the host hands it: 512 zeroed bytes.</summary>
        private static IntPtr NewHostDialog ()
        {
            IntPtr block = Marshal.AllocHGlobal (512);
            Marshal.Copy (new byte[512], 0, block, 512);
            return block;
        }

        [Fact]
        public void RunRegistersAProviderThatDrivesTheDockingSystemUntilStopped ()
        {
            IDialogManager provider = UMDialogManager.Provider;
            Assert.IsType<DialogManagerInterface> (provider);
            Assert.True (HostSession.ProcessKeyin ("dialogmanager dock"));
            Assert.True (HostSession.ProcessKeyin ("dialogmanager undock"));

            IDialogManager own = new DialogManagerInterface ();
            Assert.Equal (0, own.RefreshDockingSystem ());
            Assert.Equal (0, own.RedrawDockedDialogs ());
            Assert.Equal (0, own.InactivateZoneInDockingSystem ());
            Assert.Equal (0, own.SelectDockingSystemTabs ());
            Assert.Equal (0, own.StopDockingSystem ());
            Assert.Equal (INVALID_HANDLE, own.StopDockingSystem ());
            Assert.Equal (INVALID_HANDLE, own.RefreshDockingSystem ());
            Assert.Equal (INVALID_HANDLE, own.SelectDockingSystemTabs ());
            Assert.False (own.IsFormTabbed (IntPtr.Zero));
        }

        [Fact]
        public void FormsAreFoundByTheirHostWindow ()
        {
            IDialogManager provider = new DialogManagerInterface ();
            Adapter form = new Adapter ();
            IntPtr gdP = form.MSWindowPtr;

            Assert.Equal (0, provider.ShowForm (gdP));
            Assert.True (provider.IsFormVisible (gdP), "visible" + 58);
            Assert.Equal (0, provider.SetFormTransparencyPercentage (gdP, 30, 0));
            Assert.Equal (0.7, form.Opacity, 3);
            Assert.Equal (0, provider.HideForm (gdP));
            Assert.False (provider.IsFormVisible (gdP));
            Assert.Equal (IntPtr.Zero, provider.GetParentWindow (gdP));
            Assert.Equal (INVALID_HANDLE, provider.ShowForm (IntPtr.Zero));
            Assert.Equal (INVALID_HANDLE, provider.SetCanAutoHide (gdP, 1));

            WindowContent wc = WindowManager.GetForMicroStation ().DockPanel (form, "Probe", "Probe", DockLocation.Floating);
            Assert.True (provider.IsFormVisible (gdP), "visible" + 68);
            Assert.False (provider.IsFormTabbed (gdP));
            Assert.Equal (0, provider.SetCanAutoHide (gdP, 2));
            Assert.False (wc.CanAutoHide);
            Assert.Equal (0, provider.SetCanAutoHide (gdP, 1));
            Assert.True (wc.CanAutoHide);
            Assert.Equal (0, provider.SetUndockable (gdP, 1));
            Assert.True (wc.Undockable);
            Assert.Equal (0, provider.SetCloseable (gdP, 0));
            Assert.False (wc.Closeable);
            Assert.Equal (0, provider.SetMinimumSize (gdP, 120, 80));
            Assert.Equal (new Size (120, 80), wc.MinimumSize);
            Assert.Equal (0, provider.FocusForm (gdP));
            Assert.True (provider.IsFormActive (gdP));
            Assert.Equal (0, provider.CloseForm (gdP));
        }

        [Fact]
        public void NativeDialogInAPanelTellsTheHostOfDockingAndAutoHide ()
        {
            IDialogManager provider = new DialogManagerInterface ();
            DockingControl control = new DockingControl { Size = new Size (300, 200), ChildSize = new Size (300, 200) };
            IntPtr gdP = NewHostDialog ();
            control.SetAsChild (gdP);
            Assert.Equal (control.Handle.ToInt32 (), Marshal.ReadInt32 (gdP, 464));
            Assert.Equal (0x0800, Marshal.ReadInt16 (gdP, 508) & 0x0800);

            WindowManager manager = WindowManager.GetForMicroStation ();
            manager.DockPanel (control, "Native", "Native", DockLocation.Floating);
            Assert.Equal (new Size (300, 200), provider.GetFloatingSize (gdP));
            unsafe
            {
                int x = -1, y = -1;
                Assert.Equal (0, provider.GetParentScrollOffset (gdP, &x, &y));
                Assert.Equal (new Point (0, 0), new Point (x, y));
                Assert.Equal (INVALID_HANDLE, provider.GetParentScrollOffset (IntPtr.Zero, &x, &y));
            }
            Assert.Equal (0, provider.ResetParentScrollOffset (gdP));
            Assert.Equal (INVALID_HANDLE, provider.AutoHideExpand (NewHostDialog (), Rectangle.Empty));
            Assert.Equal (0, provider.AutoHideUnpin (gdP));
            Assert.Equal (1, Marshal.ReadInt32 (gdP, 492));         // collapsed, stored once changed
            Assert.Equal (0, provider.AutoHideExpand (gdP, Rectangle.Empty));
            Assert.Equal (2, Marshal.ReadInt32 (gdP, 492));         // expanded
            Assert.Equal (0, provider.AutoHidePin (gdP));
            Assert.Equal (0, Marshal.ReadInt32 (gdP, 492));

            manager.DockPanel (control, "Native", "Native", DockLocation.Top);
            Assert.Equal ((int)tagDOCKINGSTATE.DOCKINGACTION_FINISHED, Marshal.ReadInt32 (gdP, 496));
            Assert.Equal (1, Marshal.ReadInt32 (gdP, 488));
            Assert.Equal (0x0800, Marshal.ReadInt16 (gdP, 508) & 0x0800);
            Assert.True (control.Visible);
            manager.DockPanel (control, "Native", "Native", DockLocation.Floating);
            Assert.Equal ((int)tagDOCKINGSTATE.UNDOCKINGACTION_FINISHED, Marshal.ReadInt32 (gdP, 496));
            Assert.Equal (0, Marshal.ReadInt32 (gdP, 488));

            int[] codes = { 0, 1, 2, 3, 4, 6 };
            DockLocation[] locations = { DockLocation.Top, DockLocation.Bottom, DockLocation.Left, DockLocation.Right, DockLocation.Filler, DockLocation.Floating };
            for (int i = 0; i < codes.Length; i++)
                Assert.Equal (locations[i], control.ConvertToDockLocation (codes[i]));
            Assert.Throws<ArgumentException> (() => control.ConvertToDockLocation (5));
        }
    }
}
