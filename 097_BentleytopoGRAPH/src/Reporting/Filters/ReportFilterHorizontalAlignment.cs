/*
 * Lets the user cut a horizontal alignment report down to the curves between two stake
 * (progressive) values. LoadObjects offers only the stake mode and fills both stake combos from
 * the first report source's table. Validation checks that both texts are listed stakes and that
 * From does not come after To. Filtering copies the curve collection, keeping its alignment, and
 * trims curves whose start progressive lies outside the chosen pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortaTix.Roads.HorizontalAlignment;
using SysaNix;
using System.Data;
using System.Globalization;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterHorizontalAlignment : ReportFilterBaseFromTo
    {
        private System.ComponentModel.IContainer components;

        public ReportFilterHorizontalAlignment()
        {
            InitializeComponent();
        }

        protected override object Filtering(object o)
        {
            // The copy keeps the same HAlignment, so the result still belongs to the original
            // alignment while the in-place removals leave the input collection whole.
            CPCurveHCollection lstCurveH = new CPCurveHCollection(((CPCurveHCollection)o).HAlignment);
            foreach (CPCurveH curve in (CPCurveHCollection)o)
            {
                lstCurveH.Add(curve);
            }
            // With mode 1 the copy is returned untrimmed. Validation returns false for that mode
            // in any case.
            if (int.Parse(cboChoice.SelectedValue.ToString()) != 1)
            {
                lstCurveH = FilteringByStakes(lstCurveH);
            }
            return lstCurveH;
        }

        public override void LoadObjects(List<CPReportSource> repSourceList)
        {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Progressive, 2);
            // Stake (value 2) is the only mode offered, and the combo is made read-only so the
            // user cannot change it.
            cboChoice.SelectedValue = 2;
            cboChoice.ReadOnly = true;

            List<string> lstStakes = new List<string>();
            // The flag alternates, so only rows 0, 2, 4 and so on contribute their column-1 value.
            // Odd rows are skipped.
            bool hasAddStake = true;
            foreach (DataRow row in ((DataTable)((CPReportDetails)repSourceList[0]).DataSource).Rows)
            {
                if (hasAddStake)
                {
                    lstStakes.Add(row[1].ToString());
                    hasAddStake = false;
                }
                else
                {
                    hasAddStake = true;
                }
            }

            cboFrom2.DataSource = lstStakes;
            cboTo2.DataSource = lstStakes;
        }

        protected override void ChangeFilter()
        {
            bool isNameSelected = (int.Parse(cboChoice.SelectedValue.ToString()) == 1);

            cboFrom2.Visible = !isNameSelected;
            cboTo2.Visible = !isNameSelected;
            cboFrom1.Visible = isNameSelected;
            cboTo1.Visible = isNameSelected;
        }

        /// <summary>
        /// Mode 1 fails without showing a message. Any other selected mode goes to the stake check.
        /// </summary>
        protected override bool Validation()
        {
            if (cboChoice.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }
            else
            {
                if (int.Parse(cboChoice.SelectedValue.ToString()) == 1)
                {
                    return false;
                }
                else
                {
                    return ValidateByStake();
                }
            }
        }

        /// <summary>
        /// Same rule as the name filter: a key is kept only if the current text plus the key is a
        /// substring of some stake string. Backspace always passes.
        /// </summary>
        private void ComboValidationStake_KeyPress(object sender, KeyPressEventArgs e)
        {
            Janus.Windows.EditControls.UIComboBox objcbo = (Janus.Windows.EditControls.UIComboBox)sender;
            if (e.KeyChar.ToString() == "\b")
            {
                e.Handled = false;
                return;
            }
            string TextBuscar = objcbo.Text + e.KeyChar.ToString();

            string strItem = "";
            for (int i = 0; i < objcbo.Items.Count; i++)
            {
                strItem = (string)objcbo.Items[i].DataRow;
                if (strItem.Contains(TextBuscar))
                {
                    e.Handled = false;
                    return;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Stakes are parsed with the current culture and matched to each curve's StartProgressive
        /// within 0.00001. For example, curves starting at 0, 100, 250 and 400 with From 100 and To
        /// 250: the first curve is removed, 250 is found at index 1, i becomes 2, and the 400 curve
        /// is removed, leaving two curves.
        /// </summary>
        private CPCurveHCollection FilteringByStakes(CPCurveHCollection curvesH)
        {
            double tol = 0.00001;
            double from = Convert.ToDouble(cboFrom2.Text, CultureInfo.CurrentCulture);
            double to = Convert.ToDouble(cboTo2.Text, CultureInfo.CurrentCulture);
            while (Math.Abs(from - curvesH[0].StartProgressive) > tol)
            {
                curvesH.RemoveAt(0);
            }
            int i = 0;
            while (Math.Abs(to - curvesH[i].StartProgressive) > tol)
            {
                i += 1;
            }
            i += 1;
            while (i < curvesH.Count)
            {
                curvesH.RemoveAt(i);
            }

            return curvesH;
        }

        /// <summary>
        /// Both texts must exactly match a listed stake string. The walk then checks whether From
        /// comes before To in list order. When From equals To, the From test matches first, so a
        /// single-stake range passes.
        /// </summary>
        private bool ValidateByStake()
        {
            if (!((List<string>)cboFrom2.DataSource).ToList().Contains(cboFrom2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);
                return false;
            }

            if (!((List<string>)cboTo2.DataSource).ToList().Contains(cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);
                return false;
            }

            foreach (string stake in (List<string>)cboTo2.DataSource)
            {
                if (stake == cboFrom2.Text)
                {
                    return true;
                }

                if (stake == cboTo2.Text)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Applies the localized layout and wires both stake combos to the key-press filter.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFilterHorizontalAlignment));
            this.SuspendLayout();
            // 
            // cboTo2
            // 
            resources.ApplyResources(this.cboTo2, "cboTo2");
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom2
            // 
            resources.ApplyResources(this.cboFrom2, "cboFrom2");
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom1
            // 
            resources.ApplyResources(this.cboFrom1, "cboFrom1");
            // 
            // cboTo1
            // 
            resources.ApplyResources(this.cboTo1, "cboTo1");
            // 
            // cboChoice
            // 
            resources.ApplyResources(this.cboChoice, "cboChoice");
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // ReportFilterHorizontalAlignment
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ReportFilterHorizontalAlignment";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
