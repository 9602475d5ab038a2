using System;
using System.Windows.Forms;
using Bentley.MicroStation.Print;

namespace PrinterConfigurationEditor
{
    /// <summary>
    /// Asks which printer driver a new printer configuration is for.
    /// </summary>
    internal sealed class NewPrinterCfgForm : Form
    {
        static readonly PrinterDriver[] s_drivers = new PrinterDriver[] {
            PrinterDriver.CALS, PrinterDriver.DPR, PrinterDriver.HPGL, PrinterDriver.HPGL2, PrinterDriver.LORIP,
            PrinterDriver.PDF, PrinterDriver.PostScript, PrinterDriver.SystemPrinter, PrinterDriver.TIFF };

        private ListBox listBoxDrivers;
        private Button buttonOK;
        private Button buttonCancel;

        internal NewPrinterCfgForm()
        {
            InitializeComponent();

            foreach (PrinterDriver driver in s_drivers)
                listBoxDrivers.Items.Add(PrinterConfigurationUtil.GetDriverLongNameFromEnum(driver));
            listBoxDrivers.SelectedIndex = 0;
        }

        /// <summary>The driver picked in the list.</summary>
        internal PrinterDriver SelectedDriver
        {
            get { return s_drivers[listBoxDrivers.SelectedIndex]; }
        }

        private void InitializeComponent()
        {
            this.listBoxDrivers = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxDrivers
            // 
            this.listBoxDrivers.Location = new System.Drawing.Point(12, 12);
            this.listBoxDrivers.Name = "listBoxDrivers";
            this.listBoxDrivers.Size = new System.Drawing.Size(260, 160);
            this.listBoxDrivers.TabIndex = 0;
            this.listBoxDrivers.DoubleClick += new System.EventHandler(this.listBoxDrivers_DoubleClick);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(116, 184);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 184);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // NewPrinterCfgForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 219);
            this.Controls.Add(this.listBoxDrivers);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewPrinterCfgForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = MyApp.GetLocalizedString("AppTitle");
            this.ResumeLayout(false);
        }

        private void listBoxDrivers_DoubleClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
