/*
 * Lets the user limit a PI-curve report to the curves at a run of inner PIs. LoadObjects binds
 * both name combos to the alignment's PI names without its first and last PI, and fixes the choice
 * combo to one read-only points option. Validation checks that From and To are listed and in
 * order. Filtering copies the incoming PI collection and trims it to the chosen PIs plus one
 * neighbouring PI on each side. The key-press handler keeps typed text to strings found in the
 * combo items.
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
    public partial class ReportFilterPihCurves : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Document given to the constructor; LoadObjects reads its alignment's PIs after casting
        /// it to CPGraphDocRoad.
        /// </summary>
        private CPGraphDoc GraphDoc { get; set; }

        public ReportFilterPihCurves(CPGraphDoc graphDoc)
        {
            InitializeComponent();

            GraphDoc = graphDoc;
        }

        protected override object Filtering(object o)
        {
            // Copies the PIs into a new collection on the same alignment so the trimming below
            // leaves the input untouched.
            CPPhiCollection phis = new CPPhiCollection(((CPPhiCollection) o).HAlignment);
            foreach (CPPhi phi in (CPPhiCollection) o)
                phis.Add(phi);


            // Only ByPoints is offered, so trimming always runs.
            if (int.Parse(cboChoice.SelectedValue.ToString()) != (int) FilterTypeOffsets.ByStake)
                phis = FilteringByPoints(phis);

            return phis;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Point, (int) FilterTypeOffsets.ByPoints);
            cboChoice.SelectedValue = (int) FilterTypeOffsets.ByPoints;
            cboChoice.ReadOnly = true;

            // The cast yields null for a document that is not a CPGraphDocRoad, and the loop below
            // would then throw.
            var doc = GraphDoc as CPGraphDocRoad;
            var pis = new List<string>();
            foreach (var phi in doc.HAlignment.Phis)
                pis.Add(phi.Name);

            // The first and last PI are never offered, so each selectable PI has a neighbour on
            // both sides in the alignment's own list; this needs at least two PIs.
            pis.RemoveAt(0);
            pis.RemoveAt(pis.Count - 1);
            cboFrom2.DataSource = pis;
            cboTo2.DataSource = pis;
        }

        protected override void ChangeFilter()
        {
            // ByStake shows the first pair of combos; other choices show the name pair.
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

            // A ByStake choice fails with no message; otherwise the name range is checked.
            if (int.Parse(cboChoice.SelectedValue.ToString()) == (int) FilterTypeOffsets.ByStake)
                return false;

            return ValidateByStake();
        }

        private void ComboValidationStake_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            var cbo = (Janus.Windows.EditControls.UIComboBox) sender;
            var key = e.KeyChar;

            // Backspace is always allowed.
            if (key.ToString() == "\x08")
            {
                e.Handled = false;
                return;
            }

            // Allows the key if the new text occurs inside any item: for items PI2 and PI12,
            // typing 2 after PI1 passes while Q is blocked.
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

        private CPPhiCollection FilteringByPoints(CPPhiCollection phis)
        {
            // Stops when the PI at index 1 is From, keeping one PI ahead of it; with P0 to P5,
            // From P2 and To P3, this leaves P1 to P5.
            while (phis[1].Name != cboFrom2.Text)
                phis.RemoveAt(0);

            var i = 0;
            // Finds To at index 2; the two steps put i at 4, so removing from there leaves P1, P2,
            // P3, P4.
            while (phis[i].Name != cboTo2.Text)
                i++;
            i++;
            i++; //Esto es porque hay que incluir la curva de ese Pi

            while (i < phis.Count)
                phis.RemoveAt(i);

            return phis;
        }

        private bool ValidateByStake()
        {
            // Each typed name must be one of the offered inner PI names.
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

            // Scans names in alignment order: From met first, or equal to To, is valid; To met
            // before From shows Invalid_range.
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
