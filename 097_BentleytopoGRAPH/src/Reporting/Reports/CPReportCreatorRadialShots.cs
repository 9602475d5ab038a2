/*
 * Builds report data for radial shots grouped by station. CreateReportData takes the survey from
 * Reference and optionally filters its stations. It then emits two blocks per station in order: a
 * one-row table of the station's name, description and position, and a table of its shots whose
 * columns come from the grid layout named gridRadialShots.
 */
using TortaTix.Point;
using TortaTix.Surveying;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Bentley.topoGRAPH.Dialogs.Surveying;
using Janus.Windows.UI.Tab;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Processing;
using s = Bentley.topoGRAPH.Dialogs.Surveying.EditSurveyingFieldBookStrings;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    #region Type definitions
    public class CPReportCreatorRadialShots : CPReportCreator
    {
        #region Fields & properties
        #endregion

        public override List<CPReportSource> CreateReportData()
        {
            // Reference must be a CPSurveyRadialShots, or the cast throws.
            CPSurveyRadialShots radials = (CPSurveyRadialShots)this.Reference;
            CPGraphDoc gdoc = this.graphDoc;
            List<CPReportSource> sourceList = new List<CPReportSource>();

            CPRadialShotStationCollection stacollection = radials.Stations;
            // The filter acts on stations, so a station that is filtered out loses both of its
            // blocks.
            if (this.Delegatefilter != null)
            {
                stacollection = (CPRadialShotStationCollection)this.Delegatefilter(stacollection);
            }

            foreach (CPRadialShotStation station in stacollection)
            {
                sourceList.Add(CreateFromStationRadialShots(station));
                sourceList.Add(CreateFromRadialShotsComponent(station.RadialShots));
            }

            return sourceList;
        }

        /// <summary>
        /// Single-row block; Position.X, Position.Y and Position.Z are nested property paths on the
        /// station and are formatted with the linear format.
        /// </summary>
        protected CPReportDetails CreateFromStationRadialShots(CPRadialShotStation station)
        {
            CPReportDetails radialStation = new CPReportDetails();
            string linearFormat = this.GetLinearFormat();

            radialStation.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Name", CaptionValue = s.Name });
            radialStation.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Description", CaptionValue = s.Description });
            radialStation.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Position.X", CaptionValue = "X", CellFormat = linearFormat });
            radialStation.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Position.Y", CaptionValue = "Y", CellFormat = linearFormat });
            radialStation.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Position.Z", CaptionValue = "Z", CellFormat = linearFormat });

            radialStation.SetDataSource(new List<CPRadialShotStation>() { station }, true);
            radialStation.FormatDataSource();

            return radialStation;
        }
        /// <summary>
        /// Columns are taken from the grid named gridRadialShots, minus any whose trimmed caption
        /// is Parent, and are then bound to the given shots.
        /// </summary>
        protected CPReportDetails CreateFromRadialShotsComponent(CPSurveyRadialShotPointCollection radialShots)
        {
            string gridName = "gridRadialShots";
            CPReportDetails det = ConvertGridToDetails(gridName);
            Unit headerWidth = Telerik.Reporting.Drawing.Unit.Mm(22);
            Telerik.Reporting.Drawing.SizeU commonSize = new Telerik.Reporting.Drawing.SizeU(headerWidth, new CPReportColumn().Cell.Size.Height);

            for (int i = 0; i < det.ReportColumns.Count; i++)
            {
                if (det.ReportColumns[i].CaptionValue.Trim() == "Parent")
                {
                    // Decrementing i after RemoveAt rechecks the same index, because the next
                    // column has shifted into it; for captions A, Parent, Parent, B, both Parent
                    // columns are removed.
                    det.ReportColumns.RemoveAt(i);
                    i--;
                }
            }
            det.SetDataSource(radialShots);

            return det;
        }

        #region Private Methods
        #endregion
    }
    #endregion 
}
