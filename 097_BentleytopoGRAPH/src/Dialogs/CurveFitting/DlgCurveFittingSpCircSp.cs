/*
 * Collects five numeric values from the form's edit boxes into public properties, with positive
 * infinity meaning "not entered". The OK click resets every property, copies each non-blank box
 * into its property, then validates the entries. If validation fails, the dialog stays open. A
 * caller reads the properties after the dialog closes.
 */
using System;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.MicroStation;
using Bentley.topoGRAPH.Dialogs;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    public partial class DlgCurveFittingSpCircSp : DlgParent
    {
        public double A1 { get; set; }

        public double L1 { get; set; }

        public double Radius { get; set; }

        public double A2 { get; set; }

        public double L2 { get; set; }

        public DlgCurveFittingSpCircSp()
        {
            InitializeComponent();

            // Until OK succeeds, callers see infinity for every value.
            A1 = Double.PositiveInfinity;
            L1 = Double.PositiveInfinity;
            A2 = Double.PositiveInfinity;
            L2 = Double.PositiveInfinity;
            Radius = Double.PositiveInfinity;
        }

        private void DlgCurveFittingSpCircSp_Load(object sender, EventArgs e)
        {
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Resetting first means a box cleared since an earlier failed OK does not keep its old
            // value.
            this.A1 = Double.PositiveInfinity;
            this.L1 = Double.PositiveInfinity;
            this.A2 = Double.PositiveInfinity;
            this.L2 = Double.PositiveInfinity;
            this.Radius = Double.PositiveInfinity;

            // A box counts as entered only when its text is not blank; otherwise its property
            // keeps the infinity marker.
            if (this.editInA.Text.Trim().Length > 0)
            {
                this.A1 = this.editInA.RealValue;
            }

            if (this.editInL.Text.Trim().Length > 0)
            {
                this.L1 = this.editInL.RealValue;
            }

            if (this.editOutA.Text.Trim().Length > 0)
            {
                this.A2 = this.editOutA.RealValue;
            }

            if (this.editOutL.Text.Trim().Length > 0)
            {
                this.L2 = this.editOutL.RealValue;
            }

            if (this.editRadius.Text.Trim().Length > 0)
            {
                this.Radius = this.editRadius.RealValue;
            }

            // Setting DialogResult to None overrides the OK button's result, so the form stays
            // open for correction.
            if (!this.ValidateData())
            {
                this.DialogResult = DialogResult.None;
            } 
        }

        /// <summary>
        /// Needs at least one of A1/L1 and one of A2/L2; Radius is never checked. With all four
        /// blank, only the A1/L1 message appears.
        /// </summary>
        private bool ValidateData()
        {
            string msgErro = "";
            if ((A1 == Double.PositiveInfinity) &&
                (L1 == Double.PositiveInfinity))
            {
                msgErro = DialogsStringTable.A1orL1MustbeInformed;
            }
            
            if ((msgErro.Length == 0) &&
                (A2 == Double.PositiveInfinity) &&
                (L2 == Double.PositiveInfinity))
            {
                msgErro = DialogsStringTable.A2orL2MustbeInformed;
            }

            if (msgErro.Length > 0)
            {
                SysaNix.CPUserMessage.Show(msgErro, SysaNix.MessageType.Error);
                return false;
            }

            return true;
        }
    }
}
