using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace PrintOrganizer
{
    /// <summary>
    /// Printer setup: picks the printer driver configuration file (a new printer) and, for a
    /// system printer, the copies it prints (new device settings of the same printer).
    /// </summary>
    internal class PrinterSetupDialog : Form
    {
        private IPrinter m_printer;
        private bool m_isNewPrinter;
        private bool m_isNewDeviceInfo;
        private int m_copies = 1;

        private TextBox m_textboxPltcfgFile;
        private Button m_btnBrowse;
        private NumericUpDown m_spinCopies;
        private Button m_btnOK;
        private Button m_btnCancel;

        public PrinterSetupDialog(IPrinter printer, DialogType dialogType)
        {
            m_printer = printer;
            InitializeComponent(dialogType);
        }

        /// <summary>The printer the dialog ends with: the one it was given or, after a new pick, the new one.</summary>
        public IPrinter Printer
        {
            get { return m_printer; }
        }

        public bool IsNewPrinter
        {
            get { return m_isNewPrinter; }
        }

        public bool IsNewDeviceInfo
        {
            get { return m_isNewDeviceInfo; }
        }

        public int Copies
        {
            get { return m_copies; }
            set { m_copies = Math.Max(1, value); m_spinCopies.Value = Math.Min(m_copies, (int)m_spinCopies.Maximum); }
        }

        private void InitializeComponent(DialogType dialogType)
        {
            Text = LocalizableStrings.TOOLTIP_OpenPrinterSetup;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 110);

            Label labelFile = new Label();
            labelFile.Text = LocalizableStrings.LABEL_DialogTitleSelectDriverFile;
            labelFile.Location = new Point(10, 12);
            labelFile.AutoSize = true;

            m_textboxPltcfgFile = new TextBox();
            m_textboxPltcfgFile.Location = new Point(10, 32);
            m_textboxPltcfgFile.Size = new Size(350, 20);
            FileSpec prncfg = null == m_printer ? null : m_printer.PrncfgFspec;
            m_textboxPltcfgFile.Text = null == prncfg ? string.Empty : prncfg.GetHfsOrUfs();

            m_btnBrowse = new Button();
            m_btnBrowse.Text = LocalizableStrings.LABEL_Browse;
            m_btnBrowse.Location = new Point(370, 30);
            m_btnBrowse.Size = new Size(80, 24);
            m_btnBrowse.Click += new EventHandler(Browse_Click);

            m_spinCopies = new NumericUpDown();
            m_spinCopies.Location = new Point(10, 70);
            m_spinCopies.Size = new Size(60, 20);
            m_spinCopies.Minimum = 1;
            m_spinCopies.Maximum = null == m_printer ? 1 : Math.Max(1, m_printer.MaxCopies);
            // Only a system printer that prints copies itself takes them here.
            m_spinCopies.Visible = DialogType.Print == dialogType && null != m_printer && m_printer.SupportsCopies;

            m_btnOK = new Button();
            m_btnOK.Text = "OK";
            m_btnOK.Location = new Point(290, 70);
            m_btnOK.Size = new Size(75, 24);
            m_btnOK.Click += new EventHandler(OK_Click);

            m_btnCancel = new Button();
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Location = new Point(375, 70);
            m_btnCancel.Size = new Size(75, 24);
            m_btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
            Controls.AddRange(new Control[] { labelFile, m_textboxPltcfgFile, m_btnBrowse, m_spinCopies, m_btnOK, m_btnCancel });
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            FileSpec picked = Utilities.PickPltcfgFile(this, new FileSpec(m_textboxPltcfgFile.Text, true), PltcfgTypeFilter.Universal, true);
            if (null != picked)
                m_textboxPltcfgFile.Text = picked.GetHfsOrUfs();
        }

        /// <summary>
        /// Another configuration file makes a new printer (the dialog's printer is released);
        /// other copies are new device settings of the same printer.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            string file = m_textboxPltcfgFile.Text.Trim();
            FileSpec prncfg = null == m_printer ? null : m_printer.PrncfgFspec;
            if (file.Length > 0 && (null == prncfg || !string.Equals(file, prncfg.GetHfsOrUfs(), StringComparison.OrdinalIgnoreCase)))
            {
                IPrinter newPrinter = App.PrintManager.CreatePrinter();
                if (!newPrinter.InitializeFromPrncfgFile(new FileSpec(file, true)))
                {
                    newPrinter.Release();
                    MessageBox.Show(this, Utilities.FormatString("MESSAGE_InvalidPltcfgFile", file), LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (null != m_printer)
                    m_printer.Release();
                m_printer = newPrinter;
                m_isNewPrinter = true;
            }
            if (m_spinCopies.Visible && (int)m_spinCopies.Value != m_copies)
            {
                m_copies = (int)m_spinCopies.Value;
                m_printer.SystemPrinterCopies = m_copies;
                m_isNewDeviceInfo = true;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
