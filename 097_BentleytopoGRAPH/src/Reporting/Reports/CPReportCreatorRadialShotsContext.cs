/*
 * Reports only the station selected in the EditRadialShot dialog, reusing the base class's station
 * block and shots block.
 */
using Bentley.topoGRAPH.Dialogs.Surveying;
using TortaTix.Surveying;
using System.Collections.Generic;
using Telerik.Reporting;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    #region Type definitions
    public class CPReportCreatorRadialShotsContext : CPReportCreatorRadialShots
    {
        #region Fields & properties
        #endregion

        public override List<CPReportSource> CreateReportData()
        {
            List<CPReportSource> sourceList = new List<CPReportSource>();
            // Context[0] must be an EditRadialShot dialog, and a null SelectedStation makes
            // reading RadialShots throw.
            EditRadialShot dialog = (EditRadialShot)this.Context[0];
            CPRadialShotStation station = dialog.SelectedStation;
            CPSurveyRadialShotPointCollection stacollection = station.RadialShots;
            // Here the filter applies to that station's shots rather than to stations, and the
            // station block is always added unfiltered.
            if (this.Delegatefilter != null)
            {
                stacollection = (CPSurveyRadialShotPointCollection)this.Delegatefilter(stacollection);
            }
            sourceList.Add(CreateFromStationRadialShots(station));
            sourceList.Add(CreateFromRadialShotsComponent(stacollection));

            return sourceList;
        }
        #region Private Methods
        #endregion
    }
    #endregion 
}
