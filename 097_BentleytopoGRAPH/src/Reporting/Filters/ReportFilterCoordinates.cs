/*
 * Narrows a coordinate report to a contiguous run of points, chosen either by point name or by
 * 1-based record number. LoadObjects fills the mode combobox and binds the From/To comboboxes to
 * the report's coordinates, and ChangeFilter shows the pair that matches the mode. Validation
 * checks the chosen range, and Filtering then trims a copy of the coordinates to that range and
 * sets it as the report's data source. KeyPress handlers on the From/To comboboxes reject typing
 * that matches no item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using SysaNix;
using TortaTix.Surveying.Coordinates;
using Bentley.Geometry;
using Janus.Windows.EditControls;


namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterCoordinates : ReportFilterBaseFromTo
    {
        /// <summary>
        /// Holds designer components; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructor & Destructor
        public ReportFilterCoordinates()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Create a new coordinates collection to be use with the report filtering
        /// </summary>
        /// <param name="o">Original coordinates</param>
        /// <returns>A new coordinates collection filtered</returns>
        protected override object Filtering(object o)
        {
            // The list must not be empty: with one entry that entry is the coordinate report,
            // otherwise the second entry is used and the returned list holds only that report.
            List<CPReportSource> rep = (List<CPReportSource>)o;
            CPCoordinateCollection lst = null;

            if (rep.Count == 1)
            {
                lst = (CPCoordinateCollection)((CPReportDetails)rep[0]).DataSource;
            }
            else
            { 
                lst = (CPCoordinateCollection)((CPReportDetails)rep[1]).DataSource;
            }

            // The filter helpers remove items in place, so they work on this copy rather than on
            // the report's own collection.
            CPCoordinateCollection lstCoordinate = new CPCoordinateCollection();

            foreach (CPCoordinate coo in lst)
                lstCoordinate.Add(coo);

            // Value 1 is the Name mode set in LoadObjects; any other value takes the record-number
            // path.
            if (int.Parse( this.cboChoice.SelectedValue.ToString()) == 1)
                lstCoordinate = FilteringByName(lstCoordinate);                
            else
                lstCoordinate = FilteringByRegistry(lstCoordinate);

            List<CPReportSource> lstReport = new List<CPReportSource>();
            CPReportDetails cReport = null;
            if (rep.Count == 1)
                cReport = (CPReportDetails)rep[0];
            else
                cReport = (CPReportDetails)rep[1];

            // The trimmed result goes into a new collection before it is set as the report's data
            // source.
            CPCoordinateCollection lsCoo = new CPCoordinateCollection();

            foreach (CPCoordinate coo in lstCoordinate)
                lsCoo.Add(coo);

            cReport.SetDataSource(lsCoo);
            lstReport.Add(cReport);
            return lstReport;
        }

        /// <summary>
        /// Load the Name and Registry choices into the choices combobox.<br/>
        /// Load coordinates into the combobox for use in the filter
        /// </summary>
        /// <param name="repDetails">Collection of report details</param>
        public override void LoadObjects(List<CPReportSource> repDetails)
        {
            this.cboChoice.Items.Clear();
            // The item values 1 and 2 are what Filtering, ChangeFilter and Validation parse to
            // pick the mode.
            this.cboChoice.Items.Add(ReportFilterBaseStrings.Name, 1);
            this.cboChoice.Items.Add(ReportFilterBaseStrings.Registry, 2);
            this.cboChoice.SelectedValue = 1;

            CPCoordinateCollection lstCoordinate = null;
            List<int> lstRecords = new System.Collections.Generic.List<int>();
            // The coordinates are taken from the last report entry.
            lstCoordinate = (CPCoordinateCollection)((CPReportDetails)repDetails[repDetails.Count -1]).DataSource;
            
            this.cboFrom1.DataSource = lstCoordinate;
            this.cboTo1.DataSource = lstCoordinate;

            // Record numbers are 1-based, so a collection of 4 coordinates yields 1, 2, 3, 4.
            for (int i = 0; i < lstCoordinate.Count; i++)
            {
                lstRecords.Add(i + 1);
            }

            cboFrom2.DataSource = lstRecords;
            cboTo2.DataSource = lstRecords;
            // The record-number pair stays hidden until ChangeFilter switches to that mode.
            cboFrom2.Visible = false;
            cboTo2.Visible = false;
            
            // Display and value are both the point name, so the Text that FilteringByName compares
            // is the name.
            cboFrom1.DisplayMember = cboTo1.DisplayMember = "Name";
            cboFrom1.ValueMember = cboTo1.ValueMember = "Name";
        }

        /// <summary>
        /// Turn visible the used range of indexes on the comboboxes.
        /// </summary>
        protected override void ChangeFilter()
        {         
            // Exactly one From/To pair is visible at a time, chosen by the selected mode.
            bool bName = int.Parse( this.cboChoice.SelectedValue.ToString()) == 1;
            cboFrom2.Visible = !bName;
            cboTo2.Visible = !bName;
            cboFrom1.Visible = bName;
            cboTo1.Visible = bName;
        }

        /// <summary>
        /// Validate the parameters to apply the filter
        /// </summary>
        /// <returns>True if the filter can be applied.</returns>
        protected override bool Validation()
        {
            if (cboChoice.SelectedItem == null)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }
            if (int.Parse( this.cboChoice.SelectedValue.ToString()) == 1)
                return ValidateByName();
            else
                return ValidateByRegistry();
        }


        private CPCoordinateCollection FilteringByRegistry(CPCoordinateCollection lstCoordinate)
        {
            // Removes one item from the front for each number below From; for From 3, k steps 1
            // then 2, removing two items, and stops at 3.
            int k = 1;

            while (k.ToString() != this.cboFrom2.Text)
            {
                lstCoordinate.RemoveAt(0);
                k++;
            }
            // k becomes the range length, and items from index k onward are dropped. For From 3
            // and To 5 on 10 items, 8 remain after the first loop, k is 3, and records 3, 4 and 5
            // are kept.
            k = int.Parse(cboTo2.Text.ToString()) - int.Parse(cboFrom2.Text.ToString());
            k++;
            while (k < lstCoordinate.Count)
            {
                lstCoordinate.RemoveAt(k);
            }
            return lstCoordinate;
        }
        private CPCoordinateCollection FilteringByName(CPCoordinateCollection lstCoordinate)
        {
           
            // Matching is by Text, so the first coordinate whose name equals the From text becomes
            // the start of the range.
            while (lstCoordinate[0].Name != this.cboFrom1.Text)
            {
                lstCoordinate.RemoveAt(0);
            }

            int j = 0;
            // Finds the first position at or after the start whose name equals the To text. That
            // item is kept and everything after it is removed.
            while (lstCoordinate[j].Name != this.cboTo1.Text)
            {
                j++;
            }
         
            j++;
            while (j < lstCoordinate.Count)
            {
                lstCoordinate.RemoveAt(j);
            }

            return lstCoordinate;
        }
        
        /// <summary>
        /// Accept only the keys that keep the text of the record combobox matching one of its items.
        /// </summary>
        private void ComboValidationRegistry_KeyPress(object sender, KeyPressEventArgs e)
        {
            UIComboBox combo = (UIComboBox)sender;
            char cBack = e.KeyChar;
            // Backspace is always let through so the user can delete text.
            if (cBack.ToString() == '\b'.ToString())
            {
                e.Handled = false;
                return;
            }

            // The candidate text is the current text with the key appended. It is accepted if any
            // item contains it anywhere, not only at the start: with items 1 to 12, typing 1 then
            // 2 gives "12" and is accepted, while 1 then 3 gives "13" and is blocked.
            string onFly = combo.Text + e.KeyChar.ToString();
            string strItem = "";
            for (int i = 0; i < combo.Items.Count; i++)
            {
                strItem = combo.Items[i].DataRow.ToString();
                if (strItem.Contains(onFly))
                {
                    e.Handled = false;
                    return;
                }
            }
            // No item contains the candidate text, so the key is swallowed.
            e.Handled = true;
        }

        private void ComboValidationName_KeyPress(object sender, KeyPressEventArgs e)
        {
            UIComboBox combo = (UIComboBox)sender;
            char cBack = e.KeyChar;
            if (cBack.ToString() == '\b'.ToString())
            {
                e.Handled = false;
                return;
            }

            string onFly = combo.Text + e.KeyChar.ToString();
            string strItem = "";
            for (int i = 0; i < combo.Items.Count; i++)
            {
                // Same test as the record-number handler, but against each coordinate's Name.
                strItem = ((CPCoordinate)combo.Items[i].DataRow).Name.ToString();
                if (strItem.Contains(onFly))
                {
                    e.Handled = false;
                    return;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Validate both combos if the first one has a value lower than the second one
        /// and if the selected item in both combos isn´t null.
        /// </summary>
        /// <returns>True: if the range is fine.<br/>False: if the range isn´t fine.</returns>
        private bool ValidateByRegistry()
        {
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
            // The check is strict, so From must be below To and a single-record range such as 4 to
            // 4 is refused.
            if ( int.Parse(this.cboFrom2.Text) >= int.Parse(this.cboTo2.Text))
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }
            return true;
        }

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
            // Choosing the same coordinate for both ends is refused.
            if ((CPCoordinate)cboTo1.SelectedItem.DataRow == (CPCoordinate)cboFrom1.SelectedItem.DataRow)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }
            // Walks the coordinates in list order; meeting To before From means the range is
            // reversed, so it is refused.
            foreach (CPCoordinate crd in (CPCoordinateCollection)cboTo1.DataSource)
            {
                if (crd == (CPCoordinate)cboFrom1.SelectedItem.DataRow)
                {
                    break;
                }
                if (crd == (CPCoordinate)cboTo1.SelectedItem.DataRow)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Applies localized layout resources and attaches the KeyPress filters: the record-number
        /// handler on cboFrom2 and cboTo2, the name handler on cboFrom1 and cboTo1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFilterCoordinates));
            this.SuspendLayout();
            // cboTo2
            resources.ApplyResources(this.cboTo2, "cboTo2");
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationRegistry_KeyPress);
            // cboFrom2
            resources.ApplyResources(this.cboFrom2, "cboFrom2");
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationRegistry_KeyPress);
            // cboFrom1
            resources.ApplyResources(this.cboFrom1, "cboFrom1");
            this.cboFrom1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationName_KeyPress);
            // cboTo1
            resources.ApplyResources(this.cboTo1, "cboTo1");
            this.cboTo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationName_KeyPress);
            // cboChoice
            resources.ApplyResources(this.cboChoice, "cboChoice");
            // btnApply
            resources.ApplyResources(this.btnApply, "btnApply");
            // btnCancel
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // ReportFilterCoordinates
            resources.ApplyResources(this, "$this");
            this.Name = "ReportFilterCoordinates";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }

}
