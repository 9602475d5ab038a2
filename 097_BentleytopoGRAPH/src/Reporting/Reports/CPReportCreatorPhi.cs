/*
 * Builds report data for the horizontal alignment's vertices. Each vertex gets one table row with
 * its sequence number, name, coordinates, type name, and the azimuth and distance to the next
 * vertex. After that row comes an optional group of the vertex's own properties. CreateReportData
 * walks the vertices, which may be filtered, in order and calls CreateDetailPHI and then
 * CreateDetailCurvesPHI for each. CreateDetailCurvesPHI gets its property list from the public
 * static ExtractFromPhi. The type-name table is static and is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Dialogs.Surveying;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Point;
using Telerik.Reporting.Drawing;
using TortaTix.General;
using System.Data;
using Bentley.topoGRAPH.Reporting.Reports;
using TortaTix;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorPhi : CPReportCreator
    {
        /// <summary>
        /// Maps each vertex type to its display name. It is filled on the first CreateReportData
        /// call and reused afterwards. CreateDetailPHI reads it with the indexer, so a PihType
        /// missing from it throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<PihType, string> PihTypeList;

        public override List<CPReportSource> CreateReportData()
        {
            if (PihTypeList == null)
            {
                PihTypeList = CPPhi.GetPhiNames();
            }

            List<CPReportSource> rds = new List<CPReportSource>();
            // Reference must hold a road document, otherwise the cast throws InvalidCastException.
            CPGraphDocRoad doc = (CPGraphDocRoad)this.Reference;

            CPPhiCollection phis = doc.HAlignment.Phis;
            // One-based sequence number of the point, used in the "Reg" column.
            int i = 1;

            // The filter receives the alignment's full collection, and its result must cast back
            // to CPPhiCollection. Reg numbers follow the filtered order, so the first vertex kept
            // is numbered 1 wherever it sits in the alignment.
            if (this.Delegatefilter != null)
            {
                phis = (CPPhiCollection)Delegatefilter(phis);
            }

            foreach (CPPhi phi in phis)
            {
                rds.Add(CreateDetailPHI(phi, i));
                // A property group is added right after its vertex row only when the vertex type
                // has a non-empty property map.
                CPReportDetailsGroup cpReportDetailsGroup = CreateDetailCurvesPHI(phi);

                if (cpReportDetailsGroup != null)
                {
                    rds.Add(cpReportDetailsGroup);
                }

                i++;
            }

            return rds;
        }

        private CPReportDetails CreateDetailPHI(CPPhi phi, int reg)
        {
            CPReportDetails rd = new CPReportDetails();
            System.Data.DataTable dt = new System.Data.DataTable();

            Telerik.Reporting.Drawing.Style center = CPReportColumn.GetDefaultCellStyle();
            center.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;

            // The seven numeric and short columns share a 22 mm width and the default cell height.
            // Name and Type keep their default size.
            Telerik.Reporting.Drawing.SizeU commonSize = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(22), new CPReportColumn().Cell.Size.Height);

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Reg",
                CaptionValue = "Reg",
                CommonSize = commonSize
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Name",
                CaptionValue = PGCurveHStrings.Name
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "X",
                CaptionValue = "X",
                CellStyle = center,
                CommonSize = commonSize
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Y",
                CaptionValue = "Y",
                CellStyle = center,
                CommonSize = commonSize
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Type",
                CaptionValue = PGCurveHStrings.Type
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Azimuth",
                CaptionValue = PGCurveHStrings.Azimuth,
                CellStyle = center,
                CommonSize = commonSize
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Distance",
                CaptionValue = SurveyStringTable.Distance,
                CellStyle = center,
                CommonSize = commonSize
            });

            foreach (CPReportColumn column in rd.ReportColumns)
            {
                dt.Columns.Add(column.PropertyValue);
            }

            System.Data.DataRow dr = dt.NewRow();

            // For example, reg 7 gives "00007". Values above 99999 keep all their digits, because
            // PadLeft never truncates.
            dr["Reg"] = reg.ToString().PadLeft(5, '0');
            dr["Name"] = phi.Name;
            dr["X"] = phi.X.ToString(GetLinearFormat());
            dr["Y"] = phi.Y.ToString(GetLinearFormat());
            dr["Type"] = PihTypeList[phi.PihType];

            // Phis[index] is this point in the full alignment and Phis[index + 1] is the next one.
            // When this is the last point, there is no next point.
            int index = phi.HAlignment.Phis.IndexOf(phi);
            // The index is looked up in the full alignment rather than the filtered list, so the
            // leg always runs to the true next vertex even when the filter dropped it. With 4
            // vertices, index 2 measures to index 3, while index 3 (3 < 3 fails) and -1 (not
            // found) both leave the two cells blank.
            if (index >= 0 && index < phi.HAlignment.Phis.Count - 1)
            {
                CPPoint2D firstPoint = phi.HAlignment.Phis[index].Position;
                CPPoint2D secondPoint = phi.HAlignment.Phis[index + 1].Position;

                CPAzimuth azimuth = new CPAzimuth(firstPoint, secondPoint);

                dr["Azimuth"] = azimuth.ToString();
                dr["Distance"] = firstPoint.GetDistance(secondPoint).ToString(GetLinearFormat());
            }
            else
            {
                dr["Azimuth"] = string.Empty;
                dr["Distance"] = string.Empty;
            }

            dt.Rows.Add(dr);
            rd.SetDataSource(dt);

            return rd;
        }

        private CPReportDetailsGroup CreateDetailCurvesPHI(CPPhi phi)
        {
            int propertySize = 3;
            CPReportDetailsGroup reportDetails = new CPReportDetailsGroup();
            List<CPPhiMap> phiMaps;

            phiMaps = CPReportCreatorPhi.ExtractFromPhi(phi);
            // ExtractFromPhi returns null when no map list exists for the type. Both that case and
            // an empty list return null, and CreateReportData skips null.
            if (phiMaps == null || phiMaps.Count == 0)
            {
                return null;
            }

            reportDetails.ReportDetails.AddRange(CPPhiMap.ConvertCPPhiMapToDetails(phiMaps, propertySize, this.GetLinearFormat()));
            return reportDetails;
        }

        /// <summary>
        /// Turns one vertex into its ordered, localized list of property name/value maps.
        /// </summary>
        public static List<CPPhiMap> ExtractFromPhi(CPPhi phi)
        {
            try
            {

                List<CPPhiMap> phiMaps = new List<CPPhiMap>();
                List<CPPhiMap> finalPhiMaps = new List<CPPhiMap>();

                // Resources come from the current formatting culture and fall back to parent
                // cultures. The map list is reloaded on every call, before any lookup.
                ResourceSet localization = CPReportCreatorPhiPropertyMap.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);
                CPPhiMap.LoadPhiMapList(localization);
                // The lookup key is the runtime type name, so a derived vertex class selects its
                // own map list.
                IEnumerable<CPPhiMap> maps = CPPhiMap.GetMapsFromBaseList(phi.GetType().Name);
                if (maps == null)
                {
                    return null;
                }
                // Ordering by Order fixes the sequence in which the properties appear in the
                // report.
                maps = maps.OrderBy(m => m.Order);
                finalPhiMaps = CPPhiMap.ExtractValues<CPPhi>(maps.ToList(), phi);
                return finalPhiMaps;
            }
            catch (Exception ex)
            {
                // Every failure is rethrown with a fixed message, and the original exception is
                // kept as InnerException.
                throw (new Exception("Error on extract values from Phi", ex));
            }
        }

    }
}
