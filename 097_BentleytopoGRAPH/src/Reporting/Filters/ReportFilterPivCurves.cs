/*
 * Narrows the PIVs of a vertical alignment to a from/to range chosen by PIV name. LoadObjects
 * picks the left-or-single or the right PIVs, based on the carriageway type and the visibility of
 * two context controls, and binds their names to cboFrom2 and cboTo2. ValidateByPiv requires both
 * names to exist, to differ and to have at least one PIV between them, in list order. Filtering
 * copies the input and trims the copy to the inclusive range, while the KeyPress handler limits
 * typing in the name combos to text found in their items.
 */
using SysaNix;
using TortaTix.Roads.VerticalAlignment;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterPivCurves : ReportFilterBaseFromTo
    {
        private IContainer components;

        private CPVAlignment vAlignment { get; set; }

        public List<Control> Context { get; set; }

        /// <summary>
        /// Both arguments are cast on entry: vAlignment must be a CPVAlignment, and context a
        /// List&lt;Control&gt; of which LoadObjects reads the first two entries.
        /// </summary>
        public ReportFilterPivCurves(object vAlignment, object context)
        {
            this.InitializeComponent();
            this.vAlignment = (CPVAlignment)vAlignment;
            this.Context = (List<Control>)context;
        }

        protected override object Filtering(object o)
        {
            // The PIVs go into a new collection on the same alignment, so the trimming below
            // leaves the caller's collection at its full length.
            CPPivCollection pivs = new CPPivCollection(((CPPivCollection)o).VAlignment);

            foreach (CPPiv p in (CPPivCollection)o)
            {
                pivs.Add(p);
            }

            // LoadObjects offers only choice value 2, read-only, so the range is applied here.
            if (int.Parse(cboChoice.SelectedValue.ToString()) != 1)
            {
                pivs = this.FilteringByPiv(pivs);
            }

            return pivs;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            this.cboChoice.Items.Clear();
            this.cboChoice.Items.Add(ReportFilterBaseStrings.Piv, 2);
            this.cboChoice.SelectedValue = 2;
            this.cboChoice.ReadOnly = true;

            CPPivCollection pivs;

            // A single carriageway always uses the left-or-single PIVs. On a dual carriageway, the
            // right PIVs are used only when Context[0] and Context[1] are both hidden; if either
            // is visible, the left-or-single PIVs are used.
            if (!vAlignment.Stakeout.HAlignment.DualCarriageway)
            {
                pivs = vAlignment.LeftOrSinglePivs;

                CPCurveVCollection vCurveLeft = vAlignment.LeftOrSingleCurves;
            }
            else
            {
                if (!Context[0].Visible && !Context[1].Visible)
                {
                    pivs = vAlignment.RightPivs;

                    CPCurveVCollection vCurveRight = vAlignment.RightCurves;
                }
                else
                {
                    pivs = vAlignment.LeftOrSinglePivs;

                    CPCurveVCollection vCurveLeft = vAlignment.LeftOrSingleCurves;
                }
            }

            List<string> pivNames = new List<string>();

            // The names are kept in collection order, and one shared list feeds both combos; that
            // order is what ValidateByPiv and FilteringByPiv treat as the range order.
            foreach (CPPiv piv in (List<CPPiv>)pivs)
            {
                pivNames.Add(piv.Name);
            }

            cboFrom2.DataSource = pivNames;
            cboTo2.DataSource = pivNames;
        }

        protected override bool Validation()
        {
            if (this.cboChoice.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            // Choice 1 gives false with no message; otherwise the result is that of ValidateByPiv.
            return int.Parse(this.cboChoice.SelectedValue.ToString()) != 1 && this.ValidateByPiv();
        }

        private void ComboValidationStake_KeyPress(object sender, KeyPressEventArgs e)
        {
            Janus.Windows.EditControls.UIComboBox comboBox = (Janus.Windows.EditControls.UIComboBox)sender;

            if (e.KeyChar.ToString() == "\b")
            {
                e.Handled = false;

                return;
            }

            // The key is kept only if some item contains the current text plus that key anywhere
            // in it; backspace above always passes.
            string strCompleteField = comboBox.Text + e.KeyChar.ToString();
            string dataRow = "";

            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                dataRow = (string)comboBox.Items[i].DataRow;

                if (dataRow.Contains(strCompleteField))
                {
                    e.Handled = false;
                    return;
                }
            }
            e.Handled = true;
        }

        private CPPivCollection FilteringByPiv(CPPivCollection pivs)
        {
            // Removes PIVs before From, then keeps up to and including To; for example, P1..P5
            // with From P2 and To P4 loses P1, the index stops at 1 on P4 and then steps to 2, and
            // P5 is removed, leaving P2,P3,P4.
            while (pivs[0].Name != this.cboFrom2.Text)
            {
                pivs.RemoveAt(0);
            }

            int index = 0;

            while (pivs[index].Name != this.cboTo2.Text)
            {
                index++;
            }

            index++;

            while (index < pivs.Count)
            {
                pivs.RemoveAt(index);
            }

            return pivs;
        }

        private bool ValidateByPiv()
        {
            List<string> lista = ((List<string>)this.cboFrom2.DataSource).ToList<string>();

            if (!lista.Contains(this.cboFrom2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.From_option_invalid);

                return false;
            }

            lista = ((List<string>)this.cboTo2.DataSource).ToList<string>();

            if (!lista.Contains(this.cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.To_option_invalid);

                return false;
            }
            else if (this.cboTo2.Text == this.cboFrom2.Text)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);

                return false;
            }

            // fromPassed marks that From has been passed. pointsBetween counts the points after From
            // that are neither From nor To. Meeting To while pointsBetween is still 0 means To came
            // first or right after From. With A,B,C, the range A to C passes because B is counted,
            // while A to B and C to A fail.
            bool fromPassed = false;
            int pointsBetween = 0;

            foreach (string str in lista)
            {
                if (str == this.cboFrom2.Text)
                {
                    fromPassed = true;
                }
                else if (str == this.cboTo2.Text && pointsBetween < 1)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);

                    return false;
                }
                else if (fromPassed)
                {
                    pointsBetween = pointsBetween + 1;
                }
            }
            // Reaching the end means From came before To with at least one PIV between them, so an
            // accepted range spans three or more PIVs.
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

        /// <summary>
        /// Sets layout in code and hooks the typing filter onto the two name combos only.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.cboTo2.Location = new Point(142, 77);
            this.cboTo2.Size = new Size(120, 23);
            this.cboTo2.KeyPress += new KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            this.cboFrom2.Location = new Point(142, 50);
            this.cboFrom2.Size = new Size(120, 23);
            this.cboFrom2.KeyPress += new KeyPressEventHandler(this.ComboValidationStake_KeyPress);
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
            this.ClientSize = new Size(287, 158);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Name = "ReportFilterPivCurves";
            this.Text = "ReportFilterPivCurves";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
