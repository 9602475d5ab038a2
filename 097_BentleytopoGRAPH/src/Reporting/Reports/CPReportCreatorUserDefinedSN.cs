/*
 * Builds a table report of road cross-section stakes from a column layout the user picks at
 * construction time, using Telerik Reporting. The layout's ColumnsList is a stack of header
 * levels: only the last level becomes data columns (named Col0, Col1, …), and the upper levels
 * become group captions stacked above those columns. CreateReportData first turns the levels into
 * report columns, then links each leaf column to the header columns above it by matching
 * cumulative start positions. It then fills a DataTable with one row per stake, where GetInfoData
 * computes each cell from the stake's project and terrain profile points and the vertical
 * alignment's grades. Column creation must run before the header step, because it writes the
 * PropertyValue names that the header step uses to find report columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;

using SysaNix;
using CPControls;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.VerticalAlignment;

using CPGraphic.Document.Settings.ServicingNotes;
using TortaTix.Roads.Sections.ServicingNotes;
using UDSNContents = TortaTix.Roads.Sections.ServicingNotes.UDSNContents;
using UDSNHorizAlign = TortaTix.Roads.Sections.ServicingNotes.UDSNHorizAlign;
using UDSNPointType = TortaTix.Roads.Sections.ServicingNotes.UDSNPointType;

using Bentley.topoGRAPH.Dialogs.Reporting;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting.Reports {
  /// <summary>
  /// Report creator whose columns come from a user-defined servicing-note layout rather than a
  /// fixed set; the base class supplies stakes, profiles, the vertical alignment and the number
  /// formats used here.
  /// </summary>
  public class CPReportCreatorUserDefinedSN : CPReportCreatorSN {

    /// <summary>
    /// True when the selection dialog was not closed with OK; in that case userDefinedServNote
    /// stays null, so callers should check this before calling CreateReportData.
    /// </summary>
    public bool CancelSelection { get; set; }
    /// <summary>
    /// Layout chosen in the dialog; CreateReportData and the header helpers read its ColumnsList,
    /// and also write StartPosition, BelongsToGroup and PropertyValue back into its columns.
    /// </summary>
    CPUserDefServiceNote userDefinedServNote;

    /// <summary>
    /// Shows the selection dialog modally as part of construction, so creating this object blocks
    /// until the user closes the dialog.
    /// </summary>
    public CPReportCreatorUserDefinedSN()
      : base() {
      System.Windows.Forms.DialogResult result;
      DlgSelectUserDefinedSN dlg = new DlgSelectUserDefinedSN(AppCfg.Instance.UserServiceNotesPath);
      result = dlg.ShowDialog();
      // Any result other than OK, including closing the window, counts as a cancelled selection.
      if (result == System.Windows.Forms.DialogResult.OK) {
        CancelSelection = false;
        userDefinedServNote = dlg.UserDefinedServNote;
      }
      else {
        CancelSelection = true;
      }
    }

    /// <summary>
    /// Returns null when the base setup leaves no profile info or no stakes; otherwise it returns a
    /// list holding the single details source, bound to a table with one row per stake and one
    /// string column per leaf column.
    /// </summary>
    public override List<CPReportSource> CreateReportData() {
      // The base call runs first; the null check after it decides whether anything can be
      // reported.
      base.CreateReportData();

      if (currentProfileInfo == null || stakes == null) return null;

      sections = (CPSections)this.Reference;
      // An optional filter replaces the stake list before any rows are built, and its result must
      // be a CPStakeCollection for the cast to succeed.
      if (Delegatefilter != null) {
        stakes = (CPStakeCollection)this.Delegatefilter(this.stakes);
      }

      Style captionStyle = CPReportColumn.GetDefaultCaptionStyle();
      captionStyle.TextAlign = HorizontalAlign.Center;
      Style cellStyle = CPReportColumn.GetDefaultCellStyle();

      var numberSize = new CPReportColumn().Cell.Size;
      numberSize.Width = Unit.Mm(14);

      // Only the height of this size is used by GetReportColumsList; each column's width comes
      // from its own definition in millimetres.
      var pointSize = new CPReportColumn().Cell.Size;
      pointSize.Width = Unit.Mm(22);

      CPReportDetailsUserDefSN xDetailsUserSn = new CPReportDetailsUserDefSN();

      PointU initialPosition = new PointU(Unit.Mm(0), Unit.Mm(0));
      Unit vStepLocation = Unit.Mm(0);
      Unit hStepLocation;

      // Builds one list per header level; only the last list, the leaf level, becomes the report's
      // data columns.
      List<List<CPReportColumn>> column = GetReportColumsList(cellStyle, pointSize);

      List<CPReportColumn> columnList = new List<CPReportColumn>();
      columnList.AddRange(column[column.Count - 1]);

      reportDetail = new CPReportDetails();
      reportDetail.ReportColumns.AddRange(columnList);

      // Must run after the columns exist, because it finds report columns by the PropertyValue
      // names assigned during column creation.
      CreateUdsnHeader(reportDetail.ReportColumns);

      DataTable directDatatable = new DataTable();
      // The table's column names equal the PropertyValue names Col0…ColN-1, which the cell loop
      // below relies on when it writes row["Col" + j].
      foreach (CPReportColumn c in reportDetail.ReportColumns) {
        directDatatable.Columns.Add(c.PropertyValue);
      }

      // Leaf definitions line up index by index with reportDetail.ReportColumns, because both come
      // from the same last level in the same order.
      CPUserDefSNColumnCollection columns = userDefinedServNote.ColumnsList[userDefinedServNote.ColumnsList.Count - 1];
      CPSectionProfileInfo ProfileInfo = GetTerrainProfileInfo();

      for (int i = 0; i < stakes.Count; i++) {
        DataRow row = directDatatable.NewRow();
        CPStake s = stakes[i];
        // Project points are looked up by the current profile's Guid and terrain points by the
        // terrain profile's Guid; the same stake supplies both.
        CPSectionProfile projProfile = s.GetProjectPoints(currentProfileInfo.Guid);
        CPSectionProfile terrainProfile = s.GetProfile(ProfileInfo.Guid);

        for (int j = 0; j < reportDetail.ReportColumns.Count; j++) {
          string columnName = "Col" + j.ToString();
          // Every cell is a formatted string, and it is empty whenever the column's content does
          // not apply to this stake.
          string cellInfo = GetInfoData(columns[j], s, projProfile, terrainProfile);

          row[columnName] = cellInfo;
        }
        directDatatable.Rows.Add(row);
      }

      xDetailsUserSn.SetDataSource(directDatatable);
      // The same table is bound to both details objects, but only reportDetail goes into the
      // returned list.
      reportDetail.SetDataSource(directDatatable);

      ReportItem newItem = reportDetail.GenerateReportItem();
      hStepLocation = Unit.Mm(0);
      newItem.Location = new PointU(hStepLocation, vStepLocation);
      reportDetail.RenderMode = RenderMode.Matrix;
      xDetailsUserSn.AddReportitem(newItem);

      xDetailsUserSn.RenderMode = RenderMode.Matrix;
      xDetailsUserSn.ReportColumns = reportDetail.ReportColumns;
      List<CPReportSource> result = new List<CPReportSource>();
      result.Add(reportDetail);
      return result;
    }

    /// <summary>
    /// Chooses a cell value first by the column's Contents, then by PointType, then by
    /// ContentInfoIndex; any combination that no branch handles leaves the empty string.
    /// </summary>
    private string GetInfoData(CPUserDefSNColumn udsnColumn, CPStake stake, CPSectionProfile projProfile, CPSectionProfile terrainProfile) {
      // The left platform centre point is the baseline reference for distances and for
      // baseline-point columns, and it is null when the profile has no point with that code.
      CPSectionProfilePoint profileLeftDefaultPosition = GetProfilePoint(projProfile, TemplateCode.CenterSingleLeftPlatform);

      // Grades on each carriageway side come from the vertical alignment and may be null; they
      // feed the cut/fill and slope values.
      double? leftGreide = stake.GetGrade(vAlignmet.Guid, CarriagewaySide.Left);
      double? rightGreide = stake.GetGrade(vAlignmet.Guid, CarriagewaySide.Right);
      // The stake's own Z is the reference elevation that the grades are subtracted from.
      double? hGrade = stake.Z;

      String result = string.Empty;
      if (udsnColumn.Contents == UDSNContents.EmptyCol) {
        result = string.Empty;
      }
      else if (udsnColumn.Contents == UDSNContents.FixedText) {
        result = udsnColumn.FixedText;
      }
      else if (udsnColumn.Contents == UDSNContents.StakeDesc) {
        // Formats the stake's progressive distance as a station using the base notation and
        // interval; a NaN progressive gives an empty cell.
        result = !double.IsNaN(stake.Progressive.Value) ? CPStakeFormatter.ToString(stake.Progressive.Value, this.notation, this.interval) : string.Empty;
      }
      else if (udsnColumn.Contents == UDSNContents.StakeName) {
        result = stake.Description;
      }
      else if (udsnColumn.Contents == UDSNContents.Point) {
        //verifica se o ponto é interpolado no terreno
        if (udsnColumn.PointType == UDSNPointType.Terrain) {
          // Slot 0 holds the single or left-axis terrain elevation and slot 1 the right-axis one;
          // PositiveInfinity means no crossing was found, so the cell stays empty.
          double[] intersectionPoints = InterpolateTerrain(projProfile, terrainProfile);
          if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.TerrPointSingleOrLeftAxisElev) {
            if (intersectionPoints[0] != double.PositiveInfinity) {
              result = intersectionPoints[0].ToString(this.GetElevationFormat());
            }
          }
          else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.TerrPointRightAxisElev) {
            if (intersectionPoints[1] != double.PositiveInfinity) {
              result = intersectionPoints[1].ToString(this.GetElevationFormat());
            }
          }
        }
        else if (udsnColumn.PointType == UDSNPointType.Project) {
          //procura um ponto de perfil com o número referente ao da coluna atual
          TemplateCode pCode = 0;
          // Keeps the point number as text for the ProjPointPointNumber column.
          string s = "";
          CPSectionProfilePoint point = null;
          PointPosition pos = 0;
          int pointNumber = udsnColumn.PointNumber;
          // A point number of -1 means the column names no point, so point stays null and every
          // project-point value is left empty.
          if (pointNumber != -1) {
            // Finds a point only when exactly one profile point has this number as its name; pCode
            // and pos are set only in that case.
            point = GetProfilePointByNumber(projProfile, pointNumber, ref pCode, ref pos);
            s = pointNumber.ToString();
          }

          if (point != null) {
            if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointNYCoordinate) {
              result = point.Position.Y.ToString(this.GetCoordinateFormat());
            }
            else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointEXCoordinate) {
              result = point.Position.X.ToString(this.GetCoordinateFormat());
            }
            else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointElevation) {
              result = point.Position.Z.ToString(this.GetElevationFormat());
            }
            else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointHeight) {
              // Height is reported only for embankment offset points: pos gives the side, and the
              // height pairs the offset with the embankment start on that side. For example,
              // offset Z 102.5 and start Z 100.0 give 2.5.
              if (pCode == TemplateCode.EmbankmentOffset) {
                double? h = GetProfilePointEmbankmentHight(projProfile, pos);
                if (h != null)
                  result = h.Value.ToString(this.GetElevationFormat());
              }
            }
            else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointCutFillHeight) {
              // Cut/fill is the stake Z minus the grade of the side whose platform centre this
              // point is. For example, Z 101.2 with a left grade of 100.0 gives 1.2; points with
              // other codes get no value.
              double cutRTDiference = 0;
              if (hGrade.HasValue) {
                if (pCode == TemplateCode.CenterSingleLeftPlatform && leftGreide.HasValue) {
                  cutRTDiference = hGrade.Value - leftGreide.Value;
                  result = cutRTDiference.ToString(this.GetElevationFormat());
                }
                else if (pCode == TemplateCode.CenterRightPlatform && rightGreide.HasValue) {
                  cutRTDiference = hGrade.Value - rightGreide.Value;
                  result = cutRTDiference.ToString(this.GetElevationFormat());
                }
              }
            }
            else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointPointNumber) {
              result = s;
            }
            else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointDistToBL) {
              // With a left platform centre present, the value is GetDistance between that centre
              // and the point; otherwise the point's own offset is used.
              if (profileLeftDefaultPosition != null) {
                double dist = profileLeftDefaultPosition.Position.GetDistance(point.Position);
                result = dist.ToString(this.GetLinearFormat());
              }
              else {
                if (point.Distance.HasValue) {
                  // The absolute value makes left-side offsets, which are negative, print as
                  // positive: -3.5 becomes 3.5.
                  decimal val = Math.Abs(Convert.ToDecimal(point.Distance));
                  result = val.ToString(this.GetLinearFormat());
                }
              }
            }
            else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.ProjPointSlopeToAxis) {
              // Slopes are produced only for single carriageways; on a dual carriageway the cell
              // stays empty.
              if (!vAlignmet.Stakeout.HAlignment.DualCarriageway) {
                if (pCode == TemplateCode.CenterSingleLeftPlatform && leftGreide.HasValue) {//pega ponto default
                  CPSectionProfilePoint p = GetProfilePoint(projProfile, TemplateCode.CenterSingleLeftPlatform);
                  if (p != null) //calcula a diferença do ponto e a mudança de elevação
                  {
                    // Percent slope is rise over distance times 100. For example, a rise of 0.3 m
                    // over 15 m gives 2.00.
                    double dist = p.Position.GetDistance(point.Position);
                    double hDist = point.Position.Z - p.Position.Z;
                    // Slopes always use two decimals with thousands grouping instead of the
                    // configured elevation or linear format.
                    string str = "#,###,##0." + new string('0', 2);//retira o especificador de formato atual
                    double d = (hDist / dist) * 100;
                    result = d.ToString(str);
                  }
                }
                else if ((pCode == TemplateCode.LeftElbow || pCode == TemplateCode.LeftSlopeRounding) && leftGreide.HasValue) {
                  string str = "#,###,##0." + new string('0', 2);//retira o especificador de formato atual
                  System.Nullable<double> slope = 0;
                  if (point.Elevation != null) {
                    double ee = Convert.ToDouble(Math.Abs(Convert.ToDecimal(point.Distance)));
                    slope = ((leftGreide - point.Elevation) / ee) * 100;
                  }
                  else {
                    slope = null;
                  }

                  if (slope != null) {
                    result = Convert.ToDouble(slope).ToString(str);
                  }
                  else {
                    result = string.Empty;
                  }
                }
              }
            }
          }
        }
        else if (udsnColumn.PointType == UDSNPointType.BaseLine) {
          // In both branches p ends up as the left platform centre point, which stands for the
          // baseline axis point.
          CPSectionProfilePoint p = profileLeftDefaultPosition;

          if (!vAlignmet.Stakeout.HAlignment.DualCarriageway) {
            p = GetProfilePoint(projProfile, TortaTix.Roads.Sections.Template.TemplateCode.CenterSingleLeftPlatform);
          }
          if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.BLPointNYCoorAxis && p != null) {
            result = p.Position.Y.ToString(this.GetCoordinateFormat());
          }
          else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.BLPointEXCoorAxis && p != null) {
            result = p.Position.X.ToString(this.GetCoordinateFormat());
          }
          else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.BLPointProjectElevation && p != null) {
            result = p.Position.Z.ToString(this.GetElevationFormat());
          }
          else if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.BLPointProjectElevation) {
            result = stake.Position.Z.ToString(this.GetElevationFormat());
          }
          // This is a separate test rather than an else-if, and the baseline cut/fill uses the
          // left grade only: for example, Z 101.0 minus left grade 99.5 gives 1.5.
          if (udsnColumn.ContentInfoIndex == (int)UDSNContentInfo.BLPointCutFillHeight && hGrade.HasValue && leftGreide.HasValue) {
            double cutRTDiference = (double)(hGrade - leftGreide);
            result = cutRTDiference.ToString(this.GetElevationFormat());
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Finds terrain elevations under the platform centre(s) by treating the terrain as a 2D
    /// polyline of (offset, elevation) and intersecting it with vertical probe lines. Both slots
    /// stay PositiveInfinity when the project profile has no left platform centre.
    /// </summary>
    private double[] InterpolateTerrain(CPSectionProfile projProfile, CPSectionProfile terrainProfile) {
      double[] intersectionPoints = { Double.PositiveInfinity, Double.PositiveInfinity };
      CPSectionProfilePoint profileLeftDefaultPosition = GetProfilePoint(projProfile, TemplateCode.CenterSingleLeftPlatform);
      if (profileLeftDefaultPosition == null) return intersectionPoints;

      CPSectionProfilePoint profileRightDefaultPosition = null;
      // A right centre is looked up only on dual carriageways, so slot 1 can only be filled there.
      if (vAlignmet.Stakeout.HAlignment.DualCarriageway) {
        profileRightDefaultPosition = GetProfilePoint(projProfile, TemplateCode.CenterRightPlatform);
      }

      var point3DCollection = new CPPoint3DCollection();
      // Every terrain point must carry a Distance, because its Value is read to build the X
      // coordinate.
      foreach (CPSectionProfilePoint p in terrainProfile.Points) {
        point3DCollection.Add(new CPPoint3D(p.Distance.Value, p.Position.Z));
      }
      CPPolyline pl = new CPPolyline(PolylineType.Polyline, point3DCollection);

      // The probe is a vertical segment at the centre's offset from elevation 0 to 5000, so
      // terrain outside that range is never hit. For example, a centre at offset 0 and terrain at
      // 812.4 there gives slot 0 = 812.4.
      CPLine lineNorth = new CPLine(new CPPoint3D(profileLeftDefaultPosition.Distance.Value, 0.0), new CPPoint3D(profileLeftDefaultPosition.Distance.Value, 5000.0));
      Collection<CPPoint3D> xIntersections = new Collection<CPPoint3D>();
      pl.Intersection(lineNorth, xIntersections);

      // The first intersection is taken. If the probe misses the terrain, the collection is empty
      // and the slot stays PositiveInfinity.
      if (xIntersections.Count > 0) intersectionPoints[0] = xIntersections[0].Y;

      if (vAlignmet.Stakeout.HAlignment.DualCarriageway && profileRightDefaultPosition != null) {
        CPLine lineCellar = new CPLine(new CPPoint3D(profileRightDefaultPosition.Distance.Value, 0.0), new CPPoint3D(profileRightDefaultPosition.Distance.Value, 5000.0));
        Collection<CPPoint3D> xIntersections2 = new Collection<CPPoint3D>();
        pl.Intersection(lineCellar, xIntersections2);

        // The right side reads the first intersection. If the probe misses the terrain, the slot
        // stays PositiveInfinity.
        if (xIntersections2.Count > 0) intersectionPoints[1] = xIntersections2[0].Y;
      }

      return intersectionPoints;
    }

    /// <summary>
    /// Collects points whose name is an integer equal to pointNumber and accepts only a single
    /// match. With zero or several matches it returns null and leaves pointCode and pos untouched;
    /// "007" matches 7, but "12.0" fails int.TryParse and never matches.
    /// </summary>
    private CPSectionProfilePoint GetProfilePointByNumber(CPSectionProfile projProfile, int pointNumber, ref TemplateCode pointCode, ref PointPosition pos) {
      List<CPSectionProfilePoint> points = new List<CPSectionProfilePoint>();
      foreach (CPSectionProfilePoint p in projProfile.Points) {
        int parsedNumber;
        if (CPUtils.IsNumeric(p.Name, ".") && int.TryParse(p.Name, out parsedNumber) && parsedNumber == pointNumber) {
          points.Add(p);
        }
      }

      if (points.Count == 1) {
        pointCode = points[0].Code;
        // Aligned is the default side, and it stays for codes not listed below.
        pos = PointPosition.Aligned;
        if (pointCode == TemplateCode.EmbankmentOffset
        || pointCode == TemplateCode.EmbankmentStart) {
          // Embankment points take their side from the sign of Signal: negative is Left, and zero
          // or positive is Right.
          pos = points[0].Signal < 0 ? PointPosition.Left : PointPosition.Right;
        }
        else if (pointCode == TemplateCode.LeftSubGradeSlopeStart) {
          pos = PointPosition.Left;
        }
        else if (pointCode == TemplateCode.LeftElbow) {
          pos = PointPosition.Left;
        }
        else if (pointCode == TemplateCode.CenterSingleLeftPlatform) {
          pos = PointPosition.Left;
        }
        else if (pointCode == TemplateCode.LeftSlopeRounding) {
          pos = PointPosition.Left;
        }
        else if (pointCode == TemplateCode.LeftConcreteSlopeStart) {
          pos = PointPosition.Left;
        }
        else if (pointCode == TemplateCode.CenterSingleLeftPlatform) {
          pos = PointPosition.Aligned;
        }
        else if (pointCode == TemplateCode.RightSubGradeSlopeStart) {
          pos = PointPosition.Right;
        }
        else if (pointCode == TemplateCode.RightElbow) {
          pos = PointPosition.Right;
        }
        else if (pointCode == TemplateCode.CenterRightPlatform) {
          pos = PointPosition.Right;
        }
        else if (pointCode == TemplateCode.RightSlopeRounding) {
          pos = PointPosition.Right;
        }
        else if (pointCode == TemplateCode.RightConcreteSlopeStart) {
          pos = PointPosition.Right;
        }

        return points[0];
      }
      return null;
    }

    /// <summary>
    /// Returns the first point with the given code in profile order, or null when none has it.
    /// </summary>
    private CPSectionProfilePoint GetProfilePoint(CPSectionProfile projProfile, TortaTix.Roads.Sections.Template.TemplateCode pCode) {
      foreach (CPSectionProfilePoint p in projProfile.Points) {
        if (p.Code == pCode) {
          return p;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the first embankment start on the requested side: Left needs a negative Signal, and
    /// any other side needs a positive one, so a Signal of 0 never matches.
    /// </summary>
    private CPSectionProfilePoint GetProfilePointEmbankmentStart(CPSectionProfile projProfile, SysaNix.PointPosition side) {
      foreach (CPSectionProfilePoint p in projProfile.Points) {
        if (p.Code == TortaTix.Roads.Sections.Template.TemplateCode.EmbankmentStart) {
          if (side == SysaNix.PointPosition.Left && p.Signal < 0) {
            return p;
          }
          else if (side != SysaNix.PointPosition.Left && p.Signal > 0) {
            return p;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Same side rule as the embankment start lookup, applied to embankment offset points.
    /// </summary>
    private CPSectionProfilePoint GetProfilePointEmbankmentOffset(CPSectionProfile projProfile, SysaNix.PointPosition side) {
      foreach (CPSectionProfilePoint p in projProfile.Points) {
        if (p.Code == TortaTix.Roads.Sections.Template.TemplateCode.EmbankmentOffset) {
          if (side == SysaNix.PointPosition.Left && p.Signal < 0) {
            return p;
          }
          else if (side != SysaNix.PointPosition.Left && p.Signal > 0) {
            return p;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Height is offset Z minus start Z on the same side, and null if either point is missing or
    /// has an infinite Z.
    /// </summary>
    private double? GetProfilePointEmbankmentHight(CPSectionProfile projProfile, SysaNix.PointPosition side) {
      double? hDif = null;
      CPSectionProfilePoint profileOffset = GetProfilePointEmbankmentOffset(projProfile, side);
      CPSectionProfilePoint profileStart = GetProfilePointEmbankmentStart(projProfile, side);
      if (profileStart != null && profileOffset != null && profileStart.Position.Z != Double.PositiveInfinity && profileOffset.Position.Z != Double.PositiveInfinity) {
        hDif = profileOffset.Position.Z - profileStart.Position.Z;
      }

      return hDif;
    }

    private CPUserDefServiceNoteCollection CreateExamples() {
      CPUserDefServiceNoteCollection dicUdsn = new CPUserDefServiceNoteCollection();

      CPUserDefServiceNote udsnResult0 = new CPUserDefServiceNote();
      udsnResult0.Name = "Example0";
      udsnResult0.ShowGrid = true;
      udsnResult0.ColumnsList = new CPUserDefSNColumnsList();

      CPUserDefSNColumnCollection udsnResult2Column1 = new CPUserDefSNColumnCollection();
      CPUserDefSNColumn udsnColumn11 = new CPUserDefSNColumn(UDSNContents.FixedText, UDSNHorizAlign.Center, UDSNPointType.None, UDSNContentInfo.None, 120, "Coluna 0", 2, "");
      CPUserDefSNColumn udsnColumn12 = new CPUserDefSNColumn(UDSNContents.FixedText, UDSNHorizAlign.Center, UDSNPointType.None, UDSNContentInfo.None, 120, "Coluna 1", 2, "");
      udsnResult2Column1.Add(udsnColumn11);
      udsnResult2Column1.Add(udsnColumn12);

      CPUserDefSNColumnCollection udsnResult2Column2 = new CPUserDefSNColumnCollection();
      CPUserDefSNColumn udsnColumn21 = new CPUserDefSNColumn(UDSNContents.FixedText, UDSNHorizAlign.Center, UDSNPointType.None, UDSNContentInfo.None, 240, "Coluna 1-1", 2, "");
      udsnResult2Column2.Add(udsnColumn21);

      CPUserDefSNColumnCollection udsnResult2Column3 = new CPUserDefSNColumnCollection();
      CPUserDefSNColumn udsnColumn31 = new CPUserDefSNColumn(UDSNContents.FixedText, UDSNHorizAlign.Center, UDSNPointType.None, UDSNContentInfo.None, 240, "Coluna 2-1", 2, "");
      udsnResult2Column3.Add(udsnColumn31);

      udsnResult0.ColumnsList.Add(udsnResult2Column1);
      udsnResult0.ColumnsList.Add(udsnResult2Column2);
      udsnResult0.ColumnsList.Add(udsnResult2Column3);
      dicUdsn.Add(udsnResult0);
      return dicUdsn;
    }

    /// <summary>
    /// Creates one report-column list per header level. Leaf columns are named Col{index} and all
    /// others "ColumnHeader"; the name is also stored in the layout column's PropertyValue for
    /// later lookups.
    /// </summary>
    private List<List<CPReportColumn>> GetReportColumsList(Style defaultStyle, SizeU numberSize) {
      List<List<CPReportColumn>> column = new List<List<CPReportColumn>>();
      int hierarchyLevel = 0;
      foreach (CPUserDefSNColumnCollection columnCol in this.userDefinedServNote.ColumnsList) {
        List<CPReportColumn> tempList = new List<CPReportColumn>();
        int columnIndex = 0;
        foreach (CPUserDefSNColumn p in columnCol) {
          string pName = "ColumnHeader";
          if (hierarchyLevel == this.userDefinedServNote.ColumnsList.Count - 1) {
            pName = "Col" + columnIndex.ToString();
          }
          p.PropertyValue = pName;

          // Width comes from the definition in millimetres and height from the passed size, so
          // every column shares one row height.
          var col = new CPReportColumn(pName, p.TitleText, defaultStyle, new SizeU(new Telerik.Reporting.Drawing.Unit(p.Width, Telerik.Reporting.Drawing.UnitType.Mm), numberSize.Height));
          col.Cell.Size = new SizeU(Telerik.Reporting.Drawing.Unit.Mm(p.Width), col.Cell.Height);
          col.CaptionStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
          // Point-based columns hold numbers and are right-aligned; every other column keeps the
          // default cell alignment.
          if (p.Contents == UDSNContents.Point) {
            col.CellStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
          }

          tempList.Add(col);
          columnIndex++;
        }
        column.Add(tempList);
        hierarchyLevel++;
      }
      return column;
    }

    /// <summary>
    /// Links leaf columns to the header columns above them and attaches stacked caption boxes to
    /// each leaf report column. Columns are matched across levels by start position, meaning the
    /// cumulative width of the columns to their left within the same level.
    /// </summary>
    private void CreateUdsnHeader(CPReportColumnCollection reportColumns) {
      CPUserDefSNColumnsList udsnHeader = this.userDefinedServNote.ColumnsList;
      for (int hierarchyLevel = 0; hierarchyLevel < udsnHeader.Count; hierarchyLevel++) {
        int startPostion = 0;
        // Example: widths 60, 60 and 120 give start positions 0, 60 and 120.
        foreach (CPUserDefSNColumn column in udsnHeader[hierarchyLevel]) {
          column.StartPosition = startPostion;
          startPostion += column.Width;
        }
      }

      // Working from the bottom level up, each column of the level above is linked to the first
      // column below that shares its start position. Only that leftmost child gets BelongsToGroup;
      // a parent at 0 and one at 120 over starts 0, 60 and 120 link the first and third columns,
      // while the second keeps none.
      for (int gHierarchyLevel = udsnHeader.Count - 1; gHierarchyLevel > 0; gHierarchyLevel--) {
        for (int uHierarchyLevel = 0; uHierarchyLevel < udsnHeader[gHierarchyLevel - 1].Count; uHierarchyLevel++) {
          for (int gHierarchyLevelIndex = 0; gHierarchyLevelIndex <= (udsnHeader[gHierarchyLevel].Count - 1); gHierarchyLevelIndex++) {
            if (udsnHeader[gHierarchyLevel][gHierarchyLevelIndex].StartPosition == udsnHeader[gHierarchyLevel - 1][uHierarchyLevel].StartPosition) {
              udsnHeader[gHierarchyLevel][gHierarchyLevelIndex].BelongsToGroup = udsnHeader[gHierarchyLevel - 1][uHierarchyLevel].TitleText;
              break;
            }
          }
        }
      }

      // Leaves with a group get visible captions for their ancestors; leaves without one get only
      // hidden spacer boxes, so all columns stack the same number of boxes.
      foreach (CPUserDefSNColumn c in udsnHeader[udsnHeader.Count - 1]) {
        if (!string.IsNullOrEmpty(c.BelongsToGroup)) {
          AddEspecialBoxesGroup(reportColumns, c, udsnHeader);
        }
        else {
          AddEspecialBoxes(reportColumns, c, udsnHeader);
        }
      }
    }

    /// <summary>
    /// Builds one box per header level above the leaf: visible captions for each ancestor group,
    /// each as wide as that ancestor, plus hidden boxes of the leaf's width for the remaining
    /// levels.
    /// </summary>
    private void AddEspecialBoxesGroup(CPReportColumnCollection reportColumns, CPUserDefSNColumn column, CPUserDefSNColumnsList fullHeader) {
      int NumberOfBoxesAbove = GetNumberOfBoxesAbove(column, fullHeader);
      // For example, with three levels and one ancestor this gives 1 empty box, so two boxes are
      // added in total.
      int numberOfBoxesEmpty = (fullHeader.Count - 1) - NumberOfBoxesAbove;

      List<HtmlTextBox> htmlBoxList = new List<HtmlTextBox>();
      CPReportColumn geometryColumn = new CPReportColumn();
      List<CPUserDefSNColumn> htmlBoxListGroup = new List<CPUserDefSNColumn>();

      GetGroup(column, fullHeader, ref htmlBoxListGroup);

      foreach (CPUserDefSNColumn g in htmlBoxListGroup) {
        HtmlTextBox htmlBox = new HtmlTextBox();
        CPReportColumn.CopyPropertyStyle(reportColumns[0].Caption.Style, htmlBox.Style);
        htmlBox.Value = g.TitleText;
        htmlBox.Size = new SizeU(new Telerik.Reporting.Drawing.Unit(g.Width, Telerik.Reporting.Drawing.UnitType.Mm), geometryColumn.Cell.Height);
        htmlBoxList.Add(htmlBox);
        SetBorderTop(htmlBox);
      }

      for (int _i = 0; _i < numberOfBoxesEmpty; _i++) {
        HtmlTextBox htmlBox = new HtmlTextBox();
        CPReportColumn.CopyPropertyStyle(geometryColumn.CaptionStyle, htmlBox.Style);
        htmlBox.Size = new SizeU(new Telerik.Reporting.Drawing.Unit(column.Width, Telerik.Reporting.Drawing.UnitType.Mm), geometryColumn.Cell.Height);
        htmlBox.Visible = false;
        htmlBoxList.Add(htmlBox);
        SetBorderTop(htmlBox);
      }

      // Boxes are added in reverse, so the hidden spacers come first, then the topmost ancestor,
      // down to the nearest group last.
      for (int _i = htmlBoxList.Count - 1; _i >= 0; _i--) {
        // Looks up the report column by the Col{n} name that GetReportColumsList wrote into
        // PropertyValue.
        reportColumns.Find(x => x.PropertyValue.Equals(column.PropertyValue)).AditionalBoxesAbove.Add(htmlBoxList[_i]);
      }
    }

    /// <summary>
    /// Walks up the group chain recursively, adding each ancestor whose title equals BelongsToGroup
    /// and whose start position matches. It stops at a column with no group, and the outer loop
    /// ends once an ancestor has been found in a level.
    /// </summary>
    private void GetGroup(CPUserDefSNColumn column, CPUserDefSNColumnsList fullHeader, ref List<CPUserDefSNColumn> list) {
      CPUserDefSNColumn tempG = new CPUserDefSNColumn();
      if (!string.IsNullOrEmpty(column.BelongsToGroup)) {
        foreach (CPUserDefSNColumnCollection colList in fullHeader) {
          foreach (CPUserDefSNColumn c in colList) {
            if (column.BelongsToGroup.Equals(c.TitleText) && column.StartPosition == c.StartPosition) {
              tempG = c;
              list.Add(tempG);
              GetGroup(tempG, fullHeader, ref list);
              break;
            }
          }
          if (!string.IsNullOrEmpty(tempG.TitleText)) break;
        }
      }
    }

    /// <summary>
    /// Counts ancestors by the same title-and-start match, one per step up the chain. For example,
    /// a leaf under B under A gives 2; a column without BelongsToGroup gives 0.
    /// </summary>
    private int GetNumberOfBoxesAbove(CPUserDefSNColumn column, CPUserDefSNColumnsList fullHeader) {
      int result = 0;
      if (!string.IsNullOrEmpty(column.BelongsToGroup)) {
        CPUserDefSNColumn tempG = new CPUserDefSNColumn();
        foreach (CPUserDefSNColumnCollection colList in fullHeader) {
          foreach (CPUserDefSNColumn c in colList) {
            if (column.BelongsToGroup.Equals(c.TitleText) && column.StartPosition == c.StartPosition) {
              tempG = c;
              result++;
              break;
            }
          }
          if (result > 0) break;
        }
        result += GetNumberOfBoxesAbove(tempG, fullHeader);
      }
      else {
        result = 0;
      }

      return result;
    }

    /// <summary>
    /// Adds one hidden spacer per upper header level, all with the leaf's width and the first
    /// report column's caption style, so ungrouped columns align with grouped ones.
    /// </summary>
    private void AddEspecialBoxes(CPReportColumnCollection reportColumns, CPUserDefSNColumn column, CPUserDefSNColumnsList fullHeader) {
      int NumberOfBoxesAbove = fullHeader.Count - 1;

      List<HtmlTextBox> htmlBoxList = new List<HtmlTextBox>();
      CPReportColumn geometryColumn = new CPReportColumn();

      for (int _i = 0; _i < NumberOfBoxesAbove; _i++) {
        HtmlTextBox htmlBox = new HtmlTextBox();
        CPReportColumn.CopyPropertyStyle(reportColumns[0].Caption.Style, htmlBox.Style);
        htmlBox.Size = new SizeU(new Telerik.Reporting.Drawing.Unit(column.Width, Telerik.Reporting.Drawing.UnitType.Mm), geometryColumn.Cell.Height);
        htmlBox.Visible = false;
        htmlBoxList.Add(htmlBox);
        SetBorderTop(htmlBox);
      }

      foreach (HtmlTextBox b in htmlBoxList) {
        reportColumns.Find(x => x.PropertyValue.Equals(column.PropertyValue)).AditionalBoxesAbove.Add(b);
      }
    }
  }
}
