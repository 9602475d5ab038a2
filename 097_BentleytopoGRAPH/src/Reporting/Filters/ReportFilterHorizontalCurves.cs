/*
 * Lets the user limit a horizontal-curve report to a run of curves named by their start points.
 * LoadObjects fills the choice combo with one read-only points option. It binds both name combos
 * to the start-point names of the road document's alignment, in alignment order. Validation checks
 * the chosen From and To names, and Filtering copies the incoming curve collection and trims it to
 * the curves from From through To. The key-press handler limits typing in the name combos to text
 * found in their items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.topoGRAPH.Resources;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public partial class ReportFilterHorizontalCurves : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Document passed to the constructor; LoadObjects reads its horizontal alignment, so it
        /// must be a CPGraphDocRoad.
        /// </summary>
        private CPGraphDoc GraphDoc { get; set; }

        public ReportFilterHorizontalCurves(CPGraphDoc graphDoc)
        {
            InitializeComponent();

            GraphDoc = graphDoc;
        }

        protected override object Filtering(object o)
        {
            // Builds a new collection on the same alignment and copies the curves into it, so the
            // removals in FilteringByPoints leave the caller's collection as it was.
            CPCurveHCollection curvesH = new CPCurveHCollection(((CPCurveHCollection) o).HAlignment);
            foreach (CPCurveH curveH in (CPCurveHCollection) o)
                curvesH.Add(curveH);


            // Any choice other than ByStake trims by point names; LoadObjects offers only
            // ByPoints, so this branch is taken.
            if (int.Parse(cboChoice.SelectedValue.ToString()) != (int) FilterTypeOffsets.ByStake)
                curvesH = FilteringByPoints(curvesH);

            return curvesH;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Point, (int) FilterTypeOffsets.ByPoints);
            cboChoice.SelectedValue = (int) FilterTypeOffsets.ByPoints;
            cboChoice.ReadOnly = true;

            // The as-cast gives null for a document that is not a CPGraphDocRoad, and the loop
            // below would then throw.
            var doc = GraphDoc as CPGraphDocRoad;
            var stakes = new List<string>();
            foreach (CPCurveH curveH in doc.HAlignment.Curves)
                stakes.Add(curveH.StartPointName);

            cboFrom2.DataSource = stakes;
            // Each combo gets its own copy of the list, so both offer the same names in alignment
            // order.
            cboTo2.DataSource = new List<string>(stakes);
        }

        protected override void ChangeFilter()
        {
            // ByStake shows the first pair of combos and hides the name combos; any other choice
            // does the reverse.
            var byStake = int.Parse(cboChoice.SelectedValue.ToString()) == (int) FilterTypeOffsets.ByStake;

            cboFrom2.Visible = !byStake;
            cboTo2.Visible = !byStake;
            cboFrom1.Visible = byStake;
            cboTo1.Visible = byStake;
        }

        protected override bool Validation()
        {
            if (cboChoice.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            // A ByStake choice is rejected without a message; otherwise the From/To names are
            // checked.
            if (int.Parse(cboChoice.SelectedValue.ToString()) == (int) FilterTypeOffsets.ByStake)
                return false;


            return ValidateByStake();
        }

        private void ComboValidationStake_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            var cbo = (Janus.Windows.EditControls.UIComboBox) sender;
            var key = e.KeyChar;

            // Backspace is always let through so the user can shorten the text.
            if (key.ToString() == "\x08")
            {
                e.Handled = false;
                return;
            }

            // Accepts the key if the text after it appears anywhere inside an item, not only at
            // its start: for items PC1 and PC12, typing 1 after PC is allowed and typing X is
            // blocked.
            var texto = cbo.Text + e.KeyChar;
            var strStake = "";

            for (var i = 0; i < cbo.Items.Count; i++)
            {
                strStake = (string) cbo.Items[i].DataRow;
                if (strStake.Contains(texto))
                {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        private CPCurveHCollection FilteringByPoints(CPCurveHCollection curvesH)
        {
            // Drops curves from the front until the first starts at From; for start names A, B, C,
            // D with From B and To C this leaves B, C, D. Both names must be present, since these
            // loops stop only on a match.
            while (curvesH[0].StartPointName != cboFrom2.Text)
                curvesH.RemoveAt(0);

            var i = 0;
            // Finds To (index 1 in the example), steps one past it and removes the rest, leaving
            // B, C.
            while (curvesH[i].StartPointName != cboTo2.Text)
                i++;
            i++;

            while (i < curvesH.Count)
                curvesH.RemoveAt(i);

            return curvesH;
        }


        private bool ValidateByStake()
        {
            // Each typed name must be one of its combo's items.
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

            // Walks the names in alignment order: meeting From first, or From equal to To, passes;
            // meeting To before From shows Invalid_range.
            foreach (var stake in (List<string>) cboTo2.DataSource)
            {
                if (stake == cboFrom2.Text)
                    return true;

                if (stake == cboTo2.Text)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }
            }

            return true;
        }
    }
}
