/*
 * Builds the drawable objects of a road document in plan and in profile. The plan path draws a
 * polyline through the stakes and, at chosen stakes, a short tick with an optional station label.
 * The profile path draws the terrain line against progressive, with optional vertical lines and
 * graduation. Vertical alignment generation settles the progressive range and a floored top
 * elevation, stores it in the shared graduationOrigin field and in ReferenceZ, then splits the
 * range into sheets in listSheetInfo before drawing curves and PIVs. PositiveInfinity marks a
 * missing coordinate, elevation or progressive throughout, so such values are tested before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Attribute;
using CPGraphic.Document.Settings;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.Document
{
    /// <summary>
    /// Class that contains the properties and methods related to a road document.
    /// <para>This class is used as a base to create road stakeout documents and vertical alignment documents.</para>
    /// </summary>
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        #region Metodos
        /// <summary>
        /// Draws the plan view of one stakeout: a non-selectable polyline through its axis,
        /// notable-horizontal and insertion stakes, plus ticks and labels at chosen stakes, each
        /// carrying the stake as Reference. Nothing is drawn unless ShowStakes is on and there are
        /// at least two stakes. That also keeps the neighbour lookups in the azimuth fallback
        /// within range.
        /// </summary>
        private void CreateStakeoutObjects(CPObjectFilter filter)
        {
            // The stakeout is looked up in the horizontal alignment by the Guid of the filter's
            // main object.
            CPStakeout stakeout = HAlignment.Stakeouts.Get(filter.MainObject.Guid);

            stakeout.SetConversionProperties(CurrentScale, CurrentScale, 0, 0);

            CPLayer Layer = GetLayer(filter, GraphDocStrings.Stakeout, System.Drawing.Color.White);
            CPStyleLine lineStyle = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Stakeout, Settings.RoadSettings.StakeoutSettings.StakeoutColor);
            CPStyleLine stakeStyle = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Stakes, Settings.RoadSettings.StakeoutSettings.StakesColor);
            CPStyleLabel labelStyle = GetLabelStyle(GraphDocStrings.Stakeout, Settings.RoadSettings.StakeoutSettings.LabelFont);

            CPStakeTypeCollection stakeTypes = new CPStakeTypeCollection();
            stakeTypes.Add(new CPStakeType(StakeType.Axis));
            stakeTypes.Add(new CPStakeType(StakeType.NotableHorizontal));
            // Only the insertion type is built with this stakeout's Guid; the other two types take
            // no Guid.
            stakeTypes.Add(new CPStakeType(StakeType.Insertion, stakeout.Guid));

            CPStakeCollection stakes = stakeout.GetStakes(stakeTypes);
            CPSettings settings = Settings;

            if (Settings.RoadSettings.StakeoutSettings.ShowStakes && stakes.Count > 1)
            {
                CPGraphPolyline polyline =
                    new CPGraphPolyline(Layer, lineStyle, null,
                    PolylineType.Polyline, true);
                // The connecting polyline can't be picked, so selection lands on the ticks and
                // labels, which carry the stake.
                polyline.IsSelectable = false;

                foreach (CPStake stake in stakes)
                {
                    polyline.Add3DPoint(stake.Position);
                }

                for (int pointIndex = 0; pointIndex < stakes.Count; pointIndex++)
                {
                    CPStake stake = stakes[pointIndex];

                    // Earthworks documents tick every stake. Other types tick only every
                    // Interval-th stake by index, so with Interval 5 the stakes at indexes 0, 5,
                    // 10 and so on get a tick.
                    if ((GraphDocType == GraphDocType.Earthworks) || (pointIndex % Settings.RoadSettings.StakeoutSettings.Interval == 0))
                    {
                        CPAzimuth azimuth = stake.Azimuth;
                        // With no azimuth, or an infinite one, the direction comes from a
                        // neighbour. The first stake uses the line between the next stake and
                        // itself turned by +PI/2; every later stake uses the line between the
                        // previous stake and itself turned by -PI/2. The two lines run opposite
                        // ways, so the opposite turns put both cases on the same side of the stake
                        // line.
                        if ((azimuth == null) || (azimuth.Radian == double.PositiveInfinity))
                        {
                            if (pointIndex == 0)
                            {
                                CPStake nextStake = stakes[pointIndex + 1];
                                azimuth = new CPAzimuth(nextStake.X.Value, nextStake.Y.Value, stake.X.Value, stake.Y.Value) + Math.PI / 2;
                            }
                            else
                            {
                                CPStake previousStake = stakes[pointIndex - 1];
                                azimuth = new CPAzimuth(previousStake.X.Value, previousStake.Y.Value, stake.X.Value, stake.Y.Value) - Math.PI / 2;
                            }
                        }

                        // The tick length is StakeLineSize divided by 1000, then multiplied by
                        // CurrentScale, so it follows the current drawing scale.
                        double distance = Settings.RoadSettings.StakeoutSettings.StakeLineSize / 1000 * CurrentScale;

                        CPPoint3D stakePoint = new CPPoint3D(stake.Position);

                        // A stake with no elevation is drawn at Z 0, so the tick and the label
                        // still get a finite position.
                        if (stakePoint.Z == double.PositiveInfinity)
                        {
                            stakePoint.Z = 0.0;
                        }

                        // The tick runs from the stake along the azimuth for the computed length.
                        CPPoint3D tickEnd = new CPPoint3D(stakePoint, (double)azimuth, distance);

                        CPGraphPolyline graphPolyline =
                            new CPGraphPolyline(Layer, stakeStyle, stakePoint, tickEnd, true);

                        graphPolyline.IsSelectable = true;
                        graphPolyline.Reference = stake;

                        if (Settings.RoadSettings.StakeoutSettings.ShowLabel)
                        {
                            CPPoint3D labelPoint = new CPPoint3D(stakePoint);
                            // The label is offset 45 degrees off the tick direction by 1/1000 of
                            // CurrentScale, so at scale 500 it sits 0.5 units from the stake.
                            labelPoint = labelPoint.Locate(new CPAzimuth(azimuth.Radian - Math.PI / 4), 1.0 / 1000 * CurrentScale);
                            // A stake with no progressive is labelled with its name. Any other
                            // stake gets its station formatted with the staking notation and the
                            // stakeout interval.
                            string stationText = stake.Progressive == double.PositiveInfinity
                              ? stake.Name
                              : CPStakeFormatter.ToString(stake.Progressive.Value, settings.RoadSettings.StakingNotation, stakeout.StakeoutInterval);

                            CPGraphLabel graphLabel = new CPGraphLabel(Layer, labelStyle, labelPoint, stationText, true);
                            graphLabel.IsSelectable = true;
                            graphLabel.Reference = stake;
                            // Rotating the label to the tick azimuth keeps the text aligned with
                            // the tick.
                            graphLabel.LabelRotation = azimuth.ToAngle();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the terrain profile for one carriageway side of the stakeout that is the filter's
        /// main object. Conversion uses the profile X and Y scales. Every layer of the filter's
        /// owner is hidden first, so only the profile layer created here stays shown. No sheet is
        /// passed, so DrawTerrainProfile derives the progressive range itself, and its boolean
        /// result is not used.
        /// </summary>
        private void GenerateProfileObjects(CPObjectFilter filter, CarriagewaySide side)
        {
            CPStakeout stakeout = (CPStakeout)filter.MainObject;

            stakeout.SetConversionProperties(CurrentScaleProfileX, CurrentScaleProfileY, 0, 0);

            LayerCollection.HideAllLayers(filter.OwnerGuid);

            CPLayer layer = GetLayer(filter, GraphDocStrings.Profile, System.Drawing.Color.White);
            CPStyleLine lineStyle = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Stakeout, Settings.RoadSettings.StakeoutSettings.ProfileColor);

            CPStakeTypeCollection stakeTypes = new CPStakeTypeCollection();

            // Only axis and notable horizontal stakes feed the profile; the insertion stakes used
            // in plan are left out.
            stakeTypes.Add(new CPStakeType(StakeType.Axis));
            stakeTypes.Add(new CPStakeType(StakeType.NotableHorizontal));

            // This count is taken over all stakes with no type filter, while the profile itself
            // uses only the filtered types.
            if (stakeout.GetStakes().Count > 1)
            {
                DrawTerrainProfile(
                              layer,
                              lineStyle,
                              filter,
                              true,
                              null,
                              stakeout,
                              side,
                              stakeTypes,
                              stakeout.DistortFactor,
                              stakeout.PaperToWorldX,
                              stakeout.paperToWorldZ);
            }
        }

        /// <summary>
        /// Draws the terrain line of one side against progressive and returns true. It returns
        /// false, drawing nothing, when either elevation limit is PositiveInfinity. When sheetInfo
        /// is null, one sheet covering all stakes is built here. It also sets the shared
        /// graduationOrigin and gridTopZ fields and the stakeout's ReferenceZ.
        /// </summary>
        private bool DrawTerrainProfile(CPLayer profileLayer,
                              CPStyleLine lineStyle,
                              CPObjectFilter filter,
                              bool drawAxis,
                              CPSheetInfo sheetInfo,
                              CPStakeout stakeout,
                              CarriagewaySide side,
                              CPStakeTypeCollection stakeTypes,
                              double distortFactor,
                              double mmToDistFactor,
                              double mmToHeightFactor)
        {
            CPStakeCollection stakes = stakeout.GetStakes(stakeTypes);

            double maxElevation, minElevation;

            stakes.GetMaxMin(side, out minElevation, out maxElevation);

            double maxZ = maxElevation;
            double minZ = minElevation;

            if ((maxZ != double.PositiveInfinity) && (minZ != double.PositiveInfinity))
            {
                // The top reference is the highest elevation lowered by VSeparator paper units,
                // then floored. For example, a maximum of 120.7 with VSeparator 10 and
                // paperToWorldZ 0.5 gives 115.7, then 115.
                maxZ -= VerticalSettings.VSeparator * stakeout.paperToWorldZ;
                maxZ = Math.Floor(maxZ);

                if (sheetInfo == null)
                {
                    sheetInfo = new CPSheetInfo();

                    // With no stations, the first stake is placed at progressive 0. The final
                    // progressive is the sum of the plan lengths between consecutive stakes, so
                    // segments of 20 and 30 give 50.
                    if (stakes[0].Progressive == double.PositiveInfinity)
                    {
                        sheetInfo.GraduationOrigin = new CPPoint3D(0, 0, maxZ);
                        sheetInfo.FrameOrigin = new CPPoint3D(0, 0, maxZ);

                        sheetInfo.InitialProgressive = 0;
                        sheetInfo.FinalProgressive = 0;

                        for (int pointIndex = 1; pointIndex < stakes.Count; pointIndex++)
                        {
                            CPStake stake1 = stakes[pointIndex - 1];
                            CPStake stake2 = stakes[pointIndex];

                            CPLine line = new CPLine(stake1.X.Value, stake1.Y.Value, stake2.X.Value, stake2.Y.Value);

                            sheetInfo.FinalProgressive += line.Length2D;
                        }
                    }
                    else
                    {
                        sheetInfo.GraduationOrigin =
                           new CPPoint3D(stakes[0].Progressive.Value, 0, maxZ);
                        sheetInfo.FrameOrigin =
                           new CPPoint3D(stakes[0].Progressive.Value, 0, maxZ);

                        sheetInfo.InitialProgressive = stakes[0].Progressive.Value;
                        sheetInfo.FinalProgressive = stakes[stakes.Count - 1].Progressive.Value;
                    }
                }

                // graduationOrigin is set whether or not a sheet was passed in, so the shared
                // field matches the stakes drawn here.
                if (stakes[0].Progressive == double.PositiveInfinity)
                {
                    graduationOrigin = new CPPoint3D(0, 0, maxZ);
                }
                else
                {
                    graduationOrigin =
                      new CPPoint3D(stakes[0].Progressive.Value, 0, maxZ);
                }

                stakeout.ReferenceZ = maxZ;

                CPPoint3DCollection terrainPoints = new CPPoint3DCollection();
                // currentProgressive holds either the stake's own station or, for a stake with
                // none, the running plan distance from the first stake.
                double currentProgressive = 0;

                for (int stakeIndex = 0; stakeIndex < stakes.Count; stakeIndex++)
                {
                    CPStake terrainStake = stakes[stakeIndex];

                    if (terrainStake.Progressive != double.PositiveInfinity)
                    {
                        // Stakes before the sheet's range are skipped, and the loop stops at the
                        // first stake past it, so stakes are expected in increasing progressive
                        // order.
                        if (terrainStake.Progressive < sheetInfo.InitialProgressive)
                        {
                            continue;
                        }
                        else if (terrainStake.Progressive > sheetInfo.FinalProgressive)
                        {
                            break;
                        }
                        else
                        {
                            currentProgressive = terrainStake.Progressive.Value;
                        }
                    }
                    else if (stakeIndex > 0)
                    {
                        CPStake initialStake = stakes[stakeIndex - 1];
                        CPLine line = new CPLine(initialStake.X.Value, initialStake.Y.Value,
                            terrainStake.X.Value, terrainStake.Y.Value);
                        double distance = line.Length2D;
                        currentProgressive += distance;
                    }

                    // A stake with no terrain Z on this side adds no point, so the polyline joins
                    // the points on either side of the gap.
                    double? z = terrainStake.GetTerrainZ(side);

                    if (z != null)
                    {
                        // X is the graduation origin plus the offset from the sheet's initial
                        // progressive. With origin X 1000 and initial 1000, a station of 1040
                        // gives X 1040.
                        terrainPoints.Add(
                          new CPPoint3D(sheetInfo.GraduationOrigin.X +
                          (currentProgressive - sheetInfo.InitialProgressive), 0, z.Value));
                    }
                }

                CPGraphPolyline profilePolyline =
                  CreateProfileGraphPolyline(profileLayer, lineStyle, terrainPoints, true, distortFactor, null, true);
                profilePolyline.IsSelectable = false;

                // The vertical lines run down to this Z: the graduation origin's elevation when it
                // is set, otherwise maxZ.
                double z0 = graduationOrigin == null ? maxZ : graduationOrigin.Z;

                if (Settings.RoadSettings.VerticalSettings.DrawVerticalLines)
                {
                    DrawTerrainProfileVerticalLines(sheetInfo, profileLayer, z0, stakes, side, distortFactor, filter.MainObject is CPStakeout);
                }

                if (drawAxis)
                {
                    // gridTopZ comes from the minimum elevation, raised by CalculateGridTopZ.
                    gridTopZ = CalculateGridTopZ(minElevation, stakeout.paperToWorldZ);

                    DrawGraduation(profileLayer, sheetInfo, true, stakes, side, distortFactor,
                                 mmToDistFactor,
                              mmToHeightFactor);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws one vertical line for each in-range stake that has a terrain Z, from the terrain
        /// point to minZ at the same X. Progressive is tracked the same way as in
        /// DrawTerrainProfile. The stake is passed on to CreateProfileGraphLine.
        /// </summary>
        private void DrawTerrainProfileVerticalLines(CPSheetInfo sheetInfo, CPLayer ProfileLayer, double minZ, CPStakeCollection stakes, CarriagewaySide side, double distortFactor, bool isStakeout)
        {
            CPStyleLine lineStyle = GetLineStyle("Terrain profile line", Settings.RoadSettings.VerticalSettings.VerticalLine);

            double currentProgressive = 0;

            for (int pointIndex = 0; pointIndex < stakes.Count; pointIndex++)
            {
                CPStake stake = stakes[pointIndex];
                double? z = stake.GetTerrainZ(side);

                // The station checks run for every stake, so a stake with no terrain Z still
                // advances currentProgressive. Only stakes with a terrain Z get a vertical line.
                {
                    if (stake.Progressive != double.PositiveInfinity)
                    {
                        if (stake.Progressive < sheetInfo.InitialProgressive)
                        {
                            continue;
                        }
                        else if (stake.Progressive > sheetInfo.FinalProgressive)
                        {
                            break;
                        }
                        else
                        {
                            currentProgressive = stake.Progressive.Value;
                        }
                    }
                    else if (pointIndex > 0)
                    {
                        CPStake initialStake = stakes[pointIndex - 1];
                        CPLine line = new CPLine(initialStake.X.Value, initialStake.Y.Value,
                            stake.X.Value, stake.Y.Value);
                        double distance = line.Length2D;
                        currentProgressive += distance;
                    }

                    if (z == null)
                    {
                        continue;
                    }

                    // The X offset is worked out as in DrawTerrainProfile, so each line stands on
                    // the matching profile vertex.
                    double distanceDiff = currentProgressive - sheetInfo.InitialProgressive;

                    CPPoint3D terrainPoint =
                      new CPPoint3D(sheetInfo.GraduationOrigin.X +
                                  distanceDiff, 0, z.Value);
                    CPPoint3D basePoint = new CPPoint3D(terrainPoint.X, terrainPoint.Y, minZ);
                    CreateProfileGraphLine(ProfileLayer, lineStyle, terrainPoint, basePoint, true, distortFactor, isStakeout, stake, true);
                }
            }
        }

        /// <summary>
        /// Generates the vertical alignment design representation on this document.
        /// </summary>
        /// <param name="filter">Information about the base object of the document.</param>
        /// <param name="side">Indicates the side of the carriageway to take into account to calculate the points to plot in the profile.</param>
        /// <param name="sheetAttribute"><see cref="CPAttributeSheet"/> that describes the sheet format of the document.It is used to calculate the limit values of the vertical graduation.</param>
        /// <param name="startProgressive">Starting progressive</param>
        /// <param name="endProgressive">Final progressive</param>
        /// <returns>List of <see cref="CPSheetInfo"/> that contains the frame division information of the document</returns>
        public List<CPSheetInfo> GenerateVerticalAlignmentObjects(
            CPObjectFilter filter,
            CarriagewaySide side,
            CPAttributeSheet sheetAttribute = null,
            double? startProgressive = null,
            double? endProgressive = null)
        {
            // The explicit cast throws if the main object is not a CPVAlignment.
            CPVAlignment vAlignment = (CPVAlignment)filter.MainObject;

            vAlignment.SetConversionProperties(CurrentScaleProfileX, CurrentScaleProfileY, 0, 0);
            // Both the alignment and its stakeout get the profile scales, since the stakes come
            // from the stakeout and the grades from the alignment.
            vAlignment.Stakeout.SetConversionProperties(CurrentScaleProfileX, CurrentScaleProfileY, 0, 0);

            // graduationOrigin is reset here, so no value from an earlier call survives an early
            // null return.
            graduationOrigin = null;

            LayerCollection.HideAllLayers(filter.OwnerGuid);

            // Terrain elevations for the side are checked before the stakes are read.
            vAlignment.CheckTerrainElevation(side);

            CPStakeCollection stakes = vAlignment.Stakeout.GetStakesVerticalAlignment(vAlignment.Guid, side);

            if (stakes.Count == 0)
            {
                return null;
            }

            double maxElevation, minElevation;

            stakes.GetMaxMin(side, out minElevation, out maxElevation);

            // A missing start comes from the alignment for the side, then from the first stake's
            // progressive. A missing end comes from the alignment, then from the last stake. If
            // either is still missing, the method returns null.
            if (!startProgressive.HasValue)
            {
                startProgressive = vAlignment.GetInitialProgressive(side);

                if (!startProgressive.HasValue && stakes.Count > 0)
                {
                    startProgressive = stakes[0].Progressive;
                }
            }

            if (!endProgressive.HasValue)
            {
                endProgressive = vAlignment.GetFinalProgressive(side);

                if (!endProgressive.HasValue && stakes.Count > 0)
                {
                    endProgressive = stakes[stakes.Count - 1].Progressive;
                }
            }

            if ((!startProgressive.HasValue) || (!endProgressive.HasValue))
            {
                return null;
            }

            double maxGradeElevation, minGradeElevation;

            vAlignment.GetGradeElevationMaxMin(startProgressive.Value,
                                              endProgressive.Value, 1.0, out minGradeElevation, out maxGradeElevation, side);

            // Null is returned only when both the grade line and the terrain lack a maximum; if
            // only one is missing, the other sets the limits.
            if (maxGradeElevation == double.PositiveInfinity && maxElevation == double.PositiveInfinity)
            {
                return null;
            }

            // Math.Min is applied to the maxima and to the minima, so a finite value
            // always wins over a PositiveInfinity.
            double localMaxElevation = Math.Min(maxGradeElevation, maxElevation);
            double localMinElevation = Math.Min(minGradeElevation, minElevation);

            // maxZ is lowered by VSeparator paper units and floored, as in DrawTerrainProfile. It
            // then becomes the graduation origin's Z at the start progressive and the alignment's
            // ReferenceZ.
            double maxZ = localMaxElevation - VerticalSettings.VSeparator * vAlignment.PaperToWorldZ;
            maxZ = Math.Floor(maxZ);

            graduationOrigin = new CPPoint3D(startProgressive.Value, 0, maxZ);
            vAlignment.ReferenceZ = graduationOrigin.Z;

            // gridTopZ is based on the smaller of the two minima.
            gridTopZ = CalculateGridTopZ(localMinElevation, vAlignment.PaperToWorldZ);

            // The order matters: GetSheetDivisionInfo reads the graduationOrigin set above and
            // fills listSheetInfo, the list this method returns.
            GetSheetDivisionInfo(stakes, sheetAttribute, startProgressive.Value, endProgressive.Value, vAlignment);

            CreateVerticalCurvesObjects(filter, side, startProgressive.Value, endProgressive.Value);

            if (VerticalSettings.DrawPiv)
            {
                DrawPivs(filter, side, vAlignment, startProgressive.Value, endProgressive.Value);
            }

            // The returned list is the shared field, which the next call clears.
            return listSheetInfo;
        }


        /// <summary>
        /// Raises an elevation to the next multiple of GridInterval paper units above it. With
        /// GridInterval 10 and factor 0.5, the step is 5: 93 gives 93 + 2 = 95, and an exact 95
        /// gives 100.
        /// </summary>
        private double CalculateGridTopZ(double maxElevation, double mmToHeightFactor)
        {
            double terrainDifference = VerticalSettings.GridInterval * mmToHeightFactor;
            double rest = terrainDifference - (maxElevation % terrainDifference);
            return maxElevation + rest;
        }

        /// <summary>
        /// Fills listSheetInfo with the sheets the profile is split into. With DrawSheet on and a
        /// sheet attribute, sheets of the scaled paper size are laid side by side along X, and a
        /// new sheet starts when a stake passes the current right edge. Otherwise one sheet spans
        /// the whole range from the graduation origin.
        /// </summary>
        private void GetSheetDivisionInfo(
            CPStakeCollection stakes,
            CPAttributeSheet sheetAttribute,
            double startProgressive,
            double endProgressive,
            CPVAlignment vAlignment)
        {
            listSheetInfo.Clear();

            if (VerticalSettings.DrawSheet && sheetAttribute != null)
            {
                double sheetRotation = sheetAttribute.Rotation;
                // The sheet width is scaled with HorizontalScale and the height with
                // VerticalScale. A quarter-turn rotation, exactly PI/2, swaps the two.
                double sheetWidth = sheetAttribute.Width * Settings.RoadSettings.VerticalSettings.HorizontalScale;
                double sheetHeight = sheetAttribute.Height * Settings.RoadSettings.VerticalSettings.VerticalScale;

                if (sheetRotation == (Math.PI / 2))
                {
                    double tmp = sheetWidth;
                    sheetWidth = sheetHeight;
                    sheetHeight = tmp;
                }

                // This margin of 10 times PaperToWorldX is added to each stake's position before
                // the comparison with the right edge, so a sheet closes before a stake reaches the
                // edge itself.
                double gridMaxSeparation = 10 * vAlignment.PaperToWorldX;

                CPSheetInfo currSheetInfo = new CPSheetInfo();
                listSheetInfo.Add(currSheetInfo);

                currSheetInfo.GraduationOrigin = graduationOrigin;

                if (VerticalSettings.DrawFrames)
                {
                    // With frames on, the frame origin sits left of and below the graduation
                    // origin by the title and top distances in paper units. LeftX then moves
                    // further left by the title width plus SheetHDisplacement.
                    currSheetInfo.FrameOrigin = new CPPoint3D(
                      currSheetInfo.GraduationOrigin.X - VerticalSettings.FramesSettings.TitleDistance * vAlignment.PaperToWorldX,
                      0, currSheetInfo.GraduationOrigin.Z - VerticalSettings.FramesSettings.TopDistance * vAlignment.PaperToWorldX);

                    currSheetInfo.LeftX = currSheetInfo.FrameOrigin.X -
                      (VerticalSettings.FramesSettings.TitleWidth + VerticalSettings.SheetHDisplacement) *
                      vAlignment.PaperToWorldX;
                }
                else
                {
                    currSheetInfo.FrameOrigin = new CPPoint3D(
                      currSheetInfo.GraduationOrigin.X, 0, currSheetInfo.GraduationOrigin.Z);

                    currSheetInfo.LeftX = currSheetInfo.FrameOrigin.X -
                      VerticalSettings.SheetHDisplacement * vAlignment.PaperToWorldX;

                    if (VerticalSettings.DrawGraduation)
                    {
                        currSheetInfo.LeftX -= 10;
                    }
                }

                // For example, LeftX 0 and a scaled width of 400 give RightX 400. A stake whose
                // stakeX reaches 410 then opens sheet two, with LeftX 400 and RightX 800.
                currSheetInfo.RightX = currSheetInfo.LeftX + sheetWidth;
                currSheetInfo.Height = sheetHeight;
                currSheetInfo.InitialProgressive = startProgressive;

                // These distances are kept so each later sheet places its graduation and frame
                // origins at the same offsets from its own LeftX.
                double sheetGraduationStartDistance =
                  (currSheetInfo.GraduationOrigin.X - currSheetInfo.LeftX);
                double sheetFrameStartDistance =
                  (currSheetInfo.FrameOrigin.X - currSheetInfo.LeftX);

                foreach (CPStake terrainStake in stakes)
                {
                    // The scan stops at the first stake past endProgressive.
                    if (terrainStake.Progressive > endProgressive)
                    {
                        break;
                    }

                    double x = currSheetInfo.GraduationOrigin.X +
                              terrainStake.Progressive.Value;

                    double stakeProgressive = x - currSheetInfo.InitialProgressive;
                    double stakeX = stakeProgressive + gridMaxSeparation;

                    // At most one new sheet is opened per stake, even if stakeX also passes the
                    // new sheet's right edge.
                    if (stakeX > currSheetInfo.RightX)
                    {
                        CPSheetInfo lastSheetInfo = listSheetInfo[listSheetInfo.Count - 1];

                        currSheetInfo = new CPSheetInfo();
                        listSheetInfo.Add(currSheetInfo);
                        currSheetInfo.SheetNumber = lastSheetInfo.SheetNumber + 1;
                        currSheetInfo.LeftX = lastSheetInfo.RightX;
                        currSheetInfo.GraduationOrigin =
                          new CPPoint3D(currSheetInfo.LeftX + sheetGraduationStartDistance, 0,
                                      lastSheetInfo.GraduationOrigin.Z);
                        currSheetInfo.FrameOrigin =
                          new CPPoint3D(currSheetInfo.LeftX + sheetFrameStartDistance, 0,
                                      lastSheetInfo.FrameOrigin.Z);
                        currSheetInfo.RightX = currSheetInfo.LeftX + sheetWidth;
                        currSheetInfo.Height = sheetHeight;
                        // The new sheet starts at the station where the previous sheet ended, so
                        // neighbouring sheets share that station.
                        currSheetInfo.InitialProgressive = lastSheetInfo.FinalProgressive;
                    }

                    // Each stake in range moves the current sheet's final progressive forward.
                    currSheetInfo.FinalProgressive = terrainStake.Progressive.Value;
                }
            }
            else
            {
                // Without sheet division, one sheet covers startProgressive to endProgressive.
                // Here the frame offsets are subtracted as given, with no PaperToWorldX factor.
                CPSheetInfo sheetInfo = new CPSheetInfo();

                sheetInfo.GraduationOrigin = graduationOrigin;
                sheetInfo.FrameOrigin =
                  new CPPoint3D(graduationOrigin.X - VerticalSettings.FramesSettings.TitleDistance, 0,
                              graduationOrigin.Z - VerticalSettings.FramesSettings.TopDistance);
                sheetInfo.InitialProgressive = startProgressive;
                sheetInfo.FinalProgressive = endProgressive;

                listSheetInfo.Add(sheetInfo);
            }
        }
        #endregion
    }
}
