/*
 * Reads one of three lengths (A, L, Radius) from the dialog and accepts it only when exactly one
 * box is filled with a nonzero value. Positive infinity stands for "not entered" throughout. The
 * OK click copies the boxes into the properties and calls ValidateData. If validation fails, the
 * dialog stays open, so callers read the properties only after an OK result.
 */
using System;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using Bentley.MicroStation;
using CPGraphic;


namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    // ***********************************************************************
    public partial class DlgCurveFittingSp : DlgParent
    {
        // =======================================================================
        public double A { get; set; }
        public double L { get; set; }
        public double Radius { get; set; }

        // -------------------------------------------------------------------
        public DlgCurveFittingSp()
        {
            InitializeComponent();
            // Infinity marks each value as not entered, so a caller that reads the properties
            // after Cancel sees all three unset.
            A = double.PositiveInfinity;
            L = double.PositiveInfinity;
            Radius = double.PositiveInfinity;
        }

        // -------------------------------------------------------------------
        private void DlgCurveFittingSp_Load(object sender, EventArgs e)
        {
        }

        // -------------------------------------------------------------------
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Resetting first stops a value from an earlier, rejected click from surviving when
            // its box is now blank; a box holding only whitespace counts as blank.
            A = double.PositiveInfinity;
            L = double.PositiveInfinity;
            Radius = double.PositiveInfinity;
            // Set values
            if (editA.Text.Trim().Length > 0) A = editA.RealValue;
            if (editL.Text.Trim().Length > 0) L = editL.RealValue;
            if (editR.Text.Trim().Length > 0) Radius = editR.RealValue;
            // Setting None cancels the close that buttonOk's DialogResult.OK would otherwise
            // trigger, so the user can correct the input.
            if (!ValidateData()) DialogResult = DialogResult.None;
        }

        // -------------------------------------------------------------------
        private bool ValidateData()
        {
            string message = "";
            // This check fails only when no field holds a nonzero value, e.g. A=0 with L and
            // Radius blank.
            if (A == double.PositiveInfinity || A == 0.0)
            {
                if (L == double.PositiveInfinity || L == 0.0)
                {
                    if (Radius == double.PositiveInfinity || Radius == 0.0)
                    {
                        message = DialogsStringTable.InformOnOfElements;
                    }
                }
            }
            if (message.Length == 0)
            {
                // Any second entered value is rejected even if it is zero: A=0 with L=5 passes the
                // first check but fails here.
                if (A != double.PositiveInfinity)
                {
                    if (Radius != double.PositiveInfinity || L != double.PositiveInfinity)
                    {
                        message = DialogsStringTable.InformeOneElementOnly;
                    }
                }
            }
            if (message.Length == 0 && Radius != double.PositiveInfinity)
            {
                if (A != double.PositiveInfinity || L != double.PositiveInfinity)
                {
                    message = DialogsStringTable.InformeOneElementOnly;
                }
            }
            if (message.Length == 0 && L != double.PositiveInfinity)
            {
                if (Radius != double.PositiveInfinity || A != double.PositiveInfinity)
                {
                    message = DialogsStringTable.InformeOneElementOnly;
                }
            }
            if (message.Length > 0)
            {
                CPUserMessage.Show(message, MessageType.Warning);
                return false;
            }

            return true;
        }
    }
}
