/*
 * Lets the user limit a PI report to a run of PIs chosen by name. LoadObjects fixes the choice
 * combo to one read-only points option and binds both name combos to the PI names of the road
 * document's alignment. Validation checks that From and To are listed and in order, then Filtering
 * copies the incoming PI collection and trims it to the PIs from From through To. Typing in the
 * name combos is limited to text found in their items.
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
    public partial class ReportFilterPih : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Document passed to the constructor; LoadObjects casts it to CPGraphDocRoad to read the
        /// alignment's PIs.
        /// </summary>
        private CPGraphDoc GraphDoc { get; set; }

        public ReportFilterPih(CPGraphDoc graphDoc)
        {
            InitializeComponent();

            GraphDoc = graphDoc;
        }

        protected override object Filtering(object o)
        {
            // Works on a new collection on the same alignment, so the RemoveAt calls below do not
            // change the collection passed in.
            CPPhiCollection phis = new CPPhiCollection(((CPPhiCollection) o).HAlignment);
            foreach (CPPhi phi in (CPPhiCollection) o)
                phis.Add(phi);


            // LoadObjects offers only ByPoints, so trimming by names always runs.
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

            // A document that is not a CPGraphDocRoad gives null here and the loop below would
            // throw.
            var doc = GraphDoc as CPGraphDocRoad;
            var pis = new List<string>();
            foreach (var phi in doc.HAlignment.Phis)
                pis.Add(phi.Name);

            // Both combos are bound to the same list instance, in alignment order.
            cboFrom2.DataSource = pis;
            cboTo2.DataSource = pis;
        }

        protected override void ChangeFilter()
        {
            // ByStake shows the first pair of combos; any other choice shows the name pair
            // instead.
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

            // ByStake is refused silently; otherwise the name range decides.
            if (int.Parse(cboChoice.SelectedValue.ToString()) == (int) FilterTypeOffsets.ByStake)
                return false;


            return ValidateByStake();
        }

        private void ComboValidationStake_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            var cbo = (Janus.Windows.EditControls.UIComboBox) sender;
            var key = e.KeyChar;

            // Backspace always passes.
            if (key.ToString() == "\x08")
            {
                e.Handled = false;
                return;
            }

            // The key is kept only if the resulting text is a substring of some item; for items
            // PI1 and PI10, typing 0 after PI1 is allowed and typing Z is blocked.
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
            // Removes PIs from the front until the first is From; with P0 to P3, From P1 and To P2
            // this leaves P1, P2, P3.
            while (phis[0].Name != cboFrom2.Text)
                phis.RemoveAt(0);

            var i = 0;
            // Finds To at index 1, moves past it and removes what follows, leaving P1, P2; a name
            // absent from the collection would run past its end.
            while (phis[i].Name != cboTo2.Text)
                i++;
            i++;

            while (i < phis.Count)
                phis.RemoveAt(i);

            return phis;
        }


        private bool ValidateByStake()
        {
            // Each chosen name must be in its combo's list.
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

            // Names are scanned in alignment order: From seen first, or From equal to To, is
            // accepted; To seen before From shows Invalid_range.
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
