/*
 * Places the report items of several CPReportDetails side by side in one panel. They run left to
 * right in list order, all at y = 0, with a fixed 2.5 mm gap between neighbours.
 */
using System;
using System.Collections.Generic;
using Bentley.MicroStation;
using Telerik.Reporting.Drawing;

using Telerik.Reporting;
using Table = Telerik.Reporting.Table;

namespace Bentley.topoGRAPH.Reporting
{
    public class CPReportDetailsGroup : CPReportSource
    {
        private const double spaceTable = 2.5;

        public List<CPReportDetails> ReportDetails { get; set; }
        public double SpaceBetweenTables
        {
            get { return spaceTable; }
        }

        public CPReportDetailsGroup()
        {
            this.ReportDetails = new List<CPReportDetails>();
        }

        private ReportItem GenerateReportItems()
        {
            Unit lastLocation = new Unit(0, UnitType.Mm);
            PointU currentLocation = new PointU(lastLocation, lastLocation);
            Panel pan = new Panel();
            ReportItem table = null;
            pan.Name = "panel" + Guid.NewGuid().ToString();
            foreach (CPReportDetails det in this.ReportDetails)
            {
                currentLocation = new PointU(lastLocation, Unit.Mm(0.0));
                table = det.GenerateReportItem();
                table.Location = currentLocation;
                pan.Items.Add(table);
                // Each item starts after the previous one's width plus the gap. For example,
                // widths of 40 mm and 30 mm put the second item at 42.5 mm and a third at 75 mm.
                lastLocation += table.Size.Width + Unit.Mm(CPReportDetailsGroup.spaceTable);
            }
            // Asks the renderer to keep the whole group on one page rather than splitting it.
            pan.KeepTogether = true;
            return pan;
        }

        public override ReportItem GenerateReportItem()
        {
            return GenerateReportItems();
        }
    }
}
