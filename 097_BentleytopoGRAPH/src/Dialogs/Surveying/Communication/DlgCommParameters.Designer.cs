namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    partial class DlgCommParameters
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCommParameters));
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem1 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem2 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem3 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem4 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem5 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem6 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem7 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem8 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem9 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem10 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem11 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem12 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem13 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem14 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem15 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem16 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem17 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem18 = new Janus.Windows.EditControls.UIComboBoxItem();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.comboStopBits = new Janus.Windows.EditControls.UIComboBox();
            this.labelStopbits = new System.Windows.Forms.Label();
            this.comboParity = new Janus.Windows.EditControls.UIComboBox();
            this.labelParity = new System.Windows.Forms.Label();
            this.comboDataBits = new Janus.Windows.EditControls.UIComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBaudRates = new Janus.Windows.EditControls.UIComboBox();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.comboSerialPortNumber = new Janus.Windows.EditControls.UIComboBox();
            this.labelSerialPortNumber = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // comboStopBits
            // 
            uiComboBoxItem1.FormatStyle.Alpha = 0;
            uiComboBoxItem1.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem1, "uiComboBoxItem1");
            uiComboBoxItem2.FormatStyle.Alpha = 0;
            uiComboBoxItem2.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem2, "uiComboBoxItem2");
            uiComboBoxItem3.FormatStyle.Alpha = 0;
            uiComboBoxItem3.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem3, "uiComboBoxItem3");
            this.comboStopBits.Items.AddRange(new Janus.Windows.EditControls.UIComboBoxItem[] {
            uiComboBoxItem1,
            uiComboBoxItem2,
            uiComboBoxItem3});
            resources.ApplyResources(this.comboStopBits, "comboStopBits");
            this.comboStopBits.Name = "comboStopBits";
            // 
            // labelStopbits
            // 
            resources.ApplyResources(this.labelStopbits, "labelStopbits");
            this.labelStopbits.BackColor = System.Drawing.Color.Transparent;
            this.labelStopbits.Name = "labelStopbits";
            // 
            // comboParity
            // 
            uiComboBoxItem4.FormatStyle.Alpha = 0;
            uiComboBoxItem4.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem4, "uiComboBoxItem4");
            uiComboBoxItem5.FormatStyle.Alpha = 0;
            uiComboBoxItem5.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem5, "uiComboBoxItem5");
            uiComboBoxItem6.FormatStyle.Alpha = 0;
            uiComboBoxItem6.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem6, "uiComboBoxItem6");
            this.comboParity.Items.AddRange(new Janus.Windows.EditControls.UIComboBoxItem[] {
            uiComboBoxItem4,
            uiComboBoxItem5,
            uiComboBoxItem6});
            resources.ApplyResources(this.comboParity, "comboParity");
            this.comboParity.Name = "comboParity";
            // 
            // labelParity
            // 
            resources.ApplyResources(this.labelParity, "labelParity");
            this.labelParity.BackColor = System.Drawing.Color.Transparent;
            this.labelParity.Name = "labelParity";
            // 
            // comboDataBits
            // 
            uiComboBoxItem7.FormatStyle.Alpha = 0;
            uiComboBoxItem7.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem7, "uiComboBoxItem7");
            uiComboBoxItem8.FormatStyle.Alpha = 0;
            uiComboBoxItem8.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem8, "uiComboBoxItem8");
            this.comboDataBits.Items.AddRange(new Janus.Windows.EditControls.UIComboBoxItem[] {
            uiComboBoxItem7,
            uiComboBoxItem8});
            resources.ApplyResources(this.comboDataBits, "comboDataBits");
            this.comboDataBits.Name = "comboDataBits";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // comboBaudRates
            // 
            uiComboBoxItem9.FormatStyle.Alpha = 0;
            uiComboBoxItem9.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem9, "uiComboBoxItem9");
            uiComboBoxItem10.FormatStyle.Alpha = 0;
            uiComboBoxItem10.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem10, "uiComboBoxItem10");
            uiComboBoxItem11.FormatStyle.Alpha = 0;
            uiComboBoxItem11.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem11, "uiComboBoxItem11");
            uiComboBoxItem12.FormatStyle.Alpha = 0;
            uiComboBoxItem12.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem12, "uiComboBoxItem12");
            uiComboBoxItem13.FormatStyle.Alpha = 0;
            uiComboBoxItem13.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem13, "uiComboBoxItem13");
            uiComboBoxItem14.FormatStyle.Alpha = 0;
            uiComboBoxItem14.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem14, "uiComboBoxItem14");
            uiComboBoxItem15.FormatStyle.Alpha = 0;
            uiComboBoxItem15.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem15, "uiComboBoxItem15");
            uiComboBoxItem16.FormatStyle.Alpha = 0;
            uiComboBoxItem16.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem16, "uiComboBoxItem16");
            uiComboBoxItem17.FormatStyle.Alpha = 0;
            uiComboBoxItem17.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem17, "uiComboBoxItem17");
            uiComboBoxItem18.FormatStyle.Alpha = 0;
            uiComboBoxItem18.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem18, "uiComboBoxItem18");
            this.comboBaudRates.Items.AddRange(new Janus.Windows.EditControls.UIComboBoxItem[] {
            uiComboBoxItem9,
            uiComboBoxItem10,
            uiComboBoxItem11,
            uiComboBoxItem12,
            uiComboBoxItem13,
            uiComboBoxItem14,
            uiComboBoxItem15,
            uiComboBoxItem16,
            uiComboBoxItem17,
            uiComboBoxItem18});
            resources.ApplyResources(this.comboBaudRates, "comboBaudRates");
            this.comboBaudRates.Name = "comboBaudRates";
            // 
            // labelBaudRate
            // 
            resources.ApplyResources(this.labelBaudRate, "labelBaudRate");
            this.labelBaudRate.BackColor = System.Drawing.Color.Transparent;
            this.labelBaudRate.Name = "labelBaudRate";
            // 
            // comboSerialPortNumber
            // 
            resources.ApplyResources(this.comboSerialPortNumber, "comboSerialPortNumber");
            this.comboSerialPortNumber.Name = "comboSerialPortNumber";
            this.comboSerialPortNumber.SelectedIndexChanged += new System.EventHandler(this.comboSerialPortNumber_SelectedIndexChanged);
            // 
            // labelSerialPortNumber
            // 
            resources.ApplyResources(this.labelSerialPortNumber, "labelSerialPortNumber");
            this.labelSerialPortNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelSerialPortNumber.Name = "labelSerialPortNumber";
            // 
            // DlgCommParameters
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboStopBits);
            this.Controls.Add(this.labelStopbits);
            this.Controls.Add(this.comboParity);
            this.Controls.Add(this.labelParity);
            this.Controls.Add(this.comboDataBits);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBaudRates);
            this.Controls.Add(this.labelBaudRate);
            this.Controls.Add(this.comboSerialPortNumber);
            this.Controls.Add(this.labelSerialPortNumber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCommParameters";
            this.Load += new System.EventHandler(this.DlgCommParameters_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIComboBox comboStopBits;
        private System.Windows.Forms.Label labelStopbits;
        private Janus.Windows.EditControls.UIComboBox comboParity;
        private System.Windows.Forms.Label labelParity;
        private Janus.Windows.EditControls.UIComboBox comboDataBits;
        private System.Windows.Forms.Label label3;
        private Janus.Windows.EditControls.UIComboBox comboBaudRates;
        private System.Windows.Forms.Label labelBaudRate;
        private Janus.Windows.EditControls.UIComboBox comboSerialPortNumber;
        private System.Windows.Forms.Label labelSerialPortNumber;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
    }
}
