using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Import
{
    /// <summary>
    /// Asks the name of the field book a job of an imported .MED file becomes. The job's name is
    /// offered; OK is taken only for a name that no field book of the project has yet.
    /// </summary>
    public class DlgImportFieldbook : DlgParent
    {
        private readonly List<string> existingNames;
        private readonly TextBox editName = new TextBox();

        public DlgImportFieldbook(string surveyPath, List<string> existingNames, CPGraphDocSurveyFieldBook fieldbookDoc, string jobName, string equipment, DateTime date)
        {
            this.existingNames = existingNames ?? new List<string>();
            this.Name = "DlgImportFieldbook";
            this.Text = SurveyStringTable.newFieldbookCreation;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = this.MaximizeBox = false;
            this.ClientSize = new Size(360, 150);

            Label labelName = new Label { Text = SurveyStringTable.Name, Location = new Point(12, 15), AutoSize = true };
            editName.Location = new Point(120, 12);
            editName.Width = 228;
            editName.Text = jobName;
            Label labelJob = new Label { Text = string.Format("{0}  {1:d}  {2}", equipment, date, surveyPath), Location = new Point(12, 50), AutoSize = true };

            Button buttonOk = new Button { Text = "OK", Location = new Point(192, 110), DialogResult = DialogResult.None };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(273, 110), DialogResult = DialogResult.Cancel };
            buttonOk.Click += buttonOk_Click;
            this.Controls.AddRange(new Control[] { labelName, editName, labelJob, buttonOk, buttonCancel });
            this.AcceptButton = buttonOk;
            this.CancelButton = buttonCancel;
        }

        public string FieldBookName { get; private set; }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string name = editName.Text.Trim();
            if (name.Length == 0 || existingNames.Contains(name))
            {
                editName.Focus();
                editName.SelectAll();
                return;
            }
            FieldBookName = name;
            this.DialogResult = DialogResult.OK;
        }
    }
}
