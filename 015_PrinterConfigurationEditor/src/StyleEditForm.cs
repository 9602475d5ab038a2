using System;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;

namespace PrinterConfigurationEditor
{
    /// <summary>
    /// Form dialog class for editing the run lengths and the no-hardware flag of the selected styles.
    /// </summary>
    internal sealed class StyleEditForm : Bentley.MicroStation.WinForms.Adapter
    {
        private Label labelRunLengths;
        private TextBox textBoxRunLengths;
        private CheckBox checkBoxNoHardware;
        private Button buttonOK;
        private Button buttonCancel;

        internal StyleEditForm()
        {
            InitializeComponent();

            // The first selected style fills the fields.
            if (0 == MyApp.Form.listViewStyles.SelectedIndices.Count)
                return;

            int index = MyApp.Form.listViewStyles.SelectedIndices[0];
            IECPropertyValue propValue = MyApp.Doc.Instance.GetPropertyValue(String.Format("Styles[{0}].RunLengths", index));
            if (propValue != null && !propValue.IsNull)
                textBoxRunLengths.Text = propValue.StringValue;
            propValue = MyApp.Doc.Instance.GetPropertyValue(String.Format("Styles[{0}].NoHardware", index));
            checkBoxNoHardware.Checked = propValue != null && !propValue.IsNull && 1 == propValue.IntValue;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            double[] runLengths = new double[32];
            if (0 == Bentley.MicroStation.Print.PrinterConfigurationUtil.GetDoubleArrayFromString(textBoxRunLengths.Text, 32, " ", true, runLengths))
                return;

            foreach (int index in MyApp.Form.listViewStyles.SelectedIndices)
            {
                MyApp.Doc.Instance[String.Format("Styles[{0}].RunLengths", index)].StringValue = textBoxRunLengths.Text;
                IECPropertyValue noHardware = MyApp.Doc.Instance.GetPropertyValue(String.Format("Styles[{0}].NoHardware", index));
                if (null != noHardware)
                    noHardware.IntValue = checkBoxNoHardware.Checked ? 1 : 0;

                string[] rowStrings = MyApp.Form.GetStyleRowStringsFromDocument(index);
                for (int i = 0; i < rowStrings.Length; i++)
                    MyApp.Form.listViewStyles.Items[index].SubItems[i].Text = rowStrings[i];
            }
        }

        private void InitializeComponent()
        {
            this.labelRunLengths = new System.Windows.Forms.Label();
            this.textBoxRunLengths = new System.Windows.Forms.TextBox();
            this.checkBoxNoHardware = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelRunLengths
            // 
            this.labelRunLengths.Location = new System.Drawing.Point(12, 12);
            this.labelRunLengths.Name = "labelRunLengths";
            this.labelRunLengths.Size = new System.Drawing.Size(100, 20);
            this.labelRunLengths.Text = "On/Off Pattern:";
            // 
            // textBoxRunLengths
            // 
            this.textBoxRunLengths.Location = new System.Drawing.Point(116, 12);
            this.textBoxRunLengths.Name = "textBoxRunLengths";
            this.textBoxRunLengths.Size = new System.Drawing.Size(156, 20);
            this.textBoxRunLengths.TabIndex = 0;
            // 
            // checkBoxNoHardware
            // 
            this.checkBoxNoHardware.Location = new System.Drawing.Point(12, 40);
            this.checkBoxNoHardware.Name = "checkBoxNoHardware";
            this.checkBoxNoHardware.Size = new System.Drawing.Size(260, 20);
            this.checkBoxNoHardware.TabIndex = 1;
            this.checkBoxNoHardware.Text = "No Hardware";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(116, 72);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 72);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // StyleEditForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 107);
            this.Controls.Add(this.labelRunLengths);
            this.Controls.Add(this.textBoxRunLengths);
            this.Controls.Add(this.checkBoxNoHardware);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "StyleEditForm";
            this.Text = MyApp.GetLocalizedString("AppTitle");
            this.ResumeLayout(false);
        }
    }
}
