using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation
{
    /// <summary>
    /// Base of the value-entry dialogs: labelled rows of numbers (and texts) with OK and Cancel. OK closes only when
    /// every number row reads as a number (above zero when PositiveOnly); the values are then in Value1, Value2, ...
    /// </summary>
    public class DlgInsertValues : DlgParent
    {
        private readonly List<TextBox> numberBoxes = new List<TextBox>();
        private readonly List<double> values = new List<double>();
        private int top = 12;

        protected DlgInsertValues(string title)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 60);
        }

        /// <summary>Refuse zero and negative numbers (scales).</summary>
        protected bool PositiveOnly { get; set; }

        protected int NumberCount { get { return values.Count; } }

        protected double GetValue(int index)
        {
            return index < values.Count ? values[index] : 0.0;
        }

        protected TextBox AddTextRow(string label, string text)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
            TextBox box = new TextBox { Text = text, Location = new Point(120, top), Width = 168 };
            Controls.Add(box);
            top += 28;
            return box;
        }

        protected void AddNumberRow(string label, double value, int precision)
        {
            TextBox box = AddTextRow(label, CPFormatter.FormatValue(value, precision));
            numberBoxes.Add(box);
            values.Add(value);
        }

        /// <summary>Adds OK and Cancel under the rows; call after the last row.</summary>
        protected void AddButtons()
        {
            Button ok = new Button { Text = "OK", Location = new Point(132, top + 6), Width = 75 };
            Button cancel = new Button { Text = "Cancel", Location = new Point(213, top + 6), Width = 75, DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            Controls.Add(ok);
            Controls.Add(cancel);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.ClientSize = new Size(300, top + 40);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < numberBoxes.Count; i++)
            {
                double d;
                if (!double.TryParse(numberBoxes[i].Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d) ||
                    double.IsNaN(d) || double.IsInfinity(d) || (PositiveOnly && d <= 0.0))
                {
                    numberBoxes[i].Focus();
                    numberBoxes[i].SelectAll();
                    return;
                }
                values[i] = d;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
