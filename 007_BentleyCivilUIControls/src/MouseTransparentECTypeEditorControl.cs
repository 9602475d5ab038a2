using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// An EC type editor that lets the mouse through to the window beneath while its parent is mouse transparent.
    /// </summary>
    [ToolboxItem(false)]
    public class MouseTransparentECTypeEditorControl : ECTypeEditorControl, IMouseTransparent
    {
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_NCHITTEST answered HTTRANSPARENT.
            if (m.Msg == 0x0084 && IsMouseTransparent)
            {
                m.Result = new IntPtr(-1);
            }
        }

        public bool IsMouseTransparent
        {
            get
            {
                IMouseTransparent mouseTransparent = this.Parent as IMouseTransparent;
                return (mouseTransparent != null) && mouseTransparent.IsMouseTransparent;
            }
        }
    }
}
