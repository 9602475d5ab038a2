/*
 * Builds a detailed horizontal-curve report. Every run of three consecutive vertices becomes one
 * block centred on the middle vertex. A block holds a vertex table with the two legs between the
 * three vertices, one property group per curve belonging to the middle vertex (circular or
 * spiral), and a table of notable points. CreateReportData loads the property maps, splits the
 * vertices, which may be filtered, into overlapping windows, and emits the blocks in order. Two
 * fields carry state between steps. curvesDic, filled while the curve groups are built, is later
 * read by CreateNotablePoints. doc is set in CreateReportData and read by AddRowNotablePoints, so
 * that method must run first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Bentley.topoGRAPH.Dialogs.Roads;
using TortaTix.Point;
using CPGraphic.Document;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorPhiCurves : CPReportCreator
    {
        /// <summary>
        /// Keyed by middle vertex. It lists that vertex's curves in alignment order so that the
        /// notable-points table can revisit them.
        /// </summary>
        private Dictionary<CPPhi, List<CPCurveH>> curvesDic;

        private CPGraphDocRoad doc;


        public override List<CPReportSource> CreateReportData()
        {
            // The dictionary is rebuilt on every run, so calling CreateReportData again does not
            // hit duplicate keys from an earlier run.
            curvesDic = new Dictionary<CPPhi, List<CPCurveH>>();
            List<CPReportSource> rds = new List<CPReportSource>();
            doc = (CPGraphDocRoad)this.Reference;


            // The property map list must be loaded before the circular and spiral builders look up
            // their bases. It uses the UI culture's resources.
            System.Resources.ResourceSet localization = CPReportCreatorPhiPropertyMap.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
            CPPhiMap.LoadPhiMapList(localization);

            CPPhiCollection phis = doc.HAlignment.Phis;

            if (this.Delegatefilter != null)
            {
                phis = (CPPhiCollection)Delegatefilter(phis);
            }

            // Windows are taken over the filtered list, so a vertex's neighbours here are its
            // filtered neighbours. The first and last vertices only ever appear as ends of a
            // window.
            List<List<CPPhi>> groups = CreatePhiGroups(phis, 3);

            foreach (List<CPPhi> group in groups)
            {
                rds.AddRange(CreateAllElementsFromPhiGroup(group));
            }

            return rds;
        }

        /// <summary>
        /// Returns every run of groupSize consecutive items, advancing one item at a time. With 5
        /// vertices and size 3 the windows are [0,1,2], [1,2,3] and [2,3,4]. Fewer than groupSize
        /// items give an empty list.
        /// </summary>
        private List<List<CPPhi>> CreatePhiGroups(List<CPPhi> phisReference, int groupSize)
        {
            List<List<CPPhi>> groups = new List<List<CPPhi>>();

            for (int j = 0; j < phisReference.Count; j++)
            {
                // A window starting at j needs index j + groupSize - 1. With 5 items and size 3, j
                // = 3 needs index 5, so the loop stops there.
                if (j + groupSize - 1 >= phisReference.Count)
                {
                    break;
                }

                List<CPPhi> groupPhi = new List<CPPhi>();

                for (int i = j; i < j + groupSize; i++)
                {
                    groupPhi.Add(phisReference[i]);
                }

                groups.Add(groupPhi);
            }

            return groups;
        }

        /// <summary>
        /// CreateCurvesGroups must run before CreateNotablePoints for the same vertex, because it
        /// creates the curvesDic entry that the points table reads. Each vertex is the middle of at
        /// most one window, so that entry is added once.
        /// </summary>
        private List<CPReportSource> CreateAllElementsFromPhiGroup(List<CPPhi> group)
        {
            List<CPReportSource> reportList = new List<CPReportSource>();
            reportList.Add(CreateMainReporItem(group));
            reportList.AddRange(CreateCurvesGroups(group[1]));
            reportList.Add(CreateNotablePoints(group[1]));


            return reportList;
        }

        /// <summary>
        /// Fills the shared column set with five rows: previous vertex, leg, middle vertex with its
        /// deflection, leg, next vertex. Cells a row does not set stay DBNull.
        /// </summary>
        private CPReportDetails CreateMainReporItem(List<CPPhi> group)
        {

            CPReportDetails reportItem = GetDefaultDetails();


            reportItem.HeaderDistance = 2;
            reportItem.HeaderGroupText = string.Format("{0}: {1}", CPReportCreatorStrings.HorizontalCurve, group[1].Name);
            reportItem.HeaderGroupType = HeaderGroupType.TextAndLine;


            System.Data.DataTable dt = new System.Data.DataTable();

            foreach (CPReportColumn column in reportItem.ReportColumns)
            {
                dt.Columns.Add(column.PropertyValue);
            }

            AddRowPhi(dt, group[0], false);
            AddRowAzimuth(dt, group[0], group[1]);

            AddRowPhi(dt, group[1], true);
            AddRowAzimuth(dt, group[1], group[2]);

            AddRowPhi(dt, group[2], false);

            reportItem.SetDataSource(dt);
            return reportItem;

        }

        /// <summary>
        /// Writes one vertex row. Deflection is set only for the middle vertex, and the Azimuth and
        /// Distance cells stay empty.
        /// </summary>
        private void AddRowPhi(DataTable dt, CPPhi phi, bool useDeflection)
        {
            DataRow dr = dt.NewRow();
            dr["Name"] = phi.Name;
            dr["X"] = phi.X.ToString(GetLinearFormat());
            dr["Y"] = phi.Y.ToString(GetLinearFormat());

            if (useDeflection)
            {
                dr["Deflection"] = phi.DeflectionAngle.ToString();
            }

            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Writes a leg row between two vertex rows. Only Azimuth and Distance are set, both
        /// measured from phiStart toward phiEnd.
        /// </summary>
        private void AddRowAzimuth(DataTable dt, CPPhi phiStart, CPPhi phiEnd)
        {
            DataRow dr = dt.NewRow();
            CPPoint2D firstPoint = phiStart.Position;
            CPPoint2D secondPoint = phiEnd.Position;
            CPAzimuth azimuth = new CPAzimuth(firstPoint, secondPoint);

            dr["Azimuth"] = azimuth.ToString();
            dr["Distance"] = firstPoint.GetDistance(secondPoint).ToString(GetLinearFormat());

            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Returns one property group per curve attached to the vertex, in curve order, and records
        /// those curves in curvesDic.
        /// </summary>
        private List<CPReportSource> CreateCurvesGroups(CPPhi phi)
        {
            List<CPReportSource> reportGroups = new List<CPReportSource>();

            List<CPCurveH> curves = GetCurvesFromPhi(phi);
            // The entry is created even when the vertex has no curves, so the later curvesDic[phi]
            // lookup in CreateNotablePoints still succeeds and yields no rows.
            curvesDic.Add(phi, new List<CPCurveH>());

            foreach (CPCurveH curve in curves)
            {
                curvesDic[phi].Add(curve);

                // The spiral check comes first. Any other non-null curve goes to the circular
                // builder, and null entries are skipped.
                if (curve is CPCurveHSpiral)
                {
                    reportGroups.Add(CreateCurvesGroupSpiral(curve as CPCurveHSpiral));
                }
                else if (curve != null)
                {
                    reportGroups.Add(CreateCurvesGroupCircular(curve as CPCurveHCircular));
                }

            }

            return reportGroups;

        }

        /// <summary>
        /// Pulls the curve's properties through the map list named after its runtime type and lays
        /// them out with propertySize 2. FormatDeflectionAndCurveDegree post-processes the
        /// extracted values before they become rows.
        /// </summary>
        private CPReportDetailsGroup CreateCurvesGroupCircular(CPCurveHCircular cPCurveHCircular)
        {

            int propertySize = 2;
            List<CPPhiMap> phiMapsCircular = new List<CPPhiMap>();
            CPReportDetailsGroup reportCircular = new CPReportDetailsGroup();
            reportCircular.HeaderGroupText = CPReportCreatorStrings.SimpleCircular;
            reportCircular.HeaderGroupType = HeaderGroupType.TextOnly;

            IEnumerable<CPPhiMap> mapsCircular = CPPhiMap.GetMapsFromBaseList(cPCurveHCircular.GetType().Name);
            phiMapsCircular = CPPhiMap.ExtractValues<CPCurveHCircular>(mapsCircular.ToList(), cPCurveHCircular, false);


            CPPhiMap.FormatDeflectionAndCurveDegree(phiMapsCircular);

            reportCircular.ReportDetails.AddRange(CPPhiMap.ConvertCPPhiMapToDetails(phiMapsCircular, propertySize, this.GetLinearFormat()));

            return reportCircular;

        }

        /// <summary>
        /// Picks the map list, layout size and heading from the spiral's role. An intermediate
        /// spiral uses its own list with size 1. Incoming and outgoing spirals share the
        /// "CPCurveHSpiral" list with size 4.
        /// </summary>
        private CPReportDetailsGroup CreateCurvesGroupSpiral(CPCurveHSpiral cPCurveHSpiral)
        {

            List<CPPhiMap> phiMapsSpiral = new List<CPPhiMap>();
            CPReportDetailsGroup reportSpiral = new CPReportDetailsGroup();


            reportSpiral.HeaderGroupType = HeaderGroupType.TextOnly;
            reportSpiral.HeaderDistance = 1;
            int propertySizeSpiral = 0;
            string mapBase = string.Empty;


            try
            {
                if (cPCurveHSpiral.CurveType == CurveHType.MiddleSpiral)
                {
                    propertySizeSpiral = 1;
                    mapBase = "CPCurveHSpiralMiddleSpiral";
                    reportSpiral.HeaderGroupText = CPReportCreatorStrings.IntermediateSpiral;
                }
                else
                {
                    propertySizeSpiral = 4;
                    mapBase = "CPCurveHSpiral";
                    // Incoming and Outgoing headings are used only when the vertex has more than
                    // one spiral. A lone spiral gets the plain Spiral heading.
                    if (cPCurveHSpiral.Pih.CountSpiralCurves() > 1)
                    {
                        reportSpiral.HeaderGroupText = cPCurveHSpiral.CurveType == CurveHType.OutgoingSpiral ? CPReportCreatorStrings.OutgoingSpiral : CPReportCreatorStrings.IncomingSpiral;
                    } 
                    else 
                    {
                        reportSpiral.HeaderGroupText = CPReportCreatorStrings.Spiral;
                    }
                }

                phiMapsSpiral = CPPhiMap.GetMapsFromBaseList(mapBase);
                phiMapsSpiral = CPPhiMap.ExtractValues<CPCurveHSpiral>(phiMapsSpiral, cPCurveHSpiral, false);

                // The shared spiral map list holds an incoming-tangent entry. For an outgoing
                // spiral that entry is relabelled and given the vertex's outgoing tangent value
                // instead.
                if (cPCurveHSpiral.CurveType == CurveHType.OutgoingSpiral)
                {
                    CPPhiMap incomingMap = CPPhiMap.GetMapByProperty("IncomingTangent", phiMapsSpiral);
                    incomingMap.ResourceProperty = incomingMap.Property.Replace("IncomingTangent", "OutgoingTangent");
                    incomingMap.Value = cPCurveHSpiral.Pih.OutgoingTangent.ToString(GetLinearFormat());
                }

                reportSpiral.ReportDetails.AddRange(CPPhiMap.ConvertCPPhiMapToDetails(phiMapsSpiral, propertySizeSpiral, this.GetLinearFormat()));

                return reportSpiral;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Lists the start point of each of the vertex's curves with its stake and coordinates. It
        /// adds a centre row after each circular curve, and after each spiral on compound-circular
        /// or PRC vertices.
        /// </summary>
        private CPReportDetails CreateNotablePoints(CPPhi phi)
        {
            Telerik.Reporting.Drawing.Style center = CPReportColumn.GetDefaultCellStyle();
            center.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;

            CPReportDetails reportPoint = new CPReportDetails();
            System.Data.DataTable dt = new System.Data.DataTable();

            reportPoint.HeaderGroupText = CPReportCreatorStrings.NotablePoints;
            reportPoint.HeaderGroupType = HeaderGroupType.TextOnly;

            reportPoint.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Name",
                CaptionValue = PGCurveHStrings.Name
            });
            reportPoint.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Stake",
                CaptionValue = PGCurveHStrings.Stake
            });
            reportPoint.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "X",
                CaptionValue = "X",
                CellStyle = center
            });
            reportPoint.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Y",
                CaptionValue = "Y",
                CellStyle = center
            });

            foreach (CPReportColumn column in reportPoint.ReportColumns)
            {
                dt.Columns.Add(column.PropertyValue);
            }

            //Add start Point, Arc Center and Start Points for the curves inside the Phi HAlignment
            foreach (CPCurveH curve in curvesDic[phi])
            {
                // The stake comes from the curve's start progressive, formatted with the road's
                // staking settings.
                AddRowNotablePoints(dt, curve.StartPointName, curve.StartProgressive, curve.StartPoint.X, curve.StartPoint.Y);

                if (curve is CPCurveHCircular)
                {
                    CPCurveHCircular curveCircular = curve as CPCurveHCircular;
                    // NaN as progressive makes AddRowNotablePoints leave the Stake cell empty,
                    // because a centre has no stake.
                    AddRowNotablePoints(dt, CPReportCreatorStrings.Center, double.NaN, curveCircular.Arc.Center.X, curveCircular.Arc.Center.Y);
                }
                else if (curve.Pih.PihType == PihType.CompoundCircular || curve.Pih.PihType == PihType.PRC)
                {
                    // On these vertex types the spiral's clothoid centre is reported. Spirals on
                    // other vertex types add no centre row.
                    if (curve is CPCurveHSpiral)
                    {
                        CPCurveHSpiral curveSpiral = curve as CPCurveHSpiral;
                        AddRowNotablePoints(dt, CPReportCreatorStrings.Center, double.NaN, curveSpiral.Clothoid.Center.X, curveSpiral.Clothoid.Center.Y);
                    }
                }
            }

            reportPoint.SetDataSource(dt);
            return reportPoint;
        }

        /// <summary>
        /// Returns the alignment's curves whose Pih is this vertex, in alignment order. A vertex
        /// with no curves yields an empty list.
        /// </summary>
        private List<CPCurveH> GetCurvesFromPhi(CPPhi phi)
        {
            CPGraphDocRoad doc = (CPGraphDocRoad)this.Reference;
            List<CPCurveH> curves = doc.HAlignment.Curves;
            List<CPCurveH> listCurves = new List<CPCurveH>();
            IEnumerable<CPCurveH> returnCurves = curves.Where(c => c.Pih == phi);

            if (returnCurves == null)
            {
                return null;
            }
            listCurves = returnCurves.ToList();

            return listCurves;

        }

        /// <summary>
        /// Defines the six columns of the vertex table. Vertex rows and leg rows each fill only
        /// part of them.
        /// </summary>
        private CPReportDetails GetDefaultDetails()
        {
            CPReportDetails rd = new CPReportDetails();

            Telerik.Reporting.Drawing.Style center = CPReportColumn.GetDefaultCellStyle();
            center.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;


            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Name",
                CaptionValue = CPReportCreatorStrings.Vertex,
            });
            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "X",
                CaptionValue = "X",
                CellStyle = center
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Y",
                CaptionValue = "Y",
                CellStyle = center
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Azimuth",
                CaptionValue = CPReportCreatorStrings.Azimuth,
                CellStyle = center
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Distance",
                CaptionValue = CPReportCreatorStrings.Distance,
                CellStyle = center
            });

            rd.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Deflection",
                CaptionValue = CPReportCreatorStrings.Deflection,
                CellStyle = center
            });



            return rd;
        }

        /// <summary>
        /// Formats one notable-point row. The stake uses the road's staking notation and stakeout
        /// interval from doc. NaN means no stake.
        /// </summary>
        private void AddRowNotablePoints(DataTable dt, string name, double startProgressive, double x, double y)
        {
            SysaNix.StakingNotation stakingNotation = doc.Settings.RoadSettings.StakingNotation;
            double interval = doc.Settings.RoadSettings.StakeoutSettings.Interval;


            // A NaN progressive gives an empty Stake cell. Any other value goes to
            // CPStakeFormatter with the current notation and interval.
            string stake = double.IsNaN(startProgressive) ? string.Empty : SysaNix.CPStakeFormatter.ToString(startProgressive, stakingNotation, interval);


            DataRow dr = dt.NewRow();
            dr["Name"] = name;
            dr["Stake"] = stake;
            dr["X"] = x.ToString(GetLinearFormat());
            dr["Y"] = y.ToString(GetLinearFormat());

            dt.Rows.Add(dr);
        }
    }

}
