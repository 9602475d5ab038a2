/*
 * Builds and annotates one sheet model per listed lot of a lot-plan block. ExecuteSheetCreation
 * sets up the shared state (levels, drawing scale, clip offset, text styles, label margins) and
 * then calls CreateSheetModel for each lot, reactivating the map model first. For a lot, its
 * chained boundary elements give its extents and an outward parallel copy that serves as the clip
 * shape. A scale is chosen to fit the lot and its margins into the style's viewport, and an edited
 * temporary copy of a print-preparation XML batch is run by key-in. Map points are then converted
 * to sheet points to clip the reference and to place neighbor names and side texts.
 */
using System.Collections.Generic;
using CPMath = SysaNix.CPMath;
using Microsoft.VisualBasic;
using CPGraphic;
using LotPlan = CPGraphic.Document.CPLotPlan;
using Lot = TortaTix.GeoReferencing.CPLot;
using CPStyleSheetStyle = CPGraphic.Style.CPStyleSheetStyle;
using Settings = CPGraphic.Document.Settings.CPLotPlanSettings;
using Bentley.Interop.MicroStationDGN;
using System.Xml;
using TortaTix;
using SysaNix;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Support;
using Bentley.MicroStation.InteropServices;
using TortaTix.Point;
using System.IO;
using TortaTix.General;
using TortaTix.BasicObjects;
using TortaTix.GeoReferencing;
using System.Globalization;
using CPGraphic.Document;
using System;
using System.Linq;

namespace Bentley.topoGRAPH.LotPlan
{
  public partial class TGLotsSheetCreation
  {
    /// <summary>
    /// Document that holds the lot plans; every lot, block and setting lookup in this class goes
    /// through it together with LotPlanIdx and blockIdx.
    /// </summary>
    public CPGraphDoc CurrentDrawingDoc { get; set; }
    public int LotPlanIdx { get; set; }
    /// <summary>
    /// Re-read on each access from CurrentDrawingDoc and LotPlanIdx, unlike LotPlan, which is
    /// captured once in the constructor.
    /// </summary>
    public Settings LotPlanSettings => CurrentDrawingDoc.LotPlans[LotPlanIdx].LotPlanSettings;
    public CPLotPlan LotPlan { get; set; }
    /// <summary>
    /// Indexes into the block's Lots collection. CreateSheetModel receives a position in this list,
    /// not a lot index.
    /// </summary>
    List<int> lotList;
    /// <summary>
    /// Annotation scale of the map model, set by GetDrawingScale. Text-based sizes are divided by
    /// it to get map units, and drawingScale / sheet scale is the fallback map-to-sheet factor.
    /// </summary>
    double drawingScale;
    #region FieldToGetLotMaxMin
    /// <summary>
    /// Extents of the lot being processed, rewritten by GetLotMaxMin at the start of
    /// CreateSheetModel and read by GetSheetModelScale and for the lot center.
    /// </summary>
    double lotXMin = 0, lotYMin = 0, lotXMax = 0, lotYMax = 0;
    #endregion
    #region FieldsToGetClipBoundsMaxMin;
    /// <summary>
    /// Extents of the clip shape built at model scale 1.0. GetSheetModelScale uses their excess
    /// over the lot extents as the per-unit-scale clip margin.
    /// </summary>
    double clipBoundsXMin, clipBoundsYMin, clipBoundsXMax, clipBoundsYMax;
    #endregion
    /// <summary>
    /// Level named after the map model plus "_ClipBounds". Clip shapes are placed on it, and its
    /// display is switched off in the map model and in each sheet attachment.
    /// </summary>
    Level cliplevel;
    /// <summary>
    /// Boundary elements of all lots in the block, with a side shared by two lots kept once; filled
    /// by CreateLotsElementList.
    /// </summary>
    List<Element> blockLotsEleList;
    /// <summary>
    /// Neighbor-name positions for the current lot, in map coordinates, offset from the shared
    /// side; converted to sheet points only when drawn.
    /// </summary>
    List<LotNumberPosition> neighborSMPtList;
    /// <summary>
    /// MinIndicativeLength / 100. Multiplied by the model scale, it gives the distance between the
    /// lot outline and its clip shape.
    /// </summary>
    double clipBoundsOffSet;
    /// <summary>
    /// Distance of a neighbor name from the shared side. It is recomputed in map units before each
    /// lot, read unscaled by GetSheetModelScale, and then multiplied by the sheet scale in
    /// CreateSheetModel.
    /// </summary>
    double neighborNumberDMOffSet;
    /// <summary>
    /// Style for neighbor lot names, taken from the settings or from the "TG" style; it is also
    /// used to measure the name circles.
    /// </summary>
    TextStyle neighborLotTextStyle;
    double neighborLotTextStyleHeight = 0.0d;
    double neighborLotTextStyleWidth = 0.0d;
    /// <summary>
    /// Style for azimuth, distance, radius and length texts. Its height stays 0 when none of these
    /// is shown, which removes the text margin in ExecuteSheetCreation and the label offset in
    /// GetSidesInfo.
    /// </summary>
    TextStyle sideInfosTextStyle;
    double sideInfosTextStyleHeight = 0.0d;
    double sideInfosTextStyleWidth = 0.0d;
    /// <summary>
    /// Circle radius drawn around neighbor names. 0 means no circle; CreateSheetModel converts it
    /// to sheet units before DrawNeighborsLotNumber reads it.
    /// </summary>
    double neighborLotCircleRadius;
    /// <summary>
    /// Decimal places passed to CPMath.Fix and to CPArc.CheckPointInArcLimit in the arc-neighbor
    /// tests.
    /// </summary>
    int decimalPrec;
    /// <summary>
    /// Distance tolerance for point equality, collinearity and overlap tests; set to 0.00001 in
    /// ExecuteSheetCreation.
    /// </summary>
    double tolerance;
    /// <summary>
    /// Sheet styles read at the start of ExecuteSheetCreation; searched by name for the template
    /// and viewport size.
    /// </summary>
    List<CPStyleSheetStyle> styleSheets;
    /// <summary>
    /// Block of the lot plan whose lots are processed; -1 until the constructor sets it.
    /// </summary>
    int blockIdx = -1;
    /// <summary>
    /// Maps each created sheet model name to "&lt;block&gt;_&lt;lot&gt;". A value already present
    /// is not added again.
    /// </summary>
    Dictionary<string, string> sheetModelNameLotName = new Dictionary<string, string>();
    /// <summary>
    /// Level active on entry, or the "TG" level if none was. It is reactivated after each clip
    /// shape so annotations do not land on the clip level.
    /// </summary>
    Level currentActiveLevel;
    Bentley.Interop.MicroStationDGN.Application ComApp => Bentley.MicroStation.InteropServices.Utilities.ComApp;
    /// <summary>
    /// Map model holding the lots. It is found by the active model's name at start and matched by
    /// name against the sheet's attachments.
    /// </summary>
    private ITGModel Model { get; set; }
    /// <summary>
    /// Side label data for the current lot, rebuilt by GetSidesInfo and drawn by
    /// CreateSideDimensionsText.
    /// </summary>
    List<LotSidesInfoData> sideInfosList;
    /// <summary>
    /// Circle radius, in map units, for the longest lot name in the block; it sizes the label
    /// margins and the sheet scale.
    /// </summary>
    double majorDMRadius;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="drawingDoc">Document with lot</param>
    /// <param name="idxLotPlan">Index of lotPlan</param>
    /// <param name="idxBlock">Index of block</param>
    /// <param name="listLot">List of lot index</param>
    public TGLotsSheetCreation(CPGraphDoc drawingDoc, int idxLotPlan, int idxBlock, List<int> listLot)
    {
      // Model is resolved later from the active model in ExecuteSheetCreation or GetDrawingScale.
      Model = null;
      this.CurrentDrawingDoc = drawingDoc;
      // The lot plan is fetched here with idxLotPlan, so an out-of-range index fails at
      // construction.
      LotPlan = drawingDoc.LotPlans[idxLotPlan];
      LotPlanIdx = idxLotPlan;
      blockIdx = idxBlock;
      lotList = listLot;
    }

    /// <summary>
    /// Execute sheet creation
    /// </summary>
    public void ExecuteSheetCreation(ref Janus.Windows.EditControls.UIProgressBar progressBar)
    {
      // Cleared on each run so sheet names from an earlier run do not suppress new entries.
      sheetModelNameLotName = new Dictionary<string, string>();
      styleSheets = TGUtilities.ReadSheetStyles(CurrentDrawingDoc);
      // The model active when the run starts is taken as the map model; each lot's elements are
      // looked up by ID in it.
      Model = TGApplicationBase.Instance.ModelManager.FindModel(MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);

      currentActiveLevel = LevelHelper.GetActiveLevel(ComApp.ActiveDesignFile);
      // With no active level, the first level named "TG" is activated and the user is warned.
      if (currentActiveLevel == null)
      {
        foreach (Level level in ComApp.ActiveDesignFile.Levels)
        {
          if (level.Name == "TG")
          {
            level.IsActive = true;
            currentActiveLevel = level;
            CPUserMessage.Show(LotPlanStrings.CurrentLevelChangedToTG, MessageType.Warning);
            break;
          }
        }
      }

      // Without an active level to return to, nothing is created.
      if (currentActiveLevel == null)
        return;

      string clipBoundLevelName = Model.Name + "_ClipBounds";

      // Create level to clip bound
      cliplevel = LevelHelper.CreateLevel(ComApp.ActiveDesignFile, clipBoundLevelName);
      // Clip level is made active here; currentActiveLevel takes over again after each lot's clip
      // shape is added and at the end.
      cliplevel.IsActive = true;

      // Precision
      decimalPrec = 5;
      // Matches decimalPrec: 5 decimals, i.e. 0.00001.
      tolerance = 0.00001;

      drawingScale = GetDrawingScale();

      // Example: MinIndicativeLength 0.5 gives 0.005; a 1:100 sheet then offsets the clip shape
      // 0.5 from the lot.
      clipBoundsOffSet = LotPlanSettings.MinIndicativeLength / 100.0;

      // Text style to show number lot
      MsdTextJustification originalJustification;
      // Saved because CreateNeighborTextStyle and DrawNeighborsLotNumber set the active
      // justification to center-center; restored after the loop.
      originalJustification = MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle.Justification;

      // No circle until a lot with neighbors sets a radius in CreateSheetModel.
      neighborLotCircleRadius = 0;

      // Must run before any per-lot work; it reads every lot in the block by element ID from the
      // active (map) model.
      CreateLotsElementList();

      if (LotPlanSettings.ShowLotNumber)
        CreateNeighborTextStyle();

      // Side text style is loaded only when one of the side labels is shown; otherwise its height
      // stays 0.
      if (LotPlanSettings.ShowAziDistInSmartLines || LotPlanSettings.ShowRadiusInCurve || LotPlanSettings.ShowLengthInCurve)
        CreateSidesInfoTextStyles();

      // Computed once for the whole block so every sheet uses the same name-circle margin.
      majorDMRadius = NumberCircleMaxRadius();

      for (int i = 0; i < lotList.Count; i++)
      {
        // Creating a sheet leaves the new sheet model active, so the map model is reactivated
        // before the next lot's elements are looked up.
        TGApplicationBase.Instance.ModelManager.SetActive(Model);
        int lotIdx = lotList[i];

        CPLotCollection lots = CurrentDrawingDoc.LotPlans[LotPlanIdx].Blocks[blockIdx].Lots;
        Lot lot = lots[lotIdx];

        // Margin starts at half the clip offset. Example: clip offset 0.005, side text height
        // 0.002, majorDMRadius 0.001 gives max(0.0025, 0.004 + 0.0015) = 0.0055.
        double minCalcValue = clipBoundsOffSet / 2;

        if (sideInfosTextStyleHeight > 0)
          minCalcValue = Math.Max(minCalcValue, (sideInfosTextStyleHeight * 2.0) + (majorDMRadius * 1.5));

        // Reassigned on every pass because CreateSheetModel multiplies it by that lot's sheet
        // scale.
        neighborNumberDMOffSet = Math.Max(minCalcValue, (majorDMRadius * 1.5));

        CreateSheetModel(i);
      }

      // Restore the map model and original level so the user returns to where the run began.
      MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle.Justification = originalJustification;
      TGApplicationBase.Instance.ModelManager.SetActive(Model);

      currentActiveLevel.IsActive = true;

      // Level name is quoted so a name with spaces stays one argument of the key-in.
      string cmd = string.Format("LEVEL SET DISPLAY OFF   {0}{1}{2}", "\"", cliplevel.Name, "\"");
      ComApp.CadInputQueue.SendKeyin(cmd);
    }

    string GetRename(Dictionary<string, ITGModel> models, string name) => name + "_01";

    void RemoveElementsFromLevel(Level level)
    {
      ElementScanCriteria sc = new ElementScanCriteria();
      sc.IncludeOnlyVisible();
      sc.ExcludeAllLevels();
      sc.IncludeLevel(level);
      ElementEnumerator enumerator = ComApp.ActiveModelReference.Scan(sc);
      while (enumerator.MoveNext())
      {
        if (enumerator.Current.Level.Name == level.Name)
          ComApp.ActiveModelReference.RemoveElement(enumerator.Current);
      }
    }

    /// <summary>
    /// Creates the sheet model of a lot
    /// </summary>
    /// <param name="idxLot">Index in the lot list.</param>
    public void CreateSheetModel(int idxLot)
    {
      // idxLot is the position in lotList; lotList[idxLot] is the lot's index in the block.
      CPLot lot = CurrentDrawingDoc.LotPlans[LotPlanIdx].Blocks[blockIdx].Lots[lotList[idxLot]];

      // Boundary elements are fetched by ID from the active model, which must be the map model at
      // this point.
      List<Element> lotElements = GetLotElements(lot);

      // Extents feed the lot center and GetSheetModelScale.
      GetLotMaxMin(lotElements, ref lotXMin, ref lotYMin, ref lotXMax, ref lotYMax);

      ComplexShapeElement clipBoundsCSE;
      // Same list, passed by ref: GetReferenceClipShape may reverse its order to clockwise and
      // flattens it, and all later steps read this normalized list.
      List<Element> refLotElements = lotElements;
      // Unit-scale clip shape, used only for its extents; the real clip shape is built again once
      // the sheet scale is known.
      ComplexShapeElement clipBounds = GetReferenceClipShape(1.0, ref refLotElements, out clipBoundsCSE);
      GetClipBoundsMaxMin(clipBounds);

      double sheetVPWidth = 0.0;
      double sheetVPHeight = 0.0;
      string templateModelName = "";

      // Width and height come back swapped from the style; an unknown style leaves the template
      // name empty, and no sheet is created below.
      GetViewPortSizeAndTemplateNameFromStyleName(LotPlanSettings.SheetStyleName, ref templateModelName, ref sheetVPWidth, ref sheetVPHeight);

      int scale = GetSheetModelScale(lot, sheetVPWidth, sheetVPHeight);

      // From here the neighbor offset is in map units at sheet scale, as used by
      // GetPoint3dListToNeighbors.
      neighborNumberDMOffSet *= scale;

      // A sheet is created only when the style maps to a template and its batch XML exists under
      // MS_GEOPRINTPREP_DIR.
      if (!string.IsNullOrEmpty(templateModelName))
      {
        string tempFile = CreateXmlFileFromTemplate(templateModelName);
        if (!string.IsNullOrEmpty(tempFile))
        {
          // Lower-left corner of the lot extents, the pivot for the rotation below; lotCenter is
          // the extents' midpoint.
          CPPoint3D selectedLotCenter = new CPPoint3D(lotXMin, lotYMin);
          CPPoint3D lotCenter = new CPPoint3D(new CPPoint3D((lotXMin + lotXMax) / 2.0, (lotYMin + lotYMax) / 2.0, 0.0));
          // Read from the temporary XML before UpdateXmlDocument changes it.
          CPPoint3D VPcenter = GetSheetViewPortCenterPoint(tempFile);
          double rotation = 0.0;

          // Rotation is 0, so lotCenter keeps its value; the rotation around the lower-left corner
          // only applies for a non-zero angle.
          lotCenter = lotCenter.Rotate(rotation * Math.PI / 180, selectedLotCenter, AxisId.zAxis);

          Point3d lotCenterPoint = lotCenter.ToPoint3D();
          Point3d sheetVPCenterPoint = VPcenter.ToPoint3D();

          ComplexShapeElement srcShape;
          // Clip shape at the sheet scale: offset = clipBoundsOffSet * scale, e.g. 0.005 * 105 =
          // 0.525.
          ComplexShapeElement cseClip = GetReferenceClipShape(scale, ref refLotElements, out srcShape);
          if (cseClip != null)
          {
            // Offset sides are trimmed or extended to meet before the shape is added to the map
            // model on the clip level.
            PostProcessClipBoundary(ref cseClip, ref refLotElements);
            cseClip.Level = cliplevel;
            ComApp.ActiveModelReference.AddElement(cseClip);
            cseClip.Redraw(MsdDrawingMode.msdDrawingModeNormal);

            // Select point is the middle of the lot's first side; the accept point lies 0.01
            // outside it, as the reference-clip key-in expects.
            Point3d pointSelectLot = GetPointSelectLot(refLotElements);
            Point3d pointAtOutSideLot = GetPointAtOutSideLot(refLotElements, 0.01).ToPoint3D();

            Point3d refPointOnBounds = ComApp.Point3dFromXYZ(0, 0, 0);
            Point3d refPointOutBounds = ComApp.Point3dFromXYZ(0, 0, 0);
            // Same pair of points, taken on the clip shape's first side.
            GetReferenceAcceptPoints(cseClip, ref refPointOnBounds, ref refPointOutBounds);

            Point3d sheetModelScaleLotSelectPoint = pointSelectLot;
            Point3d sheetModelScaleLotAcceptPoint = pointAtOutSideLot;
            Point3d sheetModelScaleRefSelectPoint = refPointOnBounds;
            Point3d sheetModelScaleRefAcceptPoint = refPointOutBounds;

            // Neighbor positions are gathered while the map model is still active, because
            // neighbor elements are fetched by ID.
            neighborSMPtList = GetPoint3dListToNeighbors(idxLot, refLotElements, lotCenter.ToPoint3D(), sheetVPCenterPoint);

            // The circle radius is taken from the current neighbors' longest name, divided by
            // drawingScale to get map units.
            if (neighborSMPtList.Count > 0 && LotPlanSettings.ShowLotNumber && LotPlanSettings.ShowCircleNumber)
              neighborLotCircleRadius = NeighborLotNumberCircleRadius() / drawingScale;

            GetSidesInfo(refLotElements, scale);

            // Runs the print-preparation batch. The code after it treats the active model as the
            // new sheet and its attachments as the map reference.
            CreateLotSheetModel(templateModelName, tempFile, lotCenter, rotation, scale);

            ITGModel model;
            model = TGApplicationBase.Instance.ModelManager.FindModel(MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);

            //get drawing master unit in relation to sheet model
            string attachName = "";
            // Fallback map-to-sheet factor, e.g. drawingScale 1 and scale 500 give 0.002; replaced
            // by ScaleMasterUnits of the attachment named after the map model.
            double scaleMasterUnits = drawingScale / scale;
            Attachment att;
            foreach (Attachment attachment in MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Attachments)
            {
              att = attachment;
              if (Model.Name == att.Name)
              {
                attachName = att.LogicalName;
                scaleMasterUnits = attachment.ScaleMasterUnits;
                break;
              }
            }

            // Map points become sheet points: offset from the lot center, scaled, then placed
            // around the viewport center.
            Point3d lotSelectSMPt = ConvertPointToSheetModel(sheetModelScaleLotSelectPoint, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);
            Point3d lotAcceptSMPt = ConvertPointToSheetModel(sheetModelScaleLotAcceptPoint, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);
            Point3d refSelectSMPt = ConvertPointToSheetModel(sheetModelScaleRefSelectPoint, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);
            Point3d refAcceptSMPt = ConvertPointToSheetModel(sheetModelScaleRefAcceptPoint, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);

            // Radius goes from map units at unit scale to sheet units: times the sheet scale, then
            // times the attachment factor.
            neighborLotCircleRadius = (neighborLotCircleRadius * scale) * scaleMasterUnits;

            PostProcessingSheetModel(refLotElements, cseClip, drawingScale, scale, lotSelectSMPt, lotAcceptSMPt, refSelectSMPt, refAcceptSMPt, lotCenterPoint, sheetVPCenterPoint);

            // Example: block "Q1" and lot "07" give "Q1_07".
            string sheetModelSubName = CurrentDrawingDoc.LotPlans[LotPlanIdx].Blocks[blockIdx].Name + "_" + lot.Name;
            if (!sheetModelNameLotName.ContainsValue(sheetModelSubName))
              sheetModelNameLotName.Add(MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name, sheetModelSubName);

            // Clip level was active since ExecuteSheetCreation; annotations go on the original
            // level instead.
            currentActiveLevel.IsActive = true;
            if (neighborSMPtList.Count > 0)
              DrawNeighborsLotNumber(scaleMasterUnits, neighborSMPtList, lotCenter.ToPoint3D(), VPcenter.ToPoint3D());

            CreateSideDimensionsText(scaleMasterUnits, lotCenter.ToPoint3D(), VPcenter.ToPoint3D());

            // Hides the clip level inside this sheet's attachment, addressed through its logical
            // name.
            string cmd = string.Format("LEVEL SET DISPLAY OFF file:{0} {1}{2}{3}", attachName, "\"", cliplevel.Name, "\"");
            ComApp.CadInputQueue.SendKeyin(cmd);
          }
        }
      }
    }

    /// <summary>
    /// Places each neighbor's name, centered, at its converted sheet point, with an unfilled circle
    /// of neighborLotCircleRadius around it when that radius is non-zero.
    /// </summary>
    void DrawNeighborsLotNumber(double scaleMasterUnits, List<LotNumberPosition> neighborSMPtList, Point3d lotCenter, Point3d VPCenter)
    {
      Matrix3d identityMatrix = ComApp.Matrix3dIdentity();

      if (LotPlanSettings.ShowLotNumber)
      {
        foreach (LotNumberPosition neighborPos in neighborSMPtList)
        {
          Point3d sheetModelScaleTextPt = ConvertPointToSheetModel(neighborPos.Position, scaleMasterUnits, lotCenter, VPCenter);
          TextElement neighborLotText = ComApp.CreateTextElement1(null, neighborPos.LotName, sheetModelScaleTextPt, identityMatrix);

          neighborLotText.TextStyle = neighborLotTextStyle;
          // Active justification is set as well as the element's style justification so the text
          // is centered on the point.
          Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
          neighborLotText.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;

          ComApp.ActiveModelReference.AddElement(neighborLotText);

          if (neighborLotCircleRadius != 0)
          {
            EllipseElement circle = ComApp.CreateEllipseElement2(null, sheetModelScaleTextPt, neighborLotCircleRadius, neighborLotCircleRadius, Bentley.MicroStation.InteropServices.Utilities.ComApp.Matrix3dIdentity(), MsdFillMode.msdFillModeNotFilled);
            ComApp.ActiveModelReference.AddElement(circle);
          }
        }
      }
    }

    /// <summary>
    /// drawingScale here receives the sheet scale. The temporary XML is deleted in the finally
    /// block whether the batch runs, returns early or throws; a failed delete only shows a warning.
    /// </summary>
    void CreateLotSheetModel(string templateModelName, string xmlFilePath, CPPoint3D centerPoint, double rotationInDegrees, double drawingScale)
    {
      try
      {
        if (string.IsNullOrEmpty(xmlFilePath))
          return;
        // The batch key-in is sent only after the seed model, viewport scale, rotation and origin
        // were written into the XML.
        if (!UpdateXmlDocument(xmlFilePath, templateModelName, centerPoint, rotationInDegrees, drawingScale))
          return;

        string cmd = "printpreparation workflow runbatch " + xmlFilePath;
        ComApp.CadInputQueue.SendKeyin(cmd);
      }
      finally
      {
        try
        {
          File.Delete(xmlFilePath);
        }
        catch (System.Exception)
        {
          CPUserMessage.Show(LotPlanStrings.ErrorDeletingTempFile, MessageType.Warning);
        }
      }
    }

    /// <summary>
    /// Returns the reference clip shape making a copy of the map model data and offsetting it from the map.
    /// </summary>
    /// <param name="modelScale">Model scale.</param>
    /// <param name="csElement">The complex element of the map.</param>
    /// <returns>The complex element of the reference clip shape.</returns>
    ComplexShapeElement GetReferenceClipShape(double modelScale, ref List<Element> lotElements, out ComplexShapeElement csElement)
    {
      // No boundary elements: both the clip shape and the lot shape come back null.
      if (lotElements.Count == 0)
      {
        csElement = null;
        return null;
      }

      // Counter-clockwise traverses are reversed so that every lot runs clockwise, as lots are
      // stored. GetPointAtOutSideLot offsets to the left of the first element, and the parallel
      // copy relies on that side being the outside.
      ParcelSense sense = TGUtilities.GetTraverseSense(lotElements);
      if (sense == ParcelSense.CounterClockwise)
        TGUtilities.ReverseTraverseSense(ref lotElements);

      // Elements are flattened before chaining them into a complex shape.
      TGUtilities.FlattenListElement(lotElements);

      ChainableElement[] chainable = new ChainableElement[lotElements.Count];

      for (int i = 0; i < lotElements.Count; i++)
        chainable[i] = lotElements[i].AsChainableElement();

      // The lot outline as one closed shape; returned through csElement.
      csElement = ComApp.CreateComplexShapeElement1(ref chainable, MsdFillMode.msdFillModeNotFilled);
      // Offset scales with the model scale, so the gap grows with the sheet scale.
      double offsetDistance = clipBoundsOffSet * modelScale;
      // A point this far outside the first side tells the parallel copy which side and how far to
      // offset.
      CPPoint3D externalPoint = GetPointAtOutSideLot(lotElements, offsetDistance);
      externalPoint.Z = 0.0;

      ComplexShapeElement referenceClipShape = null;
      uint csDescrP = (uint)csElement.MdlElementDescrP(false);
      // The parallel copy is made through the external point with normal (0, 0, 1); a zero
      // descriptor means no copy and the method returns null.
      uint outputEdp = Core.Utilities.MdlCopyParallel(csDescrP, externalPoint, 0.0, new CPPoint3D(0, 0, 1));
      if (outputEdp != 0)
        referenceClipShape = (ComplexShapeElement)ComApp.MdlCreateElementFromElementDescrP((int)outputEdp);

      return referenceClipShape;
    }

    /// <summary>
    /// Walks the clip shape's sides in order, moves each pair of neighbours to their extended
    /// intersection, closes the last side onto the first, rebuilds arcs from their matching lot
    /// arcs, and replaces cseClip with a new shape. It assumes sides and lotElements line up by
    /// index.
    /// </summary>
    void PostProcessClipBoundary(ref ComplexShapeElement cseClip, ref List<Element> lotElements)
    {
      // intersect first and last segment
      ElementEnumerator enumerator = cseClip.AsComplexElement().GetSubElements();
      // firstEle holds the previous side, lastEle keeps the very first side for the closing pair.
      Element firstEle = null;
      Element currEle = null;
      Element lastEle = null;
      List<Element> newCSElementList = new List<Element>();
      int i = 0;
      while (enumerator.MoveNext())
      {
        currEle = enumerator.Current;
        i++;
        if (firstEle == null)
        {
          firstEle = enumerator.Current;
          lastEle = firstEle;
        }
        else
        {
          // Example with sides A, B, C: at i = 2 A and B are joined and A is stored with lot index
          // 0; at i = 3 B and C are joined and B is stored with index 1.
          PostProcessElements(ref firstEle, ref currEle);

          if (i >= 2)
          {
            if (firstEle.IsArcElement())
              RedefineArc(ref firstEle, lotElements, i - 2);

            newCSElementList.Add(firstEle);
          }

          firstEle = currEle;
        }
      }

      // Closing pair: the last side's end and the first side's start are moved to their
      // intersection.
      PostProcessElements(ref firstEle, ref lastEle);

      if (firstEle.IsArcElement())
      {
        // The last side matches lot element i - 1, e.g. index 2 of three.
        RedefineArc(ref firstEle, lotElements, i - 1);
        ArcElement arc = firstEle.AsArcElement();
      }

      newCSElementList.Add(firstEle);

      if (lastEle.IsArcElement())
        RedefineArc(ref lastEle, lotElements, 0);

      // Slot 0 is overwritten because the closing intersection changed the first side's start
      // after it was stored.
      newCSElementList[0] = lastEle;

      ChainableElement[] chainable = new ChainableElement[newCSElementList.Count];
      for (int j = 0; j < newCSElementList.Count; j++)
        chainable[j] = newCSElementList[j].AsChainableElement();

      cseClip = ComApp.CreateComplexShapeElement1(ref chainable, MsdFillMode.msdFillModeNotFilled);
    }

    /// <summary>
    /// Rebuilds the clip arc as a three-point arc through its own start and end, with its middle
    /// point on the ray from the lot arc's center through the lot arc's chord midpoint, at the clip
    /// arc's radius. Non-arc pairs are left unchanged.
    /// </summary>
    void RedefineArc(ref Element ele, List<Element> lotElements, int idx)
    {
      if (lotElements[idx].IsArcElement() && ele.IsArcElement())
      {
        ArcElement cseArcEle = ele.AsArcElement();
        ArcElement arcEle = lotElements[idx].AsArcElement();
        CPPoint3D isCPoint3D = new CPPoint3D((arcEle.StartPoint.X + arcEle.EndPoint.X) / 2, (arcEle.StartPoint.Y + arcEle.EndPoint.Y) / 2, 0);
        CPPoint3D centerPoint = arcEle.CenterPoint.ToCPPoint3D();
        CPAzimuth azi = new CPAzimuth(centerPoint, isCPoint3D);
        Point3d newEndPoint = (new CPPoint3D(centerPoint, azi.Radian, cseArcEle.PrimaryRadius)).ToPoint3D();

        ele = ComApp.CreateArcElement3(null, cseArcEle.StartPoint, newEndPoint, cseArcEle.EndPoint);
      }
    }

    /// <summary>
    /// Finds the intersection of the two sides, extended as needed (up to 5 iterations, tolerance
    /// 0.001), using their start points as hints. Only a return code of 0 moves the shared ends;
    /// otherwise the sides stay as they were.
    /// </summary>
    void PostProcessElements(ref Element prvEle, ref Element currEle)
    {
      uint prvDescrP = (uint)prvEle.MdlElementDescrP(false);
      uint currDescrP = (uint)currEle.MdlElementDescrP(false);

      CPPoint3D isCPoint3D = new CPPoint3D();
      const int MAXITER = 5;
      const double TOLERANCE = 0.001;
      CPPoint3D prvStart = prvEle.AsChainableElement().StartPoint.ToCPPoint3D();
      CPPoint3D currEnd = currEle.AsChainableElement().StartPoint.ToCPPoint3D();
      CPPoint3D currStart = currEle.AsChainableElement().StartPoint.ToCPPoint3D();

      int returnCode = Core.Utilities.mdlIntersectClosestBetweenExtendedElms(isCPoint3D, prvDescrP, currDescrP, MAXITER,
          TOLERANCE, prvStart, currEnd, currStart);
      if (returnCode == 0)
        ExecutePostProcessElements(ref prvEle, isCPoint3D, ref currEle);

    }

    /// <summary>
    /// Dispatches on the pair's types; any element that is not a line is handled as an arc. The
    /// result is the helper's return value.
    /// </summary>
    bool ExecutePostProcessElements(ref Element prvEle, CPPoint3D isCPoint3D, ref Element currEle)
    {
      bool ret = false;
      Point3d isPoint = isCPoint3D.ToPoint3D();
      if (prvEle.IsLineElement())
      {
        LineElement prvLineElement = prvEle.AsLineElement();

        if (currEle.IsLineElement())
        {
          LineElement currLineElement = currEle.AsLineElement();
          ret = PostProcessElementsLineLine(ref prvLineElement, isPoint, ref currLineElement);
        }
        else
        {
          ArcElement currArcElement = currEle.AsArcElement();
          ret = PostProcessElementsLineArc(ref prvLineElement, isPoint, ref currArcElement);
        }

        prvEle.AsLineElement();
      }
      else
      {
        ArcElement prvArcElement = prvEle.AsArcElement();

        if (currEle.IsLineElement())
        {
          LineElement currLineElement = currEle.AsLineElement();
          ret = PostProcessElementsArcLine(ref prvArcElement, isPoint, ref currLineElement);
        }
        else
        {
          ArcElement currArcElement = currEle.AsArcElement();
          ret = PostProcessElementsArcArc(ref prvArcElement, isPoint, ref currArcElement);
        }

      }

      return ret;
    }

    bool PostProcessElementsLineLine(ref LineElement line1, Point3d isPoint, ref LineElement line2)
    {
      // Vertex 1 is the first line's end and vertex 0 the second line's start, so both now meet at
      // the intersection.
      VertexList vertex = line1.AsVertexList();
      vertex.ModifyVertex(1, ref isPoint);

      vertex = line2.AsVertexList();
      vertex.ModifyVertex(0, ref isPoint);

      return true;
    }

    bool PostProcessElementsLineArc(ref LineElement line, Point3d isPoint, ref ArcElement arc)
    {
      // The line ends and the arc starts at the intersection.
      VertexList vertex = line.AsVertexList();
      vertex.ModifyVertex(1, ref isPoint);
      MoveArcStart(arc, isPoint);
      return true;
    }

    bool PostProcessElementsArcLine(ref ArcElement arc, Point3d isPoint, ref LineElement line)
    {
      // The arc ends and the line starts at the intersection.
      MoveArcEnd(arc, isPoint);
      VertexList vertex = line.AsVertexList();
      vertex.ModifyVertex(0, ref isPoint);
      return true;
    }

    bool PostProcessElementsArcArc(ref ArcElement arc1, Point3d isPoint, ref ArcElement arc2)
    {
      MoveArcEnd(arc1, isPoint);
      MoveArcStart(arc2, isPoint);
      return true;
    }

    /// <summary>The arc starts at the point (on its circle); its end stays.</summary>
    static void MoveArcStart(ArcElement arc, Point3d point)
    {
      // End angle is fixed first. Example: start 0, sweep pi/2, point at pi/4 gives start pi/4 and
      // sweep pi/4.
      double end = arc.StartAngle + arc.SweepAngle;
      double start = Math.Atan2(point.Y - arc.CenterPoint.Y, point.X - arc.CenterPoint.X);
      arc.StartAngle = start;
      arc.SweepAngle = SweepWithSign(end - start, arc.SweepAngle);
    }

    /// <summary>The arc ends at the point (on its circle); its start stays.</summary>
    static void MoveArcEnd(ArcElement arc, Point3d point)
    {
      // Start stays. Example: start 0, sweep pi/2, point at 0.6 pi gives sweep 0.6 pi.
      double end = Math.Atan2(point.Y - arc.CenterPoint.Y, point.X - arc.CenterPoint.X);
      arc.SweepAngle = SweepWithSign(end - arc.StartAngle, arc.SweepAngle);
    }

    /// <summary>The sweep brought into (0, 2pi) with the sense of the arc's former sweep.</summary>
    static double SweepWithSign(double sweep, double formerSweep)
    {
      while (sweep <= -2 * Math.PI) sweep += 2 * Math.PI;
      while (sweep >= 2 * Math.PI) sweep -= 2 * Math.PI;
      // Sign follows the former sweep. Example: raw -pi/2 with a positive former sweep becomes
      // 3pi/2; a zero sweep stays 0.
      if (formerSweep >= 0 && sweep < 0) sweep += 2 * Math.PI;
      if (formerSweep < 0 && sweep > 0) sweep -= 2 * Math.PI;
      return sweep;
    }

    void PostProcessingSheetModel(List<Element> lotElements, ComplexShapeElement clipBounds, double drawingScale, double sheetModelScale,
        Point3d lotSelectSMPt, Point3d lotAcceptSMPt, Point3d refSelectSMPt, Point3d refAcceptSMPt, Point3d lotCenter, Point3d VPCenter)
    {
      // The reference clip key-in takes the clip shape first (on it, then outside), and then the
      // reference to clip, on the lot it shows (on its side, then outside). All four points must
      // already be in sheet-model coordinates.
      ComApp.CadInputQueue.SendKeyin("REFERENCE CLIP BOUNDARY");
      ComApp.CadInputQueue.SendDataPoint(refSelectSMPt);
      ComApp.CadInputQueue.SendDataPoint(refAcceptSMPt);
      ComApp.CadInputQueue.SendDataPoint(lotSelectSMPt);
      ComApp.CadInputQueue.SendDataPoint(lotAcceptSMPt);

      // Returns to the default command so the clip command does not wait for more points.
      MicroStation.InteropServices.Utilities.ComApp.CommandState.StartDefaultCommand();
    }

    /// <summary>
    /// Calculates an XY point at the sheet model in decimal meters relative to point at the map model.
    /// </summary>
    /// <param name="dmPt">Point at the map model in meters.</param>
    /// <param name="scaleFactor">Scale factor applied.</param>
    Point3d ConvertPointToSheetModel(Point3d dmPt, double scaleFactor, Point3d lotCenter, Point3d VPCenter)
    {
      // Example: map point (1100, 2050), lot center (1000, 2000), factor 0.002 and viewport center
      // (0.3, 0.2) give (0.5, 0.3); Z is always 0.
      double x = dmPt.X - lotCenter.X;
      double y = dmPt.Y - lotCenter.Y;

      return ComApp.Point3dFromXYZ(VPCenter.X + scaleFactor * x, VPCenter.Y + scaleFactor * y, 0);
    }

    /// <summary>
    /// Takes the first style with this name. ABNT sheets are stored as "TG-A0" to "TG-A4" and
    /// renamed to "ABNT A0" and so on to match the template model; with no match the name is "" and
    /// the sizes are left as passed.
    /// </summary>
    public void GetViewPortSizeAndTemplateNameFromStyleName(string styleName, ref string templateModelName, ref double sheetVPWidth, ref double sheetVPHeight)
    {
      templateModelName = "";
      foreach (CPStyleSheetStyle sheet in styleSheets)
      {
        if (sheet.Name == styleName)
        {
          //width and length are inverted!
          sheetVPWidth = sheet.Height;
          sheetVPHeight = sheet.Width;
          templateModelName = 	sheet.Name;
          if (sheet.Name == "TG-A0" || sheet.Name == "TG-A1" || sheet.Name == "TG-A2" || sheet.Name == "TG-A3" || sheet.Name == "TG-A4")
          {
            templateModelName = templateModelName.Replace("TG-", "ABNT ");
          }
          break;
        }
      }
    }

    public void GetViewPortSizeFromScale(double sheetScaleModel, ref double sheetVPWidth, ref double sheetVPHeight)
    {
    }

    /// <summary>
    /// Finds the first style whose width and height both match within 0.00001, with no swap, and
    /// applies the same "TG-" to "ABNT " renaming; returns "" when none matches.
    /// </summary>
    public string GetTemplateModelNameFromViewportSize(double unscaledWidthInMeters, double unscaledHeightInMeters)
    {
      foreach (CPStyleSheetStyle sheet in styleSheets)
      {
        if (TGUtilities.EqualsWithinTolerance(unscaledWidthInMeters, sheet.Width, 0.00001) &&
            TGUtilities.EqualsWithinTolerance(unscaledHeightInMeters, sheet.Height, 0.00001))
        {
          string name = sheet.Name;
          if (sheet.Name == "TG-A0" || sheet.Name == "TG-A1" || sheet.Name == "TG-A2" || sheet.Name == "TG-A3" || sheet.Name == "TG-A4")
          {
            name = name.Replace("TG-", "ABNT ");
          }
          return name;
        }
      }

      return "";
    }

    double GetDrawingScale()
    {
      // Model is resolved from the active model when ExecuteSheetCreation has not done it yet.
      if (Model == null)
      {
        Model = TGApplicationBase.Instance.ModelManager.FindModel(MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);
      }
      //factor does not consider model scale
      return Model.AnnotationScale;
    }

    int GetSheetModelScale(CPLot lot, double sheetVPWidth, double sheetVPHeight)
    {
      // First estimate: lot extents plus the label margin on each side, over the viewport less
      // 0.01. Example: lot 40 x 28, margin 0.007, viewport 0.4 x 0.3 after the subtraction gives
      // max(100.035, 93.38) = 100.
      double offset = neighborNumberDMOffSet + majorDMRadius;

      double width = lotXMax - lotXMin;
      double height = lotYMax - lotYMin;

      width += 2 * offset;
      height += 2 * offset;

      double xScale = width / (sheetVPWidth - 0.01);
      double yScale = height / (sheetVPHeight - 0.01);

      double loopOffset = (int)CPMath.Fix(Math.Max(xScale, yScale), 0);

      width = lotXMax - lotXMin;
      height = lotYMax - lotYMin;

      // Clip extents minus lot extents at unit scale; for a rectangular lot with offset 0.005 this
      // is 0.01.
      double xDifference = (clipBoundsXMax - clipBoundsXMin) - width;
      double yDifference = (clipBoundsYMax - clipBoundsYMin) - height;

      double maxDifference = Math.Max(xDifference, yDifference);

      // Loop runs until two estimates differ by less than 5, or up to six passes. Continuing the
      // example: margin max(0.01, 0.007) * 100 = 1 gives 105; the next pass gives 105.25, so 105
      // is kept.
      double imprecision = 5.0;
      int count = 0;

      // loop to find the same precision as the automatic way of gettng the scale model
      while (true)
      {
        // we must consider the difference between the bounds and the lot
        offset = maxDifference * loopOffset;
        // Both margins grow linearly with the scale, which is why the scale is searched
        // iteratively.
        offset = Math.Max(offset, neighborNumberDMOffSet * loopOffset + (majorDMRadius * loopOffset));

        xScale = (width + (2 * offset)) / (sheetVPWidth - 0.01);
        yScale = (height + (2 * offset)) / (sheetVPHeight - 0.01);

        double preciseLoopOffset = (int)CPMath.Fix(Math.Max(xScale, yScale), 0);

        if (Math.Abs(preciseLoopOffset - loopOffset) < imprecision)
        {
          loopOffset = preciseLoopOffset;
          break;
        }
        else if (count == 5)
        {
          break;
        }

        count++;
        loopOffset = preciseLoopOffset;
      }

      // Adjust the modul
      if (LotPlanSettings.AdjustScale)
      {
        // Rounded up to the next multiple, even an exact one: 105 with step 50 gives 150, and 150
        // would give 200.
        loopOffset = ((int)(loopOffset / LotPlanSettings.ScaleToAdjust) + 1) * LotPlanSettings.ScaleToAdjust;
      }

      return (int)loopOffset;
    }

    double CalcScale(double lotWidth, double lotHeight, double sheetVPWidth, double sheetVPHeight)
    {
      double scale1 = lotWidth / sheetVPWidth;
      double scale2 = lotHeight / sheetVPHeight;
      double newscale = (int)(CPMath.Fix(Math.Max(scale1, scale2), 0));
      return newscale;
    }

    string CreateXmlFileFromTemplate(string templateModelName)
    {
      // Without MS_GEOPRINTPREP_DIR no sheet can be built, and null makes CreateSheetModel skip
      // the lot.
      if (!ComApp.ActiveWorkspace.IsConfigurationVariableDefined("MS_GEOPRINTPREP_DIR"))
        return null;

      // Example: "ABNT A3" becomes "ABNT_A3.xml" in the BatchXML folder.
      string sheetFileName = templateModelName.Replace(' ', '_') + ".xml";

      string printpreparationPath = ComApp.ActiveWorkspace.ConfigurationVariableValue("MS_GEOPRINTPREP_DIR", true);
      string sheetFile = Path.Combine(Path.Combine(printpreparationPath, "BatchXML"), sheetFileName);
      if (!File.Exists(sheetFile))
        return null;

      // The template is copied to a temporary file so edits never touch it; CreateLotSheetModel
      // deletes the copy.
      string tempFile = Path.GetTempFileName();
      File.Copy(sheetFile, tempFile, true);

      return tempFile;
    }

    bool UpdateXmlDocument(string xmlFilePath, string templateModelName, CPPoint3D centerPoint, double rotationInDegrees, double drawingScale)
    {
      if (!ComApp.ActiveWorkspace.IsConfigurationVariableDefined("MS_GEOPRINTPREP_DIR"))
        return false;

      string printpreparationPath = ComApp.ActiveWorkspace.ConfigurationVariableValue("MS_GEOPRINTPREP_DIR", true);
      string templateLibFile = Path.Combine(Path.Combine(printpreparationPath, "templates"), "TGSheetTemplates.dgnlib");
      if (!File.Exists(templateLibFile))
        return false;

      // Seed model path is the library path, a backslash and the template model name.
      string templateModelFile = string.Format(@"{0}\{1}", templateLibFile, templateModelName);
      XmlDocument newXml = new XmlDocument();
      // No external resources are resolved while the batch XML is loaded.
      newXml.XmlResolver = null;
      newXml.Load(xmlFilePath);

      XmlNode filesNode = newXml.SelectSingleNode("framecfg/files");
      if (filesNode == null)
        return false;

      // A missing seedmodel element is created under files; a missing files node or Primary
      // Viewport area aborts with false.
      XmlElement seedModelElement = filesNode.SelectSingleNode("seedmodel") as XmlElement;
      if (seedModelElement == null)
      {
        seedModelElement = newXml.CreateElement("seedmodel");
        filesNode.AppendChild(seedModelElement);
      }

      seedModelElement.InnerText = templateModelFile;

      XmlElement primaryViewportNode = newXml.SelectSingleNode("framecfg/areas/area[@name = 'Primary Viewport']") as XmlElement;
      if (primaryViewportNode == null)
        return false;

      primaryViewportNode.SetAttribute("mode", "8");
      // Invariant culture keeps "." as the decimal separator whatever the user's locale.
      primaryViewportNode.SetAttribute("scale", drawingScale.ToString(CultureInfo.InvariantCulture));
      primaryViewportNode.SetAttribute("rotation", rotationInDegrees.ToString(CultureInfo.InvariantCulture));

      // Lot center becomes the viewport origin, so the lot is centered in the viewport.
      XmlElement tempXmlNode = newXml.CreateElement("origin");
      tempXmlNode.SetAttribute("x", centerPoint.X.ToString(CultureInfo.InvariantCulture));
      tempXmlNode.SetAttribute("y", centerPoint.Y.ToString(CultureInfo.InvariantCulture));
      primaryViewportNode.AppendChild(tempXmlNode);

      //Save Xml
      newXml.Save(xmlFilePath);

      return true;
    }

    /// <summary>
    /// Reads up to four consecutive point siblings of the first area in document order and returns
    /// the average of the midpoints of diagonals 0-2 and 1-3. Missing corners or coordinates count
    /// as 0.
    /// </summary>
    CPPoint3D GetSheetViewPortCenterPoint(string xmlTempFile)
    {
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.Load(xmlTempFile);

      XmlElement node = doc.SelectSingleNode("framecfg/areas/area/point") as XmlElement;
      XmlNode pt = node;
      double[,] pointVertex = new double[4, 3];
      int i = 0;

      while (true)
      {
        if (pt.Name == "point")
        {
          double x, y, z;
          XmlAttributeCollection attrColl = pt.Attributes;
          foreach (XmlAttribute attr in attrColl)
          {
            if (attr.Name == "x")
            {
              x = Convert.ToDouble(attr.Value, CultureInfo.InvariantCulture);
              pointVertex[i, 0] = x;
            }

            if (attr.Name == "y")
            {
              y = Convert.ToDouble(attr.Value, CultureInfo.InvariantCulture);
              pointVertex[i, 1] = y;
            }

            if (attr.Name == "z")
            {
              z = Convert.ToDouble(attr.Value, CultureInfo.InvariantCulture);
              pointVertex[i, 2] = z;
            }
          }

          pt = pt.NextSibling; //<point>
          i += 1;

          // Stops at the fourth point, at the last sibling, or at the first sibling that is not a
          // point.
          if (pt == null || i > 3)
            break;
        }
        else
        {
          break;
        }
      }

      // Example: corners (0,0), (0.4,0), (0.4,0.3), (0,0.3) give (0.2, 0.15).
      return new CPPoint3D(((pointVertex[0, 0] + pointVertex[2, 0]) / 2 + (pointVertex[1, 0] + pointVertex[3, 0]) / 2) / 2, ((pointVertex[0, 1] + pointVertex[2, 1]) / 2 + (pointVertex[1, 1] + pointVertex[3, 1]) / 2) / 2, 0);
    }

    /// <summary>
    /// Uses the clip shape's first line or arc: the point on it is its middle, and the outside
    /// point is 0.01 to its left, the outside of a clockwise shape.
    /// </summary>
    void GetReferenceAcceptPoints(ComplexShapeElement clipBounds, ref Point3d pointOnBounds, ref Point3d pointOutBounds)
    {
      ElementEnumerator enumerator = clipBounds.AsComplexElement().GetSubElements();
      double offsetDistance = 0.01;
      while (enumerator.MoveNext())
      {
        Element ele = enumerator.Current;
        CPPoint3D startPointToPoly = null;
        CPPoint3D endPointToPoly = null;
        if (ele.IsLineElement())
        {
          LineElement line = (LineElement)ele;
          startPointToPoly = line.StartPoint.ToCPPoint3D();
          endPointToPoly = line.EndPoint.ToCPPoint3D();

          pointOnBounds = (new CPPoint3D((line.StartPoint.X + line.EndPoint.X) / 2, (line.StartPoint.Y + line.EndPoint.Y) / 2, 0)).ToPoint3D();
          pointOutBounds = (new CPPoint3D(pointOnBounds.ToCPPoint3D(), startPointToPoly.TGGetAzimuth(endPointToPoly).Radian - (Math.PI / 2), offsetDistance)).ToPoint3D();
          return;
        }
        else if (ele.IsArcElement())
        {
          ArcElement arc = (ArcElement)ele;
          var lr = CPMath.Side(arc.StartPoint.X, arc.StartPoint.Y, arc.EndPoint.X, arc.EndPoint.Y, arc.CenterPoint.X, arc.CenterPoint.Y);
          double radiusArc = arc.PrimaryRadius;
          // Center to the right of the chord means the arc bulges left, so the outside point is on
          // a larger radius.
          if (lr == PointPosition.Right)
            radiusArc += offsetDistance;
          else
            radiusArc -= offsetDistance;

          var centerPoint = arc.CenterPoint.ToCPPoint3D();
          var isCPoint3D = new CPPoint3D((arc.StartPoint.X + arc.EndPoint.X) / 2, (arc.StartPoint.Y + arc.EndPoint.Y) / 2);
          pointOnBounds = arc.PointAtDistance(arc.Length / 2);
          // The outside point lies on the ray from the center through the chord midpoint, at the
          // adjusted radius.
          pointOutBounds = (new CPPoint3D(centerPoint, (new CPAzimuth(centerPoint, isCPoint3D)).Radian, radiusArc)).ToPoint3D();
          return;
        }
      }
    }

    /// <summary>
    /// Middle of the first line (its first two vertices) or of the first arc along its length; (0,
    /// 0, 0) if the list has neither.
    /// </summary>
    Point3d GetPointSelectLot(List<Element> lotElements)
    {
      Point3d pointSelectLot = ComApp.Point3dFromXYZ(0, 0, 0);
      var found = false;
      foreach (var element in lotElements)
      {
        if (element.IsLineElement())
        {
          LineElement line = (LineElement)element;
          var vertices = line.GetVertices();
          var firstVertex = vertices[0];
          var secondVertex = vertices[1];
          pointSelectLot = ComApp.Point3dFromXYZ((firstVertex.X + secondVertex.X) / 2, (firstVertex.Y + secondVertex.Y) / 2, 0);
          found = true;
        }
        else if (element.IsArcElement())
        {
          ArcElement arcEle = (ArcElement)element;
          CPPoint3D centerPoint = arcEle.CenterPoint.ToCPPoint3D();
          CPPoint3D isCPoint3D = new CPPoint3D((arcEle.StartPoint.X + arcEle.EndPoint.X) / 2, (arcEle.StartPoint.Y + arcEle.EndPoint.Y) / 2, 0);
          pointSelectLot = arcEle.PointAtDistance(arcEle.Length / 2);
          found = true;
        }

        if (found)
          break;
      }

      return pointSelectLot;
    }

    /// <summary>
    /// Same construction as GetReferenceAcceptPoints but on the lot's first side and at
    /// distanceOut; null when the list has no line or arc.
    /// </summary>
    CPPoint3D GetPointAtOutSideLot(List<Element> lotElements, double distanceOut)
    {
      CPPoint3D pointOutBounds = null;
      foreach (var element in lotElements)
      {
        if (element.IsLineElement())
        {
          LineElement line = (LineElement)element;
          var vertices = line.GetVertices();
          var startPoint = vertices[0].ToCPPoint3D();
          var endPoint = vertices[1].ToCPPoint3D();

          CPPoint3D pointOnBounds = new CPPoint3D((startPoint.X + endPoint.X) / 2, (startPoint.Y + endPoint.Y) / 2, 0);
          // Azimuth minus pi/2 points to the left of the side, the outside of the clockwise lot.
          pointOutBounds = new CPPoint3D(pointOnBounds, startPoint.TGGetAzimuth(endPoint).Radian - (Math.PI / 2), distanceOut);
          break;
        }
        else if (element.IsArcElement())
        {
          ArcElement arc = (ArcElement)element;
          var lr = CPMath.Side(arc.StartPoint.X, arc.StartPoint.Y, arc.EndPoint.X, arc.EndPoint.Y, arc.CenterPoint.X, arc.CenterPoint.Y);
          double radiusArc = arc.PrimaryRadius;
          if (lr == PointPosition.Right)
            radiusArc += distanceOut;
          else
            radiusArc -= distanceOut;

          var centerPoint = arc.CenterPoint.ToCPPoint3D();
          var point = new CPPoint3D((arc.StartPoint.X + arc.EndPoint.X) / 2, (arc.StartPoint.Y + arc.EndPoint.Y) / 2);
          pointOutBounds = new CPPoint3D(centerPoint, (new CPAzimuth(centerPoint, point)).Radian, radiusArc);
          break;
        }
      }

      return pointOutBounds;
    }

    /// <summary>
    /// Starts from infinities, so an empty list leaves min at +infinity and max at -infinity.
    /// </summary>
    void GetLotMaxMin(List<Element> lotElements, ref double xMin, ref double yMin, ref double xMax, ref double yMax)
    {
      xMin = double.PositiveInfinity;
      yMin = double.PositiveInfinity;
      xMax = double.NegativeInfinity;
      yMax = double.NegativeInfinity;

      foreach (Element element in lotElements)
      {
        VertexList vertexList = null;
        if (element.IsLineElement())
        {
          LineElement lineElement = element.AsLineElement();
          vertexList = lineElement.AsVertexList();
          Point3d[] vertices = vertexList.GetVertices();

          // Every vertex of a line counts, not just its ends.
          for (int i = 0; i < vertexList.VerticesCount; i++)
          {
            xMin = Math.Min(vertices[i].X, xMin);
            yMin = Math.Min(vertices[i].Y, yMin);
            xMax = Math.Max(vertices[i].X, xMax);
            yMax = Math.Max(vertices[i].Y, yMax);
          }
        }
        else if (element.IsArcElement())
        {
          ArcElement arc = element.AsArcElement();
          // Arcs are sampled at 20 points from one step in to the end; in a closed chain the arc
          // start is the previous side's end, so it is still counted.
          var dStep = arc.Length / 20;

          for (var d = dStep; d <= arc.Length; d += dStep)
          {
            var pA = arc.PointAtDistance(d);
            xMin = Math.Min(pA.X, xMin);
            yMin = Math.Min(pA.Y, yMin);
            xMax = Math.Max(pA.X, xMax);
            yMax = Math.Max(pA.Y, yMax);
          }
        }
      }
    }

    /// <summary>
    /// Collects the clip shape's sides and measures them with GetLotMaxMin into the clip-bounds
    /// fields.
    /// </summary>
    void GetClipBoundsMaxMin(ComplexShapeElement clipBounds)
    {
      ElementEnumerator enumerator = clipBounds.AsComplexElement().GetSubElements();
      List<Element> elements = new List<Element>();
      while (enumerator.MoveNext())
      {
        Element ele = enumerator.Current;
        elements.Add(ele);
      }

      GetLotMaxMin(elements, ref clipBoundsXMin, ref clipBoundsYMin, ref clipBoundsXMax, ref clipBoundsYMax);
    }

    void ExamineComplexShapeElement(ComplexShapeElement shapeEle)
    {
      ElementEnumerator enumerator = shapeEle.AsComplexElement().GetSubElements();
      while (enumerator.MoveNext())
      {
        Element ele = enumerator.Current;
        if (ele.IsLineElement())
        {
          LineElement line = (LineElement)ele;
          var d1 = line.StartPoint;
          var d2 = line.EndPoint;
        }
        else if (ele.IsArcElement())
        {
          ArcElement arc = (ArcElement)ele;
          var d2 = arc.StartPoint;
          var d3 = arc.EndPoint;
          var d4 = arc.CenterPoint;
          var d1 = arc.StartAngle;
          var d5 = arc.SweepAngle;
        }
      }
    }

    void ExamineElement(Element ele)
    {
      if (ele.IsLineElement())
      {
        LineElement line = ele.AsLineElement();
        var d1 = line.StartPoint;
        var d2 = line.EndPoint;
      }
      else
      {
        ArcElement arc = ele.AsArcElement();
        var d2 = arc.StartPoint;
        var d3 = arc.EndPoint;
        var d4 = arc.CenterPoint;
      }
    }

    void ExamineElements(Element prvEle, Element currEle)
    {
      if (prvEle.IsLineElement())
      {
        LineElement prvLine = prvEle.AsLineElement();
        var d1 = prvLine.StartPoint;
        var d2 = prvLine.EndPoint;
      }
      else
      {
        ArcElement prvArc = prvEle.AsArcElement();
        var d2 = prvArc.StartPoint;
        var d3 = prvArc.EndPoint;
        var d4 = prvArc.CenterPoint;
      }

      if (currEle.IsLineElement())
      {
        LineElement currLine = currEle.AsLineElement();
        var d1 = currLine.StartPoint;
        var d2 = currLine.EndPoint;
      }
      else
      {
        ArcElement currArc = currEle.AsArcElement();
        var d2 = currArc.StartPoint;
        var d3 = currArc.EndPoint;
        var d4 = currArc.CenterPoint;
      }
    }

    void CheckStyle()
    {
      TextStyle textStyle = TextStyleHelper.GetTextStyle(ComApp.ActiveDesignFile, LotPlanSettings.AzimuthDistanceTextStyleName);
      var d1 = textStyle.Height;
      var d2 = textStyle.Width;
    }

    /// <summary>
    /// The lot's sides, chained: a side that does not touch the chain yet is held back and added
    /// once the chain has grown to meet it.
    /// </summary>
    List<Element> GetLotElements(Lot lot)
    {
      // Sides that do not yet connect wait in pending until the chain reaches them.
      List<Element> lotElements = new List<Element>();
      List<Element> pending = new List<Element>();
      foreach (CPBoundElement bounds in lot.BoundaryElements)
      {
        // IDs are looked up in the active model, so the map model must be active.
        Element element = ComApp.ActiveModelReference.GetElementByID((long)bounds.ElementID);
        if (!TGUtilities.AddElementToSequence(lotElements, element))
          pending.Add(element);
      }
      TGUtilities.AddPendingToSequence(lotElements, pending);
      return lotElements;
    }

    Point3d GetLotCentroid(Lot lot)
    {
      List<Element> lotElements = GetLotElements(lot);

      TGUtilities.FlattenListElement(lotElements);

      ChainableElement[] chainable = new ChainableElement[lotElements.Count];

      for (int i = 0; i < lotElements.Count; i++)
        chainable[i] = lotElements[i].AsChainableElement();

      ComplexShapeElement csElement = ComApp.CreateComplexShapeElement1(ref chainable, MsdFillMode.msdFillModeNotFilled);

      return csElement.Centroid();
    }

    /// <summary>
    /// Two sides count as the same when their endpoints match within tolerance in either direction,
    /// so a side shared by two lots is stored once; exist true means keep.
    /// </summary>
    void CreateLotsElementList()
    {
      CPLotCollection lots = CurrentDrawingDoc.LotPlans[LotPlanIdx].Blocks[blockIdx].Lots;
      blockLotsEleList = new List<Element>();
      for (int i = 0; i < lots.Count; i++)
      {
        CPLot lot = lots[i];
        var boundaryElements = lot.BoundaryElements;
        foreach (CPBoundElement bounds in boundaryElements)
        {
          Element element = ComApp.ActiveModelReference.GetElementByID((long)bounds.ElementID);
          var exist = true;
          foreach (Element elem2 in blockLotsEleList)
          {
            var start1 = elem2.AsChainableElement().StartPoint;
            var end1 = elem2.AsChainableElement().EndPoint;
            var start2 = element.AsChainableElement().StartPoint;
            var end2 = element.AsChainableElement().EndPoint;
            if ((ComApp.Point3dEqualTolerance(start1, start2, tolerance) && ComApp.Point3dEqualTolerance(end1, end2, tolerance)) ||
              (ComApp.Point3dEqualTolerance(start1, end2, tolerance) && ComApp.Point3dEqualTolerance(end1, start2, tolerance)))
            {
              exist = false;
              break;
            }
          }

          if (exist)
            blockLotsEleList.Add(element);
        }
      }
    }

    /// <summary>
    /// For each side of the selected lot and each other lot, only the first matching side of that
    /// lot gives a position, so a neighbor touching two sides gets two labels. Neighbor outlines
    /// are rebuilt for every side of the selected lot. lotCenter and VPCenter are not read.
    /// </summary>
    List<LotNumberPosition> GetPoint3dListToNeighbors(int idxSelectedLot, List<Element> selectedLotElements, Point3d lotCenter, Point3d VPCenter)
    {
      CPLotCollection lots;

      List<LotNumberPosition> newNeighborSMPtList = new List<LotNumberPosition>();

      foreach (Element lotEle in selectedLotElements)
      {
        lots = CurrentDrawingDoc.LotPlans[LotPlanIdx].Blocks[blockIdx].Lots;
        for (int i = 0; i < lots.Count; i++)
        {
          // The selected lot is compared by block index, not by its position in lotList.
          if (i != lotList[idxSelectedLot])
          {
            CPLot lot = lots[i];
            List<Element> lotElements = GetLotElements(lot);

            foreach (Element neiEle in lotElements)
            {
              if (lotEle.IsLineElement() && neiEle.IsLineElement())
              {
                LineElement eleLine = lotEle.AsLineElement();
                LineElement neiLine = neiEle.AsLineElement();
                LineElement newLine = null;
                if (IsNeighbor(eleLine, neiLine, ref newLine))
                {
                  Point3d pointSheetScaleLotNumber;
                  // Label sits at the middle of the shared stretch if IsNeighbor built one, else
                  // at the middle of the shorter of the two lines.
                  if (newLine != null)
                  {
                    pointSheetScaleLotNumber = ComApp.Point3dFromXYZ((newLine.StartPoint.X + newLine.EndPoint.X) / 2, (newLine.StartPoint.Y + newLine.EndPoint.Y) / 2, 0);
                  }
                  else
                  {
                    if (neiLine.Length <= eleLine.Length)
                      pointSheetScaleLotNumber = ComApp.Point3dFromXYZ((neiLine.StartPoint.X + neiLine.EndPoint.X) / 2, (neiLine.StartPoint.Y + neiLine.EndPoint.Y) / 2, 0);
                    else
                      pointSheetScaleLotNumber = ComApp.Point3dFromXYZ((eleLine.StartPoint.X + eleLine.EndPoint.X) / 2, (eleLine.StartPoint.Y + eleLine.EndPoint.Y) / 2, 0);
                  }

                  // Offset to the left of the selected side, the outside of the clockwise lot, so
                  // the name lies inside the neighbor.
                  Point3d centerPointSheetModel = (new CPPoint3D(pointSheetScaleLotNumber.ToCPPoint3D(), eleLine.TGGetAzimuth().Radian - (Math.PI / 2), neighborNumberDMOffSet)).ToPoint3D();

                  newNeighborSMPtList.Add(new LotNumberPosition(centerPointSheetModel, lot.Name));

                  break;
                }
              }
              else if (lotEle.IsArcElement() && neiEle.IsArcElement())
              {
                ArcElement eleArc = lotEle.AsArcElement();
                ArcElement neiArc = neiEle.AsArcElement();
                ArcElement newArc = null;
                if (IsNeighbor(eleArc, neiArc, ref newArc))
                {
                  // Radius is moved by the offset toward the outside of the selected arc: larger
                  // when its center is right of the chord, smaller otherwise.
                  var lr = CPMath.Side(eleArc.StartPoint.X, eleArc.StartPoint.Y, eleArc.EndPoint.X, eleArc.EndPoint.Y, eleArc.CenterPoint.X, eleArc.CenterPoint.Y);
                  double radiusArc = neiArc.PrimaryRadius;
                  if (lr == PointPosition.Right)
                    radiusArc += neighborNumberDMOffSet;
                  else
                    radiusArc -= neighborNumberDMOffSet;

                  ArcElement arcElement;
                  if (newArc != null)
                  {
                    arcElement = newArc;
                  }
                  else
                  {
                    if (neiArc.Length <= eleArc.Length)
                      arcElement = neiArc.Clone().AsArcElement();
                    else
                      arcElement = eleArc.Clone().AsArcElement();
                  }

                  CPPoint3D centerPoint = arcElement.CenterPoint.ToCPPoint3D();
                  CPPoint3D isCPoint3D = new CPPoint3D((arcElement.StartPoint.X + arcElement.EndPoint.X) / 2, (arcElement.StartPoint.Y + arcElement.EndPoint.Y) / 2);
                  // Label sits on the ray from the chosen arc's center through its chord midpoint.
                  Point3d pointSheetScaleLotNumber = (new CPPoint3D(centerPoint, (new CPAzimuth(centerPoint, isCPoint3D)).Radian, radiusArc)).ToPoint3D();

                  Point3d centerPointSheetModel = pointSheetScaleLotNumber;

                  newNeighborSMPtList.Add(new LotNumberPosition(centerPointSheetModel, lot.Name));

                  break;
                }
              }
            }
          }
        }
      }

      return newNeighborSMPtList;
    }

    /// <summary>
    /// Two lines are neighbors when they are parallel or opposite and collinear and their extents
    /// overlap; newLine is set to the shared stretch only in the partial-overlap cases.
    /// </summary>
    bool IsNeighbor(LineElement selected, LineElement lineN, ref LineElement newLine)
    {
      newLine = null;
      var azimuthSelected = selected.TGGetAzimuth();
      var azimuthlineN = lineN.TGGetAzimuth();

      // The difference of the azimuths, or its counter-azimuth for opposite directions, must be
      // below 4.848e-6 rad.
      var abstAzimuth = new CPAzimuth(Math.Abs(azimuthSelected.Radian - azimuthlineN.Radian));
      var abstCountAzimuth = abstAzimuth.CounterAzimuth();
      abstCountAzimuth.Normalize(16);
      if (Math.Abs(abstCountAzimuth.Radian - Math.PI * 2) < 4.84813699586084E-06)
        abstCountAzimuth = new CPAzimuth(0.0);

      if (abstAzimuth.Radian < 4.84813699586084E-06 ||
         abstCountAzimuth.Radian < 4.84813699586084E-06)
      {
        LineElement ln = selected;
        // Foot of lineN's start on the selected line; a distance below tolerance puts that start
        // on the selected line's infinite extension.
        Point3d isPointRight = ln.ProjectPointOnPerpendicular(lineN.StartPoint, ComApp.Matrix3dIdentity());
        var dist = ComApp.Point3dDistanceXY(isPointRight, lineN.StartPoint);
        if (dist < tolerance)
        {
          LineElement ln1 = lineN.Clone().AsLineElement();
          LineElement ln2 = selected.Clone().AsLineElement();

          // ln1 becomes the shorter and ln2 the longer line; with equal lengths ln1 stays lineN.
          if (lineN.Length > selected.Length)
          {
            ln1 = selected.Clone().AsLineElement();
            ln2 = lineN.Clone().AsLineElement();
          }

          Point3d pointStart = ln2.StartPoint;
          Point3d pointEnd = ln2.EndPoint;

          Point3d ele1Start = ln1.StartPoint;
          Point3d ele1End = ln1.EndPoint;

          if ((EqualWithinTolerance(pointStart, ele1Start) && EqualWithinTolerance(pointEnd, ele1End)) ||
              (EqualWithinTolerance(pointStart, ele1End) && EqualWithinTolerance(pointEnd, ele1Start)))
            return true;

          var angle1 = Math.PI / 4;
          var angle2 = (Math.PI / 2) + angle1;
          var angle3 = Math.PI + angle1;
          var angle4 = ((Math.PI * 3) / 2) + angle1;

          CPPoint3D cPointN = pointStart.ToCPPoint3D();
          // Chooses the projection axis closest to the side's direction: this branch compares Y,
          // the else branch compares X.
          if ((selected.TGGetAzimuth().Radian > angle4 && selected.TGGetAzimuth().Radian < Math.PI * 2) ||
             (selected.TGGetAzimuth().Radian < angle1 || selected.TGGetAzimuth().Radian > angle2 && selected.TGGetAzimuth().Radian < angle3))
          {
            Point3d p1 = ((new CPPoint3D(cPointN, Math.PI, 2000000)).ToPoint3D());
            Point3d p2 = ((new CPPoint3D(cPointN, 0, 2000000)).ToPoint3D());
            LineElement baseLine = ComApp.CreateLineElement2(null, p1, p2);

            Point3d p_aux1 = baseLine.ProjectPointOnPerpendicular(ln2.StartPoint, ComApp.Matrix3dIdentity());
            Point3d p_aux2 = baseLine.ProjectPointOnPerpendicular(ln2.EndPoint, ComApp.Matrix3dIdentity());

            Point3d p_aux3 = baseLine.ProjectPointOnPerpendicular(ln1.StartPoint, ComApp.Matrix3dIdentity());
            Point3d p_aux4 = baseLine.ProjectPointOnPerpendicular(ln1.EndPoint, ComApp.Matrix3dIdentity());

            Point3d topPoint;
            Point3d downPoint;
            if (p_aux1.Y > p_aux2.Y)
            {
              topPoint = p_aux1;
              downPoint = p_aux2;
            }
            else
            {
              topPoint = p_aux2;
              downPoint = p_aux1;
            }

            Point3d topPoint2;
            Point3d downPoint2;
            if (p_aux3.Y > p_aux4.Y)
            {
              topPoint2 = p_aux3;
              downPoint2 = p_aux4;
            }
            else
            {
              topPoint2 = p_aux4;
              downPoint2 = p_aux3;
            }

            // True when the shorter line lies strictly inside the longer, or inside with one end
            // coinciding within tolerance.
            if (topPoint2.Y < topPoint.Y && topPoint2.Y > downPoint.Y && downPoint2.Y < topPoint.Y && downPoint2.Y > downPoint.Y)
              return true;
            if (topPoint2.Y < topPoint.Y && topPoint2.Y > downPoint.Y && (Math.Abs(downPoint2.Y - downPoint.Y) < tolerance))
              return true;
            if ((Math.Abs(topPoint.Y - topPoint2.Y) < tolerance) && downPoint2.Y < topPoint.Y && downPoint2.Y > downPoint.Y)
              return true;

            Point3d newP_aux1 = baseLine.ProjectPointOnPerpendicular(selected.StartPoint, ComApp.Matrix3dIdentity());
            Point3d newP_aux2 = baseLine.ProjectPointOnPerpendicular(selected.EndPoint, ComApp.Matrix3dIdentity());

            Point3d topPoint3;
            Point3d downPoint3;

            var inverted = false;

            if (newP_aux1.Y < newP_aux2.Y)
            {
              topPoint3 = newP_aux1;
              downPoint3 = newP_aux2;
            }
            else
            {
              topPoint3 = newP_aux2;
              downPoint3 = newP_aux1;
              inverted = true;
            }

            // p_aux1 / p_aux2
            Point3d lotP_aux1 = baseLine.ProjectPointOnPerpendicular(lineN.StartPoint, ComApp.Matrix3dIdentity());
            Point3d lotP_aux2 = baseLine.ProjectPointOnPerpendicular(lineN.EndPoint, ComApp.Matrix3dIdentity());

            Point3d lotTopPoint2;
            Point3d lotDownPoint2;
            var invert = false;
            if (lotP_aux1.Y < lotP_aux2.Y)
            {
              lotTopPoint2 = lotP_aux1;
              lotDownPoint2 = lotP_aux2;
            }
            else
            {
              lotTopPoint2 = lotP_aux2;
              lotDownPoint2 = lotP_aux1;
              invert = true;
            }

            // Partial overlap: one end of lineN falls strictly inside the selected range. Example:
            // selected Y 0 to 10 and lineN Y 6 to 15 give a shared line from 10 to 6, labeled at
            // 8.
            if ((lotP_aux1.Y > topPoint3.Y && lotP_aux1.Y < downPoint3.Y) || (lotP_aux2.Y > topPoint3.Y && lotP_aux2.Y < downPoint3.Y))
            {
              Point3d pStart;
              Point3d pEnd;
              // If lineN extends past the selected side's upper end, the stretch runs from that
              // end to lineN's lower end; otherwise from lineN's upper end to the selected lower
              // end.
              if (lotDownPoint2.Y > downPoint3.Y)
              {
                pStart = ((inverted) ? selected.StartPoint : selected.EndPoint);
                pEnd = ((invert) ? lineN.EndPoint : lineN.StartPoint);
              }
              else
              {
                pStart = ((invert) ? lineN.StartPoint : lineN.EndPoint);
                pEnd = ((inverted) ? selected.EndPoint : selected.StartPoint);
              }

              // lineN
              newLine = ComApp.CreateLineElement2(null, pStart, pEnd);

              return true;
            }
          }
          else
          {
            // Same tests as the other branch, projected on the X axis.
            Point3d p1 = (new CPPoint3D(cPointN, (Math.PI * 3) / 2, 2000000)).ToPoint3D();
            Point3d p2 = (new CPPoint3D(cPointN, Math.PI / 2, 2000000)).ToPoint3D();
            LineElement baseLine = ComApp.CreateLineElement2(null, p1, p2);

            Point3d p_aux1 = baseLine.ProjectPointOnPerpendicular(ln2.StartPoint, ComApp.Matrix3dIdentity());
            Point3d p_aux2 = baseLine.ProjectPointOnPerpendicular(ln2.EndPoint, ComApp.Matrix3dIdentity());

            Point3d p_aux3 = baseLine.ProjectPointOnPerpendicular(ln1.StartPoint, ComApp.Matrix3dIdentity());
            Point3d p_aux4 = baseLine.ProjectPointOnPerpendicular(ln1.EndPoint, ComApp.Matrix3dIdentity());

            Point3d topPoint;
            Point3d downPoint;
            if (p_aux1.X < p_aux2.X)
            {
              topPoint = p_aux1;
              downPoint = p_aux2;
            }
            else
            {
              topPoint = p_aux2;
              downPoint = p_aux1;
            }

            Point3d topPoint2;
            Point3d downPoint2;
            if (p_aux3.X < p_aux4.X)
            {
              topPoint2 = p_aux3;
              downPoint2 = p_aux4;
            }
            else
            {
              topPoint2 = p_aux4;
              downPoint2 = p_aux3;
            }

            if ((topPoint2.X > topPoint.X && topPoint2.X < downPoint.X) && (downPoint2.X > topPoint.X && downPoint2.X < downPoint.X))
              return true;
            if (topPoint2.X > topPoint.X && topPoint2.X < downPoint.X && (Math.Abs(downPoint2.X - downPoint.X) < tolerance))
              return true;
            if ((Math.Abs(topPoint.X - topPoint2.X) < tolerance) && downPoint2.X > topPoint.X && downPoint2.X < downPoint.X)
              return true;
            Point3d newP_aux1 = baseLine.ProjectPointOnPerpendicular(selected.StartPoint, ComApp.Matrix3dIdentity());
            Point3d newP_aux2 = baseLine.ProjectPointOnPerpendicular(selected.EndPoint, ComApp.Matrix3dIdentity());

            Point3d topPoint3;
            Point3d downPoint3;

            var inverted = false;

            if (newP_aux1.X < newP_aux2.X)
            {
              topPoint3 = newP_aux1;
              downPoint3 = newP_aux2;
            }
            else
            {
              topPoint3 = newP_aux2;
              downPoint3 = newP_aux1;
              inverted = true;
            }

            // p_aux1 / p_aux2
            Point3d lotP_aux1 = baseLine.ProjectPointOnPerpendicular(lineN.StartPoint, ComApp.Matrix3dIdentity());
            Point3d lotP_aux2 = baseLine.ProjectPointOnPerpendicular(lineN.EndPoint, ComApp.Matrix3dIdentity());

            Point3d lotTopPoint2;
            Point3d lotDownPoint2;
            var invert = false;
            if (lotP_aux1.X < lotP_aux2.X)
            {
              lotTopPoint2 = lotP_aux1;
              lotDownPoint2 = lotP_aux2;
            }
            else
            {
              lotTopPoint2 = lotP_aux2;
              lotDownPoint2 = lotP_aux1;
              invert = true;
            }

            if ((lotP_aux1.X > topPoint3.X && lotP_aux1.X < downPoint3.X) || (lotP_aux2.X > topPoint3.X && lotP_aux2.X < downPoint3.X))
            {
              Point3d pStart;
              Point3d pEnd;
              if (lotDownPoint2.X > downPoint3.X)
              {
                pStart = ((inverted) ? selected.StartPoint : selected.EndPoint);
                pEnd = ((invert) ? lineN.EndPoint : lineN.StartPoint);
              }
              else
              {
                pStart = ((invert) ? lineN.StartPoint : lineN.EndPoint);
                pEnd = ((inverted) ? selected.EndPoint : selected.StartPoint);
              }

              // lineN
              newLine = ComApp.CreateLineElement2(null, pStart, pEnd);

              return true;
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Compares X and Y only; Z is ignored.
    /// </summary>
    bool EqualWithinTolerance(Point3d p1, Point3d p2)
    {
      if (Math.Abs(p1.X - p2.X) < tolerance && Math.Abs(p1.Y - p2.Y) < tolerance)
        return true;

      return false;
    }

    /// <summary>
    /// Clones are used because Reverse below would otherwise change the caller's arcs. Arcs must
    /// share center and radius within tolerance; then equal arcs, containment of the smaller arc,
    /// or a partial overlap (which sets newArc) count as neighbors.
    /// </summary>
    bool IsNeighbor(ArcElement selec, ArcElement arcn, ref ArcElement newArc)
    {
      ArcElement selected = selec.Clone().AsArcElement();
      ArcElement arcN = arcn.Clone().AsArcElement();
      if (selected.CenterPoint.IsCoincident(arcN.CenterPoint, tolerance) && Math.Abs(selected.PrimaryRadius - arcN.PrimaryRadius) <= tolerance)
      {
        double absSweepNArc = Math.Abs(arcN.SweepAngle);
        double absSweepNSelected = Math.Abs(selected.SweepAngle);

        // Equal sweeps are accepted at once when the arcs also share both ends.
        if (Math.Abs(absSweepNArc - absSweepNSelected) < 4.84813699586084E-06 &&
            ((EqualWithinTolerance(selected.StartPoint, arcN.StartPoint) && EqualWithinTolerance(selected.EndPoint, arcN.EndPoint)) ||
             (EqualWithinTolerance(selected.StartPoint, arcN.EndPoint) && EqualWithinTolerance(selected.EndPoint, arcN.StartPoint))))
          return true;

        var lrS = CPMath.Side(selected.StartPoint.X, selected.StartPoint.Y, selected.EndPoint.X, selected.EndPoint.Y, selected.CenterPoint.X, selected.CenterPoint.Y);
        var lrA = CPMath.Side(arcN.StartPoint.X, arcN.StartPoint.Y, arcN.EndPoint.X, arcN.EndPoint.Y, arcN.CenterPoint.X, arcN.CenterPoint.Y);
        // Both arcs are turned so their center lies right of the chord, giving them the same
        // direction before the end tests.
        if (lrS != PointPosition.Right)
          selected.Reverse();

        if (lrA != PointPosition.Right)
          arcN.Reverse();

        CPArc arcMax = null;

        CPPoint3D cpPLarc3D = null;
        CPPoint3D cpPLarc3DEnd = null;
        if (absSweepNSelected > absSweepNArc)
        {
          arcMax = new CPArc(selected.CenterPoint.ToCPPoint3D(), selected.StartPoint.ToCPPoint3D(), selected.EndPoint.ToCPPoint3D());
          new CPArc(arcN.CenterPoint.ToCPPoint3D(), arcN.StartPoint.ToCPPoint3D(), arcN.EndPoint.ToCPPoint3D());
          cpPLarc3D = arcN.StartPoint.ToCPPoint3D();
          cpPLarc3DEnd = arcN.EndPoint.ToCPPoint3D();
        }
        else
        {
          arcMax = new CPArc(arcN.CenterPoint.ToCPPoint3D(), arcN.StartPoint.ToCPPoint3D(), arcN.EndPoint.ToCPPoint3D());
          new CPArc(selected.CenterPoint.ToCPPoint3D(), selected.StartPoint.ToCPPoint3D(), selected.EndPoint.ToCPPoint3D());
          cpPLarc3D = selected.StartPoint.ToCPPoint3D();
          cpPLarc3DEnd = selected.EndPoint.ToCPPoint3D();
        }

        // Both ends of the smaller arc lie within the larger arc: one contains the other.
        if (arcMax.CheckPointInArcLimit(cpPLarc3D, decimalPrec) && arcMax.CheckPointInArcLimit(cpPLarc3DEnd, decimalPrec))
          return true;

        // Arcs that only touch end to end, or do not overlap, are not neighbors.
        if (!OverlapedArcs(selected, arcN))
          return false;

        cpPLarc3D = arcN.StartPoint.ToCPPoint3D();
        cpPLarc3DEnd = arcN.EndPoint.ToCPPoint3D();
        CPArc arcSize = new CPArc(selected.CenterPoint.ToCPPoint3D(), selected.StartPoint.ToCPPoint3D(), selected.EndPoint.ToCPPoint3D());
        if (arcSize.CheckPointInArcLimit(cpPLarc3D, decimalPrec))
        {
          // Overlap runs from arcN's start around the shared center to the selected end.
          newArc = ComApp.CreateArcElement1(null, arcN.StartPoint, arcN.CenterPoint, selected.EndPoint);
          return true;
        }
        else if (arcSize.CheckPointInArcLimit(cpPLarc3DEnd, decimalPrec))
        {
          newArc = ComApp.CreateArcElement1(null, selected.StartPoint, selected.CenterPoint, arcn.EndPoint);
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns false when the selected arc ends exactly where arcN starts; otherwise true when the
    /// selected end lies on arcN or arcN's start lies on the selected arc.
    /// </summary>
    bool OverlapedArcs(ArcElement selected, ArcElement arcN)
    {
      CPArc selectedArc = new CPArc(selected.CenterPoint.ToCPPoint3D(), selected.StartPoint.ToCPPoint3D(), selected.EndPoint.ToCPPoint3D());
      CPArc arc = new CPArc(arcN.CenterPoint.ToCPPoint3D(), arcN.StartPoint.ToCPPoint3D(), arcN.EndPoint.ToCPPoint3D());
      var d1 = CPMath.Fix(selectedArc.StartAngle.Radian, decimalPrec);
      var d2 = CPMath.Fix(selectedArc.EndAngle.Radian, decimalPrec);
      var d3 = CPMath.Fix(arc.StartAngle.Radian, decimalPrec);
      var d4 = CPMath.Fix(arc.EndAngle.Radian, decimalPrec);
      if (Math.Abs(d2 - d3) < 4.84813699586084E-06)
        return false;

      if (arc.CheckPointInArcLimit(selectedArc.EndPoint, decimalPrec))
        return true;

      if (selectedArc.CheckPointInArcLimit(arc.StartPoint, decimalPrec))
        return true;

      return false;
    }

    /// <summary>
    /// Measures the block's longest lot name, or "999" when no name is longer than three
    /// characters, with the neighbor style. With dimensions 6 and 2, the larger is 6 and the result
    /// is (6 + 2) / 2 = 4, then divided by drawingScale for map units.
    /// </summary>
    double NumberCircleMaxRadius()
    {
      var t1 = 0d;
      var t2 = 0d;
      var t3 = 0d;

      int lgtName = 0;
      string maxName = "999";

      Point3d point3D = ComApp.Point3dFromXYZ(0, 0, 0);
      CPLotCollection lots = CurrentDrawingDoc.LotPlans[LotPlanIdx].Blocks[blockIdx].Lots;
      for (var i = 0; i < lots.Count; ++i)
      {
        CPLot lot = lots[i];

        if (lot.Name.Length > lgtName)
        {
          lgtName = lot.Name.Length;
          maxName = lot.Name;
        }
      }

      Matrix3d identityMatrix = ComApp.Matrix3dIdentity();
      if (lgtName <= 3)
        maxName = "999";

      TextElement newLotText = ComApp.CreateTextElement1(null, maxName, point3D, identityMatrix);
      newLotText.TextStyle = neighborLotTextStyle;
      TGUtilities.GetTextDimensions(newLotText, out t1, out t2);

      if (t2 > t1)
        t1 = t2;

      t3 = ((t1 / (2d) + (t2 / (2d))));

      return t3 / drawingScale;
    }

    /// <summary>
    /// Same measure over the current neighbors' names, placed at the first neighbor's position;
    /// returned without dividing by drawingScale, which the caller does.
    /// </summary>
    double NeighborLotNumberCircleRadius()
    {
      var t1 = 0d;
      var t2 = 0d;
      var t3 = 0d;

      int lgtName = 0;
      string maxName = "999";
      Point3d point3D = ComApp.Point3dFromXYZ(0, 0, 0);

      if (neighborSMPtList != null && neighborSMPtList.Count > 0)
      {
        foreach (LotNumberPosition item in neighborSMPtList)
        {
          if (item.LotName.Length > lgtName)
          {
            lgtName = item.LotName.Length;
            maxName = item.LotName;
          }
        }
        point3D = neighborSMPtList[0].Position;
      }

      Matrix3d matrixCloned = ComApp.Matrix3dIdentity();
      if (lgtName <= 3)
        maxName = "999";

      TextElement newLotText = ComApp.CreateTextElement1(null, maxName, point3D, matrixCloned);
      newLotText.TextStyle = neighborLotTextStyle;
      TGUtilities.GetTextDimensions(newLotText, out t1, out t2);

      if (t2 > t1)
        t1 = t2;

      t3 = ((t1 / (2d) + (t2 / (2d))));

      return t3;
    }

    void CreateNeighborTextStyle()
    {
      // Falls back to the "TG" style when the configured style is not found.
      neighborLotTextStyle = TextStyleHelper.GetTextStyle(ComApp.ActiveDesignFile, LotPlanSettings.NeighborNameTextStyleName);
      if (neighborLotTextStyle == null)
      {
        neighborLotTextStyle = TextStyleHelper.GetTextStyle(ComApp.ActiveDesignFile, "TG");
      }
      neighborLotTextStyleHeight = neighborLotTextStyle.Height;
      neighborLotTextStyleWidth = neighborLotTextStyle.Width;
      // Active justification is set to center-center; ExecuteSheetCreation restores the saved one
      // after all lots.
      MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
    }

    void CreateSidesInfoTextStyles()
    {
      // Falls back to the "TG" style; its height sets the label offset and part of the neighbor
      // margin.
      sideInfosTextStyle = TextStyleHelper.GetTextStyle(ComApp.ActiveDesignFile, LotPlanSettings.AzimuthDistanceTextStyleName);
      if (sideInfosTextStyle == null)
      {
        sideInfosTextStyle = TextStyleHelper.GetTextStyle(ComApp.ActiveDesignFile, "TG");
      }
      sideInfosTextStyleHeight = sideInfosTextStyle.Height;
      sideInfosTextStyleWidth = sideInfosTextStyle.Width;
    }

    /// <summary>
    /// Builds, in map units, one label entry per line segment and per arc of the lot; positions lie
    /// one text height, times the sheet scale, to the left and right of the chord midpoint.
    /// </summary>
    void GetSidesInfo(List<Element> lotElements, double sheetModelScale)
    {
      sideInfosList = new List<LotSidesInfoData>();
      bool drawLineAziDist = LotPlanSettings.ShowAziDistInSmartLines;
      bool drawArcRadius = LotPlanSettings.ShowRadiusInCurve;
      bool drawArcLength = LotPlanSettings.ShowLengthInCurve;
      // Multiplied by the sheet scale because these map points are shrunk by the same scale when
      // converted to the sheet.
      double sidesOffset = sideInfosTextStyleHeight * sheetModelScale;
      if (drawLineAziDist || drawArcLength || drawArcRadius)
      {
        foreach (Element ele in lotElements)
        {
          if (ele.IsLineElement())
          {
            LineElement line = ele.AsLineElement();
            List<Point3d> vertices = line.GetVertices().ToList();
            for (int i = 0; i < vertices.Count - 1; i++)
            {
              CPAzimuth azi = new CPAzimuth(vertices[i].ToCPPoint3D(), vertices[i + 1].ToCPPoint3D());
              CPAzimuth aziOriginal = new CPAzimuth(azi);
              double origLen = CPMath.Hypot(vertices[i + 1].X - vertices[i].X, vertices[i + 1].Y - vertices[i].Y);
              // Azimuths over pi are turned by pi so the text rotation keeps the text from reading
              // upside down; the strings still use the original azimuth.
              if (azi > Math.PI)
                azi = azi.CounterAzimuth();

              CPAngle angle = new CPAngle(azi.ToAngle());
              string strVal1 = "";

              // Azimuth mode shows the prompt and azimuth; otherwise a bearing is formatted.
              if (LotPlanSettings.OrietationType == Settings.OrientationTypes.Azimuth)
              {
                strVal1 = CurrentDrawingDoc.Settings.DrawingSettings.AzimuthDimensionPrompt + aziOriginal.ToString(LotPlanSettings.LotPlanAziAnglePrecision, CurrentDrawingDoc.Settings.AngularUnits);
              }
              else
              {
                strVal1 = aziOriginal.ToBearing(2, LotPlanSettings.LotPlanAziAnglePrecision, CurrentDrawingDoc.Settings.AngularUnits);
              }

              string strVal2 = CPFormatter.FormatValue(origLen, LotPlanSettings.LotPlanLinearPrecision);
              strVal2 = CurrentDrawingDoc.Settings.DrawingSettings.DistanceDimensionPrompt + strVal2;

              CPPoint3D midPoint = (ComApp.Point3dFromXYZ((vertices[i].X + vertices[i + 1].X) / 2, (vertices[i].Y + vertices[i + 1].Y) / 2, 0)).ToCPPoint3D();
              // A is on the left (azimuth minus pi/2) and B on the right; value 1 goes at A and
              // value 2 at B.
              CPPoint3D midPoint3DA = new CPPoint3D(midPoint, aziOriginal.Radian - (Math.PI / 2), sidesOffset);
              CPPoint3D midPoint3DB = new CPPoint3D(midPoint, aziOriginal.Radian + (Math.PI / 2), sidesOffset);

              LotSidesInfoData tempSidesInfo = new LotSidesInfoData(MsdElementType.msdElementTypeLine, midPoint3DA.ToPoint3D(), midPoint3DB.ToPoint3D(), strVal1, strVal2, angle.Radian);
              sideInfosList.Add(tempSidesInfo);
            }
          }
          else if (ele.IsArcElement())
          {
            ArcElement arc = ele.AsArcElement();
            // For arcs, value 1 is the radius and value 2 the arc length, both placed about the
            // chord midpoint.
            string strVal1 = CPFormatter.FormatValue(arc.PrimaryRadius, LotPlanSettings.LotPlanLinearPrecision);
            string strVal2 = CPFormatter.FormatValue(arc.Length, LotPlanSettings.LotPlanLinearPrecision);

            LineElement line = ComApp.CreateLineElement2(null, arc.StartPoint, arc.EndPoint);
            CPAzimuth azi = new CPAzimuth(arc.StartPoint.ToCPPoint3D(), arc.EndPoint.ToCPPoint3D());
            CPAzimuth aziOriginal = new CPAzimuth(azi);
            double origLen = CPMath.Hypot(arc.EndPoint.X - arc.StartPoint.X, arc.EndPoint.Y - arc.StartPoint.Y);
            if (azi > Math.PI)
              azi = azi.CounterAzimuth();

            CPAngle angle = new CPAngle(azi.ToAngle());
            strVal2 = CurrentDrawingDoc.Settings.DrawingSettings.DevelopmentDimensionPrompt + strVal2;
            strVal1 = CurrentDrawingDoc.Settings.DrawingSettings.RadiusDimensionPrompt + strVal1;
            string strVal3 = CPFormatter.FormatValue(origLen, LotPlanSettings.LotPlanLinearPrecision);
            CPPoint3D midPoint = (ComApp.Point3dFromXYZ((line.StartPoint.X + line.EndPoint.X) / 2, (line.StartPoint.Y + line.EndPoint.Y) / 2, 0)).ToCPPoint3D();
            CPPoint3D midPoint3DA = new CPPoint3D(midPoint, aziOriginal.Radian - (Math.PI / 2), sidesOffset);
            CPPoint3D midPoint3DB = new CPPoint3D(midPoint, aziOriginal.Radian + (Math.PI / 2), sidesOffset);

            LotSidesInfoData tempSidesInfo = new LotSidesInfoData(MsdElementType.msdElementTypeArc, midPoint3DA.ToPoint3D(), midPoint3DB.ToPoint3D(), strVal1, strVal2, angle.Radian);
            sideInfosList.Add(tempSidesInfo);
          }
        }
      }
    }

    /// <summary>
    /// Draws the side labels at their converted sheet points, rotated about Z by each stored angle,
    /// and restores the active justification afterwards.
    /// </summary>
    void CreateSideDimensionsText(double scaleMasterUnits, Point3d lotCenterPoint, Point3d sheetVPCenterPoint)
    {
      MsdTextJustification originalJustification;
      originalJustification = MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle.Justification;
      MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;

      foreach (LotSidesInfoData sideInfo in sideInfosList)
      {
        var matrix = (sideInfo.Rotation == 0) ? ComApp.Matrix3dIdentity() : ComApp.Matrix3dFromAxisAndRotationAngle(2, sideInfo.Rotation);
        // Lines get both azimuth and distance texts when azimuth/distance display is on.
        if (sideInfo.EleType == MsdElementType.msdElementTypeLine && LotPlanSettings.ShowAziDistInSmartLines)
        {
          Point3d pt1 = ConvertPointToSheetModel(sideInfo.PosVal1, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);
          TextElement newText1 = ComApp.CreateTextElement1(null, sideInfo.StrVal1, pt1, matrix);
          newText1.TextStyle = sideInfosTextStyle;
          newText1.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
          ComApp.ActiveModelReference.AddElement(newText1);

          Point3d pt2 = ConvertPointToSheetModel(sideInfo.PosVal2, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);
          TextElement newText2 = ComApp.CreateTextElement1(null, sideInfo.StrVal2, pt2, matrix);
          newText2.TextStyle = sideInfosTextStyle;
          newText2.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
          ComApp.ActiveModelReference.AddElement(newText2);
        }

        // Arcs get the length at position 2 and the radius at position 1, each under its own
        // setting.
        if (sideInfo.EleType == MsdElementType.msdElementTypeArc)
        {
          if (LotPlanSettings.ShowLengthInCurve)
          {
            Point3d pt3 = ConvertPointToSheetModel(sideInfo.PosVal2, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);
            TextElement newText3 = ComApp.CreateTextElement1(null, sideInfo.StrVal2, pt3, matrix);
            newText3.TextStyle = sideInfosTextStyle;
            newText3.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
            ComApp.ActiveModelReference.AddElement(newText3);
          }

          if (LotPlanSettings.ShowRadiusInCurve)
          {
            Point3d pt4 = ConvertPointToSheetModel(sideInfo.PosVal1, scaleMasterUnits, lotCenterPoint, sheetVPCenterPoint);
            TextElement newText4 = ComApp.CreateTextElement1(null, sideInfo.StrVal1, pt4, matrix);
            newText4.TextStyle = sideInfosTextStyle;
            newText4.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
            ComApp.ActiveModelReference.AddElement(newText4);
          }
        }
      }

      MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle.Justification = originalJustification;
    }
  }
}
