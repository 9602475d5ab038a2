/*
 * Lets the user cut a vertical-alignment curve collection down to a From–To range chosen by stake.
 * LoadObjects fills both range combos from the first report source's data table, and ChangeFilter
 * swaps which pair of combos is visible. Validation checks the typed range against that shared
 * list. Filtering copies the incoming collection and trims it by matching each curve's rounded
 * start station to the parsed stake text. The keystroke handler limits typed text to substrings of
 * the listed stakes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using CPEngineControl;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterVerticalAlignment : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Passed, together with the From or To text, to CPStakeFormatter.Parse whenever a typed
        /// stake is turned into a station number for comparison.
        /// </summary>
        private double Interval;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ReportFilterVerticalAlignment(double interval)
        {
            InitializeComponent();
            Interval = interval;       
        }

        protected override object Filtering(object o)
        {
            // Curves are copied into a new collection tied to the same VAlignment, so the trims
            // below remove from the copy and leave the caller's collection intact.
            CPCurveVCollection newCurves = new CPCurveVCollection(((CPCurveVCollection)o).VAlignment);
            foreach (var c in (CPCurveVCollection)o)
                newCurves.Add(c);

            //if option is not 1 (1 is default option from Report)
            if (int.Parse(cboChoice.SelectedValue.ToString()) != (int)ProgressFilter.eTypeFilter.Default)
                newCurves = FilteringByPoints(newCurves);

            return newCurves;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            cboChoice.Items.Clear();
            //Options
            //  1-> default option from Report
            //2-Points
            cboChoice.Items.Add(ReportFilterBaseStrings.Point, (int)ProgressFilter.eTypeFilter.PointNumber);
            //Default Selection
            cboChoice.SelectedValue = (int)ProgressFilter.eTypeFilter.PointNumber;
            //Show from points
            cboChoice.ReadOnly=true;
            
            // Only every other row is listed: the flag starts true, so rows 0, 2, 4 and so on
            // contribute column 1 and the rows between are skipped. A five-row table gives three
            // entries.
            List<string> list = new List<string>();
            bool flag = true;
            foreach (System.Data.DataRow row in ((System.Data.DataTable)((CPReportDetails)o.ElementAt(0)).DataSource).Rows)
            {
                //if is the second, one will jump
                if (flag)
                {
                    list.Add(row[1].ToString());
                    flag = false;
                }
                else
                    flag = true;

            }

            // Both combos bind to the same list instance, so From and To offer identical stakes in
            // table order, which the order check in ValidateByStake relies on.
            cboFrom2.DataSource= list;
            cboTo2.DataSource = list;
            

        }

        protected override void ChangeFilter()
        {
            // The two combo pairs share positions in InitializeComponent, so only one pair is
            // shown at a time: the From2/To2 stake pair unless the Default option is selected.
            bool isDefault = int.Parse(cboChoice.SelectedValue.ToString()) == (int)ProgressFilter.eTypeFilter.Default;

            cboFrom2.Visible = !isDefault;
            cboTo2.Visible = !isDefault;
            cboFrom1.Visible = isDefault;
            cboTo1.Visible = isDefault;
        }

        protected override bool Validation()
        {
            if (cboChoice.SelectedItem==null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }            

            // Passes only when a non-Default option is selected and the stake range checks out; a
            // null selection has already warned and failed above.
            return int.Parse(cboChoice.SelectedValue.ToString()) != (int)ProgressFilter.eTypeFilter.Default && ValidateByStake();
        }


        private void ComboValidationStake_KeyPress(object sender, KeyPressEventArgs e)
        {
            Janus.Windows.EditControls.UIComboBox c = ((Janus.Windows.EditControls.UIComboBox)sender);
            //Term filtered
            var term = c.Text + e.KeyChar;
            //Term combo
            var itemCombo = "";

            char ch = e.KeyChar;

            //if is backspace
            if (ch.ToString() == "\b")
            {
                e.Handled = false;
                return;
            }

            // The key is accepted only when the current text, with the new character appended at
            // its end, occurs inside some listed item. For example, with items ABC and ABD, typing
            // D after AB passes, while X is rejected.
            for (int i = 0; i < c.Items.Count; i++)
            {
                itemCombo = (string)c.Items[i].DataRow;

                if (itemCombo.Contains(term))
                {
                    e.Handled = false;
                    return;
                }
            }

            // No item matched, so the keystroke is marked handled and never reaches the text.
            e.Handled = true;
        }

        /// <summary>
        /// Removes curves before the From stake, then keeps everything up to and including the To
        /// stake; stations are rounded to three decimals before being compared with the parsed
        /// text. Example: starts 0, 20, 40, 60, 80 with From 20 and To 60 drop 0, stop counting at
        /// index 2, move count to 3 and remove 80, leaving 20, 40, 60.
        /// </summary>
        private CPCurveVCollection FilteringByPoints(CPCurveVCollection phis)
        {
            //Initial Cut
            while (Math.Round(phis[0].StartStation, 3) !=
                   CPStakeFormatter.Parse(cboFrom2.Text, StakingNotation.Stake, Interval))
                phis.RemoveAt(0);

            //Final Cut
            int count = 0;
            while (Math.Round(phis[count].StartStation, 3) !=
                   CPStakeFormatter.Parse(cboTo2.Text, StakingNotation.Stake, Interval))
                count++;

            // Moves past the To curve so that it stays in the result.
            count++;

            while (count < phis.Count)
                phis.RemoveAt(count);
            return phis;
        }

        /// <summary>
        /// Both texts must be exact entries of the list. The list is then scanned in order: the
        /// range is accepted if From appears at or before To, and rejected with a warning if To
        /// appears first. Equal From and To pass, since From is tested first.
        /// </summary>
        private bool ValidateByStake()
        {
            if (!((List<string>) cboFrom2.DataSource).ToList().Contains(cboFrom2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);
                return false;
            }
            if (!((List<string>) cboTo2.DataSource).ToList().Contains(cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);
                return false;
            }
            foreach (string c in (List<string>)cboTo2.DataSource)
            {
                if (c == cboFrom2.Text)
                    return true;
                if (c == cboTo2.Text)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // cboTo2
            // 
            this.cboTo2.Location = new System.Drawing.Point(142, 77);
            this.cboTo2.Size = new System.Drawing.Size(120, 21);
            this.cboTo2.KeyPress += ComboValidationStake_KeyPress;
            // 
            // cboFrom2
            // 
            this.cboFrom2.Location = new System.Drawing.Point(142, 50);
            this.cboFrom2.Size = new System.Drawing.Size(120, 21);
            this.cboFrom2.KeyPress += ComboValidationStake_KeyPress;
            // 
            // cboFrom1
            // 
            this.cboFrom1.Location = new System.Drawing.Point(142, 50);
            this.cboFrom1.Size = new System.Drawing.Size(120, 21);
            // 
            // cboTo1
            // 
            this.cboTo1.Location = new System.Drawing.Point(142, 77);
            this.cboTo1.Size = new System.Drawing.Size(120, 21);
            // 
            // cboChoice
            // 
            this.cboChoice.Location = new System.Drawing.Point(142, 21);
            this.cboChoice.Size = new System.Drawing.Size(120, 21);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(19, 117);
            this.btnApply.Size = new System.Drawing.Size(112, 27);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(142, 117);
            this.btnCancel.Size = new System.Drawing.Size(120, 27);
            // 
            // ReportFilterVerticalAlignment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 158);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "ReportFilterVerticalAlignment";
            this.Text = "ReportFilterVerticalAlignment";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
