using System.Windows.Forms;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>A label that passes its mouse input to its parent while the parent is mouse transparent.</summary>
    public class MouseTransparentLabel : Label, IMouseTransparent
    {
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_NCHITTEST answered with HTTRANSPARENT.
            if (m.Msg == 0x0084 && IsMouseTransparent)
                m.Result = new System.IntPtr(-1);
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
