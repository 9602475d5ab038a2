/*
 * Runs a MicroStation primitive command that lets the user pick a land lot and then hands it to a
 * lot-division command. StartSelectTGLotCommand builds the command and makes it the active
 * primitive. The constructor checks the drawing's lot plans and prompts the user. DataPoint
 * resolves the click to a lot element, either through the element hit or through the point. It
 * reads that element's stored construction data into a CPTGLot, highlights the lot, ends this
 * command, and starts the division command chosen by divTypeId.
 */
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using CPControls;
using TortaTix;
using TortaTix.General;
using TortaTix.GeoReferencing;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.Dialogs.LandLot.Division;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using View = Bentley.Interop.MicroStationDGN.View;
namespace Bentley.topoGRAPH.LotPlan
{
	public class TGDivLotSelectionCmd : Interop.MicroStationDGN.IPrimitiveCommandEvents, Interop.MicroStationDGN.ILocateCommandEvents
	{
		/// <summary>
		/// Explicit values keep each kind's number stable; BYPOINT and BYPOINTAZIMUTH share one
		/// handler, as do BYPARALLEL and BYPARALLELDISTANCE, which receive the id to tell them
		/// apart.
		/// </summary>
		public enum DivisionTypeId
		{
			BYAZIMUTH = 0,
			BYPOINT = 1,
			BYPOINTAZIMUTH = 2,
			BYPARALLEL = 3,
			BYPARALLELDISTANCE = 4,
			BYDISTANCESAZIMUTH = 5,
			BYDISTANCESPARALLEL = 6,
			BYDISTANCESPERPENDICULAR = 7,
			BYAREASAZIMUTH = 8,
			BYAREASPARALLEL = 9,
			BYAREASPERPENDICULAR = 10
		}
		protected AddIn m_AddIn;
		private CPGraphDoc CurrentGraphDoc;
		private CPTGLot selectedTGLot;
		/// <summary>
		/// Fixed at construction; DataPoint uses it alone to pick which Divide method runs after a
		/// lot is found.
		/// </summary>
		private TGDivLotSelectionCmd.DivisionTypeId divTypeId;
		/// <summary>
		/// Entry point: once StartPrimitive makes the new instance the active primitive,
		/// MicroStation calls Start and then DataPoint for each click.
		/// </summary>
		internal static void StartSelectTGLotCommand(AddIn pAddIn, TGDivLotSelectionCmd.DivisionTypeId divTypeId, CPGraphDoc currentDrawingDoc, int selectedLotPlanIdx)
		{
			TGDivLotSelectionCmd pCommand = new TGDivLotSelectionCmd(pAddIn, divTypeId, currentDrawingDoc, selectedLotPlanIdx);
			Bentley.Interop.MicroStationDGN.Application comApp = Utilities.ComApp;
			comApp.CommandState.StartPrimitive(pCommand, false);
		}
		private Bentley.Interop.MicroStationDGN.Application comApp = Utilities.ComApp;
		/// <summary>
		/// Stays -1 unless the constructor finds blocks in lot plan 0.
		/// </summary>
		private int SelectedLotPlanIdx = -1;
		public TGDivLotSelectionCmd(AddIn pAddIn, TGDivLotSelectionCmd.DivisionTypeId divType, CPGraphDoc currentDrawingDoc, int selectedLotPlanIdx)
		{
			m_AddIn = pAddIn;
			this.divTypeId = divType;
			CurrentGraphDoc = currentDrawingDoc;
			// When any plan exists, selectedLotPlanIdx indexes LotPlans directly, so the caller
			// must pass a valid index or this throws.
			if (CurrentGraphDoc.LotPlans.Count > 0)
			{
				if (CurrentGraphDoc.LotPlans[selectedLotPlanIdx].Blocks.Count == 0)
				{
					// Blocks may be stored only as XAttributes on elements; rebuilding them here
					// lets the checks below see lots that are not yet loaded in memory.
					TGUtilities.BuildLotBlocksFromXAttributes(currentDrawingDoc);
				}
				if (CurrentGraphDoc.LotPlans[0].Blocks.Count > 0)
				{
					this.comApp.ShowPrompt(DivideLotStrings.SelectLot);
					this.SelectedLotPlanIdx = selectedLotPlanIdx;
				}
			}
			// The messages come after the rebuild attempt, so NoLotCreated appears only if the
			// selected plan is still empty; the command is started anyway.
			if (CurrentGraphDoc.LotPlans.Count == 0)
			{
				CPUserMessage.Show(DivideLotStrings.NoLotPlanCreated);
			}
			else
			{
				if (CurrentGraphDoc.LotPlans[selectedLotPlanIdx].Blocks.Count == 0)
				{
					CPUserMessage.Show(DivideLotStrings.NoLotCreated);
				}
			}
		}
		/// <summary>
		/// Switches to the locate cursor so the next data point can identify an element.
		/// </summary>
		public void Start()
		{
			this.comApp.CommandState.SetLocateCursor();
			this.comApp.ShowPrompt(DivideLotStrings.SelectLot);
		}
		public void Accept(Element element, ref Point3d point, View iView)
		{
		}
		public void Cleanup()
		{
		}
		public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
		{
		}
		public void LocateFailed()
		{
		}
		public void LocateFilter(Element element, ref Point3d Point, ref bool accepted)
		{
		}
		public void LocateReset()
		{
		}
		public void DataPoint(ref Point3d Point, View View)
		{
			if (this.CurrentGraphDoc == null)
			{
				string message = LotPlanStrings.SelectDrawing;
				CPUserMessage.ShowError(message);
			}
			else
			{
				// The model is found by the drawing's name and is later needed to read the lot's
				// construction data.
				ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(this.CurrentGraphDoc.Name);
				Point3d locatePoint = Point;
				Element element = this.comApp.CommandState.LocateElement(ref locatePoint, View, true);
				ulong num = 0uL;
				byte[] data = new byte[0];
				if (element != null)
				{
					// A cell is kept as the lot element only if it is a COGO object; any other
					// cell ends the click with no action, and the command stays active for another
					// try.
					if (element.IsCellElement())
					{
						if (TGUtilities.GetTGObjectType(this.CurrentGraphDoc, element) != GraphType.COGO)
						{
							return;
						}
					}
					else
					{
						// A non-cell element, such as a boundary line, is mapped to its owning
						// lot's element ID; 0 means no lot, and the click is ignored.
						num = TGLotDivisionUtil.FindLotFromElement(element, this.CurrentGraphDoc);
						if (num == 0uL)
						{
							return;
						}
						long iD = (long)num;
						// Replaces the clicked element with the lot element itself, so the
						// construction data is read from the lot.
						element = Utilities.ComApp.ActiveModelReference.GetElementByID(ref iD);
					}
				}
				else
				{
					// Nothing was hit, so the lot containing the clicked point is looked up
					// instead.
					num = TGLotDivisionUtil.FindLotFromPoint(Point, this.CurrentGraphDoc);
					if (num == 0uL)
					{
						return;
					}
					long iD = (long)num;
					element = Utilities.ComApp.ActiveModelReference.GetElementByID(ref iD);
				}
				if (element != null)
				{
					// Null data means the element carries no lot record; in that case Reset ends
					// the command.
					data = TGXAttribute.ReadConstructionData(model, (ulong)element.ID);
					if (data != null)
					{
						this.selectedTGLot = new CPTGLot();
						this.selectedTGLot.ReadFromMemory(data);
						TGLotDivisionUtil.HighlightBounds(this.selectedTGLot, true);
						// Resetting to the default command before starting the division command
						// ends this selection command first, so the new command does not nest in
						// it.
						this.Reset();
						// A lot whose CseTraverse stays null after preparation is not divided.
						this.selectedTGLot.PrepareDivision(this.CurrentGraphDoc);
						if (this.selectedTGLot.CseTraverse != null)
						{
							if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYAZIMUTH)
							{
								this.DivideLotByAzimuth(element, this.selectedTGLot);
							}
							else
							{
								if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPOINT || this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPOINTAZIMUTH)
								{
									this.DivideLotByPoint(element, this.selectedTGLot, this.divTypeId);
								}
								else
								{
									if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPARALLEL || this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYPARALLELDISTANCE)
									{
										this.DivideLotByParallel(element, this.selectedTGLot, this.divTypeId);
									}
									else
									{
										if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYDISTANCESAZIMUTH)
										{
											this.DivideByFrontDistanceAndAzimuth(element, this.selectedTGLot);
										}
										else
										{
											if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYDISTANCESPARALLEL)
											{
												this.DivideByFrontDistanceAndParallel(element, this.selectedTGLot);
											}
											else
											{
												if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYDISTANCESPERPENDICULAR)
												{
													this.DivideByFrontDistanceAndPerpendicular(element, this.selectedTGLot);
												}
												else
												{
													if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYAREASAZIMUTH)
													{
														this.DivideByFrontAreasAzimuth(element, this.selectedTGLot);
													}
													else
													{
														if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYAREASPARALLEL)
														{
															this.DivideByFrontAreasParallel(element, this.selectedTGLot);
														}
														else
														{
															if (this.divTypeId == TGDivLotSelectionCmd.DivisionTypeId.BYAREASPERPENDICULAR)
															{
																this.DivideByFrontAreasPerpendicular(element, this.selectedTGLot);
															}
														}
													}
												}
											}
										}
									}
								}
							}
							// Clears the highlight set above once the division command has been
							// started; DivideLotByAzimuth also clears it early when its dialog is
							// accepted.
							TGLotDivisionUtil.HighlightBounds(this.selectedTGLot, false);
							return;
						}
					}
					else
					{
						this.Reset();
					}
				}
			}
		}
		public void Keyin(string Keyin)
		{
		}
		/// <summary>
		/// Restarting the default command ends this command; DataPoint also uses it to hand over to
		/// the division commands.
		/// </summary>
		public void Reset()
		{
			this.comApp.CommandState.StartDefaultCommand();
		}
		/// <summary>
		/// The azimuth is asked for in a modal dialog first; on cancel no command starts. On OK it
		/// passes a new CPAzimuth built from the dialog's radian value.
		/// </summary>
		public void DivideLotByAzimuth(Element lotElement, CPTGLot tgLot)
		{
			DlgGetAzimuth dlgGetAzimuth = new DlgGetAzimuth(new CPAzimuth());
			if (dlgGetAzimuth.ShowDialog() == DialogResult.OK)
			{
				TGLotDivisionUtil.HighlightBounds(tgLot, false);
				TGDivideLotByAzimuthCmd.StartCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, new CPAzimuth(dlgGetAzimuth.Azimuth.Radian), tgLot);
			}
		}
		/// <summary>
		/// divTypeId is passed on so the point command can tell BYPOINT from BYPOINTAZIMUTH.
		/// </summary>
		public void DivideLotByPoint(Element lotElement, CPTGLot tgLot, TGDivLotSelectionCmd.DivisionTypeId divTypeId)
		{
			TGDivideLotByPointCmd.StartCommand(divTypeId, TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
		/// <summary>
		/// As for points, divTypeId tells BYPARALLEL from BYPARALLELDISTANCE in the started
		/// command.
		/// </summary>
		public void DivideLotByParallel(Element lotElement, CPTGLot tgLot, TGDivLotSelectionCmd.DivisionTypeId divTypeId)
		{
			TGDivideLotByParallelCmd.StartCommand(divTypeId, TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
		/// <summary>
		/// This and the remaining Divide methods forward the drawing, lot element and lot to their
		/// command without asking for input here.
		/// </summary>
		public void DivideByFrontDistanceAndAzimuth(Element lotElement, CPTGLot tgLot)
		{
			TGDivideLotByFrontDistanceAndAzimuth.StartCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
		public void DivideByFrontDistanceAndParallel(Element lotElement, CPTGLot tgLot)
		{
			TGDivideLotByFrontDistanceAndParallel.StartCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
		public void DivideByFrontDistanceAndPerpendicular(Element lotElement, CPTGLot tgLot)
		{
			TGDivideLotByFrontDistanceAndPerpCmd.StartCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
		public void DivideByFrontAreasAzimuth(Element lotElement, CPTGLot tgLot)
		{
			TGDivideLotByAreasAzimuthCmd.StartCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
		public void DivideByFrontAreasParallel(Element lotElement, CPTGLot tgLot)
		{
			TGDivideLotByAreasParallelCmd.StartCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
		public void DivideByFrontAreasPerpendicular(Element lotElement, CPTGLot tgLot)
		{
			TGDivideLotByAreasPerpendicularCmd.StartCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), this.CurrentGraphDoc, lotElement, tgLot);
		}
	}
}
