using System;
using System.Windows.Forms;

namespace Bentley.PointCloud
    {
#pragma warning disable 1591    // Disable warning for missing XML comment for non-public type or member
    internal class CustomTabControl : TabControl
        {
        private const int TCM_ADJUSTRECT = 0x1328;

        // Class that overrides the TabControl class to remove the tab
        // header selection.
        protected override void WndProc(ref Message msg)
            {
            // With one tab or none, TCM_ADJUSTRECT is answered here without the base handler, so
            // the page rectangle is never shrunk for the header and the tab strip stays hidden.
            if (TCM_ADJUSTRECT == msg.Msg && TabCount <= 1)
                {
                IntPtr wparam = new IntPtr(1); // No management of the header.
                msg.Result = wparam;
                }
            else
                {
                base.WndProc(ref msg);
                }
            }
        }
    }
