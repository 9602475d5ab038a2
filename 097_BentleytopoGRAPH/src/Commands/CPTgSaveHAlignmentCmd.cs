/*
 * Runs an interactive MicroStation locate command in which the user picks a chain of lines,
 * circular arcs and clothoid B-splines, and turns that chain into the horizontal alignment of a
 * new road document. Each pick goes through LocateFilter, which either undoes the last pick or
 * checks the new element with ValidType and AddToCurveHCollection. AddToCurveHCollection converts
 * the element with ConvertToCurveH, orients it to meet the previous curve end-to-end, and checks
 * radius limits, chain validity and azimuth continuity. Three parallel lists hold the state:
 * element copies, the located elements used for highlighting, and the converted curves.
 * LocateReset asks for a road name and copies the curves into the new alignment. It then computes
 * its Phis and curves and raises CreateNewRaodsItem when no error is reported.
 */
namespace Bentley.topoGRAPH.Commands
{
  using Bentley.Interop.MicroStationDGN;
  using Bentley.MicroStation;
  using Bentley.MicroStation.InteropServices;
  using Utilities = Bentley.MicroStation.InteropServices.Utilities;
  using SysaNix;
  using TortaTix;
  using TortaTix.BasicObjects;
  using TortaTix.General;
  using TortaTix.Point;
  using TortaTix.Roads.HorizontalAlignment;
  using CPGraphic.Document;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;
  using Dialogs.Roads;
  using Core;
  using Application = Bentley.Interop.MicroStationDGN.Application;
  using View = Bentley.Interop.MicroStationDGN.View;

  /// <summary>
  /// Implements ILocateCommandEvents, so MicroStation drives it through Start, Dynamics,
  /// LocateFilter, LocateReset, LocateFailed and Cleanup; all pick state lives in the fields at the
  /// end of the class and starts empty for each new instance.
  /// </summary>
  class CPTgSaveHAlignmentCmd : ILocateCommandEvents
  {
    #region Methods

    #region Constructors

    public CPTgSaveHAlignmentCmd(AddIn pAddIn, CPGraphDoc currentGraphDoc)
    {
      this.m_AddIn = pAddIn;
      this.CurrentGraphDoc = currentGraphDoc;
    }

    #endregion Constructors

    /// <summary>
    /// Intentionally empty: picks are consumed in LocateFilter and the alignment is built in
    /// LocateReset.
    /// </summary>
    public void Accept(Element Element, ref Point3d Point, View View)
    {
    }

    public void Cleanup()
    {
      // Ends the dynamics started in Start.
      this.m_App.CommandState.StopDynamics();
    }

    public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
    {
      // Hover feedback: the element under the cursor is lit in temporary mode, and in other modes
      // it is unlit unless it is already part of the picked chain, so picked elements stay
      // highlighted.
      Element element = this.m_App.CommandState.LocateElement(ref Point, View);
      if (element == null)
      {
        return;
      }

      if (DrawMode == MsdDrawingMode.Temporary)
      {
        element.IsHighlighted = true;
      }
      else
      {
        if (this.highlightedElementSequence.Exists(x => x.ID == element.ID) == false)
        {
          element.IsHighlighted = false;
        }
      }

      element.Redraw(MsdDrawingMode.Temporary);
      View.Redraw();
    }

    public void LocateFailed()
    {
      // Re-lights every picked element so the chain stays visible after a failed locate.
      this.HighlightSequence(true);
    }

    public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
    {
      // Accepted is set true only when a new element passes every check or the last pick is
      // undone.
      Accepted = false;
      string errorMsg = string.Empty;

      if (this.CurrentGraphDoc == null)
      {
        return;
      }

      // A copy built from the located element's descriptor; the copy goes into elementSequence,
      // while the located Element itself goes into highlightedElementSequence for highlighting.
      this.selectedElement = this.m_App.MdlCreateElementFromElementDescrP(Element.MdlElementDescrP(false));

      // Picking an already chosen element undoes it only if it is the most recent pick; any
      // earlier element just leaves the chain unchanged and prompts for the next element.
      if (this.highlightedElementSequence.Exists(x => x.ID == Element.ID))
      {
        errorMsg = CommandStrings.SelectNextElement;
        Element element = this.highlightedElementSequence.Find(x => x.ID == Element.ID);
        if (this.highlightedElementSequence.IndexOf(element) == this.highlightedElementSequence.Count - 1)
        {
          this.elementSequence.RemoveAt(this.elementSequence.Count - 1);
          this.highlightedElementSequence.Last().IsHighlighted = false;
          this.highlightedElementSequence.RemoveAt(this.highlightedElementSequence.Count - 1);
          // Only one curve is popped. After undoing down to a single element, curveHCollection
          // still holds that element's curve, and AddToCurveHCollection clears a one-entry
          // collection before rebuilding the pair.
          if (this.curveHCollection.Count > 0)
          {
            this.curveHCollection.RemoveAt(this.curveHCollection.Count - 1);
          }

          errorMsg = CommandStrings.LastElementRemoved;
          Accepted = true;
        }

        this.HighlightSequence(true);
        this.m_App.ShowPrompt(errorMsg);
      }
      else
      {
        // Rejects any element other than a line, or than an arc or B-spline that converts to a
        // curve.
        if (this.ValidType(Element) == false)
        {
          this.m_App.ShowPrompt(CommandStrings.InvalidElement);
          return;
        }

        // The element is pushed before validation so AddToCurveHCollection sees it as the last
        // entry; on failure both lists are popped again below.
        this.elementSequence.Add(this.selectedElement);
        bool valid = true;
        string localError = string.Empty;
        this.highlightedElementSequence.Add(Element);
        this.HighlightSequence(true);
        // With a single pick there is nothing to join, so the element is accepted without
        // conversion and curveHCollection stays empty until the second pick.
        if (this.elementSequence.Count > 1)
        {
          valid = this.AddToCurveHCollection(this.curveHCollection, this.elementSequence, ref localError);
          if (valid == false)
          {
            this.elementSequence.RemoveAt(this.elementSequence.Count - 1);
            this.highlightedElementSequence.Last().IsHighlighted = false;
            this.highlightedElementSequence.RemoveAt(this.highlightedElementSequence.Count - 1);
            this.m_App.ShowPrompt(string.Format(localError, new object[] { }));
            return;
          }
        }

        if (valid)
        {
          Accepted = true;
          errorMsg = CommandStrings.ValidElement;
        }
        else
        {
          errorMsg = CommandStrings.InvalidElement;
        }

        this.m_App.ShowPrompt(errorMsg);
      }
    }

    /// <summary>
    /// Raised with the finished road document once its alignment has been built without error.
    /// </summary>
    public delegate void CreateNewRoadsItemHandler(CPGraphDocRoad roadDoc);

    public event CreateNewRoadsItemHandler CreateNewRaodsItem;

    public void LocateReset()
    {
      // At least two picks are needed; with fewer, reset only clears highlighting and ends the
      // command.
      if (this.highlightedElementSequence.Count > 1)
      {

        // The road document is created first so the dialog can edit it; existing road names are
        // passed to the dialog as excluded names.
        CPGraphDocRoad newRoadDoc = new CPGraphDocRoad(this.CurrentProjectDoc, this.CurrentProjectDoc.Settings, "new road", string.Empty, "");
        List<string> exclude = this.CurrentProjectDoc.GetExistingNames(GraphDocType.Roads);
        DlgNewRoadDocument dlg = new DlgNewRoadDocument(CPTG3DStrings.String38, newRoadDoc, this.CurrentProjectDoc.Folder, exclude);
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          string errorMsg = string.Empty;
          CPHAlignment hAlignment = newRoadDoc.HAlignment;
          hAlignment.ClearAll();
          // Closes the chain with an end-point entry at the last curve's end, the same terminator
          // used temporarily during validation.
          var pointHelper = this.curveHCollection[this.curveHCollection.Count - 1];
          var lastPoint = new CPCurveHEndPoint(pointHelper.EndPoint.X, pointHelper.EndPoint.Y, pointHelper.HAlignment);
          this.curveHCollection.Add(lastPoint);
          foreach (CPCurveH curveH in this.curveHCollection)
          {
            // Each curve was built against a placeholder CPHAlignment, so it is re-pointed at the
            // new alignment before being added.
            curveH.HAlignment = hAlignment;
            hAlignment.Curves.Add(curveH);
          }

          // A null result means failure, with the reason in errorMsg; otherwise each returned Phi
          // is attached to the alignment.
          CPPhiCollection list = hAlignment.Curves.CalculatePhi(ref errorMsg);
          if (list == null)
          {
            CPUserMessage.ShowError(errorMsg, string.Empty);
          }
          else
          {
            foreach (CPPhi spiralObj in list)
            {
              spiralObj.HAlignment = hAlignment;
              hAlignment.Phis.Add(spiralObj);
            }

            hAlignment.Curves.RenameStartPoints();
            // Cleared so that any text after CalculateCurves is that call's error; success is
            // judged by an empty message.
            errorMsg = string.Empty;
            hAlignment.Phis.CalculateCurves(0, ref errorMsg);

            if (!string.IsNullOrEmpty(errorMsg))
            {
              CPUserMessage.ShowError(errorMsg, string.Empty);
            }
            else if (this.CreateNewRaodsItem != null)
            {
              this.CreateNewRaodsItem(newRoadDoc);
            }
          }
        }
      }

      // Runs whether or not the dialog was accepted: highlighting is removed and the default
      // command replaces this one.
      this.HighlightSequence(false);
      this.m_App.CommandState.StartDefaultCommand();
    }

    public void Start()
    {
      // Starting dynamics makes MicroStation call Dynamics for hover highlighting.
      this.m_App.CommandState.StartDynamics();
      string message = CommandStrings.SelectFirstElement;
      this.m_App.ShowPrompt(message);
    }

    private bool ValidType(Element Element)
    {
      // Lines always pass. Arcs and B-splines are converted once with reverse false, and they fail
      // when the conversion returns null.
      if (Element.Type != MsdElementType.Arc && Element.Type != MsdElementType.msdElementTypeLine && Element.Type != MsdElementType.BsplineCurve)
      {
        return false;
      }

      if (Element.Type == MsdElementType.Arc && this.BcomToHCircular(Element, false) == null)
      {
        return false;
      }

      if (Element.Type == MsdElementType.BsplineCurve && this.BcomToHSpiral(Element, false) == null)
      {
        return false;
      }

      return true;
    }

    private void HighlightSequence(bool highlight)
    {
      foreach (Element element in this.highlightedElementSequence)
      {
        // Only elements with a positive ID have their highlight changed.
        if (element.ID > 0)
        {
          element.IsHighlighted = highlight;
        }
      }
    }

    /// <summary>
    /// Maps the element type to its converter; any other type yields null. reverse makes the curve
    /// run from the element's end point to its start point.
    /// </summary>
    private CPCurveH ConvertToCurveH(Element element, bool reverse = false)
    {
      CPCurveH curveH = null;
      switch (element.Type)
      {
        case MsdElementType.msdElementTypeLine:
          curveH = this.BcomToHTangent(element, reverse);
          break;
        case MsdElementType.Arc:
          curveH = this.BcomToHCircular(element, reverse);
          break;
        case MsdElementType.BsplineCurve:
          curveH = this.BcomToHSpiral(element, reverse);
          break;
        default:
          break;
      }

      return curveH;
    }

    private CPCurveH BcomToHTangent(Element element, bool reverse = false)
    {
      LineElement lineElement = element.AsLineElement();
      CPCurveHTangent tangent;
      if (!reverse)
      {
        // Only X and Y are used, so the tangent lies in plan.
        tangent = new CPCurveHTangent(lineElement.StartPoint.X, lineElement.StartPoint.Y, lineElement.EndPoint.X, lineElement.EndPoint.Y, new CPHAlignment());
      }
      else
      {
        tangent = new CPCurveHTangent(lineElement.EndPoint.X, lineElement.EndPoint.Y, lineElement.StartPoint.X, lineElement.StartPoint.Y, new CPHAlignment());
      }

      return tangent;
    }

    private CPCurveH BcomToHCircular(Element element, bool reverse = false)
    {
      ArcElement arcElement = element.AsArcElement();
      // Non-circular arcs and arcs whose sweep is at least CPConstants.DPI / 2 return null, which
      // makes ValidType reject them.
      if (arcElement.IsCircular == false || arcElement.SweepAngle >= CPConstants.DPI / 2)
      {
        return null;
      }

      CPCurveHCircular circ;
      // The sense is the side on which the centre lies relative to the chord from start to end.
      // Reversing swaps the end points and so flips the sense, because the centre then lies on the
      // other side of the travel direction.
      var sense = CPMath.Side(arcElement.StartPoint.X, arcElement.StartPoint.Y, arcElement.EndPoint.X, arcElement.EndPoint.Y, arcElement.CenterPoint.X, arcElement.CenterPoint.Y) == PointPosition.Right ? CurveHSense.Right : CurveHSense.Left;
      if (!reverse)
      {
        circ = new CPCurveHCircular(arcElement.StartPoint.ToCPPoint3D(), arcElement.EndPoint.ToCPPoint3D(), arcElement.PrimaryRadius, sense, new CPHAlignment());
      }
      else
      {
        sense = sense == CurveHSense.Right ? CurveHSense.Left : CurveHSense.Right;
        circ = new CPCurveHCircular(arcElement.EndPoint.ToCPPoint3D(), arcElement.StartPoint.ToCPPoint3D(), arcElement.PrimaryRadius, sense, new CPHAlignment());
      }

      return circ;
    }

    private CPCurveH BcomToHSpiral(Element element, bool reverse = false)
    {
      if (element.IsBsplineCurveElement())
      {
        CPCurveHSpiral spiralObj = null;
        element.AsBsplineCurveElement();
        // Clothoid data is read from the model found by the document's ModelID, keyed by element
        // ID; a non-zero result leaves spiralObj null.
        ITGModel modelBcom = TGApplicationBase.Instance.ModelManager.FindModel(this.CurrentGraphDoc.ModelID);
        element.MdlElementDescrP(false);
        ITGObjectConverter converter = TGApplicationBase.Instance.ObjectConverter;

        CPTransitionSpiralData spiralData = new CPTransitionSpiralData();
        int result = converter.GetClothoidDataFromModel(modelBcom, (int)element.ID, ref spiralData);
        if (result == 0)
        {
          CPClothoid spiral = this.ConvertClothoidFromSpiralData(spiralData);
          // An L1 that rounds to zero at four decimals is forced to exactly zero so the L1 == 0
          // branch below is taken.
          if (CPMath.Fix(spiral.L1, 4) == 0)
          {
            spiral.L1 = 0;
          }

          // The curve sense is the opposite label of the clothoid sense: Left maps to Right and
          // Right maps to Left.
          CurveHSense sense = spiral.ClothoidSense == ClothoidSense.Left ? CurveHSense.Right : CurveHSense.Left;
          // With L1 zero the spiral is built from its start and end points: outgoing when forward;
          // when reversed, incoming with swapped points and flipped sense, then retyped as
          // Outgoing.
          if (spiral.L1 == 0)
          {
            if (!reverse)
            {
              spiralObj = new CPCurveHSpiral(CurveHType.OutgoingSpiral, spiral.StartPoint, spiral.EndPoint, sense, spiral.R, spiral.A, new CPHAlignment());
            }
            else
            {
              sense = sense == CurveHSense.Right ? CurveHSense.Left : CurveHSense.Right;
              spiralObj = new CPCurveHSpiral(CurveHType.IncomingSpiral, spiral.EndPoint, spiral.StartPoint, sense, spiral.R, spiral.A, new CPHAlignment());
              spiralObj.ClothoidType = ClothoidType.Outgoing;
            }
          }
          else if (this.curveHCollection.Count == 0)
          {
            spiralObj = new CPCurveHSpiral(spiral.PointAtL1, new CPAzimuth(0.0), ClothoidType.Incoming, sense, spiral.R, spiral.A, spiral.L1, new CPHAlignment()); 
          }
          else
          {
            CPCurveH lastCurveH = this.curveHCollection[this.curveHCollection.Count - 1];
            if (!reverse)
            {
              spiralObj = new CPCurveHSpiral(spiral.PointAtL1, lastCurveH.OutgoingAzimuth, ClothoidType.Incoming, sense, spiral.R, spiral.A, spiral.L1, new CPHAlignment());
            }
            else
            {
              sense = sense == CurveHSense.Right ? CurveHSense.Left : CurveHSense.Right;
              // Reversed, the spiral starts at its end point and heads along its output azimuth
              // plus pi, the opposite direction.
              CPAngle opposite = spiral.OutputAzimuth.ToAngle() + Math.PI;
              spiralObj = new CPCurveHSpiral(spiral.EndPoint, opposite.ToAzimuth(), ClothoidType.Outgoing, sense, spiral.R, spiral.A, spiral.L1, new CPHAlignment());
              spiralObj.ClothoidType = ClothoidType.Outgoing;
            }
          }
        }

        return spiralObj;
      }

      return null;
    }

    /// <summary>
    /// Builds a clothoid from its start and end angles and end radius. For example, EndRadius 100
    /// with an angle change of 0.1 gives L = 2·100·0.1 = 20 and A = sqrt(100·20) ≈ 44.72. The sense
    /// is Right when the end angle exceeds the start angle.
    /// </summary>
    private CPClothoid ConvertClothoidFromSpiralData(CPTransitionSpiralData spiralData)
    {
      CPClothoid spiral = new CPClothoid();
      if (spiralData.EndAngle > spiralData.StartAngle)
      {
        spiral.ClothoidSense = ClothoidSense.Right;
      }
      else
      {
        spiral.ClothoidSense = ClothoidSense.Left;
      }

      spiral.StartPoint = spiralData.StartPoint;
      spiral.R = spiralData.EndRadius;
      spiral.L = 2 * spiralData.EndRadius * Math.Abs(spiralData.EndAngle - spiralData.StartAngle);
      spiral.L1 = spiralData.FractionA * spiral.L;
      spiral.A = Math.Sqrt(spiral.R * spiral.L);
      CPAngle tgModelAngle = new CPAngle(spiralData.StartAngle);
      spiral.Azimuth = tgModelAngle.ToAzimuth();

      return spiral;
    }

    private bool AddToCurveHCollection(CPCurveHCollection collection, List<Element> elementSequence, ref string errorMsg)
    {
      bool valid = true;
      string localError = string.Empty;
      var mstnApp = Utilities.ComApp;
      double accuracy = 0.0001;
      bool connected = true;
      var lastCurve = elementSequence.Count - 1;
      var secondToLastCurve = elementSequence.Count - 2;
      Point3d lastCurveStartPt = new Point3d();
      Point3d lastCurveEndPt = new Point3d();
      // A single leftover curve comes from undoing back to one element; clearing it lets the pair
      // branch rebuild both curves.
      if (collection.Count == 1)
      {
        collection.Clear();
      }

      // With no curves yet, the new element is compared to the previous element's raw end points.
      // Otherwise it is compared to the last converted curve, whose direction already includes any
      // reversal.
      if (collection.Count == 0)
      {
        lastCurveStartPt = elementSequence[secondToLastCurve].AsChainableElement().StartPoint;
        lastCurveEndPt = elementSequence[secondToLastCurve].AsChainableElement().EndPoint;
      }
      else
      {
        lastCurveStartPt = collection.Last().StartPoint.ToPoint3D();
        lastCurveEndPt = collection.Last().EndPoint.ToPoint3D();
      }

      Point3d thisCurveStartPt = elementSequence[lastCurve].AsChainableElement().StartPoint;
      Point3d thisCurveEndPt = elementSequence[lastCurve].AsChainableElement().EndPoint;
      // Z is zeroed so end points are matched in plan only.
      lastCurveStartPt.Z = thisCurveStartPt.Z = lastCurveEndPt.Z = thisCurveEndPt.Z = 0.0;
      CPCurveH curveH = null;
      CPCurveH reversedCurveH = null;
      CPCurveHEndPoint lastPoint;
      // For the first pair all four end-to-end joins are tried in order, with a tolerance of
      // 0.0001. For example, if the first element's start meets the second's start, the first is
      // reversed and the second stays forward.
      if (elementSequence.Count == 2)
      {
        if (mstnApp.Point3dEqualTolerance(lastCurveEndPt, thisCurveStartPt, accuracy))
        {
          reversedCurveH = this.ConvertToCurveH(elementSequence[secondToLastCurve]);
          collection.Add(reversedCurveH);
          curveH = this.ConvertToCurveH(elementSequence[lastCurve]);
          collection.Add(curveH);
        }
        else if (mstnApp.Point3dEqualTolerance(lastCurveEndPt, thisCurveEndPt, accuracy))
        {
          reversedCurveH = this.ConvertToCurveH(elementSequence[secondToLastCurve]);
          collection.Add(reversedCurveH);
          curveH = this.ConvertToCurveH(elementSequence[lastCurve], true);
          collection.Add(curveH);
        }
        else if (mstnApp.Point3dEqualTolerance(lastCurveStartPt, thisCurveStartPt, accuracy))
        {
          reversedCurveH = this.ConvertToCurveH(elementSequence[secondToLastCurve], true);
          collection.Add(reversedCurveH);
          curveH = this.ConvertToCurveH(elementSequence[lastCurve]);
          collection.Add(curveH);
        }
        else if (mstnApp.Point3dEqualTolerance(lastCurveStartPt, thisCurveEndPt, accuracy))
        {
          reversedCurveH = this.ConvertToCurveH(elementSequence[secondToLastCurve], true);
          collection.Add(reversedCurveH);
          curveH = this.ConvertToCurveH(elementSequence[lastCurve], true);
          collection.Add(curveH);
        }
        else
        {
          connected = false;
        }
      }
      else
      {
        // Later picks can attach only at the previous curve's end, since its direction is fixed.
        // The new element stays forward if its start touches there, and is reversed if its end
        // does.
        if (mstnApp.Point3dEqualTolerance(lastCurveEndPt, thisCurveStartPt, accuracy))
        {
          curveH = this.ConvertToCurveH(elementSequence[lastCurve]);
          collection.Add(curveH);
        }
        else if (mstnApp.Point3dEqualTolerance(lastCurveEndPt, thisCurveEndPt, accuracy))
        {
          curveH = this.ConvertToCurveH(elementSequence[lastCurve], true);
          collection.Add(curveH);
        }
        else
        {
          connected = false;
        }
      }

      if (connected)
      {
        // A null curveH is removed by CheckAcceptableDimensions itself, so it is not removed again
        // here.
        if (!this.CheckAcceptableDimensions(curveH, ref errorMsg))
        {
          if (curveH != null)
          {
            collection.RemoveAt(collection.Count - 1);
          }

          return false;
        }

        // A spiral is followed by a temporary circular curve so that Validate sees a complete
        // transition; it is removed again after validation.
        if (curveH is CPCurveHSpiral)
        {
          this.AddTemporaryCircularCurve(collection);
        }

        // A first curve whose progressive is positive infinity is given zero so the sums below
        // start from 0.
        if (reversedCurveH != null && reversedCurveH.StartProgressive == double.PositiveInfinity)
        {
          reversedCurveH.StartProgressive = 0;
        }

        curveH.StartProgressive = 0;
        if (collection.Count > 1)
        {
          // A temporary end point is appended and each progressive becomes the previous one plus
          // its length. For example, a previous curve at 0 with length 50 and a new curve of
          // length 30 give 50 and 80.
          lastPoint = new CPCurveHEndPoint(collection.Last().EndPoint.X, collection.Last().EndPoint.Y, collection.Last().HAlignment);
          collection.Add(lastPoint);

          if (curveH is CPCurveHSpiral)
          {
            collection[collection.Count - 3].StartProgressive = collection[collection.Count - 4].StartProgressive + collection[collection.Count - 4].Length;
          }

          collection[collection.Count - 2].StartProgressive = collection[collection.Count - 3].StartProgressive + collection[collection.Count - 3].Length;
          collection[collection.Count - 1].StartProgressive = collection[collection.Count - 2].StartProgressive + collection[collection.Count - 2].Length;

          // Validate sees the whole chain. The temporary circle is then dropped, and concordance
          // is checked while the end point is still last. The end point is always removed, and on
          // failure the new curve is removed too.
          valid = collection.Validate(ref localError);
          if (curveH is CPCurveHSpiral)
          {
            collection.RemoveAt(collection.Count - 2);
          }

          if (valid)
          {
            valid = this.CheckConcordance(collection);
          }

          collection.RemoveAt(collection.Count - 1);
          if (!valid)
          {
            collection.RemoveAt(collection.Count - 1);
            errorMsg = CommandStrings.NonconcordantCurves;
          }
        }
      }
      else
      {
        valid = false;
        errorMsg = CommandStrings.NoContinuityBetweenElements;
      }

      return valid;
    }

    private bool CheckAcceptableDimensions(CPCurveH lastCurveH, ref string errorMsg)
    {
      bool valid = true;
      // Radii below 6 fail only when short by at least 0.0025: 5.998 passes and 5.99 fails. For
      // spirals the smaller of the start and end radius is tested, and a spiral with equal radii
      // is never rejected.
      double minRadius = 6;
      if (lastCurveH == null)
      {
        // Removes the entry just added for the failed conversion; this acts on the field, which is
        // the same collection the caller passes in.
        this.curveHCollection.RemoveAt(this.curveHCollection.Count - 1);
        errorMsg = CommandStrings.InvalidElement;
        valid = false;
      }
      else if (lastCurveH.CurveType == CurveHType.Circular)
      {
        double radius = ((CPCurveHCircular)lastCurveH).Radius;
        if (radius < minRadius && Math.Abs(radius - minRadius) >= 0.0025)
        {
          errorMsg = string.Format(CommandStrings.MinimumCircularRadius, minRadius);
          valid = false;
        }
      }
      else if (lastCurveH.CurveType == CurveHType.OutgoingSpiral ||
        lastCurveH.CurveType == CurveHType.IncomingSpiral ||
        lastCurveH.CurveType == CurveHType.MiddleSpiral)
      {
        double startRadius = ((CPCurveHSpiral)lastCurveH).StartRadius;
        double endRadius = ((CPCurveHSpiral)lastCurveH).EndRadius;
        if ((startRadius < endRadius && startRadius < minRadius && Math.Abs(startRadius - minRadius) >= 0.0025) || (endRadius < startRadius && endRadius < minRadius && Math.Abs(endRadius - minRadius) >= 0.0025))
        {
          errorMsg = string.Format(CommandStrings.MinimumClothoidSpiralRadius, minRadius);
          valid = false;
        }
      }

      return valid;
    }

    private void AddTemporaryCircularCurve(CPCurveHCollection collection)
    {
      // The circle starts at the spiral's end with its outgoing azimuth and sense. Its radius is R
      // for an incoming spiral, otherwise A²/L1; for example, A = 40 and L1 = 20 give 80.
      CPCurveHSpiral clothoid = (CPCurveHSpiral)collection.Last();
      double radius = 0;
      CPAzimuth opposite = clothoid.OutgoingAzimuth;
      if (clothoid.ClothoidType == ClothoidType.Incoming)
      {
        radius = clothoid.R;
      }
      else
      {
        radius = Math.Pow(clothoid.A, 2) / clothoid.L1;
      }

      CPCurveHCircular circ = new CPCurveHCircular(clothoid.EndPoint, opposite, clothoid.CurveSense, radius, 1 / radius, new CPHAlignment());
      collection.Add(circ);
    }

    private bool CheckConcordance(CPCurveHCollection curveHCollection)
    {
      bool azResult = true;
      int id = curveHCollection.Count - 1;
      CPAzimuth incomingAz;
      CPAzimuth outgoingAz;
      // When an end point is last, the curve before it is compared with the one before that;
      // otherwise the last two curves are compared.
      if (curveHCollection[id].CurveType == CurveHType.EndPoint)
      {
        incomingAz = curveHCollection[id - 1].IncomingAzimuth;
        outgoingAz = curveHCollection[id - 2].OutgoingAzimuth;
      }
      else
      {
        incomingAz = curveHCollection[id].IncomingAzimuth;
        outgoingAz = curveHCollection[id - 1].OutgoingAzimuth;
      }

      incomingAz.Normalize(16);
      outgoingAz.Normalize(16);
      // Azimuths within 6.2832e-07 below CPConstants.DPI are set to zero so they compare equal to
      // azimuths near zero.
      if (CPConstants.DPI - incomingAz <= 6.2832e-07)
      {
        incomingAz.Radian = 0;
      }

      if (CPConstants.DPI - outgoingAz <= 6.2832e-07)
      {
        outgoingAz.Radian = 0;
      }

      // Curves are concordant when the incoming azimuth of the later curve is within 6.2832e-07
      // radians of the outgoing azimuth of the earlier one.
      if (Math.Abs(incomingAz.Radian - outgoingAz.Radian) > 6.2832e-07)
      {
        azResult = false;
      }

      return azResult;
    }

    /// <summary>
    /// The MicroStation COM application, read once when the command is constructed.
    /// </summary>
    protected Application m_App = Utilities.ComApp;

    protected AddIn m_AddIn;
    protected CPGraphDoc CurrentGraphDoc;
    /// <summary>
    /// Reads and writes the project document held by the AppCfg singleton, so every use sees the
    /// currently open project.
    /// </summary>
    private CPProjectDoc CurrentProjectDoc
    {
      get
      {
        return AppCfg.Instance.CurrentProjectDoc;
      }

      set
      {
        AppCfg.Instance.CurrentProjectDoc = value;
      }
    }

    private Element selectedElement;
    #endregion Methods

    #region Fields

    /// <summary>
    /// Converted curves in chain order; between calls it never keeps the temporary circle or end
    /// point added during validation.
    /// </summary>
    CPCurveHCollection curveHCollection = new CPCurveHCollection(null);
    /// <summary>
    /// Element copies in pick order; index for index it matches highlightedElementSequence, and
    /// both are pushed and popped together.
    /// </summary>
    List<Element> elementSequence = new List<Element>();
    List<Element> highlightedElementSequence = new List<Element>();
    #endregion Fields
  }
}
