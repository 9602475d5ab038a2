/*
 * Builds the report data for the document's coordinate-point azimuth and distance list.
 * CreateReportData caches the topographic document and its azimuth-distance collection in fields.
 * It then adds a point table and, for area reports, an area and perimeter table, and passes the
 * list through the filter delegate when one is set. The static builder takes a document and
 * collection directly, while the instance methods read the cached fields, so they depend on
 * CreateReportData having run first. Each table's column order fixes the index of every value
 * placed in its rows.
 */
using System.Collections.Generic;
using System.Data;
using SysaNix;
using TortaTix.Surveying.AzimuthDistance;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.Coordinates;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorAzimuthDistance : CPReportCreator
    {
        #region Variables
        /// <summary>
        /// Set by CreateReportData and read by the parameterless CreateFromAziDistCollection; it is
        /// null until that first call.
        /// </summary>
        private CPAzimuthDistanceCollection aziDistCollection;
        /// <summary>
        /// GraphDoc cast to the topographic document; any other document type makes the cast in
        /// CreateReportData throw.
        /// </summary>
        private CPGraphDocTopographic topoGraphicDoc;
        #endregion

        #region Public Methods
        public override List<CPReportSource> CreateReportData()
        {
            List<CPReportSource> output = new List<CPReportSource>();
            topoGraphicDoc = (CPGraphDocTopographic)GraphDoc;
            aziDistCollection = topoGraphicDoc.CoordinatePoints.GetAzimuthDistances();

            output.Add(CreateFromAziDistCollection());

            // The area and perimeter table is added only for Area reports and comes after the
            // point table, so the list holds one or two sources in that order.
            if (this.ReportType == CPReportType.Area)
                output.Add(CreateAreaPerimeterDetail());

            // The filter may replace the list, and its result is cast back to
            // List<CPReportSource>, so it has to return that type.
            if (Delegatefilter != null)
                output = (List<CPReportSource>)Delegatefilter(output);

            return output;
        }
        #endregion

        #region Report Sources

        public CPReportSource CreateFromAziDistCollection()
        {
            return CreateFromAziDistCollection(topoGraphicDoc, aziDistCollection);
        }

        /// <summary>
        /// Produces a table of nine columns: five visible text columns (point, X, Y, azimuth,
        /// distance) and four hidden ones. The hidden columns hold the raw X, Y, azimuth in radians
        /// and distance. Every collection entry gives a point row and, when it has a valid azimuth
        /// or a distance, a following row holding only those two texts.
        /// </summary>
        public static CPReportSource CreateFromAziDistCollection(CPGraphDocTopographic topoGraphicDoc,
            CPAzimuthDistanceCollection aziDistCollection)
        {
            CPReportDetails reportDetails = new CPReportDetails();
            DataTable table = new DataTable();

            //Overloaded time of Column of Report
            CPReportColumn column = new CPReportColumn();
            var cellSize = column.Cell.Size;
            var columnSize= new SizeU(cellSize.Width,column.Cell.Size.Height);
            columnSize.Width = Unit.Inch(0.8);

            var cellStyle = CPReportColumn.GetDefaultCellStyle();            
            cellStyle.TextAlign = HorizontalAlign.Right;

            var invisibleStyle= CPReportColumn.GetDefaultCellStyle();
            invisibleStyle.Visible = false;

            var captionInvisibleStyle = CPReportColumn.GetDefaultCaptionStyle();
            captionInvisibleStyle.Visible = false;

            //Create Report Columns
            var reportColumn = new CPReportColumn
            {
                PropertyValue = "Point",
                CaptionValue = EditCoordinatesStrings.Point
            };
            reportColumn.CaptionStyle.TextAlign = HorizontalAlign.Center;

            reportDetails.ReportColumns.Add(reportColumn);

            reportColumn = new CPReportColumn
            {
                PropertyValue = "StrCoordX",
                CaptionValue = EditCoordinatesStrings.XCoord,
                CellStyle = cellStyle
            };
            reportColumn.CaptionStyle.TextAlign = HorizontalAlign.Center;
            reportDetails.ReportColumns.Add(reportColumn);

            reportColumn = new CPReportColumn
            {
                PropertyValue = "StrCoordY",
                CaptionValue = EditCoordinatesStrings.YCoord,
                CellStyle = cellStyle
            };
            reportColumn.CaptionStyle.TextAlign = HorizontalAlign.Center;
            reportDetails.ReportColumns.Add(reportColumn);


            reportColumn = new CPReportColumn
            {
                PropertyValue = "StrAzimuth",
                CaptionValue = EditCoordinatesStrings.Azimuth,
                CellStyle = cellStyle
            };
            reportColumn.CaptionStyle.TextAlign = HorizontalAlign.Center;
            reportDetails.ReportColumns.Add(reportColumn);

            reportColumn = new CPReportColumn
            {
                PropertyValue = "StrDistance",
                CaptionValue = EditCoordinatesStrings.Distance,
                CellStyle = cellStyle
            };
            reportColumn.CaptionStyle.TextAlign = HorizontalAlign.Center;
            reportDetails.ReportColumns.Add(reportColumn);

           
            // The hidden columns carry unformatted values alongside the display strings; their
            // captions are empty and their cells invisible.
            reportColumn = new CPReportColumn
            {
                PropertyValue = "x",
                CaptionValue = ""
            };
            reportColumn.CaptionStyle.Visible = false;
            reportColumn.CellStyle.Visible = false;
            reportDetails.ReportColumns.Add(reportColumn);

            reportColumn = new CPReportColumn
            {
                PropertyValue = "y",
                CaptionValue = ""
            };
            reportColumn.CaptionStyle.Visible = false;
            reportColumn.CellStyle.Visible = false;
            reportDetails.ReportColumns.Add(reportColumn);

            reportColumn = new CPReportColumn
            {
                PropertyValue = "Azi",
                CaptionValue = ""
            };
            reportColumn.CaptionStyle.Visible = false;
            reportColumn.CellStyle.Visible = false;
            reportDetails.ReportColumns.Add(reportColumn);

            reportColumn = new CPReportColumn
            {
                PropertyValue = "Dist",
                CaptionValue = ""
            };
            reportColumn.CaptionStyle.Visible = false;
            reportColumn.CellStyle.Visible = false;
            reportDetails.ReportColumns.Add(reportColumn);

            // Data table columns are named from PropertyValue in the same order as ReportColumns,
            // so value indexes 0 to 8 line up with the columns created above.
            foreach (var col in reportDetails.ReportColumns)
                table.Columns.Add(col.PropertyValue);

            // A null collection yields the column layout with no rows.
            if (aziDistCollection != null)
                for (int i = 0; i < aziDistCollection.Count; i++)
                {
                    CPAzimuthDistance ad = aziDistCollection[i];

                    // j = 0 writes the point row and j = 1 the azimuth and distance row. Example:
                    // three entries where only the last lacks both azimuth and distance give five
                    // rows: point, azimuth/distance, point, azimuth/distance, point.
                    for (int j = 0; j < 2; j++)
                    {
                        object[] values = new object[reportDetails.ReportColumns.Count];

                        //if is the second row, not send value to point and X and Y coordinates
                        if (j == 0)
                        {
                            values[0] = ad.Point;
                            // Missing coordinates show as empty text, while the hidden copies
                            // below use double.PositiveInfinity as the missing marker; coordinates
                            // are formatted with the project's coordinate precision.
                            values[1] = ad.CoordX == null ? "" :
                                CPFormatter.FormatValue(ad.CoordX.Value, topoGraphicDoc.CurrentProjectDoc.Settings.CoordinatePrecision);
                            values[2] = ad.CoordY == null ? "" :
                                CPFormatter.FormatValue(ad.CoordY.Value, topoGraphicDoc.CurrentProjectDoc.Settings.CoordinatePrecision);

                            values[5] = ad.CoordX == null ? double.PositiveInfinity : ad.CoordX;
                            values[6] = ad.CoordY == null ? double.PositiveInfinity : ad.CoordY;

                            // The raw azimuth is stored in radians without an IsValid check,
                            // unlike the display text on the second row.
                            values[7] = ad.Azimuth.Radian;

                            values[8] = ad.Distance == null ? double.PositiveInfinity : ad.Distance;
                        }
                        else
                        {
                            // No second row is written when the azimuth is invalid and there is no
                            // distance; the break leaves the j loop before the row is added.
                            if (!ad.Azimuth.IsValid() && ad.Distance == null)
                                break;
                            //If Azimuth is valid, send to report
                            if (ad.Azimuth.IsValid())
                                values[3] = ad.Azimuth.ToString(topoGraphicDoc.CurrentProjectDoc.Settings.AngularPrecision);

                            //If Distance has value, send to report
                            if (ad.Distance != null)
                                values[4] = CPFormatter.FormatValue(ad.Distance.Value, topoGraphicDoc.CurrentProjectDoc.Settings.LinearPrecision);
                        }

                        // Cells not assigned stay null. The point row therefore has empty azimuth
                        // and distance columns, and the second row has empty point, coordinate and
                        // hidden columns.
                        table.Rows.Add(values);
                    }
                }

            reportDetails.SetDataSource(table);

            return reportDetails;
        }

        /// <summary>
        /// Reads the topoGraphicDoc set by CreateReportData and returns a single-row, two-column
        /// table with the coordinate points' area and perimeter as text with unit captions.
        /// </summary>
        public CPReportSource CreateAreaPerimeterDetail()
        {
            CPReportDetails reportDetails = new CPReportDetails();
            DataTable table = new DataTable();

            //Format Linear
            GetLinearFormat();
            //Format Area
            GetAreaFormat();

            var cellStyle = CPReportColumn.GetDefaultCellStyle();
            cellStyle.TextAlign = HorizontalAlign.Right;
            //Create Report Columns
            reportDetails.ReportColumns.Add(new CPReportColumn
            {
                PropertyValue = "Area",
                CaptionValue = EditCoordinatesStrings.Area,
                CellStyle = cellStyle
            });
            reportDetails.ReportColumns.Add(new CPReportColumn
            {
                PropertyValue = "Perimeter",
                CaptionValue = EditCoordinatesStrings.Perimeter,
                CellStyle = cellStyle
            });

            foreach (var col in reportDetails.ReportColumns)
                table.Columns.Add(col.PropertyValue);

            // double.PositiveInfinity from Area or Perimeter is treated as no value and leaves
            // that cell an empty string.
            double area = topoGraphicDoc.CoordinatePoints.Area();
            double perimeter = topoGraphicDoc.CoordinatePoints.Perimeter();

            string stringArea = "";
            string stringPerimeter = "";

            // Metric captions are the default, and they are swapped for the English ones for any
            // measurement system other than Metric.
            string areaMeasurementCaption = CPTG3DStrings.areaUnitMeter;
            string perimeterMeasurementCaption = CPTG3DStrings.linearUnitMeter;
            if (topoGraphicDoc.CurrentProjectDoc.Settings.MeasurementSystem != MeasurementSystem.Metric)
            {
                areaMeasurementCaption = CPTG3DStrings.areaUnitEnglish;
                perimeterMeasurementCaption = CPTG3DStrings.linearUnitEnglish;
            }

            if (area != double.PositiveInfinity)
            {
                // Formatted with AreaPrecision, followed by a space and the unit caption; the
                // perimeter below uses LinearPrecision the same way.
                stringArea = CPFormatter.FormatValue(area, topoGraphicDoc.CurrentProjectDoc.Settings.AreaPrecision);
                stringArea += " " + areaMeasurementCaption;
            }
            if (perimeter != double.PositiveInfinity)
            {
                stringPerimeter = CPFormatter.FormatValue(perimeter, topoGraphicDoc.CurrentProjectDoc.Settings.LinearPrecision);
                stringPerimeter += " " + perimeterMeasurementCaption;
            }

            object[] values = new object[reportDetails.ReportColumns.Count];

            values[0] = stringArea;
            values[1] = stringPerimeter;

            table.Rows.Add(values);

            reportDetails.SetDataSource(table);

            return reportDetails;
        }

        #endregion
    }
}
