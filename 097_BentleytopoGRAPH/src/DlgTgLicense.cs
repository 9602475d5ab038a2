using System.Drawing;
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;

namespace Bentley.topoGRAPH
{
    /// <summary>
    /// Debug view of the licence as the licensing proxy reports it (tg debug license).
    /// </summary>
    public class DlgTgLicense : Form
    {
        public DlgTgLicense()
        {
            this.Name = "DlgTgLicense";
            this.Text = "License";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(360, 170);

            Label info = new Label();
            info.SetBounds(10, 10, 340, 115);
            info.Text = "Status: " + TGLicensingProxy.TgLicenseStatus
                + "\nProject license: " + TGLicensingProxy.IsProjectLicense
                + "\nAcademic license: " + TGLicensingProxy.IsAcademicLicense
                + "\nTrial expired: " + TGLicensingProxy.IsTgTrialExpired
                + "\nDays until disabled: " + TGLicensingProxy.DaysUntilDisabled
                + "\nHost: " + TGLicensingProxy.Hostname;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(270, 135, 80, 24);
            this.Controls.Add(info);
            this.Controls.Add(ok);
            this.AcceptButton = ok;
            this.CancelButton = ok;
        }
    }
}
