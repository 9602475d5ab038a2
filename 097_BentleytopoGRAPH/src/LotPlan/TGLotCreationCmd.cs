/*
 * Runs an interactive lot-creation command. StartPrimitiveCommand checks the drawing and its lot
 * plans, then hands a new instance to MicroStation's command state, which calls Start, DataPoint
 * and Reset as the user clicks. Each data point either appends a connected line, arc or curve to
 * LotSequence, or, on empty space with nothing picked yet, flood-fills the area. A flooded area
 * either opens an existing lot there for editing or supplies the boundary elements for a new one.
 * Once the first start point and last end point meet, Reset orients the chain and CreateLot shows
 * the lot dialog, resolves the target block and calls AddNewlyCreatedLot. That static method adds
 * the lot to the document, appends number, circle, area and perimeter annotations to the sequence,
 * creates the lot cell and writes its construction data and boundary links as XAttributes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.Elements;

using Bentley.topoGRAPH.Core;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation;

using Bentley.topoGRAPH.Support;
using Bentley.topoGRAPH.ObjectCreation;
using TortaTix;
using TortaTix.GeoReferencing;
using CPGraphic.GraphObject;
using Bentley.ECObjects.Instance;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.LandLot;

using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.LotPlan
{
  class TGLotCreationCmd : IPrimitiveCommandEvents
  {
    /// <summary>
    /// Copies the selection context into fields. Only LotPlans[0] is inspected here: when it has no
    /// blocks, one block with the default block name is added to it.
    /// </summary>
    public TGLotCreationCmd(AddIn pAddIn, TgLotCreationId opeId, CPGraphDoc currentDrawingDoc, int selectedLotPlan, int selectedBlock)
    {
      operationID = opeId;
      m_AddIn = pAddIn;
      CurrentDrawingDoc = currentDrawingDoc;
      SelectedLotPlanIdx = selectedLotPlan;
      SelectedBlockIdx = selectedBlock;

      if (currentDrawingDoc.LotPlans[0].Blocks.Count == 0)
      {
        CPLotBlock dBlock = new CPLotBlock(LotPlanStrings.DefaultBlockName, "");
        currentDrawingDoc.LotPlans[0].Blocks.Add(dBlock);
      }
    }

    /// <summary>
    /// Operation kind passed in by the caller and kept in operationID.
    /// </summary>
    public enum TgLotCreationId
    {
      None = 0,
      LotCreation,
      LotDivision,
      LotDelete
    };

    protected AddIn m_AddIn;
    private TgLotCreationId operationID = TgLotCreationId.None;
    /// <summary>
    /// COM application used for locating, prompts, point comparison and element lookup.
    /// </summary>
    private Application comApp = Utilities.ComApp;
    /// <summary>
    /// Ordered chain of boundary elements picked so far; its first start point and last end point
    /// decide when the lot is closed. After a lot is created, AddLotNumber and AddLotAreaPerimeter
    /// append annotation elements to this same list object.
    /// </summary>
    private List<Element> LotSequence = new List<Element>();
    private CPGraphDoc CurrentDrawingDoc = null;
    /// <summary>
    /// Indexes into CurrentDrawingDoc.LotPlans and into that plan's Blocks; CreateLot may replace
    /// SelectedBlockIdx with the index of the block named in the dialog.
    /// </summary>
    private int SelectedLotPlanIdx = -1;
    private int SelectedBlockIdx = -1;

    #region Public Methods
    /// <summary>
    /// Refuses to start without a drawing or with no lot plans, showing an error instead. When the
    /// selected plan has no blocks, they are rebuilt from the drawing's XAttributes before the
    /// command starts. The new instance then receives MicroStation's primitive-command callbacks.
    /// </summary>
    internal static void StartPrimitiveCommand(AddIn pAddIn, TGLotCreationCmd.TgLotCreationId opeId, CPGraphDoc currentDrawingDoc, int selectedLotPlan, int selectedBlock)
    {
      if (currentDrawingDoc == null)
      {
        CPUserMessage.ShowError(LotPlanStrings.SelectDrawing, "");
        return;
      }

      if (currentDrawingDoc.LotPlans.Count == 0)
      {
        CPUserMessage.ShowError(LotPlanStrings.NoLotPlan, "");
        return;
      }

      if (currentDrawingDoc.LotPlans[selectedLotPlan].Blocks.Count == 0)
        TGUtilities.BuildLotBlocksFromXAttributes(currentDrawingDoc);

      AddIn pA = pAddIn;
      TGLotCreationCmd Event = new TGLotCreationCmd(pA, opeId, currentDrawingDoc, selectedLotPlan, selectedBlock);
      CommandState cmd = Utilities.ComApp.CommandState;
      cmd.StartPrimitive(Event, false);
    }

    /// <summary>
    /// Called when the command begins: switches to the locate cursor and prompts for elements or an
    /// area.
    /// </summary>
    public void Start()
    {
      comApp.CommandState.SetLocateCursor();
      comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.SelectElementsOrArea;
    }

    /// <summary>
    /// Handles each click. A located element goes through validation and, if accepted, extends the
    /// chain; when the chain closes, CallReset finishes the lot at once. A click on empty space
    /// with an empty chain flood-fills instead: an existing lot under the point opens its edit
    /// dialog, otherwise the boundary elements around the point are collected and passed to Reset.
    /// </summary>
    public void DataPoint(ref Point3d point, View View)
    {
      CommandState cmd = comApp.CommandState;
      Element pel = cmd.LocateElement(point, View, true);

      if (pel != null)
      {
        bool IsValid = true;

        // Cycles through the elements stacked at the click: each failed candidate is replaced by
        // the next one LocateElement returns with its third argument false, until one passes or
        // none is left. If the candidates run out, IsValid stays false from the last one, so
        // nothing is added.
        do
        {
          IsValid = true;

          //first check if the element is part of the platget
          if (pel.IsCellElement())
          {
            CPGraphic.GraphObject.GraphType type = TGUtilities.GetTGObjectType(CurrentDrawingDoc, pel);
            if (type == CPGraphic.GraphObject.GraphType.Parcel)
              IsValid = false;
          }
          // Only lines, arcs and curves can form a lot boundary; any other type is rejected even
          // when it is not a parcel cell.
          if (!(pel.IsArcElement() || pel.IsLineElement() || pel.IsCurveElement()))
          {
            IsValid = false;
          }

          if (IsValid)
          {
            //second check if in connected to the already added parcel segment
            if (!this.IsConnected(pel))
              IsValid = false;
          }

          if (IsValid)
            break;

          // try the next element found at this point
          pel = cmd.LocateElement(point, View, false);
        }
        while (pel != null);

        if (IsValid)
        {
          //add to sequence
          if (pel.AsChainableElement().Length > 0 && (pel.IsArcElement() || pel.IsLineElement() || pel.IsCurveElement()))
          {
            // Zero-length elements are not added. AddLotSequence may still refuse the element, in
            // which case nothing is highlighted and the prompt is unchanged.
            ChainableElement cel = pel.AsChainableElement();
            if (cel.Length > 0 && this.AddLotSequence(pel))
            {
              comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.ResetToUnselect;
              pel.IsHighlighted = true;

              //Check if all needed elements are selected
              Point3d firstStartPoint = this.LotSequence[0].AsChainableElement().StartPoint;
              Point3d lastEndPoint = LotSequence[this.LotSequence.Count - 1].AsChainableElement().EndPoint;

              // The chain counts as closed when the first start point and last end point lie
              // within 0.0005 of each other, e.g. (0,0) and (0.0003,0). Unlike IsConnected, this
              // comparison keeps Z. CallReset then runs Reset, which builds the lot.
              if (comApp.Point3dEqualTolerance(firstStartPoint, lastEndPoint, 0.0005))
              {
                this.CallReset();
                return;
              }

            }
          }
        }
      }
      else
      {
        if (this.LotSequence.Count == 0)//If nothing is selected attempts the flood
        {
          //Check if there is a lot on top of this cell element
          Element[] AuxBoundary = new Element[0];
          TGViewManager viewManager = new TGViewManager();
          int viewNumb = viewManager.GetSelectedView() + 1;

          // Finds the closed boundary around the clicked point in the selected view; null means no
          // enclosed area, and the click is ignored.
          Element ret = comApp.GetFloodBoundary(ref AuxBoundary, null, ref point, viewNumb, false, 0, MsdFillMode.msdFillModeNotFilled);

          if (ret == null)
            return;

          // A nonzero id means the boundary matches a lot already in the drawing, so the click
          // edits that lot instead of creating a new one.
          ulong eID = TGLotDivisionUtil.FindLotFromBoundary(ret, CurrentDrawingDoc);

          if (eID != 0)
          {
            ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

            // Get existing lot Data
            byte[] ConstructionData = TGXAttribute.ReadConstructionData(model, eID);
            CPTGLot tgLot = new CPTGLot();

            // Rebuilds the lot from its stored construction data so the dialog opens with its
            // current values; the dialog is created with its third argument true, whereas
            // CreateLot passes false.
            tgLot.ReadFromMemory(ConstructionData);
            
            DlgTGLot diaLot = new DlgTGLot(tgLot.Lot, CurrentDrawingDoc, true);

            // Values are copied back and stored only when the dialog is confirmed with OK.
            if (diaLot.ShowDialog() == DialogResult.OK)
            {
              tgLot.Lot.Name = diaLot.LotName;
              tgLot.Lot.BlockName = diaLot.BlockName;
              tgLot.Lot.Area = diaLot.Area;
              tgLot.Lot.Perimeter = diaLot.Perimeter;
              tgLot.Lot.DeductionType = diaLot.DedutionType;
              tgLot.Lot.DeductionArea = diaLot.DeductionArea;
              tgLot.Lot.LegalReserve = diaLot.LegalReserve;
              tgLot.Lot.PermanentPreservation = diaLot.PermanentPreservation;
              tgLot.Lot.NetArea = diaLot.NetArea;
              tgLot.Lot.Proprietary = diaLot.Proprietary;
              // Hands the edited lot, under the same element id it was read from, to
              // TGLotEditionCmd.StoreEditedLot.
              TGLotEditionCmd.StoreEditedLot(model, CurrentDrawingDoc, tgLot, eID);
            }
            return;
          }
          else
          { //If not creates selection sequence from boundary
            List<ulong> big_block_list = new List<ulong>();
            ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

            if (model != null)
              big_block_list = model.Elements.GetFloodFillElements(point.ToCPPoint3D(), 0.002);

            if (big_block_list.Count > 0)
            {
              bool IsValid = true;

              foreach (ulong cur_el in big_block_list)
              {
                // A single unresolved id, invalid element or rejected element aborts the whole
                // flood with a message, dropping any elements already added in the sequence.
                if (cur_el == 0)
                {
                  LotSequence.Clear();
                  CPUserMessage.Show(LotPlanStrings.NotValidElement, MessageType.Warning);
                  return;
                }

                Element pelCur = comApp.ActiveModelReference.GetElementByID((long)cur_el);

                if (!this.ValidElement(pelCur))
                {
                  LotSequence.Clear();
                  CPUserMessage.Show(LotPlanStrings.ElementNotInSequence, MessageType.Warning);
                  return;
                }

                if (!this.AddLotSequence(pelCur))
                {
                  LotSequence.Clear();
                  CPUserMessage.Show(LotPlanStrings.NotValidElement, MessageType.Warning);
                  return;
                }

                IsValid = true;
              }

              if (IsValid)
              {
                // Highlighting happens only after every flooded element was accepted, so a failed
                // flood leaves nothing highlighted.
                foreach (Element cur in LotSequence)
                {
                  cur.IsHighlighted = true;
                }
              }

              // Reset then checks whether the collected elements close; if they do not, it only
              // drops the last one from the chain.
              this.CallReset();
            }
          }
        }
      }
    }
    /// <summary>
    /// Variant of DataPoint that takes only the first located element without trying others beneath
    /// it, and adds it without the IsConnected check.
    /// </summary>
    public void _DataPoint(ref Point3d point, Bentley.Interop.MicroStationDGN.View View)
    {
      CommandState cmd = comApp.CommandState;
      Element pel = cmd.LocateElement(point, View, true);

      if (pel != null)
      {
        //first check if the element is part of the platget
        if (pel.IsCellElement())
        {
          CPGraphic.GraphObject.GraphType type = TGUtilities.GetTGObjectType(CurrentDrawingDoc, pel);
          if (type == CPGraphic.GraphObject.GraphType.Parcel)
            return;
        }

        //add to sequence
        if (pel.AsChainableElement().Length > 0 && (pel.IsArcElement() || pel.IsLineElement() || pel.IsCurveElement()))
        {
          ChainableElement cel = pel.AsChainableElement();
          if (cel.Length > 0 && this.AddLotSequence(pel))
          {
            comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.ResetToUnselect;
            pel.IsHighlighted = true;

            //Check if all needed elements are selected
            Point3d firstStartPoint = this.LotSequence[0].AsChainableElement().StartPoint;
            Point3d lastEndPoint = LotSequence[this.LotSequence.Count - 1].AsChainableElement().EndPoint;

            // Same 0.0005 closure test as DataPoint; reaching it finishes the lot through
            // CallReset.
            if (comApp.Point3dEqualTolerance(firstStartPoint, lastEndPoint, 0.0005))
            {
              this.CallReset();
              return;
            }

          }
        }
      }
      else
      {
        if (this.LotSequence.Count == 0)//If nothing is selected attempts the flood
        {
          //Check if there is a lot on top of this cell element
          Element[] AuxBoundary = new Element[0];
          TGViewManager viewManager = new TGViewManager();
          int viewNumb = viewManager.GetSelectedView() + 1;

          Element ret = comApp.GetFloodBoundary(ref AuxBoundary, null, ref point, viewNumb, false, 0, MsdFillMode.msdFillModeNotFilled);

          if (ret == null)
            return;

          ulong eID = TGLotDivisionUtil.FindLotFromBoundary(ret, CurrentDrawingDoc);

          if (eID != 0)
          {
            ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

            // Get existing lot Data
            byte[] ConstructionData = TGXAttribute.ReadConstructionData(model, eID);
            CPTGLot tgLot = new CPTGLot();

            tgLot.ReadFromMemory(ConstructionData);

            DlgTGLot diaLot = new DlgTGLot(tgLot.Lot, CurrentDrawingDoc, true);

            if (diaLot.ShowDialog() == DialogResult.OK)
            {
              tgLot.Lot.Name = diaLot.LotName;
              tgLot.Lot.BlockName = diaLot.BlockName;
              tgLot.Lot.Area = diaLot.Area;
              tgLot.Lot.Perimeter = diaLot.Perimeter;
              tgLot.Lot.DeductionType = diaLot.DedutionType;
              tgLot.Lot.DeductionArea = diaLot.DeductionArea;
              tgLot.Lot.LegalReserve = diaLot.LegalReserve;
              tgLot.Lot.PermanentPreservation = diaLot.PermanentPreservation;
              tgLot.Lot.NetArea = diaLot.NetArea;
              tgLot.Lot.Proprietary = diaLot.Proprietary;
            }
            return;
          }
          else
          { //If not creates selection sequence from boundary
            List<ulong> big_block_list = new List<ulong>();
            ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

            if (model != null)
              big_block_list = model.Elements.GetFloodFillElements(point.ToCPPoint3D(), 0.002);

            if (big_block_list.Count > 0)
            {
              bool IsValid = true;

              foreach (ulong cur_el in big_block_list)
              {
                if (cur_el == 0)
                {
                  CPUserMessage.Show(LotPlanStrings.NotValidElement, MessageType.Warning);
                  return;
                }

                Element pelCur = comApp.ActiveModelReference.GetElementByID((long)cur_el);

                if (!this.ValidElement(pelCur))
                {
                  CPUserMessage.Show(LotPlanStrings.ElementNotInSequence, MessageType.Warning);
                  return;
                }

                if (!this.AddLotSequence(pelCur))
                {
                  CPUserMessage.Show(LotPlanStrings.NotValidElement, MessageType.Warning);
                  return;
                }

                IsValid = true;
              }

              if (IsValid)
              {
                foreach (Element cur in LotSequence)
                {
                  cur.IsHighlighted = true;
                }
              }

              this.CallReset();
            }
          }
        }

      }
    }

    #endregion


    #region IPrimitiveCommandEvents Members

    public void Keyin(string Keyin)
    {
    }

    /// <summary>
    /// Finishes the lot or undoes a pick. With a closed chain, a counterclockwise traverse is
    /// reversed before CreateLot runs. With an open chain, the last picked element is unhighlighted
    /// and dropped, so repeated resets undo picks one by one; when none are left the prompt returns
    /// to the initial one. An empty chain does nothing.
    /// </summary>
    public void Reset()
    {
      if (this.LotSequence.Count > 0)
      {
        Point3d firstStartPoint = this.LotSequence[0].AsChainableElement().StartPoint;
        Point3d lastEndPoint = LotSequence[this.LotSequence.Count - 1].AsChainableElement().EndPoint;

        if (comApp.Point3dEqualTolerance(firstStartPoint, lastEndPoint, 0.0005))
        {
          // LotSequence is passed by ref, so ReverseTraverseSense can reorder or replace the list
          // itself.
          ParcelSense sense = TGUtilities.GetTraverseSense(LotSequence);

          if (sense == ParcelSense.CounterClockwise)
            TGUtilities.ReverseTraverseSense(ref LotSequence);

          this.CreateLot();
        }
        else
        {
          LotSequence[LotSequence.Count - 1].IsHighlighted = false;
          LotSequence.RemoveAt(LotSequence.Count - 1);          
        }

        if (this.LotSequence.Count == 0)
        {
          comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.SelectElementsOrArea;
        }
      }
    }
    public void Cleanup()
    {
    }

    #endregion

    #region Private methods

    // This method will not be used.
    public void Dynamics(ref Point3d point, View iView, MsdDrawingMode drawMode)
    {

    }

    /// <summary>
    /// Sets or clears highlighting on every element of the chain, skipping any element whose ID is
    /// zero.
    /// </summary>
    private void HiLightSequence(bool hilight)
    {

      foreach (Element element in LotSequence)
      {
        if (element.ID > 0)
        {
          element.IsHighlighted = hilight;
        }
      }
    }

    /// <summary>
    /// Switches to the default command, then runs Reset to build the lot or drop the last element,
    /// then restores the default cursor.
    /// </summary>
    private void CallReset()
    {
      comApp.CommandState.StartDefaultCommand();
      this.Reset();
      comApp.CommandState.SetDefaultCursor();
    }

    /// <summary>
    /// Decides whether an element can extend the chain, comparing endpoints in plan with Z set to 0
    /// and a tolerance of 0.00001. Any element joins an empty chain. With one element, the new one
    /// may touch either end of it, since the first element's direction is not yet fixed. With two
    /// or more, the new element must start or end at the last element's end point. Example: last
    /// ends at (10,5,3), new starts at (10,5,0): with Z cleared the points match and the element is
    /// accepted.
    /// </summary>
    private bool IsConnected(Element element)
    {
      double tolerance = 0.00001;

      if (this.LotSequence.Count == 0)
        return true;

      if (this.LotSequence.Count == 1)
      {
        ChainableElement elementOld = this.LotSequence[0].AsChainableElement();
        ChainableElement elementNew = element.AsChainableElement();

        Point3d eoldsp = elementOld.StartPoint;
        Point3d eoldep = elementOld.EndPoint;
        Point3d enewsp = elementNew.StartPoint;
        Point3d enewep = elementNew.EndPoint;

        eoldsp.Z = enewsp.Z = eoldep.Z = enewep.Z = 0;
        
        //if the first segment of the sequence connects then it is valid
        if (comApp.Point3dEqualTolerance(eoldep, enewsp, tolerance))
        {
          return true;
        }
        else if (comApp.Point3dEqualTolerance(eoldep, enewep, tolerance))
        {
          return true;
        }
        //else if the old were reversed then it connect and is valid
        else if (comApp.Point3dEqualTolerance(eoldsp, enewsp, tolerance))
        {
          return true;
        }
        else if (comApp.Point3dEqualTolerance(eoldsp, enewep, tolerance))
        { 
          return true;
        }
        else
          return false;
      }

      ChainableElement elementOldLast = this.LotSequence[this.LotSequence.Count - 1].AsChainableElement();
      ChainableElement elementNewLast = element.AsChainableElement();

      Point3d eBOldep = elementOldLast.EndPoint;
      Point3d eBNewsp = elementNewLast.StartPoint;
      Point3d eBNewep = elementNewLast.EndPoint;

      eBOldep.Z = eBNewsp.Z = eBNewep.Z = 0;
        
      if (comApp.Point3dEqualTolerance(eBOldep, eBNewsp, tolerance))
      {
        return true;
      }
      else if (comApp.Point3dEqualTolerance(eBOldep, eBNewep, tolerance))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Delegates to TGUtilities.AddElementToSequence; callers treat a false result as a rejection
    /// of the element.
    /// </summary>
    private bool AddLotSequence(Element pel)
    {     
      return TGUtilities.AddElementToSequence(LotSequence, pel);
    }

    /// <summary>
    /// Accepts lines, arcs and curves only, the same types DataPoint allows for picked elements.
    /// </summary>
    private bool ValidElement(Element elem)
    {
      //Line, Curve, Ellipse
      if (elem.IsArcElement() || elem.IsLineElement() || elem.IsCurveElement())
        return true;

      return false;
    }

    /// <summary>
    /// Builds a CPTGLot from the closed chain and shows the creation dialog. On OK, the block named
    /// in the dialog is found or created in the selected plan and its index replaces
    /// SelectedBlockIdx before the lot is added; when the name is the default block name, the index
    /// given at construction is kept. On cancel, only the highlighting is cleared and nothing is
    /// written.
    /// </summary>
    private void CreateLot()
    {
      CPTGLot newTGLot = new CPTGLot(CurrentDrawingDoc, LotSequence, SelectedLotPlanIdx, SelectedBlockIdx);
      DlgTGLot diaLot = new DlgTGLot(newTGLot.Lot, CurrentDrawingDoc, false);

      if (diaLot.ShowDialog() == DialogResult.OK)
      {
        this.HiLightSequence(false);

        if (newTGLot.Lot.BlockName != LotPlanStrings.DefaultBlockName)
        {
          //Remove blocks wrongly created
          for (int ii = CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks.Count - 1; ii >= 0; ii--)
          {
            // Walks backwards so RemoveAt does not shift unvisited entries; e.g. [Default(empty),
            // A, Default(empty)] loses index 2 and then 0, leaving [A]. Default-named blocks that
            // already hold lots are kept.
            CPLotBlock block = CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks[ii];
            if (block.Name == LotPlanStrings.DefaultBlockName && block.Lots.Count == 0)
              CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks.RemoveAt(ii);
          }

          // When every block was removed, a single new block takes the dialog's name and becomes
          // index 0.
          if (CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks.Count == 0)
          {
            CPLotBlock newBlock = new CPLotBlock();
            CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks.Add(newBlock);
            CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks[0].Name = newTGLot.Lot.BlockName;
            SelectedBlockIdx = 0;
          }
          else
          {
            // Look for an existent block
            SelectedBlockIdx = -1;
            // The first block whose name equals the dialog's block name wins; later duplicates are
            // ignored.
            for (int ii = 0; ii < CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks.Count; ii++)
            {
              CPLotBlock block = CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks[ii];
              if (block.Name == newTGLot.Lot.BlockName)
              {
                SelectedBlockIdx = ii;
                break;
              }
            }

            if (SelectedBlockIdx == -1) // Not found
            {
              // No match: a block with that name is appended and its index, the last one, is used.
              CPLotBlock newBlock = new CPLotBlock(newTGLot.Lot.BlockName, "");
              CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks.Add(newBlock);
              SelectedBlockIdx = CurrentDrawingDoc.LotPlans[SelectedLotPlanIdx].Blocks.Count - 1;
            }
          }
        }

        TGLotCreationCmd.AddNewlyCreatedLot(CurrentDrawingDoc, newTGLot, LotSequence, SelectedLotPlanIdx, SelectedBlockIdx);
        CurrentDrawingDoc.Changed = true;
      }
      else
      {
        this.HiLightSequence(false);
      }
    }


    /// <summary>
    /// Writes onto each boundary element id a parcel list holding the single cellId, linking every
    /// boundary element to the lot cell. The one-entry array is rebuilt per element; an empty
    /// elementIds list writes nothing.
    /// </summary>
    public static void WriteLotIdList(List<ulong> elementIds, ITGModel CurrentModel, ulong cellId)
    {
      foreach (ulong elementId in elementIds)
      {
        List<ulong> CircleElements = new List<ulong>();
        CircleElements.Add(cellId);

        TGXAttribute.WriteParcelList(CurrentModel, CircleElements.ToArray(), CircleElements.Count, elementId);
      }
    }

    /// <summary>
    /// Registers a confirmed lot: stores the plan and block indexes on it, adds it to that block's
    /// Lots, then creates the lot cell in the model and attaches construction data, boundary links,
    /// element template and text style. lotSequence is the caller's list and is extended here with
    /// the annotation elements, so the cell is created from boundary and annotations together.
    /// </summary>
    public static void AddNewlyCreatedLot(CPGraphDoc drawingDoc, CPTGLot newTGLot, List<Element> lotSequence, int SelectedLotPlanIdx, int SelectedBlockIdx)
    {
      ITGModel CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(drawingDoc.Name);

      newTGLot.Lot.LotPlanIdx = SelectedLotPlanIdx;
      newTGLot.Lot.BlockIdx = SelectedBlockIdx;

      drawingDoc.LotPlans[SelectedLotPlanIdx].Blocks[SelectedBlockIdx].Lots.Add(newTGLot.Lot);

      // Called before the factory call that returns an EC instance through its out parameter.
      CurrentModel.InitECConnection();

      IECInstance instanceElement;

      // Add lot name, area and perimeter
      Point3d ret = lotSequence[0].AsChainableElement().StartPoint;
      // The origin passed to CreateLot is the first boundary start point, read just above.
      // AddLotNumber returns the point below the lot number, or below its circle, where the area
      // and perimeter lines start.
      Point3d prop_pos = AddLotNumber(drawingDoc, newTGLot.Lot.Name, ref lotSequence);

      AddLotAreaPerimeter(drawingDoc, newTGLot.Lot, ref lotSequence, prop_pos);

      ulong cellId = TGApplicationBase.Instance.ElementFactory.CreateLot(CurrentModel, "Lot_Element", lotSequence.ToArray(), ret, false, out instanceElement, newTGLot.Name, newTGLot.StrArea, newTGLot.StrPerimeter, newTGLot.BlockName);

      // The same cell id is stored on both newTGLot.Lot and newTGLot.
      newTGLot.Lot.ElementId = cellId; // lot number element id
      newTGLot.ElementId = cellId; // lot cell id

      // lot construction Data
      byte[] ConstructionData = newTGLot.SaveToMemory();

      // Serialises the lot and attaches the bytes to the cell; DataPoint reads them back with
      // ReadConstructionData when an existing lot is flooded.
      TGXAttribute.AddConstructionData(CurrentModel, ConstructionData, ConstructionData.Length, cellId, newTGLot.ConstructionDataType);

      // write element id's boundary
      List<ulong> boundary_list = new List<ulong>();
      // Collects the model ids of the lot's boundary elements for the back-links written next.
      foreach (CPBoundElement cur_bound in newTGLot.Lot.BoundaryElements)
      {
        boundary_list.Add(cur_bound.ElementID);
      }

      WriteLotIdList(boundary_list, CurrentModel, newTGLot.ElementId); //Write the list on every element

      newTGLot.SetElementTemplateAndTextStyle((long)cellId, CurrentModel, drawingDoc.Settings.LotPlanSettings.CircleElementTemplateName,
        drawingDoc.Settings.LotPlanSettings.LotNameTextStyleName);
    }

    #region Lot functions
    /// <summary>
    /// Formats value with exactly nPrec decimals and '.' as separator whatever the current culture:
    /// nPrec 2 builds "{0:0.00}", so 12.3456 gives "12.35".
    /// </summary>
    public static string GetDimensionString(double value, int nPrec)
    {
      string auxString = "{0:0." + new string('0', nPrec) + "}";
      System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
      provider.NumberDecimalSeparator = ".";
      return (string.Format(provider, auxString, value));
    }

    /// <summary>
    /// Places the lot name at the centroid of a complex shape built from the chain and returns
    /// where the next text line should start. Without ShowLotNumber, or when neither the named text
    /// style nor "TG" exists, only the centroid with Z 0 is returned and nothing is added.
    /// Otherwise the text, and a circle if ShowCircleNumber is set, are appended to lotSequence.
    /// Settings are read from the first lot plan.
    /// </summary>
    public static Point3d AddLotNumber(CPGraphDoc drawingDoc, string lotName, ref List<Element> lotSequence)
    {
      Application app = Utilities.ComApp;

      EllipseElement eEllipse = null;

      ComplexShapeElement ele = TGUtilities.ComplexShapeElementFromElementList(lotSequence);

      Point3d center = ele.Centroid();

      Point3d ret = app.Point3dFromXYZ(center.X, center.Y, 0.0);

      if (drawingDoc.LotPlans[0].LotPlanSettings.ShowLotNumber)
      {
        TextStyle textStyle = TextStyleHelper.GetTextStyle(app.ActiveDesignFile, drawingDoc.LotPlans[0].LotPlanSettings.LotNameTextStyleName);

        if (textStyle == null)
          textStyle = TextStyleHelper.GetTextStyle(app.ActiveDesignFile, "TG");

        if (textStyle == null)
          return ret;

        string name = lotName;

        Matrix3d RetMatrix = app.Matrix3dIdentity();
        TextElement eText = app.CreateTextElement1(null, name, ref center, ref RetMatrix);

        // The active justification is saved, forced to center-center while the text is built, and
        // restored at the end of this branch.
        MsdTextJustification oldJust = Utilities.ComApp.ActiveSettings.TextStyle.Justification;

        Utilities.ComApp.ActiveSettings.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;

        eText.TextStyle = textStyle;
        eText.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;

        double width = 0;
        double height = 0;
        double circleDiameter = 0;

        // Names of up to three characters are measured as "999", so short names share one circle
        // size; longer names use their own extent.
        if (lotName.Length <= 3) // Calculates the biggest circle would fit letter height: 999
        {
          TextElement biggerText = app.CreateTextElement1(null, "999", ref center, ref RetMatrix);
          biggerText.TextStyle = textStyle;

          TGUtilities.GetTextDimensions(biggerText, out width, out height);
        }
        else
        {
          TGUtilities.GetTextDimensions(eText, out width, out height);
        }

        // Takes the larger extent. Example: width 3, height 1 lowers ret.Y by 1.5 and gives
        // circleDiameter 1.5 + 0.5 = 2.
        if (height > width)
          width = height;

        ret.Y -= width / 2.0;

        circleDiameter = ((width / 2.0) + (height / 2.0));

        if (drawingDoc.LotPlans[0].LotPlanSettings.ShowCircleNumber)
        {
          // The value is passed as both primary and secondary radius, giving a circle; ret.Y is
          // then set to the centre's Y minus that value, 2 below the centre in the example above.
          eEllipse = app.CreateEllipseElement2(null, ref center, circleDiameter, circleDiameter, ref RetMatrix, MsdFillMode.msdFillModeNotFilled);
          ret.Y = (center.Y - (circleDiameter));
        }

        // The circle goes before the text in lotSequence.
        if (eEllipse != null)
          lotSequence.Add(eEllipse);

        if (eText != null)
          lotSequence.Add(eText);

        Utilities.ComApp.ActiveSettings.TextStyle.Justification = oldJust;
      }

      return ret;
    }

    /// <summary>
    /// Adds area and/or perimeter text below iniPos according to AreaPerimeterInTheLots; any other
    /// setting adds nothing. Each line sits 1.5 text heights below the previous one, with height
    /// measured on "999" in the chosen style: iniPos.Y 100 and height 2 put area at 97 and
    /// perimeter at 94, or perimeter alone at 97. The texts are appended to lotSequence.
    /// </summary>
    public static void AddLotAreaPerimeter(CPGraphDoc drawingDoc, CPLot lot, ref List<Element> lotSequence, Point3d iniPos)
    {
      Application app = Utilities.ComApp;
      CPLotPlanSettings settings = drawingDoc.LotPlans[0].LotPlanSettings;

      bool showArea = false;
      bool showPerim = false;

      // The active justification is saved and switched to center-center while the texts are built.
      MsdTextJustification oldJust = Utilities.ComApp.ActiveSettings.TextStyle.Justification;

      Utilities.ComApp.ActiveSettings.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;

      if (settings.AreaPerimeterInTheLots == CPLotPlanSettings.AreaAndPerimeterTypes.AreaAndPerimeter)
      {
        showArea = true;
        showPerim = true;
      }
      else if (settings.AreaPerimeterInTheLots == CPLotPlanSettings.AreaAndPerimeterTypes.OnlyArea)
      {
        showArea = true;
      }
      else if (settings.AreaPerimeterInTheLots == CPLotPlanSettings.AreaAndPerimeterTypes.OnlyPerimeter)
      {
        showPerim = true;
      }

      if (showArea || showPerim)
      {
        TextStyle textStyle = TextStyleHelper.GetTextStyle(app.ActiveDesignFile, drawingDoc.LotPlans[0].LotPlanSettings.AreaPerimeterTextStyleName);

        if (textStyle == null)
          textStyle = TextStyleHelper.GetTextStyle(app.ActiveDesignFile, "TG");

        if (textStyle == null)
          return;

        // find out the height of the text
        double width = 0;
        double height = 0;

        Matrix3d matrix = app.Matrix3dIdentity();
        TextElement tempText = app.CreateTextElement1(null, "999", ref iniPos, ref matrix);
        tempText.TextStyle = textStyle;

        TGUtilities.GetTextDimensions(tempText, out width, out height);




        //Now insert the text elements
        double yValue = iniPos.Y;

        if (showArea)
        {
          yValue -= (1.5 * height);

          double areaInSelectedUnit = lot.Area;
          int areaPrecision = settings.LotPlanAreaM2Precision;
          string areaUnit = LotPlanStrings.AreaM2Unit;

          // Area is formatted as stored, with the m² precision and unit, unless hectares are
          // chosen: then 25000 becomes 2.5, formatted with the hectare precision and unit.
          if (settings.AreaUnit == CPLotPlanSettings.AreaUnits.Hectare)
          {
            areaInSelectedUnit = areaInSelectedUnit / 10000;
            areaPrecision = settings.LotPlanAreaHaPrecision;
            areaUnit = LotPlanStrings.AreaHAUnit;
          }

          string text_area = CPFormatter.FormatValue(areaInSelectedUnit, areaPrecision);



          // A space and the unit are appended only when ShowAreaUnit is set.
          if (settings.ShowAreaUnit)
          {
        	 text_area = text_area + " " + areaUnit;
          }

          Point3d pos2 = app.Point3dFromXYZ(iniPos.X, yValue, 0.0);
          TextElement eText2 = app.CreateTextElement1(null, text_area, ref pos2, ref matrix);
          eText2.TextStyle = textStyle;
          eText2.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
          lotSequence.Add(eText2);

        }

        if (showPerim)
        {
          yValue -= (1.5 * height);

          int perimPrecision = settings.LotPlanLinearPrecision;

          string text_perimeter = CPFormatter.FormatValue(lot.Perimeter, perimPrecision);

          // Perimeter uses the linear precision and, only when ShowPerimeterUnit is set, a space
          // and the metre unit string.
          if (settings.ShowPerimeterUnit)
          {
          	text_perimeter = text_perimeter + " " + LotPlanStrings.LinearMUnit;
          }

          Point3d pos3 = app.Point3dFromXYZ(iniPos.X, yValue, 0.0);
          TextElement eText3 = app.CreateTextElement1(null, text_perimeter, ref pos3, ref matrix);
          eText3.TextStyle = textStyle;
          eText3.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
          lotSequence.Add(eText3);
        }
      }

      Utilities.ComApp.ActiveSettings.TextStyle.Justification = oldJust;
    }

    #endregion

    
    #endregion
  }
}
