using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Bentley.topoGRAPH.Reporting.Reports;
using CPGraphic.Document;
using Janus.Windows.EditControls;
using SysaNix;
using TortaTix.Surveying.AzimuthDistance;
using TortaTix.General;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public partial class ReportFilterAzimuthDistance : ReportFilterBaseFromTo
    {
        #region private attributes

        private CPGraphDocTopographic topoGraphicDoc;
        #endregion

        #region constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ReportFilterAzimuthDistance()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializates the filter azimuth and distance report.
        /// </summary>
        /// <param name="topogDoc">CPGraphDoc.</param>
        public ReportFilterAzimuthDistance(CPGraphDoc topogDoc)
        {
            InitializeComponent();
            // The cast throws InvalidCastException unless the document is a CPGraphDocTopographic.
            this.topoGraphicDoc = (CPGraphDocTopographic)topogDoc;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Filters the objects.
        /// </summary>
        /// <param name="o">o.</param>
        /// <returns>ojbect.</returns>
        protected override object Filtering(object o)
        {
            //Initialization of variables.
            List<CPReportSource> repDetails = (List<CPReportSource>)o;
            CPAzimuthDistanceCollection azimuthDistanceCont =
                new CPAzimuthDistanceCollection();
            // The rows come from the last entry of the list, so the list must not be empty.
            DataTable dataSource =
                (DataTable)((CPReportDetails)repDetails[repDetails.Count - 1]).DataSource;

            //Inserts the Azimuth Distance objects in the container.
            for (int i = 0; i < dataSource.Rows.Count; i = i + 2)
            {
                // Only even-indexed rows are read: a table of 6 rows gives 3 entries, from rows 0,
                // 2 and 4.
                DataRow drInfo = dataSource.Rows[i];

                // Columns 1, 2, 5 and 6 are read here, as in LoadObjects. Positive infinity marks
                // an absent value, which becomes null or a default CPAzimuth.
                double sx = (string)drInfo.ItemArray[1] != ""
                                ? Convert.ToDouble(drInfo.ItemArray[1]) : Double.PositiveInfinity;
                double sz = (string)drInfo.ItemArray[2] != ""
                                ? Convert.ToDouble(drInfo.ItemArray[2]) : Double.PositiveInfinity;
                double ha = Convert.ToDouble(drInfo.ItemArray[5]);
                double sa = Convert.ToDouble(drInfo.ItemArray[6]);

                double? xc = null;
                double? zc = null;
                CPAzimuth azimuth = ha == Double.PositiveInfinity
                                        ? new CPAzimuth() : new CPAzimuth(ha);

                double? horDistance = null;
                if (sa != Double.PositiveInfinity)
                {
                    horDistance = sa;
                }

                if (sx != Double.PositiveInfinity)
                {
                    xc = sx;
                }

                if (sz != Double.PositiveInfinity)
                {
                    zc = sz;
                }

                CPAzimuthDistance aDistqwerty = new CPAzimuthDistance(
                    (string)drInfo.ItemArray[0], xc,
                    zc, azimuth,
                    horDistance
                    );

                azimuthDistanceCont.Add(aDistqwerty);
            }

            // The entries are copied into a second collection, and the range filter then shrinks
            // that collection in place.
            CPAzimuthDistanceCollection aziIn = new CPAzimuthDistanceCollection();
            foreach (CPAzimuthDistance a in azimuthDistanceCont)
            {
                aziIn.Add(a);
            }
            // The mode chosen in cboChoice decides which pair of combos supplies the range bounds.
            if (int.Parse(this.cboChoice.SelectedValue.ToString()) == 1)
            {
                aziIn = FilteringByName(aziIn);
            }
            else
            {
                aziIn = FilteringByRegistry(aziIn);
            }

            List<CPReportSource> lst = new List<CPReportSource>();
            {
                CPReportDetails azimuthDistReportDetails = null;

                // The filtered entries become one new report details object, so the returned list
                // always holds exactly one element.
                azimuthDistReportDetails =
                    (CPReportDetails)CPReportCreatorAzimuthDistance.CreateFromAziDistCollection(
                    topoGraphicDoc, aziIn);
                lst.Add(azimuthDistReportDetails);
            }

            return lst;
        }

        /// <summary>
        /// Loads the Azimuth Distance objects in the combo of ranges.
        /// </summary>
        /// <param name="repDetails">By ref.</param>
        public override void LoadObjects(List<CPReportSource> repDetails)
        {
            //Initialization of combos
            cboChoice.Items.Clear();
            // Value 1 is the name mode and 2 the registry mode. The filter code only compares
            // against 1.
            cboChoice.Items.Add(ReportFilterBaseStrings.Name, 1);
            cboChoice.Items.Add(ReportFilterBaseStrings.Registry, 2);
            // The dialog starts in name mode. The numbered combos are hidden further down to
            // match.
            cboChoice.SelectedValue = 1;

            //Inserts the object in the azimuth and distance container.
            CPAzimuthDistanceCollection azimuthDistanceCont =
                new CPAzimuthDistanceCollection();

            DataTable dataSource =
                (DataTable)((CPReportDetails)repDetails[repDetails.Count - 1]).DataSource;

            for (int i = 0; i < dataSource.Rows.Count; i = i + 2)
            {
                DataRow drInfo = dataSource.Rows[i];

                double? xc = null;
                double? zc = null;

                // Here columns 1 and 2 hold strings. An empty string leaves the coordinate null,
                // and any other text must parse as a double.
                if ((string)drInfo.ItemArray[1] != "")
                {
                    xc = Convert.ToDouble(drInfo.ItemArray[1]);
                }

                if ((string)drInfo.ItemArray[2] != "")
                {
                    zc = Convert.ToDouble(drInfo.ItemArray[2]);
                }

                // Here the azimuth and distance come from columns 5 and 6. Positive infinity again
                // means no value.
                double ha = Convert.ToDouble(drInfo.ItemArray[5]);
                CPAzimuth azimuth = ha == Double.PositiveInfinity
                                        ? new CPAzimuth() : new CPAzimuth(ha);

                double sa = Convert.ToDouble(drInfo.ItemArray[6]);
                double? horDistance = null;
                if (sa != Double.PositiveInfinity)
                {
                    horDistance = sa;
                }

                CPAzimuthDistance aDists = new CPAzimuthDistance(
                    (string)drInfo.ItemArray[0], xc,
                    zc, azimuth,
                    horDistance
                    );

                azimuthDistanceCont.Add(aDists);
            }

            //Load the combos with the Azimuth Distances objects.
            cboFrom1.DataSource = azimuthDistanceCont;
            // Both name combos share one collection, so their items follow the record order used
            // by the filter.
            cboTo1.DataSource = azimuthDistanceCont;

            //Initalizates List<Int32> for the Registry combos
            List<Int32> lstInt32 = new List<Int32>();
            // Record numbers are 1-based: 4 entries give the items 1, 2, 3, 4.
            for (int ii = 0; ii < azimuthDistanceCont.Count; ++ii)
                lstInt32.Add(ii + 1);
                 //this way the count of elemetns starts at 1 up to Count of the insertion list

            cboFrom2.DataSource = lstInt32;
            cboTo2.DataSource = lstInt32;

            //Initializates the visibility of the combos.
            cboFrom2.Visible = false;
            cboTo2.Visible = false;

            //Inicilazates the diplay member.
            cboFrom1.DisplayMember = cboTo1.DisplayMember = "Point";
            // Items are shown and keyed by Point, and FilteringByName compares Point with the
            // combo text.
            cboFrom1.ValueMember = cboTo1.ValueMember = "Point";
        }

        /// <summary>
        /// Changes the filter when a selection in the combo it's changed.
        /// </summary>
        protected override void ChangeFilter()
        {
            bool byName = ((int.Parse(this.cboChoice.SelectedValue.ToString()) == 1) ?
                            true : false);

            cboFrom2.Visible = !byName;   //Shows the combos which are a spin box by name.
            cboTo2.Visible = !byName;     //else show the combos which are the object by name
            cboFrom1.Visible = byName;
            cboTo1.Visible = byName;
        }

        /// <summary>
        /// Validates when trying to filter and create the report.
        /// </summary>
        protected override bool Validation()
        {
            // No mode is chosen, so the user is warned and the dialog stays open.
            if (cboChoice.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            if (int.Parse(this.cboChoice.SelectedValue.ToString()) == 1)
            {
                return ValidateByName(); //Validates by name.
            }

            return ValidateByRegistry(); //Validates by registry.
        }

        #endregion

        #region private methods

        /// <summary>
        /// Filters by registry.
        /// </summary>
        /// <param name="lstAziDist">Container to filter.</param>
        /// <returns>Filtered container by ref.</returns>
        private CPAzimuthDistanceCollection FilteringByRegistry(
            CPAzimuthDistanceCollection lstAziDist)
        {
            int iRemove = 1; //It starts an int to iterate as containers start from 0.
            // Drops leading entries until the running 1-based number equals the From text. From 3
            // removes two entries, which leaves the third entry at index 0.
            while (iRemove.ToString() != cboFrom2.Text)
            {
                lstAziDist.RemoveAt(0);
                ++iRemove;
            }

            // After the front trim, To - From + 1 entries are kept. For From 3 and To 5 that keeps
            // indexes 0 to 2 and removes everything after them.
            iRemove = int.Parse(cboTo2.Text.ToString()) -
                                int.Parse(cboFrom2.Text.ToString());
            iRemove++; //Keeps the last element of the range given by the user.
            while (iRemove < lstAziDist.Count)
            {
                lstAziDist.RemoveAt(iRemove);
            }

            return lstAziDist;
        }

        /// <summary>
        /// Filters by name.
        /// </summary>
        /// <param name="lstAziDist">Container to filter.</param>
        /// <returns>Filtered container by ref.</returns>
        private CPAzimuthDistanceCollection FilteringByName(
            CPAzimuthDistanceCollection lstAziDist)
        {
            //Removes the neccesary Azimuth distances until find the point to star removing.
            while (lstAziDist[0].Point != cboFrom1.Text)
            {
                // Drops entries ahead of the first one whose Point equals the From text. The From
                // name is expected to be in the list.
                lstAziDist.RemoveAt(0);
            }

            //Removes the elements which are not in the range given by user.
            int i = 0; //Starts the count.
            // Searches from From onward for the first Point equal to the To text. With duplicate
            // names, the first match wins.
            while (lstAziDist[i].Point != cboTo1.Text)
            {
                ++i;
            }

            // i now counts the entries to keep, including To. Everything from index i onward is
            // removed.
            ++i; //Ends at zero and we need 1.
            while (i < lstAziDist.Count)
            {
                lstAziDist.RemoveAt(i);
            }

            return lstAziDist;
        }
        /// <summary>
        /// Rejects a key press when the resulting text of the registry combo
        /// is not contained in any of its items.
        /// </summary>
        private void ComboValidationRegistry_KeyPress(object 
            sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            UIComboBox combo = (UIComboBox)sender;

            char auxChar = e.KeyChar;
            string newKeyChar = auxChar.ToString();

            if (newKeyChar == "\b") // if backspace is pressed, then don't do nothing.
            {
                e.Handled = false;
                return;
            }

            //Create a string only with the Text + Key pressed.
            string sNom = combo.Text + e.KeyChar.ToString();

            string sNomAux = "";

            for (int ii = 0; ii < combo.Items.Count; ++ii)
            {
                sNomAux = combo.Items[ii].DataRow.ToString();

                if (sNomAux.Contains(sNom))
                {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Rejects a key press when the resulting text of the name combo
        /// is not contained in any item name.
        /// </summary>
        private void ComboValidationName_KeyPress(object 
            sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            UIComboBox combo = (UIComboBox)sender;

            char auxChar = e.KeyChar;
            string newKeyChar = auxChar.ToString();

            if (newKeyChar == "\b") // if backspace is pressed, then don't do nothing.
            {
                e.Handled = false;
                return;
            }

            //Create a string only with the Text + Key pressed.
            string sNom = combo.Text + e.KeyChar.ToString();

            string sNomAux = "";

            for (int ii = 0; ii < combo.Items.Count; ++ii)
            {
                sNomAux = ((CPAzimuthDistance)combo.Items[ii].DataRow).Name.ToString();
                
                if (sNomAux.Contains(sNom))
                {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Validation for the filter by registry.
        /// </summary>
        /// <returns>false if there was a registry error.</returns>
		private bool ValidateByRegistry()
		{
			// Both numbered combos need a selected item. Text that matches no item is rejected.
			if (cboFrom2.SelectedItem == null)
			{
				CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
				return false;
			}

			if (cboTo2.SelectedItem == null)
			{
				CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
				return false;
			}

			// From must be strictly below To, so 2 to 2 and 5 to 3 are both rejected. The
			// comparison is numeric, so 10 counts as above 9.
			if (int.Parse(this.cboFrom2.Text) >=
				int.Parse(this.cboTo2.Text))
			{
				CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
				return false;
			}

			return true;
		}

        /// <summary>
        /// Validation for the filter by name.
        /// </summary>
        /// <returns>false if there was a Name error.</returns>
        private bool ValidateByName()
        {
            if (cboFrom1.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            if (cboTo1.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            // From and To must be different entries.
            if ((CPAzimuthDistance)cboTo1.SelectedItem.DataRow ==
                (CPAzimuthDistance)cboFrom1.SelectedItem.DataRow)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }
            //Check if the Range is correct, that is TO is BiggerThanFrom 
            foreach (CPAzimuthDistance aux in (CPAzimuthDistanceCollection)cboTo1.DataSource)

                if (aux == (CPAzimuthDistance)cboFrom1.SelectedItem.DataRow)
                    break;
                else
                    if (aux == (CPAzimuthDistance)cboTo1.SelectedItem.DataRow)
                    {
                        // The list is walked in record order. Meeting To before From means the
                        // range runs backwards, so it is rejected.
                        CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                        return false;
                    }

            return true;
        }

        #endregion
    }
}
