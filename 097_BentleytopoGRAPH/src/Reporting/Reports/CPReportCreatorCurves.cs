/*
 * Builds a horizontal-alignment report for a road document. Each consecutive pair of curves
 * becomes a section: a header line, a three-row coordinate table, and then, for spiral or circular
 * elements, a group of that curve's properties. CreateReportData casts Reference to a road
 * document and optionally filters the curve collection through Delegatefilter. It also loads the
 * property map from localized resources and builds the ignore list before walking the pairs. The
 * doc field and propertiesToIgnore are set there and read by the row and group builders, so those
 * helpers depend on CreateReportData running first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.Document;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Data;
using Bentley.topoGRAPH.Dialogs.Roads;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorCurves : CPReportCreator
    {
        private Dictionary<CPPhi, List<CPCurveH>> curvesDic;
        private CPGraphDocRoad doc;

        /// <summary>
        /// Property paths excluded from the spiral and circular property groups; filled by
        /// BuildIgnoreList.
        /// </summary>
        private List<string> propertiesToIgnore;

        public override List<CPReportSource> CreateReportData()
        {
            curvesDic = new Dictionary<CPPhi, List<CPCurveH>>();
            List<CPReportSource> data = new List<CPReportSource>();

            doc = (CPGraphDocRoad)Reference;
            CPCurveHCollection cpCurveHCollection = doc.HAlignment.Curves;

            if (Delegatefilter != null)
            {
                cpCurveHCollection = (CPCurveHCollection)Delegatefilter(cpCurveHCollection);
            }

            // The resource set for the current UI culture is loaded into CPPhiMap. This must
            // happen before the group builders call GetMapsFromBaseList.
            System.Resources.ResourceSet resourceSet = CPReportCreatorPhiPropertyMap.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);

            BuildIgnoreList();
            CPPhiMap.LoadPhiMapList(resourceSet);


            // Each pass pairs curve index with index + 1, so n curves yield n - 1 sections. For
            // example, 4 curves give sections (0,1), (1,2) and (2,3). With zero or one curve, no
            // sections are produced.
            for (int index = 0; index < cpCurveHCollection.Count; index++)
            {
                if (index + 1 >= cpCurveHCollection.Count)
                {
                    break;
                }
                    data.AddRange(CreateAllElementsFromCurves(index, cpCurveHCollection[index], cpCurveHCollection[index + 1]));
            }


            return data;
        }

        /// <summary>
        /// The main table covers the stretch from start to end. The property group comes only from
        /// end, so the first curve in the collection never gets a property group.
        /// </summary>
        private List<CPReportSource> CreateAllElementsFromCurves(int currentIndex, CPCurveH start, CPCurveH end)
        {
            List<CPReportSource> items = new List<CPReportSource>();

            items.Add(CreateMainReporItem(currentIndex, start, end));
            items.AddRange(CreateCurvesDetail(end));

            return items;
        }

        private CPReportDetails CreateMainReporItem(int index, CPCurveH start, CPCurveH end)
        {
            CPReportDetails reportDetails = GetDefaultDetails();
            CPReportDetails details2 = new CPReportDetails();

            reportDetails.HeaderDistance = 4;
            reportDetails.HeaderGroupType= HeaderGroupType.TextAndLine;            
            // Sections are numbered from 1. The header names the type of the end curve, followed
            // by the start and end point names.
            reportDetails.HeaderGroupText = GetHeaderName(end.CurveType, index + 1, start.StartPointName, end.StartPointName);

            DataTable dt = new DataTable();
            foreach (var col in reportDetails.ReportColumns)
            {
                dt.Columns.Add(col.PropertyValue);
            }


            // The table gets three rows: the start vertex, a middle row describing the element,
            // and the end vertex.
            AddRowCurve(dt, start.StartPointName, start.StartProgressive, start.StartPoint.X, start.StartPoint.Y);

            // For tangents and end points, the middle row has no center. It carries the end
            // curve's incoming azimuth and the straight-line distance between the two start
            // points.
            if (end.CurveType == CurveHType.Tangent || end.CurveType == CurveHType.EndPoint)
            {
                reportDetails.ReportColumns[4].CaptionValue = PGCurveHStrings.Azimuth;
                reportDetails.ReportColumns[5].CaptionValue = CPReportCreatorStrings.Distance;
                CPPoint2D pStart = start.StartPoint;
                CPPoint2D pEnd = end.StartPoint;
                double dist = pStart.GetDistance(pEnd);
                string outDist = dist.ToString(GetLinearFormat());
                AddRowCenter(dt, string.Empty, string.Empty, string.Empty, end.IncomingAzimuth.ToString(), outDist);
            }
            else if (end.CurveType == CurveHType.IncomingSpiral|| end.CurveType == CurveHType.OutgoingSpiral || end.CurveType == CurveHType.MiddleSpiral)
            {
                reportDetails.ReportColumns[4].CaptionValue = PGCurveHStrings.Parameter;
                reportDetails.ReportColumns[5].CaptionValue = PGCurveHStrings.Length;
                // For spirals, the middle row gives the clothoid center, the parameter A and the
                // length, all in the linear format.
                CPCurveHSpiral currentCurveSpiral = (CPCurveHSpiral)end;
                string centerX = currentCurveSpiral.Clothoid.Center.X.ToString(GetLinearFormat());
                string centerY = currentCurveSpiral.Clothoid.Center.Y.ToString(GetLinearFormat());
                string param = currentCurveSpiral.A.ToString(GetLinearFormat());
                string length = currentCurveSpiral.Length.ToString(GetLinearFormat());
                AddRowCenter(dt, CPReportCreatorStrings.Center, centerX, centerY, param, length);
            }
            else
            {
                reportDetails.ReportColumns[4].CaptionValue = PGCurveHStrings.CentralAngle;
                reportDetails.ReportColumns[5].CaptionValue = PGCurveHStrings.Length;
                // Any other type is treated as circular, so end must be a CPCurveHCircular for
                // this cast to succeed. The central angle uses its own ToString, not the linear
                // format.
                CPCurveHCircular currentCurveCircular = (CPCurveHCircular)end;
                string centerX = currentCurveCircular.Arc.Center.X.ToString(GetLinearFormat());
                string centerY = currentCurveCircular.Arc.Center.Y.ToString(GetLinearFormat());
                string param = currentCurveCircular.Arc.CentralAngle.ToString();
                string length = currentCurveCircular.Length.ToString(GetLinearFormat());
                AddRowCenter(dt, CPReportCreatorStrings.Center, centerX, centerY, param, length);
            }


            AddRowCurve(dt, end.StartPointName, end.StartProgressive, end.StartPoint.X, end.StartPoint.Y);

            reportDetails.SetDataSource(dt);
            details2 = reportDetails;

            return details2;
        }

        /// <summary>
        /// Length, CentralAngle and Clothoid.A also appear in the middle row of the section table,
        /// and these paths are kept out of the property groups.
        /// </summary>
        private void BuildIgnoreList()
        {
            this.propertiesToIgnore = new List<string>();
            this.propertiesToIgnore.Add("Clothoid.A");
            this.propertiesToIgnore.Add("Clothoid.IncomingTangent");
            this.propertiesToIgnore.Add("Length");
            this.propertiesToIgnore.Add("CentralAngle");
        }

        /// <summary>
        /// Fills Name, X, Y, C5 and C6 only, so the Stake cell of the middle row stays empty.
        /// </summary>
        private void AddRowCenter(DataTable dt, string name, string x, string y, string column5Value, string column6Value)
        {
            DataRow row = dt.NewRow();
            StakingNotation notation = doc.Settings.RoadSettings.StakingNotation;
            double interval = doc.Settings.RoadSettings.StakeoutSettings.Interval;

            row["Name"] = name;
            row["X"] = x;
            row["Y"] = y;
            row["C5"] = column5Value;
            row["C6"] = column6Value;

            dt.Rows.Add(row);
        }

        /// <summary>
        /// Spirals are checked before circular curves. Tangents and end points return an empty
        /// list, so their sections contain only the main table.
        /// </summary>
        private List<CPReportSource> CreateCurvesDetail(CPCurveH curve)
        {
            List<CPReportSource> returned = new List<CPReportSource>();
            if (curve is CPCurveHSpiral)
            {
                returned.Add(CreateCurvesGroupSpiral(curve as CPCurveHSpiral));
            }
            else if (curve is CPCurveHCircular)
            {
                returned.Add(CreateCurvesGroupCircular(curve as CPCurveHCircular));
            }

            return returned;
        }

       

        /// <summary>
        /// The map key is the curve's runtime type name. Deflection and curve-degree values are
        /// reformatted before the maps are laid out with two rows per details table.
        /// </summary>
        private CPReportDetailsGroup CreateCurvesGroupCircular(CPCurveHCircular cPCurveHCircular)
        {
            int numberRows = 2;

            List<CPPhiMap> maps = new List<CPPhiMap>();
            CPReportDetailsGroup detailsGroup = new CPReportDetailsGroup();
            IEnumerable<CPPhiMap> coordMapsQuery = CPPhiMap.GetMapsFromBaseList(cPCurveHCircular.GetType().Name, propertiesToIgnore);
            maps = CPPhiMap.ExtractValues<CPCurveHCircular>(coordMapsQuery.ToList(), cPCurveHCircular, false);
            CPPhiMap.FormatDeflectionAndCurveDegree(maps);
            detailsGroup.ReportDetails.AddRange(CPPhiMap.ConvertCPPhiMapToDetails(maps, numberRows, GetLinearFormat(), false));

            return detailsGroup;
        }


        private CPReportDetailsGroup CreateCurvesGroupSpiral(CPCurveHSpiral cPCurveHSpiral)
        {
            

            List<CPPhiMap> coordinatesMaps = new List<CPPhiMap>();
            CPReportDetailsGroup detailsGroup = new CPReportDetailsGroup();
            int numberRows = 0;
            string mapName = string.Empty;

            try
            {
                // Middle spirals use their own map and one row. All other spirals use the general
                // spiral map with four rows.
                if (cPCurveHSpiral.CurveType== CurveHType.MiddleSpiral)
                {
                    numberRows = 1;
                    mapName = "CPCurveHSpiralMiddleSpiral";
                }
                else
                {
                    numberRows = 4;
                    mapName = "CPCurveHSpiral";
                }
                coordinatesMaps = CPPhiMap.GetMapsFromBaseList(mapName, propertiesToIgnore);
                coordinatesMaps = CPPhiMap.ExtractValues<CPCurveHSpiral>(coordinatesMaps, cPCurveHSpiral, false);
                detailsGroup.ReportDetails.AddRange(CPPhiMap.ConvertCPPhiMapToDetails(coordinatesMaps, numberRows, GetLinearFormat(), false));

                return detailsGroup;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Defines six columns in a fixed order. AddRowCurve and AddRowCenter write cells by these
        /// names, and CreateMainReporItem sets captions at indices 4 and 5. C5 and C6 start with
        /// blank captions until that point.
        /// </summary>
        private CPReportDetails GetDefaultDetails()
        {
            CPReportDetails details = new CPReportDetails();

            Style colStyle = CPReportColumn.GetDefaultCellStyle();
            colStyle.TextAlign = HorizontalAlign.Right;

            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Name", CaptionValue = CPReportCreatorStrings.Vertex });
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Stake", CaptionValue = PGCurveHStrings.Stake });
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "X", CaptionValue = "X", CellStyle = colStyle });
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Y", CaptionValue = "Y", CellStyle = colStyle});
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "C5", CaptionValue = "", CellStyle = colStyle});
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "C6", CaptionValue = "", CellStyle = colStyle });

            return details;
        }

        private void AddRowCurve(DataTable dt, string name, double startProgressive, double x, double y)
        {
            StakingNotation notation = doc.Settings.RoadSettings.StakingNotation;
            double interval = doc.Settings.RoadSettings.StakeoutSettings.Interval;
            // A NaN progressive leaves the Stake cell blank. Otherwise it is formatted with the
            // staking notation and interval from the road settings.
            string outProgressive = double.IsNaN(startProgressive) ? string.Empty : CPStakeFormatter.ToString(startProgressive, notation, interval);

            DataRow row = dt.NewRow();

            row["Name"] = name;
            row["Stake"] = outProgressive;
            row["X"] = x.ToString(GetLinearFormat());
            row["Y"] = y.ToString(GetLinearFormat());

            dt.Rows.Add(row);
        }

        /// <summary>
        /// The "Reg: id" label is padded to 20 characters so the type label starts in the same
        /// column on every header. For example, a 6-character label gets 14 trailing spaces. Types
        /// not listed leave functionMode empty, and the header then starts with " (first -
        /// second)".
        /// </summary>
        private string GetHeaderName(CurveHType type, int id, string firstPoint, string secondPoint)
        {
            string regName = string.Format("{0}: {1}", CPReportCreatorStrings.Reg, id);
            string functionMode = string.Empty;

            switch (type)
            {
                case CurveHType.Circular:
                    functionMode = string.Format("{0}{1}", regName.PadRight(20, ' '), CPReportCreatorStrings.SimpleCircular);
                    break;
                case CurveHType.EndPoint:
                    functionMode = string.Format("{0}{1}", regName.PadRight(20, ' '), CPReportCreatorStrings.EndPoint);
                    break;
                case CurveHType.IncomingSpiral:
                    functionMode = string.Format("{0}{1}", regName.PadRight(20, ' '), CPReportCreatorStrings.IncomingSpiral);
                    break;
                case CurveHType.OutgoingSpiral:
                    functionMode = string.Format("{0}{1}", regName.PadRight(20, ' '), CPReportCreatorStrings.OutgoingSpiral);
                    break;
                case CurveHType.MiddleSpiral:
                    functionMode = string.Format("{0}{1}", regName.PadRight(20, ' '), CPReportCreatorStrings.IntermediateSpiral);
                    break;
                case CurveHType.Tangent:
                    functionMode = string.Format("{0}{1}", regName.PadRight(20, ' '), CPReportCreatorStrings.Tangent);
                    break;
                default:
                    functionMode = string.Empty;
                    break;
            }
            

            return string.Format("{0} ({1} - {2})", functionMode, firstPoint, secondPoint);
        }
    }
}
