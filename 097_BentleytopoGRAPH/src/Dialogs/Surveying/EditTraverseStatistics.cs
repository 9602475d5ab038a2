using System;
using System.Globalization;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Surveying;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    /// <summary>
    /// The statistics panel of a least-squares traverse: for the planimetric and the altimetric
    /// adjustment, the degrees of freedom, the reference variance, the chi-squared value against
    /// its tails at the significance level, and whether the test passed. It reloads with the
    /// traverse editor.
    /// </summary>
    public class EditTraverseStatistics : EditControlParent
    {
        private readonly ListView listStatistics = new ListView();

        private CPGraphDocSurveyFieldBook FieldbookDoc { get; set; }
        private CPSurveyTraverse Traverse { get; set; }

        public EditTraverseStatistics(CPGraphDocSurveyFieldBook fieldbookDoc, CPSurveyTraverse traverse)
        {
            FieldbookDoc = fieldbookDoc;
            Traverse = traverse;

            listStatistics.Dock = DockStyle.Fill;
            listStatistics.View = View.Details;
            listStatistics.FullRowSelect = true;
            listStatistics.Columns.Add("", 200);
            listStatistics.Columns.Add(SurveyStringTable.Linear, 120);
            listStatistics.Columns.Add(SurveyStringTable.Altimetrical, 120);
            this.Controls.Add(listStatistics);

            FillStatistics();
        }

        public void editTraverseStatistics_TraverseReloaded(CPGraphDocSurveyFieldBook fieldbook, CPSurveyTraverse trav)
        {
            FieldbookDoc = fieldbook;
            Traverse = trav;
            FillStatistics();
        }

        private void FillStatistics()
        {
            listStatistics.Items.Clear();
            if (Traverse == null)
                return;

            AddRow("Degrees of freedom", Traverse.PlanimetricDegreeOfFreedom.ToString(CultureInfo.CurrentCulture), Traverse.AltimetricalDegreeOfFreedom.ToString(CultureInfo.CurrentCulture));
            AddRow("Significance level (%)", Traverse.PlanimetricSignificanceLevel.ToString(CultureInfo.CurrentCulture), Traverse.AltimetricalSignificanceLevel.ToString(CultureInfo.CurrentCulture));
            AddRow("Reference variance", Format(Traverse.PlanimetricReferenceVariance), Format(Traverse.AltimetricalReferenceVariance));
            AddRow("Chi-squared", Format(Traverse.PlanimetricChiSquared), Format(Traverse.AltimetricalChiSquared));
            AddRow("Lower tail", Format(Traverse.PlanimetricLowerTail), Format(Traverse.AltimetricalLowerTail));
            AddRow("Upper tail", Format(Traverse.PlanimetricUpperTail), Format(Traverse.AltimetricalUpperTail));
            AddRow(SurveyStringTable.PassedChiSquared, Traverse.PlanimetricFailed ? SurveyStringTable.FailedChiSquared1 : SurveyStringTable.PassedChiSquared,
                Traverse.AltimetricalFailed ? SurveyStringTable.FailedChiSquared1 : SurveyStringTable.PassedChiSquared);
        }

        private static string Format(double value)
        {
            return double.IsInfinity(value) || double.IsNaN(value) ? "" : value.ToString("0.0000", CultureInfo.CurrentCulture);
        }

        private void AddRow(string name, string planimetric, string altimetric)
        {
            listStatistics.Items.Add(new ListViewItem(new string[] { name, planimetric, altimetric }));
        }
    }
}
