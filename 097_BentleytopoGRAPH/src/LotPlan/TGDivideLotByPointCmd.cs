/*
 * Splits a lot interactively with a line through a chosen topographic point, its direction set by
 * the cursor. StartCommand creates the instance, keeps it in the static divideCommand and starts a
 * locate. LocateFilter resolves a point near the cursor, changes the phase and restarts the same
 * object as a primitive, whose Start turns on dynamics. Dynamics draws the line from the point
 * toward the cursor and shows both trial areas. A data point opens the dialog chosen by divTypeId,
 * and on OK it updates the original lot and creates the second one.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot.Division;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;

namespace Bentley.topoGRAPH.LotPlan
{
public class TGDivideLotByPointCmd : ILocateCommandEvents, IPrimitiveCommandEvents
{
	/// <summary>
	/// The constructor sets SelectingPoint, and LocateFilter moves to DefiningAzimut once a point
	/// is found; None isn't set here.
	/// </summary>
	public enum DivByPointPhase
	{
		None,
		SelectingPoint,
		DefiningAzimut
	}

	private CPTGLot theTGLot;

	private CPGraphDoc currentDrawingDoc;

	private Element lotElement;

	private ComplexStringElement cseLotBoundary;

	private Application comApp = Utilities.ComApp;

	private double totalArea;

	private DivByPointPhase actualPhase;

	/// <summary>
	/// Point the division line passes through, set only in LocateFilter; later phases dereference
	/// it.
	/// </summary>
	private CPTopographicPoint selectedPoint;

	/// <summary>
	/// Direction from selectedPoint to the latest cursor, recomputed on every dynamics frame and
	/// data point and then passed to the dialogs and to AdjustAreasByPoint.
	/// </summary>
	private CPAzimuth divisionLineAzimuth = new CPAzimuth();

	public static TGDivideLotByPointCmd divideCommand;

	private ITGModel currentModel;

	private ITGElements elements;

	/// <summary>
	/// BYPOINT asks for target areas and BYPOINTAZIMUTH uses the point-and-azimuth dialog; any
	/// other value makes a data point stop after the trial split.
	/// </summary>
	private TGDivLotSelectionCmd.DivisionTypeId divTypeId;

	public TGDivideLotByPointCmd(TGDivLotSelectionCmd.DivisionTypeId divId, AddIn pAddIn, CPGraphDoc graphDoc, Element element, CPTGLot tgLot)
	{
		currentDrawingDoc = graphDoc;
		lotElement = element;
		cseLotBoundary = tgLot.CseTraverse;
		theTGLot = tgLot;
		totalArea = theTGLot.Lot.Area;
		actualPhase = DivByPointPhase.SelectingPoint;
		divTypeId = divId;
		currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
		elements = currentModel as ITGElements;
	}

	internal static void StartCommand(TGDivLotSelectionCmd.DivisionTypeId divTypeId, AddIn pAddIn, CPGraphDoc currentDrawingDoc, Element lotElement, CPTGLot tgLot)
	{
		Application comApp = Utilities.ComApp;
		divideCommand = new TGDivideLotByPointCmd(divTypeId, pAddIn, currentDrawingDoc, lotElement, tgLot);
		comApp.CommandState.StartLocate(divideCommand);
	}

	public void Start()
	{
		string prompt = "";
		switch (actualPhase)
		{
		case DivByPointPhase.SelectingPoint:
			prompt = DivideLotStrings.Select_a_point_of_selected_lot;
			break;
		case DivByPointPhase.DefiningAzimut:
			comApp.CommandState.SetLocateCursor();
			comApp.CommandState.StartDynamics();
			prompt = DivideLotStrings.MoveCursorToDefineDivision;
			break;
		}
		comApp.ShowPrompt(prompt);
	}

	public void Accept(Element Element, ref Point3d Point, View View)
	{
		// Only point selection has work to finish: without a point or located element it clears
		// dynamics and highlighting, otherwise it stops dynamics.
		if (actualPhase == DivByPointPhase.SelectingPoint)
		{
			if (selectedPoint == null || Element == null)
			{
				LocateReset();
			}
			else
			{
				comApp.CommandState.StopDynamics();
			}
		}
	}

	public void Cleanup()
	{
	}

	public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
	{
		LineElement lineElement = CalculateInteractiveDivisionLine(pPoint);
		if (lineElement != null)
		{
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
			// Trial split for the readout only; the position outputs are dropped.
			theTGLot.DivideLot(lineElement, ref IdLotA, ref IdLotB, ref IdFirst, ref IdxFirst, ref FirstElementA, ref FirstElementB, ref IdSecond, ref IdxSecond, ref SecondElementA, ref SecondElementB);
			double areaA = TGUtilities.GetElementSequenceArea(IdLotA);
			double areaB = TGUtilities.GetElementSequenceArea(IdLotB);
			comApp.ShowPrompt(string.Format(DivideLotStrings.LotALotB, areaA, areaB));
			lineElement.Redraw(drawMode);
		}
	}

	public void LocateReset()
	{
		comApp.CommandState.StopDynamics();
		TGLotDivisionUtil.HighlightBounds(theTGLot, false);
	}

	public void LocateFailed()
	{
	}

	public void LocateFilter(Element element, ref Point3d Point, ref bool accepted)
	{
		if (actualPhase == DivByPointPhase.SelectingPoint)
		{
			TGLotDivisionUtil.HighlightBounds(theTGLot, false);
			// The located element must be chainable; it only gates the search, since the point
			// comes from the nearest point element.
			if (currentDrawingDoc == null || !element.IsChainableElement())
			{
				accepted = false;
				return;
			}
			// A fixed 0.5 is passed to the search; -1 means no point element was found and the
			// pick is rejected.
			int closestPointElement = elements.GetClosestPointElement(Point.ToCPPoint3D(), 0.5);
			if (closestPointElement == -1)
			{
				accepted = false;
				return;
			}
			long elementId = closestPointElement;
			Element elementByID = comApp.ActiveModelReference.GetElementByID(ref elementId);
			// Only a cell whose type attribute reads 0 becomes the selected point. Otherwise
			// selectedPoint keeps any earlier value, and if it is still null the pick is rejected
			// below.
			if (elementByID.IsCellElement() && TGXAttribute.ReadTypeElement(currentModel, (ulong)closestPointElement) == 0)
			{
				selectedPoint = elementByID.AsCPTopographicPoint();
			}
		}
		if (selectedPoint == null)
		{
			accepted = false;
		}
		else if (actualPhase == DivByPointPhase.SelectingPoint)
		{
			CommandState commandState = comApp.CommandState;
			// The phase is set before StartPrimitive so that Start takes the dynamics branch.
			actualPhase = DivByPointPhase.DefiningAzimut;
			commandState.StartPrimitive(divideCommand, false);
		}
	}

	public void DataPoint(ref Point3d Point, View View)
	{
		LineElement lineElement = CalculateInteractiveDivisionLine(Point);
		if (lineElement != null)
		{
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
			if (divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPOINT)
			{
				// The dialog receives the azimuth from the point toward this data point, together
				// with the current trial areas.
				DlgDivideByPoint dlgDivideByPoint = new DlgDivideByPoint(currentDrawingDoc, selectedPoint, divisionLineAzimuth, totalArea, areaA, areaB);
				if (dlgDivideByPoint.ShowDialog() == DialogResult.OK)
				{
					Point3d startPoint = lineElement.StartPoint;
					Point3d endPoint = lineElement.EndPoint;
					// A fresh copy of the line is made because AdjustAreasByPoint takes it by ref.
					// Both the trial areas and the requested areas go in, and the lists are
					// refilled.
					LineElement divisionLine = comApp.CreateLineElement2(null, ref startPoint, ref endPoint);
					IdLotA.Clear();
					IdLotB.Clear();
					if (theTGLot.AdjustAreasByPoint(selectedPoint, divisionLineAzimuth, ref divisionLine, areaA, areaB, dlgDivideByPoint.AreaA, dlgDivideByPoint.AreaB, ref IdLotA, ref IdLotB, ref IdFirst, ref IdxFirst, ref FirstElementA, ref FirstElementB, ref IdSecond, ref IdxSecond, ref SecondElementA, ref SecondElementB))
					{
						ulong IdInter = 0uL;
						// The existing lot is updated first; the IdInter it returns is required
						// when the new lot is created from part B.
						TGLotDivisionUtil.UpdateLotDivision(currentDrawingDoc, theTGLot, divisionLine.AsLineElement(), lotElement, IdLotA, IdFirst, IdxFirst, FirstElementA, SecondElementB, IdxSecond, ref IdInter);
						TGLotDivisionUtil.CreateDividedNewLot(currentDrawingDoc, theTGLot, divisionLine.AsLineElement(), IdLotB, IdFirst, IdxFirst, FirstElementB, IdInter, IdSecond, theTGLot.SelectedLotPlanIdx, theTGLot.SelectedBlockIdx);
						currentDrawingDoc.LotPlans[0].ResetLotPointNumbers();
						currentDrawingDoc.Changed = true;
					}
					else
					{
						CPUserMessage.Show(DivideLotStrings.NotPossibleToDivide);
					}
					// After OK, the command ends even when the division fails; a cancel keeps
					// dynamics running for another attempt.
					Reset();
				}
			}
			else if (divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPOINTAZIMUTH)
			{
				DlgDivideByPointAndAzimuth dlgDivideByPointAndAzimuth = new DlgDivideByPointAndAzimuth(currentDrawingDoc, theTGLot, selectedPoint, divisionLineAzimuth, totalArea, areaA, areaB);
				if (dlgDivideByPointAndAzimuth.ShowDialog() == DialogResult.OK)
				{
					ulong IdInter = 0uL;
					// This dialog provides its own final line, area sequences and intersection
					// data; the trial split only seeds its displayed areas.
					TGLotDivisionUtil.UpdateLotDivision(currentDrawingDoc, theTGLot, dlgDivideByPointAndAzimuth.DivLine.AsLineElement(), lotElement, dlgDivideByPointAndAzimuth.SeqAreaA, dlgDivideByPointAndAzimuth.FirstId, dlgDivideByPointAndAzimuth.IdxFirst, dlgDivideByPointAndAzimuth.FirstElementA, dlgDivideByPointAndAzimuth.SecondElementB, dlgDivideByPointAndAzimuth.IdxSecond, ref IdInter);
					TGLotDivisionUtil.CreateDividedNewLot(currentDrawingDoc, theTGLot, dlgDivideByPointAndAzimuth.DivLine.AsLineElement(), dlgDivideByPointAndAzimuth.SeqAreaB, dlgDivideByPointAndAzimuth.FirstId, dlgDivideByPointAndAzimuth.IdxFirst, dlgDivideByPointAndAzimuth.SecondElementA, IdInter, dlgDivideByPointAndAzimuth.SecondId, theTGLot.SelectedLotPlanIdx, theTGLot.SelectedBlockIdx);
					comApp.CommandState.StopDynamics();
					currentDrawingDoc.Changed = true;
					Reset();
				}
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
		CPPoint3D to = pPoint.ToCPPoint3D();
		// Example: with the point at (0,0), a cursor at (5,5) fixes the line's direction from the
		// point toward (5,5).
		divisionLineAzimuth = new CPAzimuth(selectedPoint.Point, to);
		return TGLotDivisionUtil.CalculateInteractiveDivisionLine(pPoint, theTGLot, divisionLineAzimuth);
	}
}
}
