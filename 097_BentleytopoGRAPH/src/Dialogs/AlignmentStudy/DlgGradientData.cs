/*
 * Dialog that edits an incoming gradient and a length, and hands them back through IncomingGrade
 * and Length. The constructor stores the start values and cuts the length to maxL with a warning.
 * The Load handler formats the boxes and fills them, showing the grade as a percent. The OK
 * handler checks both boxes and turns the percent back into a ratio before closing with OK.
 * Positive infinity marks a value as absent, both in the inputs and in the boxes' RealValue.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CPGraphic.Document.Settings;
using CPControls;
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.PointCloud;
using TortaTix.Point;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    public partial class DlgGradientData : DlgParent
    {
        private CPSettings settings;
        /// <summary>
        /// When true, the grade box is made read-only on load and focus starts at the length label
        /// instead.
        /// </summary>
        private bool fixedGrade;
        /// <summary>
        /// These are the outputs the caller reads. They hold the start values until OK succeeds,
        /// and the grade is a ratio, not a percent.
        /// </summary>
        public double IncomingGrade { get; private set; }
        public double Length { get; private set; }

        /// <summary>
        /// A length of positive infinity means "no value": the incoming grade is kept only when a
        /// length was supplied or the grade is fixed, otherwise IncomingGrade stays 0.
        /// </summary>
        public DlgGradientData(double grade, double len, CPSettings settings, bool fixedGrade, double maxL)
        {
            InitializeComponent();

            this.settings = settings;
            if (len != double.PositiveInfinity || fixedGrade)
                IncomingGrade = grade;
            this.fixedGrade = fixedGrade;

            // A length above maxL is replaced by maxL after the warning, e.g. len 250 with maxL
            // 200 leaves Length at 200.
            if (len > maxL)
            {
                string s = string.Format(AlignmentStudyStrings.String2, maxL);
                CPUserMessage.Show(s, MessageType.Warning);
                len = maxL;
            }
            Length = len;
        }

        private void DlgGradientData_Load(object sender, EventArgs e)
        {
            this.editIncomingGrade.ReadOnly = this.fixedGrade;

            string auxUnitFormat = new string('0', 5);
            string editGradientFormat = string.Format("#,###,###0.{0}", auxUnitFormat);
            // The length's decimals follow the document's linear precision, e.g. precision 3 gives
            // "#,###,###0.000". The grade always uses five decimals.
            auxUnitFormat = new string ('0', this.settings.LinearPrecision);
            string editLengthFormat = string.Format("#,###,###0.{0}", auxUnitFormat);

            this.editIncomingGrade.FormatString = editGradientFormat;
            this.editLength.FormatString = editLengthFormat;

            // The stored grade is a ratio, so 0.025 appears in the box as 2.5.
            if (this.IncomingGrade != double.PositiveInfinity)
                this.editIncomingGrade.Value = this.IncomingGrade * 100; //Incoming gradient in percent
            if (this.Length != double.PositiveInfinity)
                this.editLength.Value = this.Length;

            //to avoid Focus on textBox
            this.labelGradient.Focus();
            this.labelGradient.Select();

            if (this.fixedGrade) //if the incoming gradient can not be changed
            {
                this.labelLength.Focus();
                this.labelLength.Select();
            }

        }

        //***************************************************************************
        //** Buttons Ok / Cancel
        //***************************************************************************
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Each failed check shows an error and returns without setting DialogResult, so the
            // dialog stays open and the properties keep their old values.
            if (this.editIncomingGrade.RealValue == double.PositiveInfinity)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_incoming_gradient);
                return;
            }
            if (this.editLength.RealValue == double.PositiveInfinity || this.editLength.RealValue <= 0.0)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_length_value);
                return;
            }
            // The percent entered is turned back into a ratio, e.g. 2.5 becomes 0.025.
            this.IncomingGrade = this.editIncomingGrade.RealValue / 100; //Incoming gradient returned in Tangent adequated format
            this.Length = this.editLength.RealValue;

            this.DialogResult = DialogResult.OK;
        }

    }
}
