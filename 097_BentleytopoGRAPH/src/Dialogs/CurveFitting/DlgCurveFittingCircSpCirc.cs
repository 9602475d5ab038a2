using System;
using System.Windows.Forms;

using SysaNix;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    /// <summary>
    /// Asks for a circle, a spiral and a circle fitted between two lines: the spiral's parameter A, the radii and the
    /// central angles (D°M'S") of the two circles. A blank field reads as infinity (not entered).
    /// </summary>
    public class DlgCurveFittingCircSpCirc : DlgParent
    {
        private readonly TextBox editA = new TextBox(), editR1 = new TextBox(), editCA1 = new TextBox();
        private readonly TextBox editR2 = new TextBox(), editCA2 = new TextBox();

        public double A { get; set; }
        public double Radius1 { get; set; }
        public CPAngle CentralAng1 { get; set; }
        public double Radius2 { get; set; }
        public CPAngle CentralAng2 { get; set; }

        public DlgCurveFittingCircSpCirc()
        {
            this.Name = "DlgCurveFittingCircSpCirc";
            this.Text = "Circle - Spiral - Circle";
            CurveFittingLayout.Build(this, new[] { "A", "R1", "CA1", "R2", "CA2" },
                new[] { editA, editR1, editCA1, editR2, editCA2 }, new EventHandler(buttonOk_Click));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            A = CurveFittingLayout.ReadDouble(editA);
            Radius1 = CurveFittingLayout.ReadDouble(editR1);
            CentralAng1 = CurveFittingLayout.ReadAngle(editCA1);
            Radius2 = CurveFittingLayout.ReadDouble(editR2);
            CentralAng2 = CurveFittingLayout.ReadAngle(editCA2);
            string errorMsg = "";
            if (!CentralAng1.IsValid() && !CentralAng2.IsValid())
                errorMsg = DialogsStringTable.CentralAngle1Invalid;
            else if (!CurveFittingLayout.Given(A) || !CurveFittingLayout.Given(Radius1) || !CurveFittingLayout.Given(Radius2))
                errorMsg = DialogsStringTable.IncompleteData;
            if (errorMsg.Length > 0)
            {
                CPUserMessage.Show(errorMsg, MessageType.Error);
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
