using System;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.DlgBasic
{
    /// <summary>
    /// Base form of the dialogs. A dialog shown again opens where it was last closed: its place,
    /// size and state are kept in the application settings under the form's Name.
    /// </summary>
    public class DlgParent : Form
    {
        public DlgParent()
        {
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!this.DesignMode && AppCfg.Instance != null && !string.IsNullOrEmpty(this.Name))
            {
                CPDialogCfg cfg = AppCfg.Instance.ReadDlgCfg(this.Name);
                if (cfg != null)
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = cfg.Location;
                    if (this.FormBorderStyle == FormBorderStyle.Sizable || this.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                    {
                        this.Size = cfg.Size;
                        if (cfg.State != FormWindowState.Minimized)
                            this.WindowState = cfg.State;
                    }
                }
            }
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && AppCfg.Instance != null && !string.IsNullOrEmpty(this.Name))
            {
                // A maximized form keeps the place and size it goes back to.
                bool normal = this.WindowState == FormWindowState.Normal;
                AppCfg.Instance.WriteDlgCfg(this.Name, normal ? this.Location : this.RestoreBounds.Location,
                    normal ? this.Size : this.RestoreBounds.Size, this.WindowState);
            }
        }
    }
}
