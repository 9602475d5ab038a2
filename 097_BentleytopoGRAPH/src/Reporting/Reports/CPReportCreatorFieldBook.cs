/*
 * Builds the report sources for a surveying field book, giving each station one detail section
 * with the station's own values and a second with its sighted points. CreateReportData walks every
 * session and station of the document's field book and appends the two sections in station order.
 * If Delegatefilter is set, the session collection passes through it first. Both section builders
 * take their column set, order and pixel widths from the grid columns of the
 * EditSurveyingFieldBook dialog held in Context[0]. The sighted-point builder also replaces the
 * stored sight and reading type text with display names. The context variant reports only the one
 * station given in Reference.
 */
using System;
using System.Collections.Generic;
using TortaTix.Surveying;
using CPGraphic.Document;
using Telerik.Reporting;
using Bentley.topoGRAPH.Dialogs;
using Telerik.Reporting.Drawing;
using Bentley.topoGRAPH.Dialogs.Surveying;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    /// <summary>
    /// Context[0] must hold an EditSurveyingFieldBook before either section builder runs, since
    /// both cast it directly.
    /// </summary>
    public class CPReportCreatorFieldBook : CPReportCreator
    {
        public override List<CPReportSource> CreateReportData()
        {
            // The as-cast gives null for any other document type, and the next step reads its
            // Fieldbook, so graphDoc must be a CPGraphDocSurveyFieldBook.
            CPGraphDocSurveyFieldBook doc = graphDoc as CPGraphDocSurveyFieldBook;

            List<CPReportSource> reports = new List<CPReportSource>();

            CPSurveySessionCollection surveySessions = doc.Fieldbook.SurveySessions;

            // The filter's result is cast back explicitly to CPSurveySessionCollection, so
            // whatever the filter returns must be of that type.
            if (Delegatefilter != null)
                surveySessions =
                    (CPSurveySessionCollection)Delegatefilter(surveySessions);

            // Sections are appended in pairs, station first and its sighted points second. Two
            // stations yield four sources in the order station 1, points 1, station 2, points 2,
            // and a book with no sessions or stations gives an empty list.
            foreach (CPSurveySession session in surveySessions)
            {
                foreach (CPSurveyStation station in session.Stations)
                {
                    reports.Add(CreateFromStation(station));
                    reports.Add(CreateFromSightedPoints(station.SightedPoints));
                }
            }

            return reports;
        }


        /// <summary>
        /// Builds the section for a single station. Columns follow the order the grid lists them,
        /// and keys outside the seven handled ones are skipped. The grid column's Visible flag is
        /// not consulted here, unlike in the sighted-point builder.
        /// </summary>
        protected CPReportDetails CreateFromStation(CPSurveyStation station)
        {
            CPReportDetails reportDetail = new CPReportDetails();

            EditSurveyingFieldBook editStationProperties = (EditSurveyingFieldBook)Context[0];

            List<Janus.Windows.GridEX.GridEXColumn> columns = editStationProperties.GridStationProperties;

            foreach (Janus.Windows.GridEX.GridEXColumn c in columns)
            {
                switch (c.Key)
                {
                    case "Name":
                        // Each column binds PropertyValue to the station property of the same
                        // name, takes its width in pixels from the grid column and keeps the
                        // default row height.
                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "Name",
                            CaptionValue = EditSurveyingFieldBookStrings.Name,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "Description":
                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "Description",
                            CaptionValue = EditSurveyingFieldBookStrings.Description,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    // Coordinate captions are the literal axis letters rather than localized
                    // strings.
                    case "X":
                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "X",
                            CaptionValue = "X",
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "Y":
                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "Y",
                            CaptionValue = "Y",
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "Z":
                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "Z",
                            CaptionValue = "Z",
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "InstrumentHeight":
                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "InstrumentHeight",
                            CaptionValue = EditSurveyingFieldBookStrings.Instrument_Height,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "BackAzimuth":
                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "BackAzimuth",
                            CaptionValue = EditSurveyingFieldBookStrings.Back_Azimuth,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                }
            }

            // Wrapping the station in a one-element list gives the section a data source with a
            // single item.
            reportDetail.SetDataSource(new List<CPSurveyStation>() { station });

            return reportDetail;
        }

        /// <summary>
        /// Builds the sighted-points section in three steps: one column for each visible, handled
        /// grid column, then a data source from the points, then display names for the two type
        /// columns.
        /// </summary>
        protected CPReportDetails CreateFromSightedPoints(CPSurveySightedPointTSCollection points)
        {
            CPReportDetails reportDetail = new CPReportDetails();

            CPReportColumn column = new CPReportColumn();
            SizeU cellSize = new SizeU(column.Cell.Size.Width, column.Cell.Size.Height);

            EditSurveyingFieldBook editSightedPointsProperties = (EditSurveyingFieldBook)Context[0];

            List<Janus.Windows.GridEX.GridEXColumn> columns = editSightedPointsProperties.GridSightedPointsProperties;
            cellSize.Width = Unit.Inch(0.8);
            // The same right-aligned style object is handed to the seven angle, height and
            // distance columns. The other columns keep whatever CellStyle a new column has.
            Telerik.Reporting.Drawing.Style cellStyle = CPReportColumn.GetDefaultCellStyle();
            cellStyle.TextAlign = HorizontalAlign.Right;

            foreach (Janus.Windows.GridEX.GridEXColumn c in columns)
            {
                switch (c.Key)
                {
                    case "TypeOfSight":
                        // Inside the switch, continue moves on to the next grid column, so a
                        // hidden grid column gets no report column. The same check comes first in
                        // every case.
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "TypeOfSight",
                            CaptionValue = EditSurveyingFieldBookStrings.Type,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "Name":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "Name",
                            CaptionValue = EditSurveyingFieldBookStrings.Name,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "Description":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "Description",
                            CaptionValue = EditSurveyingFieldBookStrings.Description,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "TypeOfReading":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "TypeOfReading",
                            CaptionValue = EditSurveyingFieldBookStrings.Reading,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "DirectHorizontalAngle":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "DirectHorizontalAngle",
                            CaptionValue = EditSurveyingFieldBookStrings.Direct_Hor_Angle,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height),
                            CellStyle = cellStyle
                        });
                        break;
                    case "ReverseHorizontalAngle":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "ReverseHorizontalAngle",
                            CaptionValue = EditSurveyingFieldBookStrings.Reverse_Hor_Angle,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height),
                            CellStyle = cellStyle
                        });
                        break;
                    case "DirectVerticalAngle":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "DirectVerticalAngle",
                            CaptionValue = EditSurveyingFieldBookStrings.Direct_Vert_Angle,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height),
                            CellStyle = cellStyle
                        });
                        break;
                    case "ReverseVerticalAngle":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "ReverseVerticalAngle",
                            CaptionValue = EditSurveyingFieldBookStrings.Reverse_Vert_Angle,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height),
                            CellStyle = cellStyle
                        });
                        break;
                    case "SignalHeight":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "SignalHeight",
                            CaptionValue = EditSurveyingFieldBookStrings.Signal_Height,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height),
                            CellStyle = cellStyle
                        });
                        break;
                    case "SlopeDistance":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "SlopeDistance",
                            CaptionValue = EditSurveyingFieldBookStrings.Slope_Distance,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height),
                            CellStyle = cellStyle
                        });
                        break;
                    case "HorizontalDistance":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "HorizontalDistance",
                            CaptionValue = EditSurveyingFieldBookStrings.Horiz_Distance,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height),
                            CellStyle = cellStyle
                        });
                        break;
                    case "EC":
                        if (!c.Visible)
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "EC",
                            CaptionValue = EditSurveyingFieldBookStrings.EC,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                    case "DHxC":
                        if (!c.Visible) 
                            continue;

                        reportDetail.ReportColumns.Add(new CPReportColumn()
                        {
                            PropertyValue = "DHxC",
                            CaptionValue = EditSurveyingFieldBookStrings.DHxC,
                            CommonSize = new SizeU(new Unit(c.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height)
                        });
                        break;
                }
            }

            // Binding has to happen before the name swap, because the loop below edits the rows of
            // the data source this call builds.
            reportDetail.SetDataSource<CPSurveySightedPointTS>(points, true);

            // Both lookups are indexed by enum values, so each must hold an entry for every value
            // that occurs in the points.
            var sightTypeNames = TortaTix.Surveying.CPSurveySightedPoint.GetSightTypeNames();
            var readingTypeNames = TortaTix.Surveying.CPSurveySightedPoint.GetReadingTypeNames();

            var ds = reportDetail.GenericDataSource;

            // Each row is read for both type columns whether or not those columns are shown, so
            // the data source must contain columns with these names.
            for (int i = 0; i < ds.Rows.Count; i++)
            {
                var stype = ds.Rows[i]["TypeOfSight"].ToString();
                var rtype = ds.Rows[i]["TypeOfReading"].ToString();

                // An empty cell is left as it is. Any other text goes through Enum.Parse, so a
                // cell holding the member name of a SightType becomes that member's display name
                // from sightTypeNames. Text that Enum.Parse cannot read makes it throw.
                if (!string.IsNullOrEmpty(stype))
                {
                    ds.Rows[i]["TypeOfSight"] = sightTypeNames[(SightType)Enum.Parse(typeof(SightType), stype)];
                }

                if (!string.IsNullOrEmpty(rtype))
                {
                    // The cell is read again here rather than using rtype, but the value is the
                    // same, since nothing changes the cell in between.
                    ds.Rows[i]["TypeOfReading"] = readingTypeNames[(ReadingType)Enum.Parse(typeof(ReadingType), ds.Rows[i]["TypeOfReading"].ToString())];
                }
            }

            // Rebinds the edited table so the section shows the display names instead of the
            // stored enum text.
            reportDetail.SetDataSource(ds);
            return reportDetail;
        }
    }

    /// <summary>
    /// Reports a single station named by Reference instead of the whole field book. It reuses both
    /// section builders, so it has the same Context[0] requirement.
    /// </summary>
    public class CPReportCreatorFieldBookContext : CPReportCreatorFieldBook
    {
        public override List<CPReportSource> CreateReportData()
        {
            CPGraphDoc doc = graphDoc;

            List<CPReportSource> reports = new List<CPReportSource>();

            // Any Reference that is not a CPSurveyStation makes the method return null rather than
            // an empty list, so callers must check for null.
            CPSurveyStation station = Reference as CPSurveyStation;

            if (station == null)
                return null;

            CPSurveySightedPointTSCollection points = station.SightedPoints;

            // Here the filter applies to the station's sighted points, not to sessions, and its
            // result must be a CPSurveySightedPointTSCollection. The station section itself is
            // never filtered.
            if (Delegatefilter != null)
                points = (CPSurveySightedPointTSCollection)Delegatefilter(station.SightedPoints);

            // With a station present, the result always holds exactly two sources, station first
            // and then points.
            reports.Add(CreateFromStation(station));
            reports.Add(CreateFromSightedPoints(points));

            return reports;
        }
    }
}
