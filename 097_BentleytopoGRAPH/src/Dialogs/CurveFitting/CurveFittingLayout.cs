using System;
using System.Globalization;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    /// <summary>
    /// The plain layout of the curve-fitting dialogs that have no designer file: one labelled box a line, then OK
    /// and Cancel; and how their boxes read.
    /// </summary>
    internal static class CurveFittingLayout
    {
        public static void Build(Form dialog, string[] labels, TextBox[] boxes, EventHandler okClick)
        {
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MinimizeBox = false;
            dialog.MaximizeBox = false;
            for (int i = 0; i < labels.Length; i++)
            {
                dialog.Controls.Add(new Label { Text = labels[i], Left = 10, Top = 14 + 28 * i, Width = 60 });
                boxes[i].SetBounds(80, 10 + 28 * i, 140, 20);
                dialog.Controls.Add(boxes[i]);
            }
            int top = 16 + 28 * labels.Length;
            Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 60, Top = top, Width = 75 };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 145, Top = top, Width = 75 };
            buttonOk.Click += okClick;
            dialog.Controls.Add(buttonOk);
            dialog.Controls.Add(buttonCancel);
            dialog.AcceptButton = buttonOk;
            dialog.CancelButton = buttonCancel;
            dialog.ClientSize = new System.Drawing.Size(240, top + 34);
        }

        /// <summary>The box's number; infinity when it is blank or not a number.</summary>
        public static double ReadDouble(TextBox box)
        {
            double value;
            return double.TryParse(box.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : double.PositiveInfinity;
        }

        /// <summary>The box's angle: D°M'S" or decimal degrees; an unset angle when blank or unreadable.</summary>
        public static TortaTix.General.CPAngle ReadAngle(TextBox box)
        {
            string text = box.Text.Trim();
            if (text.IndexOf('°') >= 0)
            {
                try
                {
                    return new TortaTix.General.CPAngle(text);
                }
                catch (IndexOutOfRangeException)
                {
                    return new TortaTix.General.CPAngle();
                }
                catch (FormatException)
                {
                    return new TortaTix.General.CPAngle();
                }
            }
            double degrees = ReadDouble(box);
            return degrees == double.PositiveInfinity ? new TortaTix.General.CPAngle() : new TortaTix.General.CPAngle(degrees * Math.PI / 180.0);
        }

        /// <summary>A value the user entered: neither blank (infinity) nor zero.</summary>
        public static bool Given(double value)
        {
            return value != double.PositiveInfinity && value != 0.0;
        }
    }
}
