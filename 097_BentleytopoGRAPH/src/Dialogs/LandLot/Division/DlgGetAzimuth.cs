/*
 * Asks the user for a single azimuth, prefilled from a given value, and exposes the entry as
 * Azimuth once OK is pressed; an invalid entry keeps the dialog from closing with an OK result.
 */
using System;
using CPControls;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    /// <summary>
    ///     Dialogo para pegar azimute.
    /// </summary>
    public class DlgGetAzimuth : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private CPAngleEditBox editAzimuth;
        private System.Windows.Forms.Label labelAzimuth;

        public CPAngle Azimuth { get; set; }

        public DlgGetAzimuth(CPAzimuth value)
        {
            InitializeComponent();
            // The azimuth is converted to its angle form because the edit box holds a CPAngle.
            editAzimuth.SetValue((CPAngle)value);
        }

        private void DlgGetAzimuth_Load(object sender, System.EventArgs e)
        {
        }

        private void btOk_Click(object sender, System.EventArgs e)
        {
            // Azimuth is stored before the check, so it holds the entered value even when that
            // value is invalid.
            Azimuth = editAzimuth.Value;
            if (!Azimuth.IsValid())
            {
                // Replaces the OK result set by the button so the dialog stays open and the user
                // can correct the entry.
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !ReferenceEquals(components, null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (DlgGetAzimuth));
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.editAzimuth = new CPControls.CPAngleEditBox();
            this.labelAzimuth = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Visio2013;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Visio2013;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // editAzimuth
            // 
            resources.ApplyResources(this.editAzimuth, "editAzimuth");
            this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAzimuth.Decimals = 0;
            this.editAzimuth.Name = "editAzimuth";
            this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // labelAzimuth
            // 
            resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
            this.labelAzimuth.Name = "labelAzimuth";
            // 
            // DlgGetAzimuth
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.editAzimuth);
            this.Controls.Add(this.labelAzimuth);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgGetAzimuth";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgGetAzimuth_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
