using System;
using System.Collections.Generic;
using System.Drawing;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Super;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using CPGraphic.Attribute;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.Document
{
	public partial class CPGraphDocRoad : CPGraphDoc
	{
        #region [Draw Superelevation Frame]

        /// <summary>
        /// Draws the Superelevation Frame in the profile graph document, located below the Horizontal alignment frame
        /// </summary>
        /// <param name="vAlignment">Vertical align.</param>
        /// <param name="profileLayer">Profile layer.</param>
        /// <param name="sheetInfo">Sheet info.</param>
        /// <param name="side">Driver side of the carraigeway, which SE should be drawn. An attribute must be passed because lane width must be equal for both superelevations (left and right)</param>
        private void DrawFrameSuperelevation(CPVAlignment vAlignment, CPLayer profileLayer, CPSheetInfo sheetInfo, CarriagewaySide side)
        {
            CPSuperCollection superElevCollection = null;

            // A copy is drawn from, as the stakes at the sheet edges are moved and interpolated below.
            if (side == CarriagewaySide.Left) { superElevCollection = new CPSuperCollection(HAlignment.SuperElevWidening.LeftCWData.Superelevations); }
            else { superElevCollection = new CPSuperCollection(HAlignment.SuperElevWidening.RightCWData.Superelevations); }

            CPFrameProperties fp = VerticalSettings.FramesSettings[VerticalFrameType.SuperElevation];
            // Necessary to update before doing any return
            double newTopPosition = frameTopPosition - fp.Height;

            //Checks if there's a superelevation platform spot in each station to be drawn
            if (!CheckDistribution(vAlignment, superElevCollection, side)) { frameTopPosition = newTopPosition; return; }

            // Marker line
            string styleMarkerFrameName = this.GetFrameStyleName(GraphDocStrings.Frame_marker_style, VerticalFrameType.SuperElevation);
            CPStyleLine styleMarker = GetLineStyle(styleMarkerFrameName, fp.Marker);

            // Superelevation line
            string styleSuperFrameName = this.GetFrameStyleName(GraphDocStrings.Frame_superElevationLine_style, VerticalFrameType.SuperElevation);
            CPStyleLine styleSuperElev = this.GetLineStyle(styleSuperFrameName, fp.SuperElevationSingleOrLeftAxis);

            // Station numbers (sta)
            string StaFrameName = this.GetFrameStyleName(GraphDocStrings.Frame_label_style, VerticalFrameType.SuperElevation);
            CPStyleLabel styleLabelSta = GetLabelStyle(StaFrameName, fp.Font);
            CPAttributeLabel attrib = styleLabelSta.GetLabelAttribute(0);

            //specifies size of text
            double height = ((double)attrib.Height / 1000) * this.CurrentScale;

            //Lines to be used by PolyLines
            CPPoint3DCollection leftSECol = new CPPoint3DCollection();
            CPPoint3DCollection rightSECol = new CPPoint3DCollection();
            List<CPPoint3DCollection> polyLinesCol = new List<CPPoint3DCollection>();

            //Drawing borders and marker spacing
            double middleLineY = (this.frameTopPosition + newTopPosition) / 2d;
            CreateProfileGraphLine(profileLayer, styleSuperElev, new CPPoint3D(sheetInfo.GraduationOrigin.X,0, middleLineY), new CPPoint3D(sheetInfo.GraduationOrigin.X + sheetInfo.FinalProgressive - sheetInfo.InitialProgressive,0, middleLineY), false, vAlignment.DistortFactor, false, null, true);
            // Full frame height. A third of it becomes h2, the distance of the longitudinal lines
            // or tick ends from the middle line.
            double superElevBothAxis2 = this.frameTopPosition - newTopPosition;
            double distanceUpDownLineFromMiddle = superElevBothAxis2/ 3d;

            //Searching for maximum value for superelevation in current horizontal element
            double slMax = superElevCollection.GetMaxValue();

            #region [Reach Initial Progressive]
            //Here we know that the superelevation must have the same value for left and right in current Horizontal alignment element
            CPSuper curSE = null;
            int ind = 0;
            //Reaching for the stake that starts the horizontal element
            for (ind = 0; ind < superElevCollection.Count; ind++)
            {
                curSE = superElevCollection[ind];
                //Stakes before the initial progressive are skipped
                //When it reaches the initial progressive (or passes by it) we stop the iteration
                if (curSE.Progressive < sheetInfo.InitialProgressive) { continue; }

                // If the stake before was under the initial progressive, then a new should be especified, so that the superelevation isn´t interruped
                if (curSE.Progressive > sheetInfo.InitialProgressive && ind > 0)
                {
                    CPSuper beforeSE = superElevCollection[ind - 1];
                    double iteDif = curSE.Progressive - beforeSE.Progressive;
                    double initialDif = sheetInfo.InitialProgressive - beforeSE.Progressive;
                    // Moves this stake back to the sheet start and linearly interpolates both
                    // values, so the line begins exactly at the left edge. Example: previous stake
                    // at 80 with 2%, this stake at 120 with 6%, sheet start 100: iteDif 40,
                    // initialDif 20, giving 2 + (4/40)*20 = 4%. This writes into the copy's
                    // own object.
                    curSE.Progressive = sheetInfo.InitialProgressive;
                    curSE.Left = beforeSE.Left + ((curSE.Left - beforeSE.Left) / iteDif) * initialDif;
                    curSE.Right = beforeSE.Right + ((curSE.Right - beforeSE.Right) / iteDif) * initialDif;
                }
                break;
            } 

            //If it doesn't reach the initial passes by this
            //In this situation the superelevation values are used as the initial values of this frame
            #endregion

            // Stakes points to be used by polylines (longitunidal)
            List<CPPoint3D> labelPoints = new List<CPPoint3D>();
            List<string> labelText = new List<string>();
            do
            {
                //New element when by passing by initial progressive
                if (curSE == null) { curSE = superElevCollection[ind]; }

                // If the last superelevation station is beyond the Progressive 
                // Then it also should be also changed, to not extrapolate the values in the frame
                if (curSE.Progressive > sheetInfo.FinalProgressive && ind > 0)
                {
                    CPSuper beforeSE = superElevCollection[ind - 1];
                    double iteDif = curSE.Progressive - beforeSE.Progressive;
                    double finalDif = sheetInfo.FinalProgressive - beforeSE.Progressive;
                    // Same interpolation toward the sheet end. Previous stake at 480 with 2%, this
                    // one at 520 with -2%, sheet end 500: -2/40*... gives 2 + (-4/40)*20 = 0%. The
                    // stake object in the copy is overwritten.
                    curSE.Progressive = sheetInfo.FinalProgressive;
                    curSE.Left = beforeSE.Left + ((curSE.Left - beforeSE.Left) / iteDif) * finalDif;
                    curSE.Right = beforeSE.Right + ((curSE.Right - beforeSE.Right) / iteDif) * finalDif;
                }
                //We don't assume that it will stop at the final progressive, other case alignments might not end in this progressive and such, this superelevation might
                //Be applied in other situation, in this case current superelevation not included in the range will be not calculated at all

                //For each SE, 3 points must be defined, the one in middle (y) is the Progressive, and the other 2 (left and right, always y) are the railway level
                CPPoint3D[] SEline = ConvertSEToPoints(fp, curSE, sheetInfo, middleLineY, distanceUpDownLineFromMiddle, slMax);
                string progressiveText = CPStakeFormatter.ToString(curSE.Progressive, this.Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                if (fp.SuperElevationType == FrameSuperElevationType.Longitudinal)
                {
                    leftSECol.Add(SEline[0]);
                    rightSECol.Add(SEline[2]);

                    //Adding label point locations
                    CPPoint3D leftSELabel = new CPPoint3D(SEline[0].X, 0, SEline[0].Z + 0.0005d * this.CurrentScale); //moves a little up the text
                    labelPoints.Add(leftSELabel);
                    labelText.Add(string.Format("{0:0.0}% {1}", curSE.Left, progressiveText));

                    CPPoint3D rightSELabel = new CPPoint3D(SEline[2].X, 0, SEline[2].Z - height - 0.0005d * this.CurrentScale); //moves a little down the text
                    labelPoints.Add(rightSELabel);
                    labelText.Add(string.Format("{0:0.0}% {1}", curSE.Right, progressiveText));
                }
                else
                {
                    CPPoint3DCollection currSE = new CPPoint3DCollection();
                    currSE.Add(SEline[0]);
                    currSE.Add(SEline[1]);
                    currSE.Add(SEline[2]);
                    polyLinesCol.Add(currSE);
                    CPPoint3D sharedSE = new CPPoint3D(SEline[1].X, 0, SEline[1].Z + 0.0005d * this.CurrentScale); //moves a little up the text
                    // Horizontal shift that clears a 60° leaning tick (1.732 is about tan 60°):
                    // the text height plus one thousandth of the scale, divided by tan 60°.
                    double transversalFixProgressive = (height + 0.001d * this.CurrentScale) / 1.732d;

                    //Checks where to insert Progressive text
                    if (curSE.Left == 0) { sharedSE.X += 0.0005d * this.CurrentScale; } //font is italic do it goes to the left if 0
                    else if (curSE.Left > 0) { sharedSE.X = sharedSE.X + transversalFixProgressive; }

                    labelPoints.Add(sharedSE);
                    labelText.Add(string.Format("{0:0.0}% {1}", curSE.Left, progressiveText));

                    CPPoint3D ridgeSE = new CPPoint3D(SEline[1].X, 0, SEline[1].Z - height - 0.0005d * this.CurrentScale); //moves a little down the text
                    if (curSE.Right == 0) { ridgeSE.X += 0.0005d * this.CurrentScale; } //font is italic do it goes to the left if 0
                    else if (curSE.Right > 0) { ridgeSE.X = ridgeSE.X + transversalFixProgressive; }

                    labelPoints.Add(ridgeSE);
                    labelText.Add(string.Format("{0:0.0}%", curSE.Right));
                }

                // A stake at the final progressive (including one moved to it) or still beyond
                // the end (reached with ind 0, which is not clipped) stops the loop after being drawn.
                if (curSE.Progressive >= sheetInfo.FinalProgressive)
                {break;}
                // Clearing curSE makes the top of the loop fetch the next stake by index.
                ind++;curSE = null;
            } while (ind < superElevCollection.Count);

            //Drawing polylines
            if (fp.SuperElevationType == FrameSuperElevationType.Longitudinal)
            {
                CPGraphPolyline grPolyline = CreateProfileGraphPolyline(profileLayer, styleMarker, leftSECol, false, vAlignment.DistortFactor, null, true);
                // Only the left polyline is made non-selectable. The right one keeps the default
                // setting.
                grPolyline.IsSelectable = false;
                grPolyline = CreateProfileGraphPolyline(profileLayer, styleMarker, rightSECol, false, vAlignment.DistortFactor, null, true);
            }
            else
            {
                foreach (CPPoint3DCollection col in polyLinesCol)
                {
                    CPGraphPolyline grPolyline = CreateProfileGraphPolyline(profileLayer, styleMarker, col, false, vAlignment.DistortFactor, null, true);
                    grPolyline.IsSelectable = false;
                }
            }

            for (int i = 0; i < labelText.Count; i++)
            {
                CreateProfileGraphLabel(profileLayer, styleLabelSta, labelPoints[i], labelText[i], 0d, null, vAlignment.DistortFactor, false, false, TextAlignment.BottomLeft);
            }

            frameTopPosition = newTopPosition;
        }

        /// <summary>
        /// Converts from superelevation(Left,Right) to points (X,Y,Z) in PLA so that graph document can draw
        /// </summary>
        /// <returns>a vector of points with 3 coordinates, in this order: Left, Middle Line, Right</returns>
        private CPPoint3D[] ConvertSEToPoints(CPFrameProperties fp, CPSuper super, CPSheetInfo sheetInfo, double yMiddle, double h2, double slMax)
        {
            CPPoint3D[] vetPoints = new CPPoint3D[3];
            for (int temp = 0; temp < 3; temp++) { vetPoints[temp] = new CPPoint3D(0, 0, 0); }
            // X is the offset of the progressive from the initial progressive plus the origin,
            // as in the kilometre frame.
            vetPoints[1].X = sheetInfo.GraduationOrigin.X + super.Progressive - sheetInfo.InitialProgressive;
            vetPoints[1].Z = yMiddle;
            if (fp.SuperElevationType == FrameSuperElevationType.Longitudinal)
            {
                // Scales the value against the largest superelevation so that slMax reaches h2
                // above or below the middle line. Example: slMax 8, h2 9, Left 4 gives +4.5. A
                // zero slMax divides by zero.
                double heightLR = (super.Left * h2) / slMax;
                vetPoints[0].X = vetPoints[1].X;
                vetPoints[0].Z = yMiddle + heightLR;
                heightLR = (super.Right * h2) / slMax;
                vetPoints[2].X = vetPoints[1].X;
                vetPoints[2].Z = yMiddle + heightLR;
            }
            else
            {
                // The tick is lengthened by a twelfth of h2 and tilted by 0.577 (about tan 30°) of
                // that length. A zero slope stays vertical, and the sign of the slope picks the
                // lean direction. Example: h2 = 12 gives h3 = 13 and a horizontal offset of about
                // 7.5.
                double h3 = h2 + (h2 / 12); double transversal = (super.Left == 0 ? 0 : 0.577 * h3); double transversalInv = (super.Right == 0 ? 0 : 0.577 * h3);

                double moveX = (super.Left > 0 ? transversal : -transversal);
                vetPoints[0].X = vetPoints[1].X + moveX;
                vetPoints[0].Z = yMiddle + h3;

                moveX = (super.Right > 0 ? transversalInv : -transversalInv);
                vetPoints[2].X = vetPoints[1].X + moveX;
                vetPoints[2].Z = yMiddle - h3;
            }
            return vetPoints;
        }

        /// <summary>
        /// Checks if the Vertical alignment has a superelevation definition for any stake along the profile
        /// </summary>
        /// <returns><c>true</c> if the Vertical alignment has a superelevation definition for any stake along the profile; otherwise, <c>false</c>.</returns>
        /// <param name="vAlignment">Vertical alignment.</param>
        /// <param name="superElevations">Super elevations.</param>
        /// <param name="side">Side (left or right)</param>
        bool CheckDistribution(CPVAlignment vAlignment, CPSuperCollection superElevations, CarriagewaySide side)
        {
            // Any stake without a superelevation for this alignment, or with an unset platform
            // height on the chosen side, makes the result false.
            CPStakeCollection stCol = vAlignment.Stakeout.GetStakes();
            bool value = true;
            foreach (CPStake stake in stCol)
            {
                var stakeSuperelevation = stake.GetSuperelevation(vAlignment.Guid);
                if (stakeSuperelevation==null)
                {
                    value = false;
                    break;
                }                
                if (side == CarriagewaySide.Left)
                {
                    // PositiveInfinity marks an unset cut or fill height. Both must be set for the
                    // stake to count. Both the left and the right platform are checked for null.
                    if (stakeSuperelevation.LeftCWSuperPlatform != null &&
                        stakeSuperelevation.LeftCWSuperPlatform.SuperelevatedHeightCut != double.PositiveInfinity &&
                        stakeSuperelevation.LeftCWSuperPlatform.SuperelevatedHeightFill != double.PositiveInfinity) { continue; }
                    value = false;
                    break;
                }
                else
                {
                    if (stakeSuperelevation.RightCWSuperPlatform !=null)
                    {
                         if (stakeSuperelevation.RightCWSuperPlatform.SuperelevatedHeightCut != double.PositiveInfinity &&
                             stakeSuperelevation.RightCWSuperPlatform.SuperelevatedHeightFill != double.PositiveInfinity)
                         { continue; }
                    }
                    value = false;
                    break;
                }
            }
            return value;
        }

        #endregion

        #region [Draw Kilometer Frame]

        /// <summary>
        /// Draws the Kilometer Frame in the profile graph document
        /// </summary>
        /// <param name="vAlignment">Vertical align.</param>
        /// <param name="profileLayer">Profile layer.</param>
        /// <param name="sheetInfo">Sheet info.</param>
        /// <param name="side">Driver side of the carraigeway.</param>
        /// <param name="startProgressive">Where the frame might start</param>
        /// <param name="endProgressive">Where the frame might end</param>
        private void DrawFrameKilometer(CPVAlignment vAlignment, CPLayer profileLayer, CPSheetInfo sheetInfo, CarriagewaySide side, double startProgressive, double endProgressive)
        {
            CPFrameProperties fp = VerticalSettings.FramesSettings[VerticalFrameType.Kilometers];

            // Necessary to update before doing any return
            double newTopPosition = frameTopPosition - fp.Height;

            // Marker line
            string styleMarkerFrameName = this.GetFrameStyleName(GraphDocStrings.Frame_marker_style, VerticalFrameType.Kilometers);
            CPStyleLine styleMarker = this.GetLineStyle(styleMarkerFrameName, fp.Border);

            // kilometer numbers
            string styleFrameName = this.GetFrameStyleName(GraphDocStrings.Frame_label_style, VerticalFrameType.Kilometers);
            CPStyleLabel styleLabel = this.GetLabelStyle(styleFrameName, fp.Font);

            // Truncation to whole kilometres. Example: 2350 to 4100 gives k from 2 to 4. Marks
            // outside the sheet range are then skipped.
            double f1 = startProgressive / 1000d;
	        int kfrom = (int) f1;
	        double f2 = endProgressive / 1000d;
	        int kto = (int) f2;		
	        // Frame with kilometer
	        for (int k = kfrom; k <= kto; k++)
	        {
	            double tr0 = k * 1000d;
	            if (tr0 >= sheetInfo.InitialProgressive && tr0 <= sheetInfo.FinalProgressive)
	            {
	                // Offset of the mark from the sheet start along the graduation origin.
	                double xPos = tr0 - sheetInfo.InitialProgressive + sheetInfo.GraduationOrigin.X;
                    // Short ticks of one unit hang down from the frame top and rise up from the
                    // frame bottom. The kilometre number is centred between them.
                    CreateProfileGraphLine(profileLayer, styleMarker, new CPPoint3D(xPos, 0, this.frameTopPosition), new CPPoint3D(xPos, 0, this.frameTopPosition - 1d), false, vAlignment.DistortFactor, false, null, true);
                    CreateProfileGraphLine(profileLayer, styleMarker, new CPPoint3D(xPos, 0, newTopPosition), new CPPoint3D(xPos, 0, newTopPosition + 1d), false, vAlignment.DistortFactor, false, null, true);

                    var middleLineY = (this.frameTopPosition + newTopPosition) / 2d;
	                var graphLabel = CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(xPos, 0, middleLineY), k.ToString(), 0d, null, vAlignment.DistortFactor, false, false, TextAlignment.MiddleCenter);
               }
	        }
	        this.frameTopPosition = newTopPosition;
        }

        #endregion

        public void GenerateRangeOfSectionObjects(CPObjectFilter filter, double? startProgressive = null, double? endProgressive = null)
        {
            if (ReferenceEquals(filter.MainObject, null)) { return; }

            CPSections sections = (CPSections)filter.MainObject;
            sections.SetConversionProperties(CurrentScaleSectionsX, CurrentScaleSectionsY, 0, 0);
            LayerCollection.HideAllLayers(filter.OwnerGuid);
            // stakes
            CPStakeCollection stakes = (filter.MainObject as CPSections).Stakeout.GetStakes();
            // CreateStyle
            CPStyleLine styleLine = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Stakeout, Settings.RoadSettings.StakeoutSettings.ProfileColor);
            // create the style of the stake label
            CPStyleLabel styleLabel = GetLabelStyle(sections.Name, Settings.RoadSettings.StakeoutSettings.LabelFont);
            // Reference to layer to use in cross section panel widget
            CPLayer layer = null;
            // Reset before drawing, so that a value left from an earlier run is not added to these
            // bounds.
            stakeElevationHeight = 0; //resets it
            // stakes balloons
            foreach (CPStake stake in stakes)
            {
                // gets the name to be used in the layer
                string laName = "";
                // Stakes are assumed to be in order of progressive. One before the start is
                // skipped, and the first one past the end stops the loop. Stakes without a finite
                // progressive are never filtered and are named by their own name.
                if (stake.Progressive.HasValue && stake.Progressive.Value != double.PositiveInfinity)
                {
                    if (startProgressive != null)
                    {
                        if (startProgressive.Value > stake.Progressive.Value) continue;
                    }
                    if (endProgressive != null)
                    {
                        if (endProgressive.Value < stake.Progressive.Value) break;
                    }
                    laName = CPStakeFormatter.ToString(stake.Progressive.Value, this.Settings.RoadSettings.StakingNotation, sections.Stakeout.StakeoutInterval);
                }
                else
                {
                    laName = stake.Name;
                }
                CPLayer layStake = GetLayer(filter, laName, Color.White);
                // draws the cross-section
                CPGraphBlock blCrossSection = DrawSection(stake, layStake, sections, false);
                if (blCrossSection == null) { continue; }
		    
                // The first stake that draws a section becomes the visible layer and fixes the
                // reference elevation for every later section.
                if (layer == null && blCrossSection != null)
                {
                    layer = layStake;
                    sections.ReferenceZ = blCrossSection.PtOrigin.Z;
                }
                //Calculates maximum and minimum X points, as well as Y
                blCrossSection.PtMax = new CPPoint3D(double.NegativeInfinity, double.NegativeInfinity, 0);
                blCrossSection.PtMin = new CPPoint3D(double.PositiveInfinity, double.PositiveInfinity, 0);
                foreach (CPGraphObject obj in blCrossSection.ObjCollection)
                {
                    if (obj.GraphType == GraphType.Line)
                    {
                        // Objects of type Line are also cast to CPGraphPolyline and only their
                        // start and end points are used.
                        CPGraphPolyline poly = (CPGraphPolyline)obj;
                        blCrossSection.PtMax.X = Math.Max(blCrossSection.PtMax.X, poly.LineStartPoint.X);
                        blCrossSection.PtMax.Y = Math.Max(blCrossSection.PtMax.Y, poly.LineStartPoint.Y);
                        blCrossSection.PtMax.X = Math.Max(blCrossSection.PtMax.X, poly.LineEndPoint.X);
                        blCrossSection.PtMax.Y = Math.Max(blCrossSection.PtMax.Y, poly.LineEndPoint.Y);

                        blCrossSection.PtMin.X = Math.Min(blCrossSection.PtMin.X, poly.LineStartPoint.X);
                        blCrossSection.PtMin.Y = Math.Min(blCrossSection.PtMin.Y, poly.LineStartPoint.Y);
                        blCrossSection.PtMin.X = Math.Min(blCrossSection.PtMin.X, poly.LineEndPoint.X);
                        blCrossSection.PtMin.Y = Math.Min(blCrossSection.PtMin.Y, poly.LineEndPoint.Y);
                    }
                    else if (obj.GraphType == GraphType.Polyline)
                    {
                        CPGraphPolyline poly = (CPGraphPolyline)obj;
                        foreach (CPPoint3D pt in poly.Polyline.Points)
                        {
                            blCrossSection.PtMax.X = Math.Max(blCrossSection.PtMax.X, pt.X);
                            blCrossSection.PtMax.Y = Math.Max(blCrossSection.PtMax.Y, pt.Y);

                            blCrossSection.PtMin.X = Math.Min(blCrossSection.PtMin.X, pt.X);
                            blCrossSection.PtMin.Y = Math.Min(blCrossSection.PtMin.Y, pt.Y);
                        }
                    }
                }
                // Adds the stake elevation height, which is reset to zero before the loop, to the
                // top bound.
                blCrossSection.PtMax.Y += stakeElevationHeight;
            }
            if (layer != null)
            {
                LayerCollection.HideAllLayersButOne(layer);
            }
        }

        public void GenerateSectionObjects(CPObjectFilter filter)
        {
            if (ReferenceEquals(filter.MainObject, null)) { return; }

            CPSections sections = (CPSections)filter.MainObject;
            sections.SetConversionProperties(CurrentScaleSectionsX, CurrentScaleSectionsY, 0, 0);
            LayerCollection.HideAllLayers(filter.OwnerGuid);
            
            // CreateStyle
            CPStyleLine styleLine = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Stakeout, Settings.RoadSettings.StakeoutSettings.ProfileColor);
            // create the style of the stake label
            CPStyleLabel styleLabel = GetLabelStyle(sections.Name, Settings.RoadSettings.StakeoutSettings.LabelFont);
            // Reference to layer to use in cross section panel widget
            CPLayer inicialLayer = null;
            // stakes balloons
            CPLayer layStake = GetLayer(filter, sections.CurrentStake.Name, Color.White);
            // Only the current stake is drawn. Its layer stays visible only when a section block
            // was produced.
            CPGraphBlock blCrossSection = DrawSection(sections.CurrentStake, layStake, sections, sections.ShowPoints);
            if (inicialLayer == null && blCrossSection != null)
            {
                inicialLayer = layStake;
                sections.ReferenceZ = blCrossSection.PtOrigin.Z;
            }
            if (inicialLayer != null)
            {
                LayerCollection.HideAllLayersButOne(inicialLayer);
            }
        }

        #region [Get profiles maxs min]

        private void GetProfilesMaxMin(CPStake stake, CPLayer sectionLayer, CPSections sections,ref double minZ, ref double minX, ref double maxZ, ref double maxX)
        {
            // Reset initial progressive, so that it doens´t restart on each profile (but doens´t update statically)
            double initialProgressive = double.PositiveInfinity;
            //Parsing with each profile defined in a stake point
            foreach (CPSectionProfile profile in stake.ProfileCollection.Profiles)
            {
                //reads profile info so that it can check if it might use it, (stores profile settings (types) for each section being drawn
                //with this settings it can be checked if each frame (for each profile type might be drawn))
                var profileSettings = sections.GetProfileInfo(profile.Guid);
                // A profile with no settings in the sections is ignored entirely.
                if (profileSettings == null) { continue; }
                //If loaded profile is project, then references create a list of that, then points should be transformed
                //From the reference system of superelevation to the cross-section reference, that just goes to the XYZ reference (drawing model)
                if (profileSettings.Type == ProfileType.Project)
                {
                    //If grade elevation frame is not defined, then this loaded profile shall not be drawn
                    if (!CheckFrame(sections, CrossSectionFrameType.GradeElevation)) { continue; };
                    List<CPGraphPolyline> superProf = new List<CPGraphPolyline>();
                    CPSectionProfileProject superProfile = profile as CPSectionProfileProject;

                    //Proceed to create profile again
                    //Copy referenced elements to a vector, so that layer creation might
                    List<CPTemplateObject> superPoints = new List<CPTemplateObject>();
                    for (int i = 0; i < superProfile.References.Count; i++)
                    {
                        CPTemplateObject no = superProfile.References[i];
                        superPoints.Add(no);
                    }

                    //Creates a list with polylines, then the polylines contain points, most important in this part are the stake points
                    List<CPSectionProfilePoint> cPSectionProfilePoints = new List<CPSectionProfilePoint>();

                    //Creates a new line to be added to Profile, and change it´s layer to null and back
                    CPObject layerParent = sectionLayer.Parent;
                    // The layer is detached from its parent while the project profile is rebuilt,
                    // then reattached. Any exception in between leaves it detached.
                    sectionLayer.Parent = null;
                    superProf.AddRange(CreateProjectProfile(sectionLayer, superPoints, ref minX, ref minZ, ref maxX, ref maxZ, cPSectionProfilePoints));
                    sectionLayer.Parent = layerParent;

                    //Reads profile points and checks for maximum and minimum values to be used for determininig cross-section static values
                    foreach (CPSectionProfilePoint point in profile.Points)
                    {
                        // Project profile points are counted here and again in the shared loop
                        // below, which does not change the result. Elevation and Distance are read
                        // as Value, so a null value throws.
                        minZ = Math.Min(point.Elevation.Value, minZ);
                        minX = Math.Min(point.Distance.Value, minX);
                        maxZ = Math.Max(point.Elevation.Value, maxZ);
                        maxX = Math.Max(point.Distance.Value, maxX);
                    }
                }
                else if (profileSettings.Type == ProfileType.NaturalTerrain)
                {
                    if(!CheckFrame(sections, CrossSectionFrameType.TerrainElevation)) { continue; };
                }
                foreach (CPSectionProfilePoint point in profile.Points)
                {
                    CPPoint3D cgPoint = new CPPoint3D(point.Distance.Value, point.Elevation.Value, 0);
                    minZ = Math.Min(point.Elevation.Value, minZ);
                    minX = Math.Min(point.Distance.Value, minX);
                    maxZ = Math.Max(point.Elevation.Value, maxZ);
                    maxX = Math.Max(point.Distance.Value, maxX);
                }
                initialProgressive = minX < initialProgressive ? minX : initialProgressive;
            }
        }
        #endregion

        /// <summary>
        /// Evaluates if current sections has some specific type of frame loaded ( specified by attributes), if it has, it should be drawn.
        /// </summary>
        /// <returns>
        /// True or False depending on whether the frame should be drawn or not
        /// </returns>
        /// <param name="sections">Sections.</param>
        /// <param name="type">Frame type</param>
        private bool CheckFrame(CPSections sections, CrossSectionFrameType type)
        {
            /* Possibilities:
                > -----------------------------------------
                > Middle frame:
                >    0: Cross-Section
                > Frames:
                >    1: Grade elevation/profiles
                >    2: Superelevation/profiles (out of scope 1.0)
                >    3: End-Area
                >    4: Volume
                > -----------------------------------------
                > */

            List<int> order = Settings.RoadSettings.SectionSettings.FramesSettings.FrameOrder;
            // Checked once, before the frame order loop. It is used only for type 2.
            bool profExists = sections.CheckIfExists(ProfileType.Project);
            foreach (int fType in order)
            {
                // A frame is drawn only if its type appears in the configured order. Type 2 also
                // needs a project profile, and type 3 needs at least one volume and a selection.
                if (fType == (int) type)
                {
                    //superelevation frame requires a project profile
                    if (fType == 2)
                    {
                        if (!profExists)
                            return false;
                    }
                    if (fType == 3) {
                        if (sections.Volumes.Count == 0 || sections.SelectedVolumes == null)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

    }
}
