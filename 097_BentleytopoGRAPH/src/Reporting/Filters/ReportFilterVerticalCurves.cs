/*
 * Lets the user cut a vertical curve collection down to a From–To range of curve start point
 * names. The constructor stores the vertical alignment and a list of controls. LoadObjects picks
 * the left-or-single or the right curve set from the carriageway layout and those controls'
 * visibility, then binds the start point names to both range combos. Validation checks the chosen
 * names against that list and their order, and Filtering copies the incoming collection and trims
 * it by exact name match.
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
    public class ReportFilterVerticalCurves : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Supplies the curve sets listed in LoadObjects; the constructor casts its argument, so
        /// anything other than a CPVAlignment throws InvalidCastException there.
        /// </summary>
        private CPVAlignment vAlignment { get; set; }

        /// <summary>
        /// Read in LoadObjects only for dual carriageways, where its first two entries are indexed,
        /// so it then needs at least two controls.
        /// </summary>
        public List<Control> Context { get; set; }

        public ReportFilterVerticalCurves(object vAlignment,object context)
        {
            InitializeComponent();
            this.vAlignment = (CPVAlignment)vAlignment;
            Context = (List<Control>)context;
        }

        protected override object Filtering(object o)
        {
            // Works on a copy bound to the same VAlignment, so trimming leaves the caller's
            // collection untouched.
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
            CPCurveVCollection curves;
            //Options
            //  1-> default option from Report
            //2-Points
            cboChoice.Items.Add(ReportFilterBaseStrings.Point, (int)ProgressFilter.eTypeFilter.PointNumber);
            //Default Selection
            cboChoice.SelectedValue = (int)ProgressFilter.eTypeFilter.PointNumber;
            //Show from points
            cboChoice.ReadOnly=true;

            // Single carriageways always list LeftOrSingleCurves. On a dual carriageway the left
            // set is used when either of the first two context controls is visible, and the right
            // set otherwise.
            if (!vAlignment.Stakeout.HAlignment.DualCarriageway)
                curves = vAlignment.LeftOrSingleCurves;
            else
            {
                if (Context[0].Visible || Context[1].Visible)
                    curves = vAlignment.LeftOrSingleCurves;
                else
                    curves = vAlignment.RightCurves;
            }
            
            List<string> list = new List<string>();

            // One entry per curve in collection order, so the list order matches the curve order
            // that FilteringByPoints walks.
            foreach (CPCurveV curve in curves)
                    list.Add(curve.StartPointName);

            // Both combos share one list instance, so From and To offer the same names in the same
            // order.
            cboFrom2.DataSource= list;
            cboTo2.DataSource = list;
        }

        protected override void ChangeFilter()
        {
            // Shows the name-based From2/To2 pair unless Default is selected; both pairs sit at
            // the same positions, so only one pair is visible.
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

            // Fails when the Default option is selected; otherwise the result of the name range
            // check decides.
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

            // A key passes only if the text, with the new character appended at its end, occurs
            // inside some item; backspace is let through above without this test.
            for (int i = 0; i < c.Items.Count; i++)
            {
                itemCombo = (string)c.Items[i].DataRow;

                if (itemCombo.Contains(term))
                {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Drops curves before the one whose StartPointName equals the From text, then keeps curves
        /// through the one named by To and removes the rest. Names compare exactly. Example: names
        /// P1, P2, P3, P4 with From P2 and To P3 remove P1, find P3 at index 1, set count to 2 and
        /// remove P4.
        /// </summary>
        private CPCurveVCollection FilteringByPoints(CPCurveVCollection phis)
        {
            //Initial Cut
            while (phis[0].StartPointName !=
                   (cboFrom2.Text))
                phis.RemoveAt(0);

            //Final Cut
            int count = 0;
            while (phis[count].StartPointName !=
                   (cboTo2.Text))
                count++;

            // Steps past the To curve so that it is kept.
            count++;

            while (count < phis.Count)
                phis.RemoveAt(count);
            return phis;
        }

        /// <summary>
        /// Both names must appear in the list. The scan then accepts when From is met at or before
        /// To, and warns of an invalid range when To comes first. With duplicate names, the first
        /// occurrence of each decides.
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
            this.cboTo2.Size = new System.Drawing.Size(120, 23);
            this.cboTo2.KeyPress += ComboValidationStake_KeyPress;
            // 
            // cboFrom2
            // 
            this.cboFrom2.Location = new System.Drawing.Point(142, 50);
            this.cboFrom2.Size = new System.Drawing.Size(120, 23);
            this.cboFrom2.KeyPress += ComboValidationStake_KeyPress;
            // 
            // cboFrom1
            // 
            this.cboFrom1.Location = new System.Drawing.Point(142, 50);
            this.cboFrom1.Size = new System.Drawing.Size(120, 23);
            // 
            // cboTo1
            // 
            this.cboTo1.Location = new System.Drawing.Point(142, 77);
            this.cboTo1.Size = new System.Drawing.Size(120, 23);
            // 
            // cboChoice
            // 
            this.cboChoice.Location = new System.Drawing.Point(142, 21);
            this.cboChoice.Size = new System.Drawing.Size(120, 23);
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
            // ReportFilterVerticalCurves
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 158);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "ReportFilterVerticalCurves";
            this.Text = "ReportFilterVerticalCurves";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
