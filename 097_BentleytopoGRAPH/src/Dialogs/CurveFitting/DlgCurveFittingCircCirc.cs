using System;
using System.Windows.Forms;

using SysaNix;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    /// <summary>
    /// Asks for the two circular curves fitted between two lines: radius, tangent and central angle (D°M'S") of each.
    /// A field left blank reads as infinity (not entered); each curve needs its radius and its central angle or tangent.
    /// </summary>
    public class DlgCurveFittingCircCirc : DlgParent
    {
        private readonly TextBox editR1 = new TextBox(), editT1 = new TextBox(), editCA1 = new TextBox();
        private readonly TextBox editR2 = new TextBox(), editT2 = new TextBox(), editCA2 = new TextBox();

        public double R1 { get; set; }
        public double T1 { get; set; }
        public CPAngle CA1 { get; set; }
        public double R2 { get; set; }
        public double T2 { get; set; }
        public CPAngle CA2 { get; set; }

        public DlgCurveFittingCircCirc()
        {
            this.Name = "DlgCurveFittingCircCirc";
            this.Text = "Circle - Circle";
            CurveFittingLayout.Build(this, new[] { "R1", "T1", "CA1", "R2", "T2", "CA2" },
                new[] { editR1, editT1, editCA1, editR2, editT2, editCA2 }, new EventHandler(buttonOk_Click));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            R1 = CurveFittingLayout.ReadDouble(editR1);
            T1 = CurveFittingLayout.ReadDouble(editT1);
            CA1 = CurveFittingLayout.ReadAngle(editCA1);
            R2 = CurveFittingLayout.ReadDouble(editR2);
            T2 = CurveFittingLayout.ReadDouble(editT2);
            CA2 = CurveFittingLayout.ReadAngle(editCA2);
            string errorMsg = "";
            if (!CurveFittingLayout.Given(R1) || !CurveFittingLayout.Given(R2))
                errorMsg = DialogsStringTable.IncompleteData;
            else if ((!CA1.IsValid() && !CurveFittingLayout.Given(T1)) || (!CA2.IsValid() && !CurveFittingLayout.Given(T2)))
                errorMsg = DialogsStringTable.IncompleteData;
            if (errorMsg.Length > 0)
            {
                CPUserMessage.Show(errorMsg, MessageType.Error);
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
