/*
 * Builds the drawable objects of a road document from its horizontal alignment and the road
 * settings. GetDrawableCollection picks a generator by the filter's object type, fills layers
 * through it and then lets the base class collect them, zeroing PtTranslation for profile and
 * section views and putting the saved value back afterwards. GenerateHAlignmentObjects either
 * draws the alignment curves directly or, when sections are given, builds a trimmed baseline with
 * CreateBaseLine and derives axes, borders, stakes, cross sections, points and a band from it.
 * Trimming to a progressive range differs by curve type: tangent ends move along the azimuth, arc
 * angles shift by trimmed length over radius, and clothoids grow their L1 or L2 lengths. Every
 * layer is fetched through GetLayer, which empties it, so each generation replaces what an earlier
 * one put on that layer.
 */
using System;
using System.Collections.Generic;
using SysaNix;
using CPEngineControl.Drawable;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.GraphObject.CurveV;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPGraphic.Document.Settings;

namespace CPGraphic.Document
{
    public partial class CPGraphDocRoad: CPGraphDoc
    {
        private List<CPSheetInfo>
            listSheetInfo =
                new List<CPSheetInfo>();
        
        /// <summary>
        /// Read through on every access, so it always reflects the current Settings object rather
        /// than a value cached at construction.
        /// </summary>
        private CPVerticalSettings
            VerticalSettings
        {
            get { return Settings.RoadSettings.VerticalSettings; }
        }
        
        /// <summary>
        /// Created in both constructors with this document as Parent; only this class can replace
        /// it, and every generator below reads its curves and displacements.
        /// </summary>
        public CPHAlignment
            HAlignment { get; private set; }
        private CPPoint3D
            graduationOrigin;
        private CPPoint3D
            sectionFrameOrigin = new CPPoint3D();
        private double
            frameTopPosition;
        private double
            gridTopZ;
        private double
            stakeElevationHeight;
        
        /// <summary>
        /// Public entry point that fixes the document type to Roads; the protected overload below
        /// lets derived documents pass another GraphDocType while running the same setup.
        /// </summary>
        public CPGraphDocRoad(CPProjectDoc projectDoc, CPSettings opt, string name, string description, string author = "")
            : base(projectDoc, name, description, opt, GraphDocType.Roads, author)
        {
            GetStyle(StyleType.Line, "TG");
            HAlignment = new CPHAlignment();
            HAlignment.Parent = this;
            graduationOrigin = null;
        }
        
        protected CPGraphDocRoad(CPProjectDoc projectDoc, GraphDocType docType, CPSettings opt, string name, string description, string author = "")
            : base(projectDoc, name, description, opt, docType, author)
        {
            GetStyle(StyleType.Line, "TG");
            HAlignment = new CPHAlignment();
            HAlignment.Parent = this;
            graduationOrigin = null;
        }
        
        /// <summary>
        /// The index goes straight to Stakeouts.RemoveAt, so that call's range rules apply, and OK
        /// is returned whenever it returns normally.
        /// </summary>
        public CPStatus DeleteStakeoutDoc(int index)
        {
            HAlignment.Stakeouts.RemoveAt(index);
            return CPStatus.OK;
        }
        
        /// <summary>
        /// Each case fills one or more layers of the document for the filter's owner; the base call
        /// then gathers those layers into the returned collection.
        /// </summary>
        public override CPDrawableCollection GetDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // Stays null for the horizontal alignment and stakeout cases, which tells the restore
            // step after the base call that there is nothing to put back.
            CPPoint3D
                ptTranslation = null;
            switch (filter.ObjectTypeFilter)
            {
                case ObjectTypeFilter.HorizontalAlignment:
                    GenerateHAlignmentObjects(filter);
                    break;
                case ObjectTypeFilter.Stakeout:
                    GenerateStakoutObjects(filter);
                    break;
                case ObjectTypeFilter.Profile:
                    // The current translation is saved and replaced by the origin, so the base
                    // collection of this view is built with zero translation; it is restored once
                    // that collection exists.
                    ptTranslation = PtTranslation;
                    PtTranslation = new CPPoint3D(0d, 0d, 0d);
                    CarriagewaySide
                        side = CarriagewaySide.None;
                    // On a dual carriageway the main object is treated as a stakeout, and only a
                    // Right view side is passed on; any other side, Left included, falls back to
                    // None.
                    if (HAlignment.DualCarriageway)
                    {
                        CPStakeout
                            stakeout = (CPStakeout) filter.MainObject;
                        if (stakeout.ViewCarriagewaySide == CarriagewaySide.Right) side = CarriagewaySide.Right;
                    }
                    
                    GenerateProfileObjects(filter, side);
                    break;
                case ObjectTypeFilter.SectionStakeout:
                    ptTranslation = PtTranslation;
                    PtTranslation = new CPPoint3D(0d, 0d, 0d);
                    GenerateSectionObjects(filter);
                    break;
                case ObjectTypeFilter.Section:
                    ptTranslation = PtTranslation;
                    PtTranslation = new CPPoint3D(0d, 0d, 0d);
                    CarriagewaySide
                        side2 = CarriagewaySide.None;
                    // Same side rule as the profile case, but here the main object is cast to
                    // CPVAlignment before GenerateVerticalAlignmentObjects runs.
                    if (HAlignment.DualCarriageway)
                        if (((CPVAlignment) filter.MainObject).ViewCarriagewaySide == CarriagewaySide.Right)
                            side2 = CarriagewaySide.Right;
                    GenerateVerticalAlignmentObjects(filter, side2);
                    break;
            }
            
            CPDrawableCollection
                drawCollection = base.GetDrawableCollection(filter, isLink);
            // Restores the translation saved in the profile, section-stakeout or section case, so
            // later plan views keep their original offset.
            if (ptTranslation != null)
                PtTranslation = ptTranslation;
            return drawCollection;
        }
        
        /// <summary>
        /// Reuses the style already held under this name in StyleCollection and only builds a new
        /// one when none exists; in both cases the color is overwritten, so an existing style takes
        /// the color from the current settings. Types other than Line and Label give null, which
        /// callers here never request.
        /// </summary>
        private CPStyle CreateStyle(StyleType styleType, string name, System.Drawing.Color color)
        {
            if (styleType == StyleType.Line)
            {
                CPStyleLine
                    style = (CPStyleLine)StyleCollection.GetStyle(StyleType.Line, name);
                if (style == null) style = new CPStyleLine(name, "", Settings.DrawingSettings);
                style.LineColor = color;
                return style;
            }
            if (styleType == StyleType.Label)
            {
                CPStyleLabel
                    style = (CPStyleLabel)StyleCollection.GetStyle(StyleType.Label, name);
                if (style == null) style = new CPStyleLabel(name, "", Settings.DrawingSettings);
                style.LabelColor = color;
                return style;
            }
            return null;
        }
        
        /// <summary>
        /// Looks up or creates the layer for the filter owner, then empties it and makes it
        /// visible, so repeated generation does not pile up duplicates and the layer survives the
        /// HideAllLayers call made by the generator.
        /// </summary>
        private CPLayer GetLayer(CPObjectFilter filter, string name, System.Drawing.Color color)
        {
            CPLayer
                layer = GetLayerNew(filter.OwnerGuid, name, "", color, 0d);
            layer.ObjectCollection.Clear();
            layer.Visible = true;
            return layer;
        }
        
        /// <summary>
        /// A null sections argument means a plain plan of the alignment; with sections the drawing
        /// is rebuilt around a baseline trimmed to the progressive range. Notable stakes, labels
        /// and PIs are added in both cases.
        /// </summary>
        public void GenerateHAlignmentObjects(CPObjectFilter filter, double? startProgressive = null, double? endProgressive = null, CPSections sections = null)
        {
            // Every layer of this owner is hidden first, so only layers fetched again through
            // GetLayer in this run end up visible.
            LayerCollection.HideAllLayers(filter.OwnerGuid);
            // Fetched and cleared even on the sections path, where it still receives the curve
            // labels and becomes the current layer at the end.
            CPLayer
                layerCurves = GetLayer(filter, GraphDocStrings.Horizontal_Curves_Layer, Settings.RoadSettings.CurveColor);
            
            if (sections != null)
            {
                // Stakes are taken for CarriagewaySide.None, so this view does not split them by
                // carriageway.
                CPStakeCollection
                    stakes = sections.VAlignment.Stakeout.GetStakesVerticalAlignment(sections.VAlignment.Guid, CarriagewaySide.None);
                List<CPGraphCurveH>
                    baseline = CreateBaseLine(filter, startProgressive, endProgressive, sections);
                // Null when the sections have no Project profile; an empty list when none of the
                // stakes in range carry project points.
                List<CPSectionProfileProject>
                    projects = GetSectionProjectProfiles(stakes, startProgressive, endProgressive, sections);
                // Design draws axes plus the project platform when profiles exist, Basic draws
                // axes plus the basic borders, and any other platform mode draws only the
                // baseline.
                if (Settings.RoadSettings.SectionSettings.Platform == ShowPlatform.Design)
                {
                    CreateAxes(filter, baseline);
                    if (projects != null) CreateProjectPlatform(filter, baseline, projects);
                }
                else if (Settings.RoadSettings.SectionSettings.Platform == ShowPlatform.Basic)
                {
                    CreateAxes(filter, baseline);
                    CreateBasicPlatformBorders(filter, baseline);
                }
                if (Settings.RoadSettings.StakeoutSettings.ShowStakes) CreateStakes(filter, stakes, startProgressive, endProgressive);
                if (Settings.RoadSettings.SectionSettings.ShowCrossSections && projects != null) CreateSections(filter, projects);
                // Project points are loaded only with the Design platform, the load option on, and
                // project profiles present.
                if (Settings.RoadSettings.SectionSettings.Platform == ShowPlatform.Design && Settings.RoadSettings.SectionSettings.LoadProjectPoints && projects != null)
                    CreatePoints(filter, projects);
                if (Settings.RoadSettings.SectionSettings.ShowBand) CreateDomainStrip(filter, stakes, startProgressive, endProgressive);
            }
            else
            {
                // Without sections the curves are drawn only when the curve collection reports
                // itself valid.
                if (HAlignment.Curves.IsValid()) CreateHorizontalCurvesObjects(filter, layerCurves, startProgressive, endProgressive);
            }
            
            if (Settings.RoadSettings.ShowNotable) AddHorizontalNotableStakes(filter, startProgressive, endProgressive);
            if (Settings.RoadSettings.ShowLabel) CreateHorizontalCurvesText(filter, layerCurves, startProgressive, endProgressive);
            if (Settings.RoadSettings.ShowPih) CreateGraphPihObjects(filter, startProgressive, endProgressive);
            // Leaves the curves layer current, so later edits in this document go to it.
            LayerCollection.CurrentLayer = layerCurves;
        }
        
        /// <summary>
        /// Collects the project profile of each stake inside the progressive range and links it
        /// back to its stake through Parent.
        /// </summary>
        private List<CPSectionProfileProject> GetSectionProjectProfiles(CPStakeCollection stakes, double? startProgressive, double? endProgressive, CPSections sections)
        {
            CPSectionProfileInfo
                profileInfo = sections.GetProfileInfo(ProfileType.Project);
            if (profileInfo == null) return null;
            List<CPSectionProfileProject>
                result = new List<CPSectionProfileProject>();
            // Stakes before the start are skipped with continue, while the first stake past the
            // end stops the loop with break, so stakes are expected in ascending progressive
            // order.
            foreach (CPStake stake in stakes)
            {
                // Both sides pass through CPMath.Fix with three decimals before comparing, so
                // differences below the third decimal do not push a stake in or out of range.
                if (startProgressive != null) if (CPMath.Fix((double) stake.Progressive, 3) < CPMath.Fix((double) startProgressive, 3)) continue;
                if (endProgressive != null) if (CPMath.Fix((double) stake.Progressive, 3) > CPMath.Fix((double) endProgressive, 3)) break;
                CPSectionProfileProject
                    profileProject = stake.GetProjectPoints(profileInfo.Guid);
                if (profileProject != null)
                {
                    // Parent is set so later steps can reach the stake, and with it its
                    // progressive, from a profile alone.
                    profileProject.Parent = stake;
                    result.Add(profileProject);
                }
            }
            return result;
        }
        
        /// <summary>
        /// A null startProgressive means the whole alignment is drawn with the curve graph types;
        /// otherwise each curve in range is copied, trimmed and drawn as a plain arc, clothoid or
        /// polyline.
        /// </summary>
        private void CreateHorizontalCurvesObjects(CPObjectFilter filter, CPLayer layer, double? startProgressive, double? endProgressive)
        {
            bool
                createDrawing = startProgressive == null;
            CPGraphBlock
                block = null;
            // A block is built only for a full drawing that goes to a drawing; each curve graphic
            // then gets false for the block == null argument and is added to the block.
            if (createDrawing && filter.ToDrawing)
            {
                block = new CPGraphBlock(layer, null, null, 0, 1, GraphType.Block, true);
                block.PtOrigin = new CPPoint3D(0, 0, 0);
            }
            CPStyleLine
                style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Horizontal_Curves_Line_Style, Settings.RoadSettings.CurveColor);
            CPStyleLine
                styleAux = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Horizontal_Curves_Line_Style + "Aux", System.Drawing.Color.DarkGray);
            // The auxiliary style, used for the radius construction lines, takes a line pattern
            // looked up by a fixed Guid and a dark gray color.
            styleAux.LinePattern = PatternCollection.Get(new Guid("2cc2cce6-e6d5-4e9f-b4d7-0369c63f0b39"));
            // The loop stops one short of Count, so the last entry of Curves is never visited
            // here.
            for (int i = 0; i < HAlignment.Curves.Count - 1; i++)
            {
                CPCurveH
                    curve = HAlignment.Curves[i];
                // A curve that ends before the start is skipped; the first curve that starts after
                // the end ends the loop, which relies on curves being in ascending progressive
                // order.
                if (startProgressive != null) if ((double) startProgressive > curve.StartProgressive + curve.Length) continue;
                if (endProgressive != null) if (curve.StartProgressive > (double) endProgressive) break;
                // The first curve reached seeds an invalid PtTranslation with its start point in
                // plan, Z set to zero.
                if (PtTranslation.IsValid() == false) PtTranslation = new CPPoint3D(curve.StartPoint.X, curve.StartPoint.Y, 0);
                bool
                    initialTrim = false,
                    finalTrim = false;
                switch (curve.CurveType)
                {
                    case CurveHType.Circular:
                        CPCurveHCircular
                            curveCircular = (curve as CPCurveHCircular);
                        // The center and ends are set to Z = 0 on the curve itself before drawing,
                        // so the plan works in two dimensions.
                        curveCircular.Arc.Center.Z = 0;
                        curveCircular.StartPoint.Z = 0;
                        curveCircular.EndPoint.Z = 0;
                        if (createDrawing)
                        {
                            CPGraphCurveHCircular
                                graph = new CPGraphCurveHCircular(layer, style, curveCircular, block == null);
                            graph.IsSelectable = true;
                            graph.Reference = curve;
                            graph.CanMove = false;
                            if (block != null) block.AddGraphObj(graph);
                        }
                        else
                        {
                            CPArc
                                arc = new CPArc(curveCircular.Arc);
                            // The trimmed length is turned into an angle by dividing by the
                            // radius. For a curve starting at 100 with radius 200 and a range
                            // starting at 150, the trim is 50 / 200 = 0.25 rad, taken from
                            // StartAngle for a counterclockwise arc and added to it otherwise.
                            if ((double) startProgressive > curveCircular.StartProgressive)
                            {
                                double
                                    arcTrim = ((double) startProgressive - curveCircular.StartProgressive) / curveCircular.Radius;
                                if (arc.Sense == ArcSense.CounterClockwise)
                                    arc.StartAngle -= arcTrim;
                                else arc.StartAngle += arcTrim;
                                initialTrim = true;
                            }
                            // The length past endProgressive is converted the same way and applied
                            // to EndAngle with the opposite sign to the start trim.
                            if ((double) endProgressive < curveCircular.StartProgressive + curveCircular.Length)
                            {
                                double
                                    arcTrim = (curveCircular.StartProgressive + curveCircular.Length - (double) endProgressive) / curveCircular.Radius;
                                if (arc.Sense == ArcSense.CounterClockwise)
                                    arc.EndAngle += arcTrim;
                                else arc.EndAngle -= arcTrim;
                                finalTrim = true;
                            }
                            CPGraphArc
                                graphArc = new CPGraphArc(layer, style, arc);
                            graphArc.Reference = curve;
                            graphArc.IsSelectable = true;
                        }
                        // A radius line from each untrimmed end to the arc center is added as a
                        // non-selectable construction line; on a full drawing neither flag is set,
                        // so both radii appear.
                        if (!initialTrim || !finalTrim)
                        {
                            if (initialTrim == false)
                            {
                                // Drawn from the curve's own start point, which trimming never
                                // changed, so this line appears only when that end was kept.
                                CPGraphPolyline
                                    graphLine = new CPGraphPolyline(layer, styleAux, curve.StartPoint, curveCircular.Arc.Center);
                                graphLine.Construction = true;
                                graphLine.IsSelectable = false;
                                graphLine.Reference = curve;
                            }
                            
                            if (finalTrim == false)
                            {
                                CPGraphPolyline
                                    graphLine = new CPGraphPolyline(layer, styleAux, curve.EndPoint, curveCircular.Arc.Center);
                                graphLine.Construction = true;
                                graphLine.IsSelectable = false;
                                graphLine.Reference = curve;
                            }
                        }
                        break;
                    case CurveHType.OutgoingSpiral:
                    case CurveHType.MiddleSpiral:
                    case CurveHType.IncomingSpiral:
                        CPCurveHSpiral
                            curveSpiral = (curve as CPCurveHSpiral);
                        curveSpiral.StartPoint.Z = 0;
                        curveSpiral.EndPoint.Z = 0;
                        if (createDrawing)
                        {
                            CPGraphCurveHSpiral
                                graph = new CPGraphCurveHSpiral(layer, style, curveSpiral, block == null);
                            graph.IsSelectable = true;
                            graph.Reference = curve;
                            graph.CanMove = false;
                            if (block != null) block.AddGraphObj(graph);
                        }
                        else
                        {
                            CPClothoid
                                clothoid = new CPClothoid(curveSpiral.Clothoid);
                            if ((double) startProgressive > curveSpiral.StartProgressive)
                            {
                                // A clothoid is trimmed by adding to L1 or L2, not by moving
                                // points. The trimmed length is added at the start, which is L1
                                // for an incoming clothoid and L2 for an outgoing one, stored
                                // reversed; the clothoid recomputes its own geometry.
                                if (clothoid.ClothoidType == ClothoidType.Incoming)
                                    clothoid.L1 += (double) startProgressive - curveSpiral.StartProgressive;
                                else clothoid.L2 += (double) startProgressive - curveSpiral.StartProgressive;
                                initialTrim = true;
                            }
                            if ((double) endProgressive < curveSpiral.StartProgressive + curveSpiral.Length)
                            {
                                // The length beyond endProgressive is added to L2 for an incoming
                                // clothoid and to L1 otherwise, which shortens the drawn clothoid
                                // from its far end.
                                if (clothoid.ClothoidType == ClothoidType.Incoming)
                                    clothoid.L2 += curveSpiral.StartProgressive + curveSpiral.Length - (double) endProgressive;
                                else clothoid.L1 += curveSpiral.StartProgressive + curveSpiral.Length - (double) endProgressive;
                                finalTrim = true;
                            }
                            // Built from the copied and extended clothoid, so the alignment's own
                            // clothoid keeps its lengths.
                            CPGraphClothoid
                                clothoidGraphic = new CPGraphClothoid(layer, style, clothoid);
                            clothoidGraphic.IsSelectable = true;
                            clothoidGraphic.Reference = curve;
                        }
                        break;
                    case CurveHType.Tangent:
                        CPCurveHTangent
                            curveTangent = (curve as CPCurveHTangent);
                        curveTangent.Line.StartPoint.Z = 0;
                        curveTangent.Line.EndPoint.Z = 0;
                        if (createDrawing)
                        {
                            CPGraphCurveHTangent
                                graph = new CPGraphCurveHTangent(layer, style, curveTangent, block == null);
                            graph.IsSelectable = true;
                            graph.Reference = curve;
                            graph.CanMove = false;
                            if (block != null) block.AddGraphObj(graph);
                        }
                        else
                        {
                            CPLine
                                tangent = new CPLine(curveTangent.Line);
                            if ((double) startProgressive > curveTangent.StartProgressive)
                            {
                                // The new start lies on the line from the old start, moved along
                                // the azimuth by the trimmed length; a tangent from 100 with a
                                // range starting at 130 moves it by 30.
                                tangent.StartPoint = new CPPoint3D(tangent.StartPoint, tangent.Azimuth, (double) startProgressive - curveTangent.StartProgressive);
                                initialTrim = true;
                            }
                            if ((double) endProgressive < curveTangent.StartProgressive + curveTangent.Length)
                            {
                                // The end is pulled back along the counter azimuth by the length
                                // that lies beyond endProgressive.
                                tangent.EndPoint = new CPPoint3D(tangent.EndPoint, tangent.Azimuth.CounterAzimuth(),
                                    curveTangent.StartProgressive + curveTangent.Length - (double) endProgressive);
                                finalTrim = true;
                            }
                            CPGraphPolyline
                                tangent2 = new CPGraphPolyline(layer, style, tangent);
                            tangent2.IsSelectable = true;
                            tangent2.Reference = curve;
                        }
                        break;
                }
            }
        }
        
        /// <summary>
        /// Works on copies built with the copy constructors, so trimming never changes the
        /// alignment itself, and returns the graph curves that CreateAxes and the other section
        /// steps offset from. Both progressive bounds are read as values.
        /// </summary>
        private List<CPGraphCurveH> CreateBaseLine(CPObjectFilter filter, double? startProgressive, double? endProgressive, CPSections sections)
        {
            // The flag is true for the Line platform, and for Design when the road is dual or its
            // single axis is displaced; it is passed as the last argument to every baseline curve
            // graphic.
            bool
                trim =
                    Settings.RoadSettings.SectionSettings.Platform == ShowPlatform.Line ||
                    (Settings.RoadSettings.SectionSettings.Platform == ShowPlatform.Design && (HAlignment.DualCarriageway || (!HAlignment.DualCarriageway && HAlignment.SingleAxisDisplacement != 0)));
            CPLayer
                layer = GetLayer(filter, GraphDocStrings.Baseline, Settings.RoadSettings.StakeoutSettings.StakeoutColor);
            CPStyleLine
                style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Baseline, Settings.RoadSettings.StakeoutSettings.StakeoutColor);
            List<CPGraphCurveH>
                graphCurveHs = new List<CPGraphCurveH>();
            foreach (CPCurveH curve in HAlignment.Curves)
            {
                // EndPoint entries carry no geometry to draw and are skipped.
                if (curve.CurveType == CurveHType.EndPoint) continue;
                if (CPMath.Fix((double) (curve.StartProgressive + curve.Length), 3) < CPMath.Fix((double) startProgressive, 3)) continue;
                if (CPMath.Fix((double) curve.StartProgressive, 3) > CPMath.Fix((double) endProgressive, 3)) break;
                double
                    initialTrim = 0, finalTrim = 0;
                // Both trims come from the unrounded values once the rounded comparison says
                // trimming applies. A curve from 80 with length 60 and a range of 100 to 120 gives
                // an initial trim of 20 and a final trim of 20.
                if (CPMath.Fix((double) curve.StartProgressive, 3) < CPMath.Fix((double) startProgressive, 3)) initialTrim = (double) startProgressive - curve.StartProgressive;
                if (CPMath.Fix((double) endProgressive, 3) < CPMath.Fix((double) (curve.StartProgressive + curve.Length), 3))
                    finalTrim = curve.StartProgressive + curve.Length - (double) endProgressive;
                switch (curve.CurveType)
                {
                    case CurveHType.Tangent:
                        CPCurveHTangent
                            tangent = new CPCurveHTangent(curve as CPCurveHTangent);
                        if (initialTrim > 0)
                        {
                            // The start moves along the incoming azimuth, StartProgressive
                            // advances by the trim, and StartPointName is formatted again with the
                            // staking notation and stakeout interval, so the label shows the
                            // trimmed start.
                            tangent.StartPoint = new CPPoint3D(tangent.Line.StartPoint, curve.IncomingAzimuth, initialTrim);
                            tangent.Line.StartPoint = new CPPoint3D(tangent.StartPoint);
                            tangent.StartProgressive += initialTrim;
                            tangent.StartPointName = CPStakeFormatter.ToString(tangent.StartProgressive, Settings.RoadSettings.StakingNotation, sections.Stakeout.StakeoutInterval);
                        }
                        if (finalTrim > 0)
                            tangent.Line.EndPoint = new CPPoint3D(tangent.Line.EndPoint, curve.IncomingAzimuth, -finalTrim);
                        CPGraphCurveHTangent
                            graphTangent = new CPGraphCurveHTangent(layer, style, tangent, trim);
                        graphCurveHs.Add(graphTangent);
                        break;
                    case CurveHType.Circular:
                        CPCurveHCircular
                            circular = new CPCurveHCircular(curve as CPCurveHCircular);
                        if (initialTrim > 0)
                        {
                            // Trimmed length over radius gives the angle in radians, applied as in
                            // CreateHorizontalCurvesObjects, and StartPoint is then read back from
                            // the shifted arc.
                            double
                                factorI = initialTrim / circular.Arc.Radius;
                            if (circular.Arc.Sense == ArcSense.CounterClockwise)
                                circular.Arc.StartAngle -= factorI;
                            else circular.Arc.StartAngle += factorI;
                            circular.StartPoint = new CPPoint3D(circular.Arc.StartPoint);
                            circular.StartProgressive += initialTrim;
                            circular.StartPointName = CPStakeFormatter.ToString(circular.StartProgressive, Settings.RoadSettings.StakingNotation, sections.Stakeout.StakeoutInterval);
                        }
                        if (finalTrim > 0)
                        {
                            double
                                factorF = finalTrim / circular.Arc.Radius;
                            if (circular.Arc.Sense == ArcSense.CounterClockwise)
                                circular.Arc.EndAngle += factorF;
                            else circular.Arc.EndAngle -= factorF;
                        }
                        CPGraphCurveHCircular
                            graphCircular = new CPGraphCurveHCircular(layer, style, circular, trim);
                        graphCurveHs.Add(graphCircular);
                        break;
                    case CurveHType.OutgoingSpiral:
                    case CurveHType.MiddleSpiral:
                    case CurveHType.IncomingSpiral:
                        CPCurveHSpiral
                            spiral = new CPCurveHSpiral(curve as CPCurveHSpiral);
                        if (initialTrim > 0)
                        {
                            // For an outgoing clothoid the start trim goes to L1 and the start
                            // point is read at distance L1; any other type grows L2 and reads the
                            // point at L - L2.
                            if (spiral.Clothoid.ClothoidType == ClothoidType.Outgoing)
                            {
                                spiral.Clothoid.L1 += initialTrim;
                                spiral.StartPoint = new CPPoint3D(spiral.Clothoid.GetPointAt(spiral.Clothoid.L1));
                            }
                            else
                            {
                                spiral.Clothoid.L2 += initialTrim;
                                spiral.StartPoint = new CPPoint3D(spiral.Clothoid.GetPointAt(spiral.Clothoid.L - spiral.Clothoid.L2));
                            }
                            spiral.StartProgressive += initialTrim;
                            spiral.StartPointName = CPStakeFormatter.ToString(spiral.StartProgressive, Settings.RoadSettings.StakingNotation, sections.Stakeout.StakeoutInterval);
                        }
                        // The end trim goes to the other length, L2 for outgoing and L1 otherwise,
                        // and StartPoint is left as set above.
                        if (finalTrim > 0)
                        {
                            if (spiral.Clothoid.ClothoidType == ClothoidType.Outgoing)
                                spiral.Clothoid.L2 += finalTrim;
                            else
                                spiral.Clothoid.L1 += finalTrim;
                        }
                        CPGraphCurveHSpiral
                            graphSpiral = new CPGraphCurveHSpiral(layer, style, spiral, trim);
                        graphCurveHs.Add(graphSpiral);
                        break;
                }
            }
            return graphCurveHs;
        }
        
        /// <summary>
        /// Offsets the baseline into axis and border lines; the left displacement is negated, so
        /// left lines sit at negative offsets. With left 5, right 5 and border width 3.5 a dual
        /// road gets axes at -5 and 5 and borders at -8.5, -1.5, 1.5 and 8.5.
        /// </summary>
        private void CreateAxes(CPObjectFilter filter, List<CPGraphCurveH> graphObjects)
        {
            CPLayer
                layerBasicPlatform = GetLayer(filter, GraphDocStrings.Axis, Settings.RoadSettings.SectionSettings.AxisColor);
            CPStyleLine
                styleBasic = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Axis, Settings.RoadSettings.SectionSettings.AxisColor);
            CPLayer
                layerBasicPlatformBorders = GetLayer(filter, GraphDocStrings.Border, Settings.RoadSettings.SectionSettings.BorderColor);
            CPStyleLine
                styleBasicBorders = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Border, Settings.RoadSettings.SectionSettings.BorderColor);
            // A single carriageway gets one axis at SingleAxisDisplacement with a border line on
            // each side of it, then returns before the dual carriageway lines are added.
            if (HAlignment.DualCarriageway == false)
            {
                CreateParallelObjects(layerBasicPlatform, styleBasic, graphObjects, HAlignment.SingleAxisDisplacement);
                CreateParallelObjects(layerBasicPlatformBorders, styleBasicBorders, graphObjects, HAlignment.SingleAxisDisplacement - Settings.RoadSettings.SectionSettings.BasicBorderWidth);
                CreateParallelObjects(layerBasicPlatformBorders, styleBasicBorders, graphObjects, HAlignment.SingleAxisDisplacement + Settings.RoadSettings.SectionSettings.BasicBorderWidth);
                return;
            }
            CreateParallelObjects(layerBasicPlatform, styleBasic, graphObjects, -HAlignment.LeftAxisDisplacement);
            CreateParallelObjects(layerBasicPlatform, styleBasic, graphObjects, HAlignment.RightAxisDisplacement);
            CreateParallelObjects(layerBasicPlatformBorders, styleBasicBorders, graphObjects, -HAlignment.LeftAxisDisplacement - Settings.RoadSettings.SectionSettings.BasicBorderWidth);
            CreateParallelObjects(layerBasicPlatformBorders, styleBasicBorders, graphObjects, -HAlignment.LeftAxisDisplacement + Settings.RoadSettings.SectionSettings.BasicBorderWidth);
            CreateParallelObjects(layerBasicPlatformBorders, styleBasicBorders, graphObjects, HAlignment.RightAxisDisplacement - Settings.RoadSettings.SectionSettings.BasicBorderWidth);
            CreateParallelObjects(layerBasicPlatformBorders, styleBasicBorders, graphObjects, HAlignment.RightAxisDisplacement + Settings.RoadSettings.SectionSettings.BasicBorderWidth);
        }
    }
}
