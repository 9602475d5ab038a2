/*
 * Builds the report sources for a coordinates dialog: an optional one-row header with georeference
 * data, followed by a table of the points shown in the dialog's grid. CreateReportData uses the
 * runtime type of Reference to decide which parts to build, and lets Delegatefilter replace the
 * finished list. The point table is read from a grid control looked up by name on the first
 * Context entry. Geodetic documents use the "gridGeodetics" grid and the column layout of the
 * EditGeodetic dialog, while other documents go through ConvertGridToDetails. The header is a
 * DataTable whose columns are created from the report columns added just before it.
 */
using System;
using System.Collections.Generic;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;
using SysaNix;
using CPGraphic.Document;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Data;
using Bentley.topoGRAPH.Dialogs.Surveying;
using Bentley.topoGRAPH.Dialogs.Coordinates;
using Janus.Windows.GridEX;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorCoordinates : CPReportCreator
    {
        public override List<CPReportSource> CreateReportData()
        {
            List<CPReportSource> data = new List<CPReportSource>();

            // Topographic documents get no georeference header, so for them the list holds only
            // the point table.
            if (!(Reference is CPGraphDocTopographic))
            {
                data.Add(CreateAditionalInfoCoordenates());
            }
            data.Add(CreateFromCoordenatesComponent());

            // The filter receives the assembled list, and its result must be a
            // List<CPReportSource> or the cast throws.
            if (Delegatefilter != null)
            {
                data = (List<CPReportSource>)Delegatefilter(data);
            }

            return data;
        }

        public CPReportSource CreateFromCoordenatesComponent()
        {
            string gridName = "gridCoordinates";
            // The grid name and the conversion route both depend on the document type. Geodetic
            // documents use "gridGeodetics", and every other reference uses "gridCoordinates".
            if (Reference is CPGraphDocGeodetic)
            {
                gridName = "gridGeodetics";
            }
            CPReportDetails summary = null;

            if (Reference is CPGraphDocGeodetic)
            {
                summary = ConvertGeodeticGridLinesToDetails(gridName);
            }
            else
            {
                summary = ConvertGridToDetails(gridName);
            }

            return summary;
        }

        public CPReportDetails ConvertGeodeticGridLinesToDetails(string gridName)
        {
            // Context[0] must be the EditGeodetic dialog, because the next line casts it to that
            // type. It supplies both the grid control and the list of grid columns.
            Janus.Windows.GridEX.GridEX fromGrid = (Janus.Windows.GridEX.GridEX)(Context[0]).GetControlByName(gridName);
            List<Janus.Windows.GridEX.GridEXColumn> properties = ((Bentley.topoGRAPH.Dialogs.Coordinates.EditGeodetic)Context[0]).GridProperties;

            DataTable dataSource = new DataTable();
            CPReportDetails reportDetail = new CPReportDetails();

            CPReportColumn template = new CPReportColumn();
            SizeU newSize = new SizeU(template.Cell.Size.Width, template.Cell.Size.Height);
            newSize.Width = Unit.Inch(0.8);
            Style colStyle = CPReportColumn.GetDefaultCellStyle();
            colStyle.TextAlign = HorizontalAlign.Right;
            // Report columns follow the order of GridProperties. Keys other than the five handled
            // here are skipped. Each report column keeps the grid column's pixel width and uses
            // the default cell height.
            foreach (Janus.Windows.GridEX.GridEXColumn p in properties)
            {
                switch (p.Key)
                {
                    case "Name":
                        {
                            reportDetail.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Name", CaptionValue = EditGeodeticStrings.Name, CommonSize = new SizeU(new Unit(p.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height) });
                        }
                        break;
                    case "Description":
                        {
                            reportDetail.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Description", CaptionValue = EditGeodeticStrings.Description, CommonSize = new SizeU(new Unit(p.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height) });
                        }
                        break;
                    case "Latitude":
                        {
                            reportDetail.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Latitude", CaptionValue = EditGeodeticStrings.Latitude, CommonSize = new SizeU(new Unit(p.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height) });
                        }
                        break;
                    case "Longitude":
                        {
                            reportDetail.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Longitude", CaptionValue = EditGeodeticStrings.Longitude, CommonSize = new SizeU(new Unit(p.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height) });
                        }
                        break;
                    case "Altitude":
                        {
                            reportDetail.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Altitude", CaptionValue = EditGeodeticStrings.Altitude, CommonSize = new SizeU(new Unit(p.Width, UnitType.Pixel), CPReportColumn.DefaultSize.Height) });
                        }
                        break;
                }
            }

            // The grid must be bound to a CPGeodeticPointCollection, otherwise this cast throws.
            // The points are handed to the report as typed CPGeodeticPoint objects.
            CPGeodeticPointCollection points = (CPGeodeticPointCollection)fromGrid.DataSource;
            reportDetail.SetDataSource<CPGeodeticPoint>(points, true);

            return reportDetail;
        }

        /// <summary>
        /// Builds a single-row table describing the document's georeference frame. The Datum column
        /// is always present. Central meridian and hemisphere columns are added only for geodetic
        /// and UTM documents.
        /// </summary>
        public CPReportSource CreateAditionalInfoCoordenates()
        {
            CPGeoReferenceFrame Georreference = null; 

            string hemisphere = "";
            string nSHemisphere = "";            
            string datum = "";
            
            CPReportDetails reportDetails = new CPReportDetails();

            DataTable data = new DataTable();

            // Only these three document types supply a frame. The code below reads Georreference
            // without a null check, so Reference must be one of them when this method runs.
            if (Reference is CPGraphDocGeodetic)
            {
                var doc = (Reference as CPGraphDocGeodetic);
                Georreference = doc.Georreference; 
            }

            else if (Reference is CPGraphDocCartesian)
            {
                Georreference = (Reference as CPGraphDocCartesian).Georreference;
            }
            else if (Reference is CPGraphDocUTM)
            {
                Georreference = (Reference as CPGraphDocUTM).Georreference; 
            }

            string formatLinearColumn = GetLinearFormat();

            Style colStyle = CPReportColumn.GetDefaultCellStyle();
            colStyle.TextAlign = HorizontalAlign.Right;

            reportDetails.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Datum", CaptionValue = "Datum" });

            if (Reference is CPGraphDocGeodetic || Reference is CPGraphDocUTM)
            {
                reportDetails.ReportColumns.Add(new CPReportColumn() { PropertyValue = "CentralMeridian", CaptionValue = CoordinatesStrings.CentralMeridian, CellStyle = colStyle });
                reportDetails.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Hemisphere", CaptionValue = CoordinatesStrings.Hemisphere });               
            }

            // DataTable columns take their names from each PropertyValue. This keeps their count
            // and order equal to the rowData array filled below.
            foreach (var col in reportDetails.ReportColumns)
            {
                data.Columns.Add(col.PropertyValue);
            }

            string outCentralMeridian = "";
            string outHemisphere = "";                

            
            //Valores atuais
            if (Reference is CPGraphDocGeodetic || Reference is CPGraphDocUTM)
            {
                // The central meridian is formatted in degrees. The east/west tag is trimmed and
                // prefixed with "- ", so the cell reads "<meridian>  - <tag>". An empty tag leaves
                // only the meridian and the separator spaces.
                outCentralMeridian = Georreference.CentralMeridian != null ? Georreference.CentralMeridian.ToString(0, AngularUnit.Degree) : string.Empty;
                hemisphere = EWHemisphereTag.ewHemisphere[(int)Georreference.EWHemisphere].Trim();
                outHemisphere = !string.IsNullOrEmpty(hemisphere) ? "- " + hemisphere : hemisphere;
            }

            datum = Georreference.Datum.Name;
            // The north/south tag is computed for every document type. It reaches the row only for
            // geodetic and UTM documents, where column 2 exists.
            nSHemisphere = NSHemisphereTag.nsHemisphere[(int)Georreference.NSHemisphere];

            object[] rowData = null;

            rowData = new object[reportDetails.ReportColumns.Count];

            // Index 0 is always the Datum column. Indices 1 and 2 exist only when the two extra
            // columns were added under the same type test.
            rowData[0] = datum;

            if (Reference is CPGraphDocGeodetic || Reference is CPGraphDocUTM)
            {
                rowData[1] = string.Format("{0}  {1}", outCentralMeridian, outHemisphere);
                rowData[2] = nSHemisphere;
            }

            data.Rows.Add(rowData);
            reportDetails.SetDataSource(data);

            return reportDetails;
        }
    }
}
