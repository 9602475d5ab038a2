/*
 * Narrows the radial-shot points of one station to a from/to range chosen by point name.
 * LoadObjects takes the station selected in the EditRadialShot held as the first context control
 * and lists its point names in both name combos. Validation checks the names and their order.
 * Filtering copies the input points and trims the copy to the inclusive range.
 */
using Bentley.topoGRAPH.Dialogs.Surveying;
using SysaNix;
using TortaTix.Surveying;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterRadialShotsStation : ReportFilterBaseFromTo
    {
        private List<Control> context;

        private IContainer components;

        public ReportFilterRadialShotsStation(List<Control> pContext)
        {
            this.InitializeComponent();
            this.context = pContext;
        }

        protected override object Filtering(object o)
        {
            // Unlike the PIV filters, no choice value is checked, so the range is always applied,
            // to a copy so that the caller's collection keeps all its points.
            CPSurveyRadialShotPointCollection obj = new CPSurveyRadialShotPointCollection();


            foreach (CPSurveyRadialShotPoint cPSurveyRadialShotPoint in (CPSurveyRadialShotPointCollection)o)
            {
                obj.Add(cPSurveyRadialShotPoint);
            }

            // Removes points before From, then keeps up to and including To; for example, P1..P5
            // with From P2 and To P4 loses P1, the index stops at 2 on P4 and steps to 3, and P5
            // is removed, leaving P2,P3,P4.
            while (obj[0].Name.ToString() != this.cboFrom2.Text)
            {
                obj.RemoveAt(0);
            }
            
            int index = 0;

            while (obj[index].Name.ToString() != this.cboTo2.Text)
            {
                index++;
            }

            index++;

            while (index < obj.Count)
            {
                obj.RemoveAt(index);
            }
            return obj;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            this.cboChoice.Items.Clear();
            this.cboChoice.Items.Add(ReportFilterBaseStrings.Point, 2);
            this.cboChoice.SelectedValue = 2;
            this.cboChoice.ReadOnly = true;

            // context[0] must be an EditRadialShot; its currently selected station supplies the
            // names, in the order of its RadialShots.
            EditRadialShot item = (EditRadialShot)this.context[0];
            CPRadialShotStation chosenStation = item.SelectedStation;

            List<string> obj = new List<string>();

            foreach (CPSurveyRadialShotPoint r in chosenStation.RadialShots)
            {
                obj.Add(r.Name);
            }

            cboFrom2.DataSource = obj;
            // cboTo2 gets its own list holding the same names in the same order, and Validation
            // walks that list as the range order.
            cboTo2.DataSource = new List<string>(obj);

            // The first pair of range combos is hidden directly here, because this filter reads
            // only cboFrom2 and cboTo2.
            cboFrom1.Visible = false;
            cboTo1.Visible = false;
        }

        /// <summary>
        /// Both combos hold the same names, which also give the order. From equal to To passes and
        /// yields a single point. To before From fails.
        /// </summary>
        protected override bool Validation()
        {
            if (!((List<string>)this.cboFrom2.DataSource).Contains(this.cboFrom2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);

                return false;
            }
            if (!((List<string>)this.cboTo2.DataSource).Contains(this.cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);

                return false;
            }
            foreach (string str in (List<string>)this.cboTo2.DataSource)
            {
                if (str == this.cboFrom2.Text)
                {
                    return true;
                }

                if (str == this.cboTo2.Text)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);

                    return false;
                }
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.cboTo2.Location = new Point(142, 77);
            this.cboTo2.Size = new Size(120, 23);
            this.cboFrom2.Location = new Point(142, 50);
            this.cboFrom2.Size = new Size(120, 23);
            this.cboFrom1.Location = new Point(142, 50);
            this.cboFrom1.Size = new Size(120, 23);
            this.cboTo1.Location = new Point(142, 77);
            this.cboTo1.Size = new Size(120, 23);
            this.cboChoice.Location = new Point(142, 21);
            this.cboChoice.Size = new Size(120, 23);
            this.btnApply.Location = new Point(19, 117);
            this.btnApply.Size = new Size(112, 27);
            this.btnCancel.Location = new Point(142, 117);
            this.btnCancel.Size = new Size(120, 27);
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(278, 154);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Name = "ReportFilterRadialShotsStation";
            this.Text = "ReportFilterRadialShotsStation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
