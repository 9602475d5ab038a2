using System;
using System.Windows.Forms;

namespace Bentley
{
    /// <summary>
    /// Asks whether a document is opened read-only or for editing.
    /// </summary>
    public class ViewForm : Form
    {
        private Action action = Action.View;

        public ViewForm(string strFile, string strFrom)
        {
            Text = strFile;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Width = 360;
            Height = 150;
            Label label = new Label { Text = strFile + "\n" + strFrom, Left = 10, Top = 10, Width = 330, Height = 40 };
            RadioButton readOnly = new RadioButton { Text = "Read Only", Left = 10, Top = 55, Width = 100, Checked = true };
            RadioButton edit = new RadioButton { Text = "Edit", Left = 120, Top = 55, Width = 100 };
            edit.CheckedChanged += delegate { action = edit.Checked ? Action.Edit : Action.View; };
            Button ok = new Button { Text = "OK", Left = 180, Top = 85, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 265, Top = 85, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, readOnly, edit, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Action Action
        {
            get { return action; }
        }
    }
}
