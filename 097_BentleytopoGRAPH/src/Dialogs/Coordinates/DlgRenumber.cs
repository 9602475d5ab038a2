using System;
using System.Windows.Forms;

using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    /// <summary>
    /// Asks where the renumbering of the points starts and by which step it goes on (start 100, step 5: 100, 105,
    /// 110 ...).
    /// </summary>
    public class DlgRenumber : DlgParent
    {
        private readonly NumericUpDown editStart = new NumericUpDown { Name = "editStart", Minimum = 0, Maximum = int.MaxValue, Value = 1 };
        private readonly NumericUpDown editStep = new NumericUpDown { Name = "editStep", Minimum = 1, Maximum = int.MaxValue, Value = 1 };

        public int StartNumber { get; set; }

        public int Step { get; set; }

        public DlgRenumber()
        {
            this.Name = "DlgRenumber";
            this.Text = "Renumber";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new System.Drawing.Size(220, 110);

            this.Controls.Add(new Label { Text = "Start", Left = 10, Top = 14, Width = 80 });
            this.editStart.SetBounds(100, 10, 100, 20);
            this.Controls.Add(this.editStart);
            this.Controls.Add(new Label { Text = "Step", Left = 10, Top = 44, Width = 80 });
            this.editStep.SetBounds(100, 40, 100, 20);
            this.Controls.Add(this.editStep);

            Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 40, Top = 76, Width = 75 };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 125, Top = 76, Width = 75 };
            buttonOk.Click += new EventHandler(buttonOk_Click);
            this.Controls.Add(buttonOk);
            this.Controls.Add(buttonCancel);
            this.AcceptButton = buttonOk;
            this.CancelButton = buttonCancel;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            StartNumber = (int)this.editStart.Value;
            Step = (int)this.editStep.Value;
        }
    }
}
