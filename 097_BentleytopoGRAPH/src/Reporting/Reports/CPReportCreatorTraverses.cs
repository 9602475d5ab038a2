/*
 * Builds the data for a traverse report: one table for the start station and its reference, one
 * for the finish station and its reference, then detail sources converted from three named grids.
 * Each station table starts empty with Description, Station and Reference columns. It gets one row
 * per property (name, X, Y, elevation, azimuth, distance), and a copy of it is stored in its
 * details object. Coordinates use the base class's linear format. Reference cells stay blank when
 * the reference point is not valid, and an optional filter delegate may replace the final list.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Bentley.topoGRAPH.Dialogs.Surveying;

using TortaTix.Point;
using TortaTix.Surveying;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorTraverses : CPReportCreator
    {
        #region CPReportCreator

        /// <summary>
        /// Result order is the start station table, then the finish station table, then whatever
        /// ConvertGridToDetails returns for the three grid names.
        /// </summary>
        public override List<CPReportSource> CreateReportData()
        {
            List<CPReportSource> reportSources = new List<CPReportSource>();
            List<string> details = new List<string>() { "gridAreaPerimeter", "gridTraverseInfo", "traverseGrid" };

            reportSources.AddRange(this.CreateFromStartEndStation());
            reportSources.AddRange(this.ConvertGridToDetails(details));

            if (Delegatefilter != null)
            {
                // The filter's return value is cast directly, so the delegate must return a
                // List<CPReportSource>; any other type makes the cast throw InvalidCastException.
                reportSources = (List<CPReportSource>)Delegatefilter(reportSources);
            }

            return reportSources;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Precondition: Reference must be a CPSurveyTraverse, because the `as` cast yields null
        /// otherwise and the first access to sv.References throws. Start and finish are filled by
        /// the same sequence of six rows, so row order in both tables is Name, X, Y, Elevation,
        /// Azimuth, Distance.
        /// </summary>
        private List<CPReportSource> CreateFromStartEndStation()
        {

            string basicFormat = this.GetLinearFormat();
            CPSurveyTraverse sv = this.Reference as CPSurveyTraverse;

            CPReportDetails details = new CPReportDetails();
            CPReportDetails detailsEnd = new CPReportDetails();
            details = this.CreateGenericDataForTraversesStations(
                    SurveyStringTable.StartStation,
                    SurveyStringTable.StartReference);

            detailsEnd = this.CreateGenericDataForTraversesStations(
                    SurveyStringTable.FinishStation,
                    SurveyStringTable.FinishReference);


            // GenericDataSource is the empty table with Description/Station/Reference columns
            // built by CreateGenericDataForTraversesStations; rows are appended to it in place.
            DataTable data = details.GenericDataSource;
            // The distance is computed unconditionally but only written to the report when the
            // start reference point is valid.
            double distance = sv.References.StartPoint.GetDistance(sv.References.StartReferencePoint);
            bool isStartReferenceValid = sv.References.StartReferencePoint.IsValid();

            double startHeight = sv.References.StartPoint.Z;
            double finishHeight = sv.References.FinishPoint.Z;

            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Name,
                    sv.References.Start.Name,
                    sv.References.StartRef.Name
                    );


            // Only the reference cell depends on validity; the station's own coordinate is always
            // written.
            this.CreateDataRowTraversesStations(
                    data,
                    "X",
                    sv.References.StartPoint.X.ToString(basicFormat),
                    isStartReferenceValid ?
                        sv.References.StartReferencePoint.X.ToString(basicFormat) :
                        String.Empty
                    );

            this.CreateDataRowTraversesStations(
                    data,
                    "Y",
                    sv.References.StartPoint.Y.ToString(basicFormat),
                    isStartReferenceValid ?
                        sv.References.StartReferencePoint.Y.ToString(basicFormat) :
                        String.Empty
                    );

            // An infinite start height is written as an empty cell instead of the infinity symbol
            // that ToString would produce.
            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Elevation,
                    !Double.IsInfinity(startHeight) ? startHeight.ToString(basicFormat) : String.Empty,
                     isStartReferenceValid ? sv.References.StartRef.Point.Z.ToString(basicFormat) : String.Empty
                    );

            // Azimuth and distance use plain ToString() rather than basicFormat, so they keep
            // their type's default text; their Reference cell is always empty.
            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Azimuth,
                    sv.References.Start.Azimuth.ToString(),
                    String.Empty);

            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Distance,
                    isStartReferenceValid ? distance.ToString() : String.Empty,
                    String.Empty
                    );

            // The details object receives a copy of the filled table, so disposing the working
            // table afterwards does not affect what is rendered.
            details.SetDataSource(data.Copy());
            data.Dispose();


            data = detailsEnd.GenericDataSource;
            distance = sv.References.FinishPoint.GetDistance(sv.References.FinishReferencePoint);
            // The same flag is reused, now holding the finish reference point's validity for the
            // rows below.
            isStartReferenceValid = sv.References.FinishReferencePoint.IsValid();

            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Name,
                    sv.References.Finish.Name,
                    sv.References.FinishRef.Name
                    );
            this.CreateDataRowTraversesStations(
                    data,
                    "X",
                    sv.References.FinishPoint.X.ToString(basicFormat),
                    isStartReferenceValid ?
                        sv.References.FinishReferencePoint.X.ToString(basicFormat) :
                        String.Empty
                    );

            this.CreateDataRowTraversesStations(
                    data,
                    "Y",
                    sv.References.FinishPoint.Y.ToString(basicFormat),
                    isStartReferenceValid ?
                        sv.References.FinishReferencePoint.Y.ToString(basicFormat) :
                        String.Empty
                    );
            // As for the start, an infinite finish height becomes an empty cell, and the reference
            // elevation appears only for a valid finish reference.
            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Elevation,
                    !Double.IsInfinity(finishHeight) ?
                        finishHeight.ToString(basicFormat) :
                        String.Empty,
                     isStartReferenceValid ? sv.References.FinishReferencePoint.Z.ToString(basicFormat) : String.Empty
                    );
            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Azimuth,
                    sv.References.Finish.Azimuth.ToString(),
                    String.Empty);
            this.CreateDataRowTraversesStations(
                    data,
                    SurveyStringTable.Distance,
                    isStartReferenceValid ? distance.ToString() : String.Empty,
                    String.Empty
                    );


            // The returned list keeps the start table before the finish table.
            detailsEnd.SetDataSource(data.Copy());
            return new List<CPReportSource> { details, detailsEnd };
        }
        /// <summary>
        /// Creates a details object in matrix render mode whose column captions are the station and
        /// reference labels passed in. Its data table has one column per report column, named by
        /// PropertyValue.
        /// </summary>
        private CPReportDetails CreateGenericDataForTraversesStations(string start, string reference)
        {
            List<CPReportColumn> reportColumns = new List<CPReportColumn>();
            CPReportDetails detailTraverse = new CPReportDetails();
            detailTraverse.RenderMode = RenderMode.Matrix;

            DataTable dtDetails = new DataTable();


            CPReportColumn colStation = new CPReportColumn { PropertyValue = "Station", CaptionValue = start };
            CPReportColumn colReference = new CPReportColumn { PropertyValue = "Reference", CaptionValue = reference };

            // Both value columns are 40 mm wide; the reference column also takes its height from
            // the station column's cell.
            colStation.CommonSize = new SizeU(Unit.Mm(40), colStation.Cell.Size.Height);
            colReference.CommonSize = new SizeU(Unit.Mm(40), colStation.Cell.Size.Height);

            // Three separate styles are taken from the default so that changing alignment or
            // borders on one does not alter the others.
            Style cellStyle1 = CPReportColumn.GetDefaultCellStyle();
            cellStyle1.TextAlign = HorizontalAlign.Center;

            Style cellStyle2 = CPReportColumn.GetDefaultCellStyle();
            cellStyle2.TextAlign = HorizontalAlign.Center;
            cellStyle2.BorderStyle.Right = BorderType.Solid;


            Style cellStyle3 = CPReportColumn.GetDefaultCellStyle();
            cellStyle3.TextAlign = HorizontalAlign.Left;
            cellStyle3.BorderStyle.Left = BorderType.Solid;

            // Entries 1 to 3 are centred in both columns. For entries 4 and 5, the station column
            // gets a solid right border and the reference column a solid left border with left
            // alignment, drawing a dividing line between the two.
            colStation.CustomStyles.Add(1, cellStyle1);
            colStation.CustomStyles.Add(2, cellStyle1);
            colStation.CustomStyles.Add(3, cellStyle1);
            colStation.CustomStyles.Add(4, cellStyle2);
            colStation.CustomStyles.Add(5, cellStyle2);

            colReference.CustomStyles.Add(1, cellStyle1);
            colReference.CustomStyles.Add(2, cellStyle1);
            colReference.CustomStyles.Add(3, cellStyle1);
            colReference.CustomStyles.Add(4, cellStyle3);
            colReference.CustomStyles.Add(5, cellStyle3);


            // "&nbsp;" keeps the description header cell non-empty while showing no text.
            reportColumns.Add(new CPReportColumn { PropertyValue = "Description", CaptionValue = "&nbsp;" });
            reportColumns.Add(colStation);
            reportColumns.Add(colReference);

            detailTraverse.ReportColumns.AddRange(reportColumns);

            foreach (CPReportColumn column in reportColumns)
            {
                // DataTable column names come from PropertyValue, so they must stay equal to the
                // names written by CreateDataRowTraversesStations.
                dtDetails.Columns.Add(column.PropertyValue);
            }

            detailTraverse.SetDataSource(dtDetails);
            return detailTraverse;
        }
        /// <summary>
        /// Appends one Description/Station/Reference row to the given table. The table must already
        /// have those three columns, or the DataRow indexer throws ArgumentException.
        /// </summary>
        private void CreateDataRowTraversesStations(DataTable dtReference,
                        string description,
                        string value, string refValue)
        {
            DataRow newRowDetail;
            newRowDetail = dtReference.NewRow();

            newRowDetail["Description"] = description;
            newRowDetail["Station"] = value;
            newRowDetail["Reference"] = refValue;

            dtReference.Rows.Add(newRowDetail);
        }

        #endregion
    }
}
