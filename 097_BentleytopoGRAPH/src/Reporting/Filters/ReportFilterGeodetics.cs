/*
 * Lets the user cut a geodetic point report down to a contiguous run of points, chosen either by
 * point name or by 1-based position in the list. LoadObjects fills the mode combo and binds the
 * name combos (cboFrom1/cboTo1) and the position combos (cboFrom2/cboTo2) to the report's point
 * collection. ChangeFilter shows only the pair for the current mode. Validation checks that the
 * chosen pair forms a forward range before Filtering runs. Filtering copies the points, trims
 * everything before the start and after the end, and puts the result back on the same report
 * detail object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Surveying.Coordinates;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterGeodetics : ReportFilterBaseFromTo
    {
        private System.ComponentModel.IContainer components;

        public ReportFilterGeodetics()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With a single report source this reads its collection, and with more than one it reads
        /// the second. With one or two sources that is the same collection LoadObjects bound the
        /// combos to.
        /// </summary>
        protected override object Filtering(object o)
        {
            List<CPReportSource> repDetails = (List<CPReportSource>)o;
            CPGeodeticPointCollection lstCoordinate = null;
            if (repDetails.Count == 1)
            {
                lstCoordinate = (CPGeodeticPointCollection)((CPReportDetails)repDetails[0]).DataSource;
            }
            else
            {
                lstCoordinate = (CPGeodeticPointCollection)((CPReportDetails)repDetails[1]).DataSource;
            }
            // The trimming helpers remove items in place, so they work on this separate collection
            // and the source collection keeps all its points.
            CPGeodeticPointCollection newCoordinate = new CPGeodeticPointCollection();
            foreach (CPGeodeticPoint point in lstCoordinate)
            {
                newCoordinate.Add(point);
            }

            // Mode 1 is the name filter and mode 2 is the position filter, matching the values
            // LoadObjects puts in cboChoice.
            if (int.Parse(cboChoice.SelectedValue.ToString()) == 1)
            {
                newCoordinate = FilteringByName(newCoordinate);
            }
            else
            {
                newCoordinate = FilteringByRegistry(newCoordinate);
            }

            List<CPReportSource> reportDetailList = new List<CPReportSource>();
            CPReportDetails reportDetail = null;
            if (repDetails.Count == 1)
            {
                reportDetail = (CPReportDetails)repDetails[0];
            }
            else
            {
                reportDetail = (CPReportDetails)repDetails[1];
            }

            // The trimmed points go into a fresh collection, which replaces the report detail's
            // data source. The returned list holds only that one detail, even when two sources
            // came in.
            CPGeodeticPointCollection newData = new CPGeodeticPointCollection();
            foreach (CPGeodeticPoint data in newCoordinate)
            {
                newData.Add(data);
            }
            reportDetail.SetDataSource(newData);
            reportDetailList.Add(reportDetail);
            return reportDetailList;
        }

        /// <summary>
        /// The mode list is rebuilt on every load and defaults to the name filter. Both combo pairs
        /// are bound to the last report source.
        /// </summary>
        public override void LoadObjects(List<CPReportSource> repDetails)
        {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Name, 1);
            cboChoice.Items.Add(ReportFilterBaseStrings.Registry, 2);

            cboChoice.SelectedValue = 1;

            CPGeodeticPointCollection lstCoordinates = null;
            List<int> idCoordinates = new List<int>();
            lstCoordinates = (CPGeodeticPointCollection)((CPReportDetails)repDetails[repDetails.Count - 1]).DataSource;

            cboFrom1.DataSource = lstCoordinates;
            cboTo1.DataSource = lstCoordinates;

            // Positions are 1-based, so 5 points give the choices 1 to 5. FilteringByRegistry
            // counts from 1 as well.
            for (int i = 0; i < lstCoordinates.Count; i++)
            {
                idCoordinates.Add(i + 1);
            }
            cboFrom2.DataSource = idCoordinates;
            cboTo2.DataSource = idCoordinates;
            // The position combos start hidden because the default mode is by name. ChangeFilter
            // swaps visibility when the mode changes.
            cboFrom2.Visible = false;
            cboTo2.Visible = false;

            this.cboFrom1.DisplayMember = this.cboTo1.DisplayMember = "Name";
            this.cboFrom1.ValueMember = this.cboTo1.ValueMember = "Name";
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
        /// A warning is shown before returning false only when no mode is selected. Otherwise the
        /// per-mode validator decides, and it shows its own warnings.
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
                    return ValidateByName();
                }
                else
                {
                    return ValidateByRegistry();
                }
            }
        }

        /// <summary>
        /// Drops leading items until the running 1-based count matches the From text, then keeps To
        /// − From + 1 items. For example, 8 points with From 3 and To 5: points 1 and 2 are
        /// removed, count becomes 3, and everything from index 3 on is removed, leaving points 3, 4
        /// and 5.
        /// </summary>
        private CPGeodeticPointCollection FilteringByRegistry(CPGeodeticPointCollection lstCoordinate)
        {
            int count = 1;
            while (count.ToString() != cboFrom2.Text)
            {
                lstCoordinate.RemoveAt(0);
                count += 1;
            }

            count = int.Parse(cboTo2.Text.ToString()) - int.Parse(cboFrom2.Text.ToString());
            count += 1;

            while (count < lstCoordinate.Count)
            {
                lstCoordinate.RemoveAt(count);
            }

            return lstCoordinate;
        }

        /// <summary>
        /// Works by name text, so with duplicate names the first match wins. For example, with
        /// A,B,C,D,E and From B, To D: A is removed, D is found at index 2, count becomes 3, and E
        /// is removed, leaving B,C,D. It relies on ValidateByName having checked that To lies after
        /// From.
        /// </summary>
        private CPGeodeticPointCollection FilteringByName(CPGeodeticPointCollection lstCoordinate)
        {
            while (lstCoordinate[0].Name != cboFrom1.Text)
            {
                lstCoordinate.RemoveAt(0);
            }
            int count = 0;
            while (lstCoordinate[count].Name != cboTo1.Text)
            {
                count += 1;
            }
            count += 1;
            while (count < lstCoordinate.Count)
            {
                lstCoordinate.RemoveAt(count);
            }

            return lstCoordinate;
        }

        /// <summary>
        /// Accepts a typed key only if the current text plus that character is a substring of some
        /// item's text. Backspace is always let through. Setting Handled to true swallows the key.
        /// </summary>
        private void ComboValidationRegistry_KeyPress(object sender, KeyPressEventArgs e)
        {
            Janus.Windows.EditControls.UIComboBox objcbo = (Janus.Windows.EditControls.UIComboBox)sender;
            if (e.KeyChar.ToString() == "\b")//borrar
            {
                e.Handled = false;
                return;
            }

            string TextBuscar = objcbo.Text + e.KeyChar.ToString();

            string strItem = "";
            for (int i = 0; i < objcbo.Items.Count; i++)
            {
                // In the position combos each item's DataRow is the int from the position list, so
                // its string form is compared.
                strItem = objcbo.Items[i].DataRow.ToString();
                if (strItem.Contains(TextBuscar))
                {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        private void ComboValidationName_KeyPress(object sender, KeyPressEventArgs e)
        {
            Janus.Windows.EditControls.UIComboBox objcbo = (Janus.Windows.EditControls.UIComboBox)sender;
            if (e.KeyChar.ToString() == "\b")//borrar
            {
                e.Handled = false;
                return;
            }
            string TextBuscar = objcbo.Text + e.KeyChar.ToString();

            string strItem = "";
            for (int i = 0; i < objcbo.Items.Count; i++)
            {
                // In the name combos the items are points, so their Name is compared instead.
                strItem = ((CPCoordinate)objcbo.Items[i].DataRow).Name.ToString();
                if (strItem.Contains(TextBuscar))
                {
                    e.Handled = false;
                    return;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Both ends must be selected, and From must be strictly less than To. For example, From 4
        /// with To 4 is rejected, so a one-point range cannot be chosen by position.
        /// </summary>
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

            int indexFrom = int.Parse(cboFrom2.Text);
            int indexTo = int.Parse(cboTo2.Text);
            if (indexFrom >= indexTo)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Rejects a missing end or the same point chosen twice. It then walks the list in order,
        /// and whichever selected point appears first decides: From first is valid, To first shows
        /// the range warning.
        /// </summary>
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
            CPGeodeticPointCollection lstName = (CPGeodeticPointCollection)cboTo1.DataSource;
            if (cboTo1.SelectedItem.DataRow == cboFrom1.SelectedItem.DataRow)
            {
                CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                return false;
            }

            foreach (CPGeodeticPoint name in lstName)
            {
                if (name == cboFrom1.SelectedItem.DataRow)
                {
                    return true;
                }
                if (name == cboTo1.SelectedItem.DataRow)
                {
                    CPUserMessage.ShowWarning(ReportFilterBaseStrings.Invalid_range);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ReportFilterGeodetics";
        }
    }
}
