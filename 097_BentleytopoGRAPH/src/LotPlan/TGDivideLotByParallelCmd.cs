/*
 * Splits a lot interactively with a straight line that stays parallel to one chosen boundary side.
 * StartCommand builds the instance, stores it in the static divideCommand and starts a locate.
 * LocateFilter takes the picked side, changes the phase and restarts the same object as a
 * primitive command, whose Start then turns on dynamics. While the cursor moves, Dynamics rebuilds
 * the parallel line, runs a trial DivideLot and shows the distance and both areas. A data point
 * opens the dialog that matches divTypeId, and on OK it rewrites the original lot and creates the
 * new one.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot.Division;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;

namespace Bentley.topoGRAPH.LotPlan
{
public class TGDivideLotByParallelCmd : ILocateCommandEvents, IPrimitiveCommandEvents
{
	/// <summary>
	/// Phase read by every callback: the constructor sets SelectingSide and LocateFilter moves to
	/// DefiningPosition once a side is picked. Nothing here sets None.
	/// </summary>
	public enum DivByParallelPhase
	{
		None,
		SelectingSide,
		DefiningPosition
	}

	/// <summary>
	/// Lot being divided; it supplies the trial DivideLot and the final area adjustment.
	/// </summary>
	private CPTGLot theTGLot;

	private CPGraphDoc currentDrawingDoc;

	private Element lotElement;

	private ComplexStringElement cseLotBoundary;

	private Application comApp = Utilities.ComApp;

	/// <summary>
	/// Area of the whole lot, read once in the constructor and passed to both dialogs as the total.
	/// </summary>
	private double totalArea;

	/// <summary>
	/// Perpendicular distance from the picked side to the cursor. Only Dynamics writes it, so
	/// DataPoint passes the distance dialog the value from the last dynamics frame.
	/// </summary>
	private double parallelDistance;

	/// <summary>
	/// The live instance. LocateFilter hands this same object to StartPrimitive, so a later
	/// StartCommand replaces the one the next phase would resume.
	/// </summary>
	public static TGDivideLotByParallelCmd divideCommand;

	private ITGModel currentModel;

	private ITGElements elements;

	private DivByParallelPhase actualPhase;

	/// <summary>
	/// Side segment under the cursor, set in LocateFilter. Dynamics, DataPoint and GetSide
	/// dereference it, so they rely on a side having been picked.
	/// </summary>
	private Element selectedElement;

	/// <summary>
	/// Azimuth of the picked side, refreshed by each CalculateInteractiveDivisionLine call and
	/// handed to the dialogs and to AdjustAreasByAzimuth.
	/// </summary>
	private CPAzimuth parallelLineAzimuth = new CPAzimuth();

	/// <summary>
	/// Selects the DataPoint branch: BYPARALLEL asks for target areas and BYPARALLELDISTANCE for a
	/// distance. Any other value makes a data point stop after the trial split.
	/// </summary>
	private TGDivLotSelectionCmd.DivisionTypeId divTypeId;

	public TGDivideLotByParallelCmd(TGDivLotSelectionCmd.DivisionTypeId divId, AddIn pAddIn, CPGraphDoc graphDoc, Element element, CPTGLot tgLot)
	{
		currentDrawingDoc = graphDoc;
		lotElement = element;
		cseLotBoundary = tgLot.CseTraverse;
		theTGLot = tgLot;
		totalArea = theTGLot.Lot.Area;
		actualPhase = DivByParallelPhase.SelectingSide;
		divTypeId = divId;
		currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
		elements = currentModel as ITGElements;
	}

	internal static void StartCommand(TGDivLotSelectionCmd.DivisionTypeId divId, AddIn pAddIn, CPGraphDoc currentDrawingDoc, Element lotElement, CPTGLot tgLot)
	{
		Application comApp = Utilities.ComApp;
		divideCommand = new TGDivideLotByParallelCmd(divId, pAddIn, currentDrawingDoc, lotElement, tgLot);
		comApp.CommandState.StartLocate(divideCommand);
	}

	/// <summary>
	/// Runs when the locate starts and again after LocateFilter restarts the object as a primitive.
	/// In the second phase it starts dynamics, so Dynamics receives cursor motion.
	/// </summary>
	public void Start()
	{
		string prompt = "";
		switch (actualPhase)
		{
		case DivByParallelPhase.SelectingSide:
			prompt = DivideLotStrings.SelectLotSide;
			break;
		case DivByParallelPhase.DefiningPosition:
			comApp.CommandState.SetLocateCursor();
			comApp.CommandState.StartDynamics();
			prompt = DivideLotStrings.MoveCursorToDefineDivision;
			break;
		}
		comApp.ShowPrompt(prompt);
	}

	public void Accept(Element Element, ref Point3d Point, View View)
	{
		// Outside side selection, an accepted locate has nothing to finish.
		if (actualPhase != DivByParallelPhase.SelectingSide)
		{
			return;
		}
		// If no side was captured or no element was located, dynamics and highlighting are
		// cleared.
		if (selectedElement == null || Element == null)
		{
			LocateReset();
		}
		else
		{
			comApp.CommandState.StopDynamics();
		}
	}

	public void Cleanup()
	{
	}

	public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
	{
		LineElement lineElement = CalculateInteractiveDivisionLine(pPoint);
		// When no line is produced for this cursor position, nothing is drawn and the prompt keeps
		// its last text.
		if (lineElement == null)
		{
			return;
		}
		LineElement sideLine = selectedElement.AsLineElement();
		Point3d cursorPoint = pPoint;
		Matrix3d origin = comApp.Matrix3dIdentity();
		// Example: a side from (0,0) to (10,0) and a cursor at (4,3) give a foot point of (4,0)
		// and a parallelDistance of 3.
		Point3d footPoint = sideLine.ProjectPointOnPerpendicular(ref cursorPoint, ref origin);
		parallelDistance = comApp.Point3dDistanceXY(ref footPoint, ref pPoint);
		List<Element> IdLotA = new List<Element>();
		List<Element> IdLotB = new List<Element>();
		ulong IdFirst = 0uL;
		int IdxFirst = -1;
		Element FirstElementA = null;
		Element FirstElementB = null;
		ulong IdSecond = 0uL;
		int IdxSecond = -1;
		Element SecondElementA = null;
		Element SecondElementB = null;
		// Trial split only: the two lists receive each part's boundary elements for the area
		// readout, and the other outputs are discarded.
		theTGLot.DivideLot(lineElement, ref IdLotA, ref IdLotB, ref IdFirst, ref IdxFirst, ref FirstElementA, ref FirstElementB, ref IdSecond, ref IdxSecond, ref SecondElementA, ref SecondElementB);
		double areaA = TGUtilities.GetElementSequenceArea(IdLotA);
		double areaB = TGUtilities.GetElementSequenceArea(IdLotB);
		comApp.ShowPrompt(string.Format(DivideLotStrings.DistanceLotALotB, parallelDistance, areaA, areaB));
		lineElement.Redraw(drawMode);
	}

	public void LocateFailed()
	{
	}

	public void LocateFilter(Element element, ref Point3d Point, ref bool accepted)
	{
		// A side must be chainable, longer than 0.001 and a line; non-lines are rejected with a
		// message. accepted is only ever set to false, so a good pick keeps its incoming value.
		if (actualPhase == DivByParallelPhase.SelectingSide)
		{
			TGLotDivisionUtil.HighlightBounds(theTGLot, false);
			if (currentDrawingDoc == null || !element.IsChainableElement() || element.AsChainableElement().Length <= 0.001)
			{
				accepted = false;
				return;
			}
			if (!element.IsLineElement())
			{
				string message = DivideLotStrings.SelectLineSmartLine;
				CPUserMessage.Show(message);
				accepted = false;
				return;
			}
			// Reduces the located line to the segment under the cursor; a null result rejects the
			// pick below.
			selectedElement = TGUtilities.GetCursorLineFromLineElement(element, Point);
		}
		if (selectedElement == null)
		{
			accepted = false;
		}
		else if (actualPhase == DivByParallelPhase.SelectingSide)
		{
			CommandState commandState = comApp.CommandState;
			// The phase must change before StartPrimitive, because Start reads actualPhase and
			// only the DefiningPosition case starts dynamics.
			actualPhase = DivByParallelPhase.DefiningPosition;
			commandState.StartPrimitive(divideCommand, false);
		}
	}

	public void LocateReset()
	{
		comApp.CommandState.StopDynamics();
		TGLotDivisionUtil.HighlightBounds(theTGLot, false);
	}

	public void DataPoint(ref Point3d Point, View View)
	{
		// Rebuilds the line at the clicked point and repeats the trial split, so the dialog opens
		// with the areas at that position.
		LineElement lineElement = CalculateInteractiveDivisionLine(Point);
		if (lineElement == null)
		{
			return;
		}
		List<Element> IdLotA = new List<Element>();
		List<Element> IdLotB = new List<Element>();
		ulong IdFirst = 0uL;
		int IdxFirst = -1;
		Element FirstElementA = null;
		Element FirstElementB = null;
		ulong IdSecond = 0uL;
		int IdxSecond = -1;
		Element SecondElementA = null;
		Element SecondElementB = null;
		theTGLot.DivideLot(lineElement, ref IdLotA, ref IdLotB, ref IdFirst, ref IdxFirst, ref FirstElementA, ref FirstElementB, ref IdSecond, ref IdxSecond, ref SecondElementA, ref SecondElementB);
		double areaA = TGUtilities.GetElementSequenceArea(IdLotA);
		double areaB = TGUtilities.GetElementSequenceArea(IdLotB);
		if (divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPARALLEL)
		{
			DlgDivideAzimuth dlgDivideAzimuth = new DlgDivideAzimuth(currentDrawingDoc, TGDivLotSelectionCmd.DivisionTypeId.BYPARALLEL, parallelLineAzimuth, totalArea, areaA, areaB);
			// Cancelling either dialog leaves the command in its positioning phase with dynamics
			// running, so another data point reopens the dialog.
			if (dlgDivideAzimuth.ShowDialog() == DialogResult.OK)
			{
				Point3d startPoint = lineElement.StartPoint;
				Point3d endPoint = lineElement.EndPoint;
				// The endpoints are copied into a fresh line because AdjustAreasByAzimuth takes it
				// by ref and can replace it with the adjusted division.
				LineElement divisionLine = comApp.CreateLineElement2(null, ref startPoint, ref endPoint);
				IdLotA.Clear();
				IdLotB.Clear();
				// The lists are cleared so the adjustment refills them for the requested areas. A
				// false result leaves the drawing untouched and shows a message.
				if (theTGLot.AdjustAreasByAzimuth(parallelLineAzimuth, ref divisionLine, dlgDivideAzimuth.AreaA, dlgDivideAzimuth.AreaB, ref IdLotA, ref IdLotB, ref IdFirst, ref IdxFirst, ref FirstElementA, ref FirstElementB, ref IdSecond, ref IdxSecond, ref SecondElementA, ref SecondElementB))
				{
					ulong IdInter = 0uL;
					// Part A rewrites the existing lot element. IdInter comes back from this
					// update and feeds CreateDividedNewLot, which builds part B, so this call
					// order is fixed.
					TGLotDivisionUtil.UpdateLotDivision(currentDrawingDoc, theTGLot, divisionLine.AsLineElement(), lotElement, IdLotA, IdFirst, IdxFirst, FirstElementA, SecondElementB, IdxSecond, ref IdInter);
					TGLotDivisionUtil.CreateDividedNewLot(currentDrawingDoc, theTGLot, divisionLine.AsLineElement(), IdLotB, IdFirst, IdxFirst, FirstElementB, IdInter, IdSecond, theTGLot.SelectedLotPlanIdx, theTGLot.SelectedBlockIdx);
					currentDrawingDoc.LotPlans[0].ResetLotPointNumbers();
					currentDrawingDoc.Changed = true;
				}
				else
				{
					CPUserMessage.Show(DivideLotStrings.NotPossibleToDivide);
				}
				// After OK, whether the division succeeded or not, control returns to the default
				// command.
				Reset();
			}
		}
		else if (divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPARALLELDISTANCE)
		{
			// Tells the distance dialog which side of the picked side the current line lies on.
			PointPosition side = GetSide(selectedElement, lineElement);
			DlgDivideByParallelDistance dlgDivideByParallelDistance = new DlgDivideByParallelDistance(currentDrawingDoc, theTGLot, selectedElement, parallelDistance, side, parallelLineAzimuth, totalArea, areaA, areaB);
			if (dlgDivideByParallelDistance.ShowDialog() == DialogResult.OK)
			{
				ulong IdInter = 0uL;
				// The dialog supplies its own division line, part sequences and intersection data,
				// so the trial results above only seed its area display.
				TGLotDivisionUtil.UpdateLotDivision(currentDrawingDoc, theTGLot, dlgDivideByParallelDistance.DivLine.AsLineElement(), lotElement, dlgDivideByParallelDistance.SeqAreaA, dlgDivideByParallelDistance.FirstId, dlgDivideByParallelDistance.IdxFirst, dlgDivideByParallelDistance.FirstElementA, dlgDivideByParallelDistance.SecondElementB, dlgDivideByParallelDistance.IdxSecond, ref IdInter);
				TGLotDivisionUtil.CreateDividedNewLot(currentDrawingDoc, theTGLot, dlgDivideByParallelDistance.DivLine.AsLineElement(), dlgDivideByParallelDistance.SeqAreaB, dlgDivideByParallelDistance.FirstId, dlgDivideByParallelDistance.IdxFirst, dlgDivideByParallelDistance.SecondElementA, IdInter, dlgDivideByParallelDistance.SecondId, theTGLot.SelectedLotPlanIdx, theTGLot.SelectedBlockIdx);
				comApp.CommandState.StopDynamics();
				currentDrawingDoc.Changed = true;
				Reset();
			}
		}
	}

	public void Keyin(string Keyin)
	{
	}

	public void Reset()
	{
		comApp.CommandState.StartDefaultCommand();
	}

	private LineElement CalculateInteractiveDivisionLine(Point3d pPoint)
	{
		parallelLineAzimuth = selectedElement.AsLineElement().TGGetAzimuth();
		return TGLotDivisionUtil.CalculateInteractiveDivisionLine(pPoint, theTGLot, parallelLineAzimuth);
	}

	private PointPosition GetSide(Element selectedEle, Element divisionEle)
	{
		// Left is the default when either element isn't a line. Otherwise the start point of the
		// division line is tested against the line held in the selectedElement field.
		PointPosition result = PointPosition.Left;
		if (selectedEle.IsLineElement() && divisionEle.IsLineElement())
		{
			LineElement lineElement = selectedElement.AsLineElement();
			result = CPMath.Side(lineElement.StartPoint.X, lineElement.StartPoint.Y, lineElement.EndPoint.X, lineElement.EndPoint.Y, divisionEle.AsLineElement().StartPoint.X, divisionEle.AsLineElement().StartPoint.Y);
		}
		return result;
	}
}
}
