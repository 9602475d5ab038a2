/*
 * Builds triangulated DTMs from cross-section data, point clouds, selected points and radial
 * survey shots. Every path converts master-unit coordinates to UORs by multiplying by the model's
 * UORsPerMasterUnit, adds point, breakline, hull or hole features, then applies TgDtm's shared
 * tolerances and edge option and triangulates. The LoadPoints paths also wrap the result in a
 * model DTM element named through GetNextDTMName. Static helpers drape points or segments on a DTM
 * and divide the results back into master units. VolumeCmd is a locate command: the first pick
 * selects a base DTM, and the second selects another DTM or a shape boundary. It then shows
 * prismoidal cut and fill volumes and restarts the default command.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Bentley.Civil.DTM;
using Bentley.Geometry;
using TortaTix;
using CPGraphic;
using CPGraphic.Document;
using Bentley.DTM.Element;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.DTM;
using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Dialogs.DTM;
using Bentley.topoGRAPH.Dialogs.Sections;
using MSDElementType = Bentley.Interop.MicroStationDGN.MsdElementType;
using MsdiosUtilities = Bentley.MicroStation.InteropServices.Utilities;
using MessageBox = System.Windows.Forms.MessageBox;
using DialogResult = System.Windows.Forms.DialogResult;
using Bentley.topoGRAPH.Resources.Strings;
using SysaNix;
using TortaTix.Point;
using TortaTix.PointCloud;
using TortaTix.Surveying;



namespace Bentley.topoGRAPH
{
    /// <summary>
    /// Holds the triangulation settings that every DTM built by this class is created with.
    /// </summary>
    public class TgDtm
    {
        /// <summary>
        /// Defaults: 0.0001 point and line tolerance, sliver-removal edge handling, and a
        /// 10000000.0 maximum triangle side.
        /// </summary>
        public TgDtm()
        {
            PtTolerance = 0.0001;
            LineTolerance = 0.0001;
            EdgeOption = DTMEdgeOption.RemoveSliver;
            MaxSideLength = 10000000.0;
        }

        public double PtTolerance { get; set; }

        public double LineTolerance { get; set; }

        public DTMEdgeOption EdgeOption { get; set; }

        public double MaxSideLength { get; set; }

        // Kereszt szelvenyekbol DTM generalas
        public Bentley.Civil.DTM.DTM DTMFromCrossSection(ITGModel model, CPSectionToDTMData data)
        {
            // rootmodell lekerese
            var root = Utilities.GetInteropModelReference(model.GetModelReference());
            // DTM letrehozasa
            var dtm = new Bentley.Civil.DTM.DTM();
            // pontok hozzaadasa
            dtm.AddPointFeature(
                ConvertPointCollectionToUors(data.Points, root).ToArray());
            // vonalak hozzaadasa
            foreach (var line in data.Lines)
            {
                // Each cross-section line becomes a breakline so triangle edges follow it. The
                // border added after the loop becomes the hull that bounds the triangulation.
                dtm.AddLinearFeature(ConvertPointCollectionToUors(line, root).ToArray(),
                    DTMFeatureType.Breakline);
            }

            // hatarvonal hozzaadasa
            dtm.AddLinearFeature(ConvertPointCollectionToUors(data.Border, root).ToArray(),
                             DTMFeatureType.Hull);

            // tulnegyszogresek kizarasa
            dtm.SetTriangulationParameters(PtTolerance, LineTolerance, EdgeOption, MaxSideLength);            

            // triangulacio
            dtm.Triangulate();
            // Returns the bare triangulated DTM. Unlike the LoadPoints paths, no model element is
            // created or named here.
            return dtm;
        }

        /// <summary>
        /// Triangulates a point cloud with no breaklines or hull, so the surface spans every cloud
        /// point.
        /// </summary>
        public Bentley.Civil.DTM.DTM DTMFromPointCloud(ITGModel model, CPPointsCloud pc)
        {
            // rootmodell lekerese
            var root = Utilities.GetInteropModelReference(model.GetModelReference());

            List<DPoint3d> points = new List<DPoint3d>();

            // Each X, Y and Z is scaled separately by the root model's UORs per master unit before
            // the point is added.
            for (int i = 0; i < pc.Count; i++)
            {
                CPPoint3D point = pc[i];
                double x = ConvertToUors(point.X, root);
                double y = ConvertToUors(point.Y, root);
                double z = ConvertToUors(point.Z, root);
                points.Add(new DPoint3d(x, y, z));
            }

            var dtm = new Bentley.Civil.DTM.DTM();
            dtm.AddPointFeature(points.ToArray());

            // tulnegyszogresek kizarasa
            dtm.SetTriangulationParameters(PtTolerance, LineTolerance, EdgeOption, MaxSideLength);

            // triangulacio
            dtm.Triangulate();

            return dtm;
        }

        /// <summary>
        /// CP DTM loadpoints.
        /// </summary>
        /// <param name="model"></param>
        public DTMElement LoadPoints(ITGModel model,
                                        List<Point3d> selectedPoints,
                                        List<List<Point3d>> breaklines,
                                        List<List<Point3d>> holes)
        {
            // Only the selected points are converted here. The breaklines and holes are passed on
            // in master units, and Triangulate converts them with the same root model.
            var root = Utilities.GetInteropModelReference(model.GetModelReference());
            var points = new List<DPoint3d>();

            foreach (var pt in selectedPoints)
            {
                var x = ConvertToUors(pt.X, root);
                var y = ConvertToUors(pt.Y, root);
                var z = ConvertToUors(pt.Z, root);
                points.Add(new DPoint3d(x, y, z));
            }

            // Returns the new model element, already given a unique DTM name.
            return Triangulate(model, points, breaklines, holes);
        }

        /// <summary>
        /// Like the overload above, but with points only. The created element is not returned to
        /// the caller.
        /// </summary>
        public void LoadPoints(ITGModel model, List<Point3d> selectedPoints)
        {
            var root = Utilities.GetInteropModelReference(model.GetModelReference());
            var points = new List<DPoint3d>();

            foreach (var pt in selectedPoints)
            {
                var x = ConvertToUors(pt.X, root);
                var y = ConvertToUors(pt.Y, root);
                var z = ConvertToUors(pt.Z, root);
                points.Add(new DPoint3d(x, y, z));
            }

            Triangulate(model, points);
        }

        /// <summary>
        /// Triangulates survey data: each station position and all of its radial shot points become
        /// DTM points.
        /// </summary>
        public void LoadPoints(ITGModel model, CPSurveyRadialShots radialshots)
        {
            var root = Utilities.GetInteropModelReference(model.GetModelReference());
            var points = new List<DPoint3d>();

            // Stations with no shots still contribute their own position.
            foreach (CPRadialShotStation radialShotStation in radialshots.Stations)
            {
                CPPoint3D point = radialShotStation.Position;

                double x = ConvertToUors(point.X, root);
                double y = ConvertToUors(point.Y, root);
                double z = ConvertToUors(point.Z, root);
                points.Add(new DPoint3d(x, y, z));

                foreach (CPSurveyRadialShotPoint radialShotPoint in radialShotStation.RadialShots)
                {
                    point = radialShotPoint.Point;
                    x = ConvertToUors(point.X, root);
                    y = ConvertToUors(point.Y, root);
                    z = ConvertToUors(point.Z, root);
                    points.Add(new DPoint3d(x, y, z));
                }
            }

            Triangulate(model, points);
        }

        #region Internal
        /// <summary>
        /// Adds the points, then each breakline, then each hole, before triangulating. The
        /// breaklines and holes arrive in master units and are scaled to UORs here.
        /// </summary>
        private DTMElement Triangulate(ITGModel model,
                                List<DPoint3d> points,
                                List<List<Point3d>> breaklines,
                                List<List<Point3d>> holes)
        {
            var root = Utilities.GetInteropModelReference(model.GetModelReference());
            var dtm = new Bentley.Civil.DTM.DTM();

            dtm.AddPointFeature(points.ToArray());

            // Every breakline is copied into a fresh UOR array so that the caller's lists are left
            // in master units.
            for (int j = 0; j < breaklines.Count; j++)
            {
                var line = breaklines[j];
                DPoint3d[] lineArray = new DPoint3d[line.Count];

                for (int i = 0; i < line.Count; i++)
                {
                    var point = line[i];
                    lineArray[i].x = ConvertToUors(point.X, root);
                    lineArray[i].y = ConvertToUors(point.Y, root);
                    lineArray[i].z = ConvertToUors(point.Z, root);
                }

                dtm.AddLinearFeature(lineArray, DTMFeatureType.Breakline);
            }

            // Each hole boundary is added twice, first as a breakline and then as a hole feature,
            // using the same converted array.
            foreach (List<Point3d> line in holes)
            {
                DPoint3d[] lineArray = new DPoint3d[line.Count];

                for (int i = 0; i < line.Count; i++)
                {
                    Point3d point = line[i];
                    lineArray[i].X = ConvertToUors(point.X, root);
                    lineArray[i].Y = ConvertToUors(point.Y, root);
                    lineArray[i].Z = ConvertToUors(point.Z, root);
                }

                dtm.AddLinearFeature(lineArray, DTMFeatureType.Breakline);
                dtm.AddLinearFeature(lineArray, DTMFeatureType.Hole);
            }

            // Triangulation runs only after all features have been added, so breaklines and holes
            // shape the result.
            dtm.SetTriangulationParameters(PtTolerance, LineTolerance, EdgeOption, MaxSideLength);
            dtm.Triangulate();

            // Turns the triangulated DTM into an element of the given model.
            var e = TGApplicationBase.Instance.ElementFactory.CreateFromDtm(ref dtm, model);
            // Passing null selects the default base name, so names follow the pattern base, then
            // "base 1", "base 2" and so on.
            e.Name = GetNextDTMName(model, null);
            return e;
        }

        /// <summary>
        /// Point-only variant. It creates and names the element but does not return it.
        /// </summary>
        private void Triangulate(ITGModel model, List<DPoint3d> points)
        {
            var dtm = new Bentley.Civil.DTM.DTM();

            dtm.AddPointFeature(points.ToArray());

            dtm.SetTriangulationParameters(PtTolerance, LineTolerance, EdgeOption, MaxSideLength);
            dtm.Triangulate();

            var e = TGApplicationBase.Instance.ElementFactory.CreateFromDtm(ref dtm, model);
            e.Name = GetNextDTMName(model, null);
        }
        /// <summary>
        /// Returns the base name if no DTM in the model uses it. Otherwise it appends the lowest
        /// free counter from 1 upward. For example, if B and "B 1" exist, "B 1" is taken and "B 2"
        /// is returned.
        /// </summary>
        public static string GetNextDTMName(ITGModel model, string profileName = null)
        {
            List<string> configNames = GetExistingDTMNames(model);
            string baseName = 
                (profileName == null) 
                ? GlobalStrings.DTM
                : profileName;
            string tmpName = null;

            int counter = 1;

            // A free base name is used without any suffix.
            if (!configNames.Contains(baseName))
                return baseName;

            // The counter is post-incremented, so the first candidate is "base 1".
            do
            {
                tmpName = string.Format("{0} {1}", baseName, counter++);
            } while (configNames.Contains(tmpName));

            return tmpName;
        }
        /// <summary>
        /// Collects the names of all DTM elements in the model. The comparison in GetNextDTMName is
        /// exact and case-sensitive.
        /// </summary>
        private static List<string> GetExistingDTMNames(ITGModel model)
        {
            var toRet = new List<string>();
            
            // Precondition: the model object must also implement ITGElements, otherwise this cast
            // throws InvalidCastException.
            ITGElements temp = (ITGElements)model;
            DTMElementIterator iter = temp.GetDTMIterator();

            while (iter.MoveNext())
            {
                DTMElement dtm = iter.Current;
                toRet.Add(dtm.Name);
            }
            return toRet;
        }

        /// <summary>
        /// The collection is iterated as a List&lt;CPPoint3D&gt;. If that cast yields null, the
        /// foreach throws NullReferenceException.
        /// </summary>
        private List<DPoint3d> ConvertPointCollectionToUors(CPPoint3DCollection value, ModelReference modelReference)
        {
            var result = new List<DPoint3d>();
            foreach (var pt in value as System.Collections.Generic.List<CPPoint3D>)
            {
                var x = ConvertToUors(pt.X, modelReference);
                var y = ConvertToUors(pt.Y, modelReference);
                var z = ConvertToUors(pt.Z, modelReference);
                result.Add(new DPoint3d(x, y, z));
            }
            return result;
        }

        /// <summary>
        /// Master units to UORs. For example, 2.5 with 10000 UORs per master unit gives 25000.
        /// </summary>
        private double ConvertToUors(double value, ModelReference modelReference)
        {
            return value * modelReference.UORsPerMasterUnit;
        }

        /// <summary>
        /// Inverse of ConvertToUors, but it always uses the active model reference rather than a
        /// passed-in model.
        /// </summary>
        public static double ConvertToMeter(double value)
        {
            ModelReference modelReference = MsdiosUtilities.ComApp.ActiveModelReference;
            return value / modelReference.UORsPerMasterUnit; ;
        }
        #endregion

        #region Interpolation

        /// <summary>
        /// Succeeds only if model is an ITGModel with a model reference and dtm is a
        /// Bentley.Civil.DTM.DTM. itgModel may already be set when the later DTM check fails.
        /// </summary>
        private static bool GetModelAndDTM(object model,
                                           object dtm,
                                           ref ITGModel itgModel,
                                           ref Bentley.Civil.DTM.DTM dtmElement)
        {
            itgModel = model as ITGModel;
            if (itgModel == null)
                return false;
            if (itgModel.GetModelReference() == null)
                return false;

            dtmElement = dtm as Bentley.Civil.DTM.DTM;
            if (dtmElement == null)
                return false;

            return true;
        }

        /// <summary>
        /// Drapes the XY position on the DTM and returns true with the elevation in master units. X
        /// and Y are scaled to UORs first, and the draped Z is divided back.
        /// </summary>
        public static bool InterpolateZ(object model,
                                        object dtm,
                                        double x,
                                        double y, out double elevation)
        {
            // PositiveInfinity marks "no elevation". It stays in place when the arguments are
            // rejected or the drape returns null.
            double uorToMaster = double.PositiveInfinity;
            elevation = double.PositiveInfinity;

            ITGModel itgModel = null;
            Bentley.Civil.DTM.DTM dtmElement = null;

            if (!GetModelAndDTM(model, dtm, ref itgModel, ref dtmElement))
                return false;

            uorToMaster = itgModel.GetModelReference().UORsPerMasterUnit;
            var point = new DPoint3d(x * uorToMaster, y * uorToMaster);

            var res = dtmElement.DrapePoint(point);
            if (res != null)
            {
                elevation = res.Coordinates.Z / uorToMaster;
            }

            // When CPMath.Fix(elevation, 2) gives 0, the elevation is reset to no result, so such
            // points report false just like a failed drape.
            if (CPMath.Fix(elevation, 2) == 0)
                elevation = double.PositiveInfinity;

            return (elevation != double.PositiveInfinity);
        }

        /// <summary>
        /// Drapes the segment from startPoint to endPoint on the DTM and appends the draped points,
        /// in master units, to intersections. The list is created if null but never cleared.
        /// </summary>
        public static bool InterpolateSides(object model,
                                            object dtm,
                                            CPPoint3D startPoint,
                                            CPPoint3D endPoint,
                                            ref List<CPPoint3D> intersections)
        {
            if (intersections == null)
            {
                intersections = new List<CPPoint3D>();
            }

            double uorToMaster = double.PositiveInfinity;

            ITGModel itgModel = null;
            Bentley.Civil.DTM.DTM dtmElement = null;

            if (!GetModelAndDTM(model, dtm, ref itgModel, ref dtmElement))
                return false;

            uorToMaster = itgModel.GetModelReference().UORsPerMasterUnit;

            List<DPoint3d> points = new List<DPoint3d>();
            // Only X and Y of the endpoints are used; their Z values are ignored.
            points.Add(new DPoint3d(startPoint.X * uorToMaster, startPoint.Y * uorToMaster));
            points.Add(new DPoint3d(endPoint.X * uorToMaster, endPoint.Y * uorToMaster));

            DTMDrapedLinearElement lineElement = dtmElement.DrapeLinearPoints(points.ToArray());
            foreach (DTMDrapedLinearElementPoint item in lineElement)
            {
                // Collection stops at the first null item, and nothing after it is added.
                if (item == null)
                    break;

                intersections.Add(new CPPoint3D(
                    item.Coordinates.X / uorToMaster,
                    item.Coordinates.Y / uorToMaster,
                    item.Coordinates.Z / uorToMaster));
            }

            // Returns true even when no draped points were added, as long as the model and DTM
            // were valid.
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Computes volumes interactively through locate callbacks, or directly between two CP DTMs
    /// through CalculateVolumesForCPDTM.
    /// </summary>
    public class VolumeCmd : ILocateCommandEvents
    {       
        public enum VolumeType
        {
            /// <summary>
            /// The base DTM against a flat plane at one elevation, clipped to a picked shape.
            /// </summary>
            Dtm_X_Plane,
            /// <summary>
            /// The base DTM between two elevations, clipped to a picked shape.
            /// </summary>
            Plane_X_Plane,
            /// <summary>
            /// The base DTM against a second DTM.
            /// </summary>
            Dtm_X_Dtm
        }
        
        private VolumeType volumeType;
        /// <summary>
        /// Stays null until the first located element resolves to a DTM. From then on, LocateFilter
        /// treats each pick as the second selection.
        /// </summary>
        private DTMElement baseDtmElement;

        /// <summary>
        /// Re-read from the active model on every access, so conversions follow whichever model is
        /// active at the time.
        /// </summary>
        private double UORConvert
        {
            get
            {
                var modelReference = MsdiosUtilities.ComApp.ActiveModelReference;
                return modelReference.UORsPerMasterUnit;
            }
        }
        /// <summary>
        /// Volume factor: UORs per master unit cubed. For example, 1000 gives 1000000000, so
        /// 2000000000 cubic UORs become 2 cubic master units.
        /// </summary>
        private double UORCubeConvert
        {
            get
            {
                var tmp = this.UORConvert;
                return tmp * tmp * tmp;
            }
        }
        public VolumeCmd(VolumeType volumeType)
        { 
            this.volumeType =  volumeType;
            this.baseDtmElement = null;
        }

        // alapertelmezett implementacio
        public void Accept(Element Element, ref Point3d Point, View View)
        {
        }

        /// <summary>
        /// Ending the command returns control to the default command.
        /// </summary>
        public void Cleanup()
        {
            MsdiosUtilities.ComApp.CommandState.StartDefaultCommand();
        }

        /// <summary>
        /// No rubber-banding is drawn while locating.
        /// </summary>
        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {

        }

        /// <summary>
        /// A failed locate leaves the state unchanged, so the user can pick again.
        /// </summary>
        public void LocateFailed()
        {
        }

        /// <summary>
        /// Does all of the work. It accepts the element only when it becomes the base DTM. The
        /// second pick runs the calculation directly and reports Accepted as false.
        /// </summary>
        public void LocateFilter(Element element, ref Point3d Point, ref bool Accepted)
        {
            Accepted = false;
            // If the first element is not a DTM, baseDtmElement stays null and the next pick is
            // again treated as the first.
            if (baseDtmElement == null)
            {
                baseDtmElement = Utilities.DTMElementFromElement(element);
                if (baseDtmElement != null)
                {
                    if (this.volumeType == VolumeType.Dtm_X_Dtm)
                    {
                        MsdiosUtilities.ComApp.ShowPrompt(DTMStrings.Select_the_second_DTM);
                    }
                    else
                    {
                        MsdiosUtilities.ComApp.ShowPrompt(DTMStrings.Select_feature);
                    }
                    // Accepting the base DTM keeps it highlighted while the prompt asks for the
                    // second pick.
                    Accepted = true;
                    return;
                }
            }
            else
            {
                // Dtm Vs Dtm kozotti terfogatszamitas
                if (this.volumeType == VolumeType.Dtm_X_Dtm)
                {
                    DTMElement dtm = Utilities.DTMElementFromElement(element);
                    // Picking the base DTM again, or a non-DTM element, is ignored, and the
                    // command keeps waiting.
                    if (dtm !=null && this.baseDtmElement.ID != dtm.ID)
                    {
                        // Passing null to the volume call means no clipping polygon is used. The
                        // cut and fill results are in cubic UORs.
                        VolumeResult res = this.baseDtmElement.DTM.CalculatePrismoidalVolumeToSurface(dtm.DTM, null);
                        var cutVol = res.CutVolume / this.UORCubeConvert;
                        var fillVol = res.FillVolume / this.UORCubeConvert;

                        PrintDtmXDtmVolume(baseDtmElement.Name, dtm.Name, cutVol, fillVol);
                       
                        // A completed calculation ends the command through the default command.
                        LocateReset();
                    }
                }
                else if (element.Type == MSDElementType.msdElementTypeShape)
                {
                    // Sikparallel terfogatszamitas
                    ShapeElement shape = element as ShapeElement;
                    // Only shape elements can serve as boundaries in the plane modes; other
                    // element types are ignored.
                    if (shape != null)
                    {
                        // a szamolascor nem szabad hogy lathato legyen a shape elem
                        shape.IsHidden = true;

                        List<CPPoint3D> boundary =
                                new List<CPPoint3D>();

                        // Shape vertices are 1-based, hence the shift to points[i - 1]. The points
                        // are scaled to UORs, while the boundary keeps master-unit X and Y.
                        DPoint3d[] points = new DPoint3d[shape.VerticesCount];
                        for (int i = 1; i <= shape.VerticesCount; i++)
                        {
                            DPoint3d p;
                            p.x = shape.get_Vertex(i).X * this.UORConvert;
                            p.y = shape.get_Vertex(i).Y * this.UORConvert;
                            p.z = shape.get_Vertex(i).Z * this.UORConvert;
                            points[i - 1] = p;

                            boundary.Add(new CPPoint3D(shape.get_Vertex(i).X,
                                               shape.get_Vertex(i).Y));
                        }

                        // The DTM's elevation range, converted to master units, is offered to the
                        // dialog as the high and low limits.
                        double maxZ = baseDtmElement.DTM.Range3d.High.Z / this.UORConvert;
                        double minZ = baseDtmElement.DTM.Range3d.Low.Z / this.UORConvert;

                        // The last argument tells the dialog to ask for two elevations, used in
                        // Plane_X_Plane mode.
                        Bentley.topoGRAPH.Dialogs.DTM.DlgDTMVolume dlg = new Dialogs.DTM.DlgDTMVolume(maxZ, minZ, 
                            this.volumeType == VolumeType.Plane_X_Plane);

                        // On cancel, the shape is made visible again and the command ends without
                        // computing anything.
                        if (dlg.ShowDialog() != DialogResult.OK)
                        {
                            shape.IsHidden = false;
                            LocateReset();
                            return;
                        }

                        if (this.volumeType == VolumeType.Dtm_X_Plane)
                        {
                            double cut;
                            double fill;
                            CalculateVolume(baseDtmElement.DTM, points, dlg.ReferenceElevation, out cut, out fill);
                            PrintDtmXPlaneVolume(baseDtmElement.Name, dlg.ReferenceElevation, cut, fill, boundary);
                        }
                        else
                        {

                            double upperCut;
                            double upperFill;
                            double lowerCut;
                            double lowerFill;
                            
                            // Reuses the same points array for both calls. CalculateVolume
                            // overwrites every Z value each time, so the order of the two calls
                            // does not matter.
                            CalculateVolume(baseDtmElement.DTM, points, dlg.LowerElevation, out lowerCut, out lowerFill);
                            CalculateVolume(baseDtmElement.DTM, points, dlg.UpperElevation, out upperCut, out upperFill);
                            
                            // The band between the planes comes from differences. For example,
                            // lower cut 120 and upper cut 20 give a cut of 100, and upper fill 50
                            // and lower fill 10 give a fill of 40.
                            var cut = lowerCut - upperCut;
                            var fill = upperFill - lowerFill;
                            
                            PrintPlaneXPlaneVolume(baseDtmElement.Name, dlg.UpperElevation, dlg.LowerElevation, cut, fill, boundary);
                        }

                        // Restores the shape's visibility, which was hidden while the calculation
                        // ran.
                        shape.IsHidden = false;
                        LocateReset();
                    }
                }
            }
        }

        public void LocateReset()
        {
            MsdiosUtilities.ComApp.CommandState.StartDefaultCommand();
        }

        /// <summary>
        /// The prompt depends on the mode; in every mode the first pick must be a DTM.
        /// </summary>
        public void Start()
        {
            if (this.volumeType ==  VolumeType.Dtm_X_Dtm)
            {
                MsdiosUtilities.ComApp.ShowPrompt(DTMStrings.Select_Base_DTM_Element);
            }
            else
            {
                MsdiosUtilities.ComApp.ShowPrompt(DTMStrings.Select_DTM_Element);
            }
        }

        /// <summary>
        /// Finds both DTMs by ID in their owning models and shows their prismoidal cut and fill.
        /// Returns true only when both are found. Otherwise errorMessage holds the reason,
        /// including the message of any caught exception.
        /// </summary>
        public bool CalculateVolumesForCPDTM(CPDTM source, CPDTM target, ref string errorMessage)
        {
            errorMessage = null;

            DTMElement sourceDtm = null;
            DTMElement targetDtm = null;

            // A DTM whose parent is not a CPGraphDoc gets model ID -1 for the lookup.
            int sourceModelId = (source.Parent is CPGraphDoc) ? (source.Parent as CPGraphDoc).ModelID : -1;
            int targetModelId = (target.Parent is CPGraphDoc) ? (target.Parent as CPGraphDoc).ModelID : -1;
            
            ITGModel sourceModel = TGApplicationBase.Instance.ModelManager.FindModel(sourceModelId);
            ITGModel targetModel = TGApplicationBase.Instance.ModelManager.FindModel(targetModelId);

            try
            {
                if (sourceModel != null && targetModel != null)
                {
                    DTMElementIterator iter = null;
                    iter = sourceModel.Elements.GetDTMIterator();
                    // Linear search; it stops at the first element whose ID matches.
                    while (iter != null && iter.MoveNext())
                    {
                        if (iter.Current.ID == source.ID)
                        {
                            sourceDtm = iter.Current;
                            break;
                        }
                    }
                    iter = targetModel.Elements.GetDTMIterator();
                    while (iter != null && iter.MoveNext())
                    {
                        if (iter.Current.ID == target.ID)
                        {
                            targetDtm = iter.Current;
                            break;
                        }
                    }

                    // A missing DTM in either model produces the DTM-reference error; a missing
                    // model produces the design-model error.
                    if (sourceDtm != null && targetDtm != null)
                    {                        
                        VolumeResult res = sourceDtm.DTM.CalculatePrismoidalVolumeToSurface(targetDtm.DTM, null);                      
                        var cutVol = res.CutVolume / this.UORCubeConvert;
                        var fillVol = res.FillVolume / this.UORCubeConvert;

                        PrintDtmXDtmVolume(sourceDtm.Name, targetDtm.Name, cutVol, fillVol);

                        return true;
                    }
                    else
                        errorMessage = DTMStrings.DTMReferenceNotFound;
                }
                else
                    errorMessage = DTMStrings.DesignModelNotFound;
            }
            catch(Exception ex)
            {
                // Any exception becomes the error message, and the method returns false.
                errorMessage = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Modifies the caller's points array: every Z is set to the elevation in UORs. A flat DTM
        /// is then built from these points, using them as its hull, and the prismoidal volume is
        /// measured from dtm to that plane.
        /// </summary>
        private void CalculateVolume(Bentley.Civil.DTM.DTM dtm, DPoint3d[] points, double elevation, out double cut, out double fill)
        {
            int i;
            for (i = 0; i < points.Length; i++)
                points[i].Z = elevation * this.UORConvert;
            // DTM letrehozasa
            var dtm2 = new Bentley.Civil.DTM.DTM();
            // pontok hozzaadasa
            dtm2.AddPoints(points);
            // hatarvonal hozzaadasa
            dtm2.AddLinearFeature(points, DTMFeatureType.Hull);
            // triangulacio
            dtm2.Triangulate();

            // With the flat surface as the target, cut and fill are measured only within its hull.
            // They are divided by UORCubeConvert to give cubic master units.
            var res = dtm.CalculatePrismoidalVolumeToSurface(dtm2, null);
            cut = res.CutVolume / this.UORCubeConvert;
            fill = res.FillVolume  / this.UORCubeConvert;
        }

        private void PrintDtmXDtmVolume(string dtm1, string dtm2, double cut, double fill)
        {
            // Each report shows a heading line, a blank line, then fill and cut formatted to 3
            // decimals.
            string line1 = string.Format( DTMStrings.Volume_between_0_and_1, dtm1, dtm2);
            string fillStr = string.Format("{0}: {1} {2}", DTMStrings.Fill_volume, CPFormatter.FormatValue(fill, 3), DTMStrings.cu_meters);
            string cutStr = string.Format("{0}: {1} {2}", DTMStrings.Cut_volume, CPFormatter.FormatValue(cut, 3), DTMStrings.cu_meters);

            string str = string.Format("{0}\n\n{1}\n{2}", line1, fillStr, cutStr);

            MessageBox.Show(str, DTMStrings.Volume);
        }

        private void PrintDtmXPlaneVolume(string dtm1, double planeElevation, double cut, double fill, List<CPPoint3D> boundary)
        {
            // Shows the single plane elevation to 3 decimals in the heading.
            string line1 = string.Format(DTMStrings.Volume_between_0_and_plane_1, dtm1, CPFormatter.FormatValue(planeElevation, 3));
            string fillStr = string.Format("{0}: {1} {2}", DTMStrings.Fill_volume, CPFormatter.FormatValue(fill, 3), DTMStrings.cu_meters);
            string cutStr = string.Format("{0}: {1} {2}", DTMStrings.Cut_volume, CPFormatter.FormatValue(cut, 3), DTMStrings.cu_meters);

            string str = string.Format("{0}\n\n{1}\n{2}", line1, fillStr, cutStr);

            MessageBox.Show(str, DTMStrings.Volume);
        }

        private void PrintPlaneXPlaneVolume(string dtm1, double upperElevation, double lowerElevation, double cut, double fill, List<CPPoint3D> boundary)
        {
            // Shows the upper and lower plane elevations, in that order, in the heading.
            string line1 = string.Format(DTMStrings.Volume_between_0_and_planes_1_and_2, dtm1, CPFormatter.FormatValue(upperElevation, 3), CPFormatter.FormatValue(lowerElevation, 3));
            string fillStr = string.Format("{0}: {1} {2}", DTMStrings.Fill_volume, CPFormatter.FormatValue(fill, 3), DTMStrings.cu_meters);
            string cutStr = string.Format("{0}: {1} {2}", DTMStrings.Cut_volume, CPFormatter.FormatValue(cut, 3), DTMStrings.cu_meters);

            string str = string.Format("{0}\n\n{1}\n{2}", line1, fillStr, cutStr);

            MessageBox.Show(str, DTMStrings.Volume);
        }
    }
}
