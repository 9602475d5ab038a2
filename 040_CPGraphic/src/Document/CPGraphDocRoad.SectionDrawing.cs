/*
 * Builds the drawing of one road cross-section at a stake. DrawSection turns each profile into
 * polylines (and optionally point markers) and tracks the raw bounding box of all points. From
 * that box it derives a graduation origin below the lowest elevation, scales the drawn geometry
 * around that origin and gathers everything into one block. The other methods add graduation ticks
 * and labels, a grid and layer labels to that block. They read the shared graduationOrigin field,
 * so they must run after DrawSection has set it. frameTopPosition is also shared: it starts at the
 * origin elevation and the graduation and frame steps move it lower.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using SysaNix;
using CPEngineControl;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPGraphic.Document;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.Document.Settings;
using System.Globalization;
using System.Resources;





namespace CPGraphic.Document {
	public partial class CPGraphDocRoad : CPGraphDoc {

		#region sections
        /// <summary>
        /// Returns null when no profile produced a polyline, so callers must handle a missing
        /// block. Profiles with no info in sections are skipped. Profiles that are not Project and
        /// have fewer than two points are skipped too.
        /// </summary>
        private CPGraphBlock DrawSection(CPStake stake, CPLayer sectionLayer, CPSections sections, bool addProfilePoints) {
			// Raw bounds in profile units, before any scale factor; every profile type widens
			// them, including project profiles through CreateProjectProfile.
			double yMin = Double.PositiveInfinity, xMin = Double.PositiveInfinity;
			double yMax = Double.NegativeInfinity, xMax = Double.NegativeInfinity;

			List<CPGraphPoint> graphPoints = new List<CPGraphPoint>();
            List<CPSectionProfilePoint> drawProfilePoints = new List<CPSectionProfilePoint>();

			List<CPGraphPolyline> graphPolylines = new List<CPGraphPolyline>();
			CPStylePoint profilePointStyle = (CPStylePoint)StyleCollection.GetStyle(StyleType.Point, "TG");
			// Parallel to graphPolylines: each polyline added there gets its type added here at
			// the same index, which the drawing loop further down relies on.
			List<ProfileType> graphPolylinesType = new List<ProfileType>();
			ProfileType ptype = ProfileType.Undefined;


			foreach(CPSectionProfile profile in stake.ProfileCollection.Profiles) {
				// Reset to +infinity so that profiles without points keep this value after the
				// origin is assigned further down, where only profiles with points are updated.
				profile.GraduationOriginX = Double.PositiveInfinity;
				profile.GraduationOriginZ = Double.PositiveInfinity;
            
                CPSectionProfileInfo profileInfo = sections.GetProfileInfo(profile.Guid);
                
                if (profileInfo != null) {
                    ptype = profileInfo.Type;
                    if (profileInfo.Type == ProfileType.Project) {
                        CPSectionProfileProject profProject = profile as CPSectionProfileProject;
                        List<CPTemplateObject> templateObjs = new List<CPTemplateObject>();
                        for (int i = 0; i < profProject.References.Count; i++) {
                            CPTemplateObject temp = profProject.References[i];
                            templateObjs.Add(temp);
                        }

                        List<CPSectionProfilePoint> tempPoints = new List<CPSectionProfilePoint>();

                        // The layer is parented to this document only for the duration of
                        // CreateProjectProfile; the previous parent is restored right after.
                        CPObject oldParent = sectionLayer.Parent;
                        sectionLayer.Parent = this;
                        List<CPGraphPolyline> polys =
                            CreateProjectProfile(sectionLayer, templateObjs, ref xMin, ref yMin, ref xMax, ref yMax, tempPoints);

                        foreach (CPGraphPolyline pl in polys) {
                            pl.Reference = profileInfo;
                            graphPolylinesType.Add(ptype);
                        }

                        graphPolylines.AddRange(polys);

                        sectionLayer.Parent = oldParent;
                        // Project profile points widen the bounds even when the project polylines
                        // will not be drawn.
                        foreach (CPSectionProfilePoint point in profile.Points) {
                            CPPoint3D pos = new CPPoint3D(point.Distance.Value, point.Elevation.Value);
                            yMin = Math.Min(point.Elevation.Value, yMin);
                            xMin = Math.Min(point.Distance.Value, xMin);
                            yMax = Math.Max(point.Elevation.Value, yMax);
                            xMax = Math.Max(point.Distance.Value, xMax);

                            if (addProfilePoints) {
                                CPGraphPoint gPoint = new CPGraphPoint(sectionLayer, profilePointStyle,
                                                                       new CPPoint3D(pos), point.Name);
                                graphPoints.Add(gPoint);
                                gPoint.Reference = point;
                                gPoint.SymbolColor = Color.Green;
                                point.Reference = gPoint;
                            }

                            // Only points of profiles whose drawing flag is on are collected for
                            // the leader lines drawn at the end.
                            if ((Settings.RoadSettings.SectionSettings.DrawProjectProfile))
                                drawProfilePoints.Add(point);
                        }
                    }
                    else if (profile.Points.Count > 1) {
                        // Sorting happens before the polyline is built, so vertex order follows
                        // the sorted point order.
                        if (Settings.RoadSettings.SectionSettings.SortPoints) {
                            profile.SortPoints();
                        }

                        CPStyleLine lineStyle = null;
                        if (profileInfo.Type == ProfileType.NaturalTerrain) {
                            lineStyle = GetLineStyle(GraphDocStrings.NaturalTerrainStyle,
                                                     Settings.RoadSettings.SectionSettings.TerrainProfileLine);
                        }
                        else if (profileInfo.Type == ProfileType.Generic) {
                            lineStyle = GetLineStyle(GraphDocStrings.GenericProfileStyle,
                                                     Settings.RoadSettings.SectionSettings.GenericProfileLine);
                        }
                        else if (profileInfo.Type == ProfileType.Measurement) {
                            lineStyle = GetLineStyle(GraphDocStrings.MeasurementProfileStyle,
                                                     Settings.RoadSettings.SectionSettings.MeasurementProfileLine);
                        }
                        else if (profileInfo.Type == ProfileType.GeologicalLevel) {
                            lineStyle = GetLineStyle(GraphDocStrings.GeologicalProfileStyle,
                                                     Settings.RoadSettings.SectionSettings.GeologicalProfileLine);
                        }
                        else {
                            // Any profile type other than the four listed here aborts the whole
                            // section when it has more than one point.
                            throw new IndexOutOfRangeException();
                        }

                        CPGraphPolyline graphPol = new CPGraphPolyline(sectionLayer, lineStyle, null, PolylineType.Line);
                        graphPolylines.Add(graphPol);
                        graphPolylinesType.Add(ptype);


                        foreach (CPSectionProfilePoint point in profile.Points) {
                            if (point.Distance.HasValue && point.Elevation.HasValue) {
                                CPPoint3D position = new CPPoint3D((double)point.Distance, point.Elevation.Value);
                                graphPol.Add3DPoint(position);
                                // The reference is set inside the loop. If no point has both
                                // values, the polyline keeps a null Reference and no points. The
                                // label loop further down then skips it.
                                graphPol.Reference = profileInfo;
                                yMin = Math.Min(position.Y, yMin);
                                xMin = Math.Min(position.X, xMin);                           
                                yMax = Math.Max(position.Y, yMax);
                                xMax = Math.Max(point.Distance.Value, xMax);

                                if (addProfilePoints) {
                                    CPGraphPoint gPoint = new CPGraphPoint(sectionLayer, profilePointStyle,
                                                                           new CPPoint3D(position), point.Name);
                                    graphPoints.Add(gPoint);
                                    gPoint.Reference = point;
                                    gPoint.SymbolColor = Color.Green;
                                    point.Reference = gPoint;
                                }

                                if ((profile.ProfileType == ProfileType.NaturalTerrain && Settings.RoadSettings.SectionSettings.DrawTerrainProfile)
                                    || (profile.ProfileType == ProfileType.Generic && Settings.RoadSettings.SectionSettings.DrawGenericProfile)
                                    || (profile.ProfileType == ProfileType.Measurement && Settings.RoadSettings.SectionSettings.DrawMeasurementProfile)
                                    || (profile.ProfileType == ProfileType.GeologicalLevel && Settings.RoadSettings.SectionSettings.DrawGeologicalProfile))
                                    drawProfilePoints.Add(point);

                            }
                        }
                    }
                }
			}

			// No polylines means nothing to frame or graduate; the graduation origin and frame
			// position are left untouched in that case.
			if (graphPolylines.Count == 0)
				return null;

			// DrawSectionFrames takes xMin and xMax by ref, so this call runs before they feed the
			// graduation origin and any change it makes reaches that origin.
			if (Settings.RoadSettings.SectionSettings.DrawFrames && Settings.RoadSettings.SectionSettings.SeparateElevationTexts) {
				DrawSectionFrames(null, stake, ref xMin, ref xMax, sections);
			}

			foreach (CPSectionProfile profile in stake.ProfileCollection.Profiles) {
				if (profile.Points.Count > 0) {
					profile.GraduationOriginX = xMin;
				}
			}
			graduationOrigin = new CPPoint3D(xMin, 0, 0);
			// The origin sits a clearance below the lowest elevation, scaled by ScaleFactorZ and
			// floored to a whole value. Example: yMin 53.4, clearance 2, scale 1 gives 51.4,
			// floored to 51.
			graduationOrigin.Z = yMin - Settings.RoadSettings.SectionSettings.GraduationMinimumClearance * sections.ScaleFactorZ;
			graduationOrigin.Z = Math.Floor(graduationOrigin.Z);
			sectionLayer.ReferenceZ = graduationOrigin.Z;
			foreach (CPSectionProfile profile in stake.ProfileCollection.Profiles) {
				if (profile.Points.Count > 0) {
					profile.GraduationOriginZ = graduationOrigin.Z;
				}
            }

			CPGraphBlock block = new CPGraphBlock(sectionLayer, null, null, 0, 1, GraphType.Block);
			block.PtOrigin = new CPPoint3D(0, 0, 0);

			// counter keeps the index into graphPolylinesType in step with the polyline being
			// visited.
			int counter = 0;
			foreach (CPGraphPolyline pol in graphPolylines) {
				if (((graphPolylinesType[counter] == ProfileType.NaturalTerrain) && Settings.RoadSettings.SectionSettings.DrawTerrainProfile)
					|| ((graphPolylinesType[counter] == ProfileType.Project) && Settings.RoadSettings.SectionSettings.DrawProjectProfile)
					|| ((graphPolylinesType[counter] == ProfileType.Generic) && Settings.RoadSettings.SectionSettings.DrawGenericProfile)
					|| ((graphPolylinesType[counter] == ProfileType.Measurement) && Settings.RoadSettings.SectionSettings.DrawMeasurementProfile)
					|| ((graphPolylinesType[counter] == ProfileType.GeologicalLevel) && Settings.RoadSettings.SectionSettings.DrawGeologicalProfile)
					) {
					// Only polylines whose type is enabled are scaled and placed in the block; the
					// others keep their raw coordinates.
					foreach (CPPoint3D point in pol.Polyline.Points) {
                        // Scaling is about the origin, which therefore stays fixed. Polylines
                        // store elevation in Y. Example: origin Z 50, ScaleFactorZ 10, elevation
                        // 52 gives (52 - 50) * 10 + 50 = 70.
                        point.X = (point.X - graduationOrigin.X) * sections.ScaleFactorX + graduationOrigin.X;
						point.Y = (point.Y - graduationOrigin.Z) * sections.ScaleFactorZ + graduationOrigin.Z;
						point.Z = 0;
					}
					block.AddGraphObj(pol);
				}
				counter++;
			}
			// Point markers get the same transform as the polylines so they stay on their lines.
			foreach (CPGraphPoint point in graphPoints) {
                point.PtOrigin.X = (point.PtOrigin.X - graduationOrigin.X) * sections.ScaleFactorX + graduationOrigin.X;
				point.PtOrigin.Y = (point.PtOrigin.Y - graduationOrigin.Z) * sections.ScaleFactorZ + graduationOrigin.Z;
				point.PtOrigin.Z = 0;
			}

			frameTopPosition = graduationOrigin.Z;

			// Polylines with a null Reference, such as those left without points, are skipped.
			// Points[0] is the left end after sorting or as built.
			foreach (CPGraphPolyline pol in graphPolylines) {
				CPSectionProfileInfo profileInfo = ((CPSectionProfileInfo)pol.Reference);
				if (profileInfo == null)
					continue;
				ProfileType type = profileInfo.Type;
				if (type == ProfileType.Measurement && Settings.RoadSettings.SectionSettings.DrawMeasurementProfile
					&& Settings.RoadSettings.SectionSettings.DrawMeasurementNumber) {
					// The polyline is only in this branch when its draw flag is on, so its first
					// point has already been scaled.
					DrawMeasurementLayerNumber(profileInfo.MeasurementNumber.ToString(), pol.Polyline.Points[0], block, sectionLayer, sections);
				}
				if (type == ProfileType.GeologicalLevel && Settings.RoadSettings.SectionSettings.DrawGeologicalProfile
					&& Settings.RoadSettings.SectionSettings.DrawGeologicalName) {
					DrawGeologicalLayerName(profileInfo.Name, pol.Polyline.Points[0], block, sectionLayer, sections);
				}
			}

			if (Settings.RoadSettings.SectionSettings.DrawGraduation) {
				DrawSectionGraduation(block, sectionLayer, xMax, yMax, sections);
			}

			if (Settings.RoadSettings.SectionSettings.DrawGrid) {
				DrawSectionGrid(block, sectionLayer, xMax, yMax, sections.ScaleFactorX, sections.ScaleFactorZ);
            }

			// Guid.Empty is passed when the sections have no vertical alignment.
			Guid vaId = Guid.Empty;
			if (sections.VAlignment != null) {
				vaId = sections.VAlignment.Guid;
			}
			DrawSectionAxis(block, sectionLayer, stake, vaId, yMax, sections);

			if (Settings.RoadSettings.SectionSettings.DrawFrames) {
				// The frames start TopDistance, converted by ScaleFactorZ, below wherever the
				// graduation step left frameTopPosition.
				frameTopPosition -= Settings.RoadSettings.SectionSettings.FramesSettings.TopDistance / sections.ScaleFactorZ;
				DrawSectionFrames(block, stake, ref xMin, ref xMax, sections);
			}

			if (Settings.RoadSettings.SectionSettings.DrawLeaderLines) {
				DrawLeaderLines(block, sectionLayer, sections, drawProfilePoints);
			}

			// Only the block and its direct children are marked; nested objects are not visited.
			block.IsSelectable = false;
			foreach (CPGraphObject obj in block.ObjCollection) {
				obj.IsSelectable = false;
			}

			return block;
		}

		/// <summary>
		/// Arguments maxX and maxZ are raw bounds, so all positions here are in unscaled units and
		/// the scale factors are passed on to the create helpers. Elevation goes in Z of the points
		/// built here.
		/// </summary>
		private void DrawSectionGraduation(CPGraphBlock sectionBlock, CPLayer layer, double maxX, double maxZ, CPSections sections) {
			CPStyleLine cutLineStyle = GetLineStyle(GraphDocStrings.Section_graduation_line_style,
													 Settings.RoadSettings.SectionSettings.GraduationLine);
			CPPoint3DCollection pointsCollection = new CPPoint3DCollection();
			// An L-shaped axis: down the left edge from maxZ to the origin, then right along the
			// bottom to maxX.
			pointsCollection.Add(new CPPoint3D(graduationOrigin.X, 0, maxZ));
			pointsCollection.Add(new CPPoint3D(graduationOrigin.X, 0, graduationOrigin.Z));
			pointsCollection.Add(new CPPoint3D(maxX, 0, graduationOrigin.Z));
			sectionBlock.AddGraphObj(CreateGraphPolyline(layer, cutLineStyle, pointsCollection, true, sections.ScaleFactorX, sections.ScaleFactorZ, false));


			CPStyleLabel labelStyle = GetLabelStyle(GraphDocStrings.Section_graduation_label_style,
													Settings.RoadSettings.SectionSettings.GraduationText);

			// Labelled elevations are multiples of 1, 5 or 10 depending on the vertical scale:
			// below 100, below 500, otherwise.
			double newGradStep = 10;
			if (Settings.RoadSettings.SectionSettings.VerticalScale < 100)
				newGradStep = 1;
			else if (Settings.RoadSettings.SectionSettings.VerticalScale < 500)
				newGradStep = 5;

			double textSpacing = (0.0025 * Settings.RoadSettings.SectionSettings.VerticalScale);
			double textPrefix = 0.001 * Settings.RoadSettings.SectionSettings.VerticalScale;
			double lineOffSet = 0.001 * Settings.RoadSettings.SectionSettings.HorizontalScale;
			double minimumGap = 0.01 * Settings.RoadSettings.SectionSettings.HorizontalScale;
			double interval = 0.01 * Settings.RoadSettings.SectionSettings.VerticalScale;
			// Tick spacing is 1% of the vertical scale but never below 1. Example: VerticalScale
			// 200 gives interval 2, step 2 and label multiple 5.
			double graduationStep = interval < 1 ? 1 : interval;

			bool existNoMuliplesOfStep = true;
			double realGradOrigineZValue = double.PositiveInfinity;
			double currentStep = graduationOrigin.Z;
			// Pre-scan: stops at the first tick that is a multiple of the label step. Before that
			// it records the last whole-valued tick. If the range contains no multiple, the flag
			// stays true and the topmost whole tick is labelled instead. Example: range 51 to 54
			// with step 1 and multiple 5 labels only 54.
			while(currentStep <= maxZ) {
				if (CPMath.Fix(currentStep % newGradStep, 3) == 0) {
					existNoMuliplesOfStep = false;
					break;
				}

				double tempValue = CPMath.Fix(currentStep, 0);
				if (Math.Abs(tempValue - currentStep) < 0.0001) {
					realGradOrigineZValue = currentStep;
				}

				currentStep += graduationStep;
			}

			currentStep = graduationOrigin.Z;
			while (currentStep <= maxZ) {
				CPPoint3D pInic = new CPPoint3D(graduationOrigin.X, 0, currentStep);
				// Ticks point left from the vertical axis, half the minimum gap long.
				CPPoint3D pFin = new CPPoint3D(graduationOrigin.X - minimumGap / 2, 0, currentStep);
				if (CPMath.Fix(currentStep % newGradStep, 3) == 0 ||
					(existNoMuliplesOfStep && currentStep == realGradOrigineZValue)) {
					// Labelled ticks are extended to the full minimum gap when a whole-valued tick
					// was recorded in the pre-scan.
					if (realGradOrigineZValue != double.PositiveInfinity)
						pFin.X -= minimumGap / 2;
					string text = FormatGraduationText(currentStep, Settings.ElevationPrecision);
					CPPoint3D labelPoint = new CPPoint3D(graduationOrigin.X - lineOffSet, 0, currentStep + textPrefix);
					CPGraphLabel label = CreateGraphLabel(layer, labelStyle, new CPPoint3D(labelPoint), text,
														  0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.BottomRight, true);
				
					if (label != null) {
						sectionBlock.AddGraphObj(label);
						// Once any label is placed, the fallback label is no longer needed.
						existNoMuliplesOfStep = false;
					}
				}
				sectionBlock.AddGraphObj(CreateGraphLine(layer,cutLineStyle, pInic, pFin, true, sections.ScaleFactorX, sections.ScaleFactorZ, false));
				currentStep += graduationStep;
			}



			// Horizontal labels use the same 1, 5 or 10 rule, but based on the horizontal scale.
			newGradStep = 10;
			if (Settings.RoadSettings.SectionSettings.HorizontalScale < 100)
				newGradStep = 1;
			else if (Settings.RoadSettings.SectionSettings.HorizontalScale < 500)
				newGradStep = 5;

			double xNewGradOrigin = CPMath.Fix(graduationOrigin.X, 3);
			// A start that is not a label multiple is truncated toward zero onto one. Example:
			// 123.4 with step 5 gives Truncate(24.68) * 5 = 120.
			if (CPMath.Fix(xNewGradOrigin % newGradStep, 3) != 0) {
				xNewGradOrigin = Math.Truncate(graduationOrigin.X / newGradStep);
				xNewGradOrigin *= newGradStep;
			}

			// Tick spacing along X is the minimum gap, at least 1. Example: HorizontalScale 200
			// gives step 2 from 120, labels at 120, 130, and so on.
			graduationStep = minimumGap < 1 ? 1 : minimumGap;
			currentStep = xNewGradOrigin;
			while (currentStep <= maxX) {
				CPPoint3D pInic = new CPPoint3D(currentStep, 0, graduationOrigin.Z);
				CPPoint3D pFin = new CPPoint3D(currentStep, 0, graduationOrigin.Z - (textSpacing / 2));
				CPPoint3D labelPoint = new CPPoint3D(currentStep, 0, pFin.Z - textPrefix);
				if (CPMath.Fix(currentStep % newGradStep, 3) == 0) {
					// The absolute value is formatted and the minus sign is added by hand for
					// negative distances.
					string text = FormatGraduationText(Math.Abs(currentStep), Settings.ElevationPrecision);
					if (currentStep < 0)
						text = "-" + text;
					CPGraphLabel label = CreateGraphLabel(layer, labelStyle, new CPPoint3D(labelPoint), text,
														  0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.TopCenter, true);
					if (label != null)
						sectionBlock.AddGraphObj(label);
				}
				sectionBlock.AddGraphObj(CreateGraphLine(layer, cutLineStyle, pInic, pFin, true, sections.ScaleFactorX, sections.ScaleFactorZ, false));
				currentStep += graduationStep;
			}
			// Lowers the frame top below the distance labels: tick length plus label height
			// converted by ScaleFactorZ.
			frameTopPosition -= textSpacing + Settings.RoadSettings.SectionSettings.GraduationText.Height / sections.ScaleFactorZ;
		}

		private void DrawMeasurementLayerNumber(string numberText, CPPoint3D pIni,
			CPGraphBlock sectionBlock, CPLayer layer, CPSections sections) {
			CPStyleLabel style = GetLabelStyle(GraphDocStrings.Section_measurement_label_style,
															Settings.RoadSettings.SectionSettings.MeasurementText);
			double width = style.LabelWidth;
            // The label is anchored to the left of the first vertex by the label width and
            // right-aligned. The vertex's Y holds the elevation, which goes into Z here.
            CPPoint3D pos = new CPPoint3D(pIni.X - width , 0, pIni.Y);
			CPGraphLabel label = CreateGraphLabel(layer, style, pos, numberText,
												  0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
												  TextAlignment.MiddleRight, true);
			if (label != null)
				sectionBlock.AddGraphObj(label);
		}


		private void DrawGeologicalLayerName(string name, CPPoint3D pIni,
												 CPGraphBlock sectionBlock, CPLayer layer, CPSections sections) {
			CPStyleLabel style = GetLabelStyle(GraphDocStrings.Section_geological_label_style,
			                                               Settings.RoadSettings.SectionSettings.GeologicalText);
			double width = style.LabelWidth;
            CPPoint3D pos = new CPPoint3D(pIni.X - width, 0, pIni.Y);
			CPGraphLabel label = CreateGraphLabel(layer, style, pos, name,
												  0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
				                       			TextAlignment.MiddleRight, true);
			if (label != null)
				sectionBlock.AddGraphObj(label);
		}

		/// <summary>
		/// Values that round to zero at the given precision return "0" directly, before any
		/// formatting.
		/// </summary>
		private string FormatGraduationText(double value, int precision) {
			if (CPMath.Fix(value, precision) == 0) {
				return "0";
			}

			string result = CPFormatter.FormatValue(value, precision);

			NumberFormatInfo numberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
			// Trailing zeros are stripped only when the current culture's decimal separator is
			// present, so whole numbers such as "120" keep their zeros. Example: "12.500" becomes
			// "12.5" and "12.000" becomes "12", with the dangling separator removed.
			if (result.Contains(numberFormatInfo.NumberDecimalSeparator)) {
				while (result.Length > 0) {
					char c = result[result.Length - 1];
					if (c != '0')
						break;
					result = result.Substring(0, result.Length - 1);
				}

				if (result.IndexOf(numberFormatInfo.NumberDecimalSeparator) == result.Length - numberFormatInfo.NumberDecimalSeparator.Length) {
					result = result.Replace(numberFormatInfo.NumberDecimalSeparator, "");
				}
			}
			return result;
		}

		private void DrawSectionGrid(CPGraphBlock sectionBlock, CPLayer layer, double maxX, double maxZ, double scaleX, double scaleZ) {
			CPSectionSettings section = Settings.RoadSettings.SectionSettings;
			// Grid spacing is GridInterval times the scale of each axis, so horizontal and
			// vertical steps differ when the scales do.
			double interval = section.GridInterval * Settings.RoadSettings.SectionSettings.HorizontalScale;
			double verticalInterval = section.GridInterval * Settings.RoadSettings.SectionSettings.VerticalScale;
			// Starts at the first multiple of the interval at or right of the origin. Example:
			// origin X 123, interval 10 gives 120, which is below 123, so 130.
			double currentPos = Math.Floor(graduationOrigin.X / interval) * interval;
			if (currentPos < graduationOrigin.X)
				currentPos += interval;

			CPStyleLine normalLine = GetLineStyle(GraphDocStrings.Grid_section_line_style,
												  section.GridLine);

			CPStyleLine masterLine = GetLineStyle(GraphDocStrings.Grid_section_master_line_style,
												  section.GridMasterLine);

			// A line is a master line when its position is a multiple of GridMasterLineInterval
			// intervals, checked after rounding to 3 decimals. Example: interval 10 and master
			// interval 5 make 150 a master line.
			double masterInterval = section.GridMasterLineInterval * interval;
			for (double x = currentPos; x <= maxX; x += interval) {
				CPStyleLine lineStyle = null;
				if (section.DrawGridMasterLines && CPMath.Fix(x % masterInterval, 3) == 0) {
					lineStyle = masterLine;
				}
				else {
					lineStyle = normalLine;
				}
				sectionBlock.AddGraphObj(CreateGraphLine(layer, lineStyle, 
				                                         new CPPoint3D(x, 0, graduationOrigin.Z), 
				                                         new CPPoint3D(x, 0, maxZ), true, scaleX, scaleZ, false));
			}

			// Horizontal grid lines follow the same rule upward from the first multiple at or
			// above the origin elevation.
			currentPos = Math.Floor(graduationOrigin.Z / verticalInterval) * verticalInterval;
			if (currentPos < graduationOrigin.Z)
				currentPos += verticalInterval;
			masterInterval = section.GridMasterLineInterval * verticalInterval;
			for (double y = currentPos; y <= maxZ; y += verticalInterval) {
				CPStyleLine lineStyle = null;
				if (section.DrawGridMasterLines && CPMath.Fix(y % masterInterval, 3) == 0) {
					lineStyle = masterLine;
				}
				else {
					lineStyle = normalLine;
				}
				sectionBlock.AddGraphObj(CreateGraphLine(layer, lineStyle, 
				                                         new CPPoint3D(graduationOrigin.X, 0, y), 
				                                         new CPPoint3D(maxX, 0, y), true,scaleX, scaleZ, false));
			}
		}
		#endregion
	}
}
