namespace Bentley.topoGRAPH.Dialogs.Surveying.Preliminary
{
    partial class DlgPreliminary
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPreliminary));
            this.buttonCalculate = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.checkAngles = new System.Windows.Forms.CheckBox();
            this.checkDistancesElevations = new System.Windows.Forms.CheckBox();
            this.checkSDEquipment = new System.Windows.Forms.CheckBox();
            this.upDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.upDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCalculate
            // 
            resources.ApplyResources(this.buttonCalculate, "buttonCalculate");
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.buttonCalculate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // checkAngles
            // 
            resources.ApplyResources(this.checkAngles, "checkAngles");
            this.checkAngles.Name = "checkAngles";
            this.checkAngles.UseVisualStyleBackColor = true;
            this.checkAngles.CheckedChanged += new System.EventHandler(this.checkAngles_CheckedChanged);
            // 
            // checkDistancesElevations
            // 
            resources.ApplyResources(this.checkDistancesElevations, "checkDistancesElevations");
            this.checkDistancesElevations.Name = "checkDistancesElevations";
            this.checkDistancesElevations.UseVisualStyleBackColor = true;
            this.checkDistancesElevations.CheckedChanged += new System.EventHandler(this.checkDistancesElevations_CheckedChanged);
            // 
            // checkSDEquipment
            // 
            resources.ApplyResources(this.checkSDEquipment, "checkSDEquipment");
            this.checkSDEquipment.Name = "checkSDEquipment";
            this.checkSDEquipment.UseVisualStyleBackColor = true;
            this.checkSDEquipment.CheckedChanged += new System.EventHandler(this.checkSDEquipment_CheckedChanged);
            // 
            // upDown
            // 
            resources.ApplyResources(this.upDown, "upDown");
            this.upDown.Minimum = new decimal(new int[] {2,0,0,0});
            this.upDown.Name = "upDown";
            this.upDown.Value = new decimal(new int[] {2,0,0,0});
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.checkAngles);
            this.uiGroupBox1.Controls.Add(this.checkDistancesElevations);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.WhidbeyToolWindow;
            // 
            // DlgPreliminary
            // 
            this.AcceptButton = this.buttonCalculate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.upDown);
            this.Controls.Add(this.checkSDEquipment);
            this.Controls.Add(this.buttonCalculate);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPreliminary";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgPreliminary_Load);
            ((System.ComponentModel.ISupportInitialize)(this.upDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton buttonCalculate;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.CheckBox checkAngles;
        private System.Windows.Forms.CheckBox checkDistancesElevations;
        private System.Windows.Forms.CheckBox checkSDEquipment;
        private System.Windows.Forms.NumericUpDown upDown;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
    }
}
