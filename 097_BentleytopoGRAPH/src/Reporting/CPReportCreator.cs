using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Microsoft.VisualBasic;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Bentley.topoGRAPH.Reporting.Filters;
using CPGraphic.Document;
using SysaNix;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Reporting
{
    /// <summary>
    /// Abstract class for other classes that will create reports. 
    /// </summary>
    public abstract class CPReportCreator
    {
        /// <summary>
        /// The DelegateFilter can filter the rows in the report and select only the deseired.
        /// </summary>
        public DelegateFilter Delegatefilter { get; set; }
        /// <summary>
        /// The control that is being used to create the report.
        /// </summary>
        protected Control control;
        /// <summary>
        /// The GraphDoc of the report.
        /// </summary>
        protected CPGraphDoc graphDoc;
        /// <summary>
        /// Reference for the report. In topoGRAPH generally will reference the ReferenceDesigner.
        /// </summary>
        public CPObject Reference { get; set; }
        /// <summary>
        /// The context needed for the report. In topoGRAPH generally will reference the ReferenceDesigner.
        /// </summary>
        public List<Control> Context { get; set; }
        /// <summary>
        /// CPReportType configures the report presentation. This is reserved for future use.
        /// </summary>
        public CPReportType ReportType { get; set; }
        /// <summary>
        /// Get or set the control that is being used to create the report.
        /// </summary>
        public Control Control
        {
            get { return control; }
            set { control = value; }
        }

        /// <summary>
        /// Get or set the GraphDoc of the report.
        /// </summary>
        public CPGraphDoc GraphDoc
        {
            get { return graphDoc; }
            set { graphDoc = value; }
        }

        /// <summary>
        /// Creates the reports, writing them to the files, returning the reports files created.
        /// </summary>
        public abstract List<CPReportSource> CreateReportData();

        /// <summary>
        /// Method for convert GridEX to CPReportDetails, used by reports that were created by Forms do generate the content.
        /// </summary>
        /// <param name="componentsNames"></param>
        /// <returns></returns>
        protected List<CPReportSource> ConvertGridToDetails(List<string> componentsNames)
        {
            List<CPReportSource> itemsReporting = new List<CPReportSource>();
            foreach (var componentName in componentsNames)
            {
                // Only the first control in Context is searched, so Context must hold at least one
                // control.
                Control control = Context[0].GetControlByName(componentName);
                // Names that are not found, or controls that are not GridEX, are skipped silently.
                if (control != null && control is GridEX)
                {
                    var grid = (GridEX)control;
                    CPReportDetails temporaryDetails = new CPReportDetails();
                    temporaryDetails.SetDataSource(grid);
                    itemsReporting.Add(temporaryDetails);
                }
            }
            return itemsReporting;
        }

        /// <summary>
        /// Method for convert GridEX to CPReportDetails, used by reports that were created by Forms do generate the content.
        /// </summary>
        /// <param name="gridName"></param>
        /// <returns></returns>
        protected CPReportDetails ConvertGridToDetails(string gridName)
        {
            // The cast throws if the control is not a GridEX, and a missing control passes null on
            // to LoadFromGridEX.
            GridEX gridEX = (GridEX)Context[0].GetControlByName(gridName);
            CPReportDetails retorno = new CPReportDetails();
            retorno.LoadFromGridEX(gridEX);
            return retorno;
        }

        /// <summary>
        /// Gets format string for linear values.
        /// </summary>
        /// <returns></returns>
        public string GetLinearFormat()
        {

            return GetLinearFormat(graphDoc);
        }

        /// <summary>
        /// Gets format string for elevation values.
        /// </summary>
        /// <returns></returns>
        public string GetElevationFormat()
        {
            return GetElevationFormat(graphDoc);
        }

        /// <summary>
        /// Gets format string for area values.
        /// </summary>
        /// <returns></returns>
        public string GetAreaFormat()
        {
            return GetAreaFormat(graphDoc);
        }

        /// <summary>
        /// Gets format string for coordinate values.
        /// </summary>
        /// <returns></returns>
        public string GetCoordinateFormat()
        {
            return GetCoordinateFormat(graphDoc);
        }

        /// <summary>
        /// Gets format string for linear values.
        /// </summary>
        /// <returns></returns>
        public static string GetLinearFormat(CPGraphDoc graphDoc)
        {

            // The project settings take priority; the document's own settings are used only when
            // no project is attached.
            if (graphDoc.CurrentProjectDoc != null)
            {
                // The precision sets the number of decimal places. A precision of 3 gives
                // "#,###,##0.000"; with 0 the pattern ends in a bare '.'.
                return "#,###,##0." + new string('0', graphDoc.CurrentProjectDoc.Settings.LinearPrecision);
            }
            else
            {
                return "#,###,##0." + new string('0', graphDoc.Settings.LinearPrecision);
            }
        }

        /// <summary>
        /// Gets format string for elevation values.
        /// </summary>
        /// <returns></returns>
        public static string GetElevationFormat(CPGraphDoc graphDoc)
        {
            if (graphDoc.CurrentProjectDoc != null)
            {
                return "#,###,##0." + new string('0', graphDoc.CurrentProjectDoc.Settings.ElevationPrecision);
            }
            else
            {
                return "#,###,##0." + new string('0', graphDoc.Settings.ElevationPrecision);
            }
        }

        /// <summary>
        /// Gets format string for area values.
        /// </summary>
        /// <returns></returns>
        public static string GetAreaFormat(CPGraphDoc graphDoc)
        {
            if (graphDoc.CurrentProjectDoc != null)
            {
                return "#,###,##0." + new string('0', graphDoc.CurrentProjectDoc.Settings.AreaPrecision);
            }
            else
            {
                return "#,###,##0." + new string('0', graphDoc.Settings.AreaPrecision);
            }
        }

        /// <summary>
        /// Gets format string for coordinate values.
        /// </summary>
        /// <returns></returns>
        public static string GetCoordinateFormat(CPGraphDoc graphDoc)
        {
            if (graphDoc.CurrentProjectDoc != null)
            {
                return "#,###,##0." + new string('0', graphDoc.CurrentProjectDoc.Settings.CoordinatePrecision);
            }
            else
            {
                return "#,###,##0." + new string('0', graphDoc.Settings.CoordinatePrecision);
            }
        }

        /// <summary>
        /// Convert angle values from Radian to Degree.
        /// </summary>
        /// <param name="radian"></param>
        /// <returns></returns>
        public static double ConvertToDegrees(double radian)
        {
            return radian * 180 / Math.PI;
        }

        /// <summary>
        /// Convert angle values from Radian to Gradian.
        /// </summary>
        /// <param name="radian"></param>
        /// <returns></returns>
        public static double ConvertToGradian(double radian)
        {
            // Converts to gradians, where 200 gradians make π radians; for example, π/2 gives 100.
            return radian * 200 / Math.PI;
        }

        /// <summary>
        /// Gets the ramp of a CPCurveV.
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        public double CalculateRamp(CPCurveV curve)
        {
            // Gives the grade in percent. A 2 m rise over a 100 m horizontal length gives 2. A
            // zero length yields infinity or NaN instead of throwing.
            var variationElevation = curve.EndElevation - curve.StartElevation;
            return (variationElevation / curve.HorizontalLength) * 100;
        }

        /// <summary>
        /// Gets the ramp between two CPPiv.
        /// </summary>
        /// <param name="pivStart"></param>
        /// <param name="pivEnd"></param>
        /// <returns></returns>
        public double CalculateRamp(CPPiv pivStart, CPPiv pivEnd)
        {
            var variationElevation = pivEnd.Elevation - pivStart.Elevation;
            // Uses the station difference as the run. Stations that are equal give infinity or
            // NaN; stations in reverse order flip the sign.
            return (variationElevation / (pivEnd.Station - pivStart.Station)) * 100;
        }

        /// <summary>
        /// Set the Border Config of a HtmlTextBox for Top position.
        /// </summary>
        /// <param name="box"></param>
        public void SetBorderTop(HtmlTextBox box)
        {
            // The argument order is top, bottom, left, right, which differs from the order
            // SetBorder writes them.
            this.SetBorder(box, BorderType.Solid, BorderType.None, BorderType.Solid, BorderType.Solid);
        }

        /// <summary>
        /// Set the Border Config of a HtmlTextBox for Middle or Intermediate position.
        /// </summary>
        /// <param name="box"></param>
        public void SetBorderMiddle(HtmlTextBox box)
        {
            this.SetBorder(box, BorderType.None, BorderType.None, BorderType.Solid, BorderType.Solid);
        }

        /// <summary>
        /// Set the Border Config of a HtmlTextBox for Bottom position.
        /// </summary>
        /// <param name="box"></param>
        public void SetBorderBottom(HtmlTextBox box)
        {
            this.SetBorder(box, BorderType.None, BorderType.Solid, BorderType.Solid, BorderType.Solid);
        }


        /// <summary>
        /// Remove the Border Config of a HtmlTextBox.
        /// </summary>
        /// <param name="box"></param>
        public void SetBorderNone(HtmlTextBox box)
        {
            this.SetBorder(box, BorderType.None, BorderType.None, BorderType.None, BorderType.None);
        }

        /// <summary>
        /// Builds overlapping windows that advance one item at a time. Five items with a size of 3
        /// give [0,1,2], [1,2,3] and [2,3,4]. A list shorter than groupSize gives an empty result.
        /// </summary>
        protected List<List<T>> CreateGroups<T>(List<T> colReference, int groupSize)
        {
            List<List<T>> divisão = new List<List<T>>();
            
            for (int i = 0; i < colReference.Count; i++)
            {
                // Stops as soon as a full window would run past the end, so a short final window
                // is never produced.
                if (i + groupSize - 1 >= colReference.Count) break;

                List<T> colunas = new List<T>();
                
                for (int n = i; n < i + groupSize; n++)
                {
                    colunas.Add(colReference[n]);
                }
                divisão.Add(colunas);
            }
            return divisão;
        }

        /// <summary>
        /// Set the Border Config of a HtmlTextBox.
        /// </summary>
        /// <param name="box"></param>
        public void SetBorder(HtmlTextBox box, BorderType top, BorderType bottom, BorderType left, BorderType right)
        {
            box.Style.BorderStyle.Bottom = bottom;
            box.Style.BorderStyle.Top = top;
            box.Style.BorderStyle.Left = left;
            box.Style.BorderStyle.Right = right;
        }
    }

    /// <summary>
    /// This class is the source of data for a report when CPReportCreator is Invoked.
    /// </summary>
    public abstract class CPReportSource
    {
        /// <summary>
        /// Gets or sets a type for the header group.
        /// </summary>
        public HeaderGroupType HeaderGroupType { get; set; }
        /// <summary>
        /// Gets or sets the header text for the group.
        /// </summary>
        public string HeaderGroupText { get; set; }
        /// <summary>
        /// Gets or sets a distance for the header if any. This allow the header group to be deattached of the main group iteself.
        /// </summary>
        public double HeaderDistance
        {
            get
            {
                // A distance of 0 is treated as unset and reported as 1, so a true zero distance
                // cannot be expressed.
                if (headerDistance == 0)
                    return 1;
                else
                    return headerDistance;
            }
            set { headerDistance = value; }
        }
        /// <summary>
        /// This will not apply the value to the properties neither to the main objects of report. It works just when HeaderGroupType has the value GroupHeader or value GroupFooter.
        /// </summary>
        public bool OnlyHeader { get; set; }
        private double headerDistance;

        /// <summary>
        /// Creates the report item (this will be the report content that will be group in the report).
        /// </summary>
        /// <returns></returns>
        public abstract ReportItem GenerateReportItem();
    }
}
