/*
 * Reads two A values and a minimum radius from numeric boxes into properties when OK is clicked.
 * Positive infinity marks a value as not entered, and ValidateData rejects it, keeping the dialog
 * open.
 */
using System;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    public partial class DlgCurveFittingSpSp : DlgParent
    {
        public double A1
        {
            get;
            set;
        }

        public double MinimumRadius
        {
            get;
            set;
        }

        public double A2
        {
            get;
            set;
        }

        /// <summary>
        /// All three properties start at infinity, so a caller reading them before OK sees them as
        /// not entered.
        /// </summary>
        public DlgCurveFittingSpSp()
        {
            InitializeComponent();

            A1 = double.PositiveInfinity;
            A2 = double.PositiveInfinity;
            MinimumRadius = double.PositiveInfinity;

        }

        private void DlgCurveFittingSpSp_Load(object sender ,EventArgs e)
        {

        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A blank box leaves the property infinite, so it fails validation.
            A1 = double.PositiveInfinity;
            A2 = double.PositiveInfinity;
            MinimumRadius = double.PositiveInfinity;

            if (editInA.Text.Trim().Length > 0)
                A1 = editInA.RealValue;

            if (editOutA.Text.Trim().Length > 0)
                A2 = editOutA.RealValue;

            if (editMinimumRadius.Text.Trim().Length > 0)
                MinimumRadius = editMinimumRadius.RealValue;

            // Setting None overrides the OK button's DialogResult.OK, so the form stays open for
            // correction.
            if (!ValidateData())
                this.DialogResult = System.Windows.Forms.DialogResult.None;

        }

        /// <summary>
        /// Checks run in order and only the first failure is reported: both A values present, both
        /// A values nonzero, then a radius that is present and nonzero. For example, A1 = 50, A2 =
        /// 0 and radius 100 gives the A message.
        /// </summary>
        private bool ValidateData()
        {
            String message = "";

            if (A1 == double.PositiveInfinity || A2 == double.PositiveInfinity)
                message = DialogsStringTable.AMustBeInformed;

            if (message.Length == 0)
            {
                if (A1 == 0 || A2 == 0)
                {
                    message = DialogsStringTable.AMustBeInformed;
                }
                else if (MinimumRadius == double.PositiveInfinity || MinimumRadius == 0)
                    message = DialogsStringTable.RMinMustbeInformed;

            }

            if (message.Length > 0)
            {
                SysaNix.CPUserMessage.Show(message, SysaNix.MessageType.Message);
                return false;
            }

            return true;
        }

    }

}
