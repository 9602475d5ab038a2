/*
 * Ribbon key-in handlers of the project control, most of which mark a licensing feature and then
 * start an interactive command, open a dialog, or bulk-edit point elements in the active model.
 * Lot-planning handlers first check through IsDesignModel that the active model is a normal model.
 * The sheet and exclusion handlers also check that the current drawing document's first lot plan
 * holds lots, rebuilding its blocks from X-attributes when it has none. The division handlers
 * funnel into ExecuteLotDivisionCommand, always on block 0. The style and renumber handlers walk
 * the active model's TG points and commit one EC change set per point. The road save-as command
 * raises an event whose handler assigns an ID, stores, registers and opens the new road document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;
using Bentley.ECObjects.Instance;

namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {
        #region Events

        #region Lot planning

        /// <summary>
        /// Opens the lot selection dialog for sheet creation after a chain of guards, each of which
        /// either returns silently or shows a message and returns. The guards require a normal
        /// model, a current drawing document, at least one lot plan, lots in the first block of the
        /// first plan, and a sheet style name.
        /// </summary>
        void KeyIn_CreateLotsSheet(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // The feature is marked before any guard, so it is recorded even when the handler then
            // exits early.
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_SHEET);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc == null)
                return;

            // Only the first lot plan is examined from here on; any further plans are not looked
            // at by this handler.
            if (CurrentDrawingDoc.LotPlans == null || CurrentDrawingDoc.LotPlans.Count == 0)
            {
                SysaNix.CPUserMessage.Show(LotPlan.LotPlanStrings.NoLotPlanCreated, SysaNix.MessageType.Message);
                return;
            }
            // The rebuild must come before the lot check below. Without it, a plan whose blocks
            // are not loaded in memory would be reported as having no lots.
            if (CurrentDrawingDoc.LotPlans[0].Blocks.Count == 0)
                TGUtilities.BuildLotBlocksFromXAttributes(CurrentDrawingDoc);
            
            // This re-check runs after the rebuild and tests only the first block's lots. A plan
            // whose first block is empty is rejected even if later blocks hold lots.
            if (CurrentDrawingDoc.LotPlans[0].Blocks == null || CurrentDrawingDoc.LotPlans[0].Blocks.Count == 0 ||
                CurrentDrawingDoc.LotPlans[0].Blocks[0].Lots == null || CurrentDrawingDoc.LotPlans[0].Blocks[0].Lots.Count == 0)
            {
                SysaNix.CPUserMessage.Show(LotPlan.LotPlanStrings.NoLotCreated, SysaNix.MessageType.Message);
                return;
            }
            // This sheet style check exists only in this handler; the exclusion handler opens the
            // same dialog without it.
            if (CurrentDrawingDoc.LotPlans[0].LotPlanSettings.SheetStyleName.Length == 0)
            {
                SysaNix.CPUserMessage.Show(LotPlan.LotPlanStrings.SheetStyleNotDefined, SysaNix.MessageType.Message);
                return;
            }
            int blockIndex = 0;
            // The dialog's first argument is 1 here and 2 in KeyIn_LotsExclusion. The same dialog
            // class serves both handlers, starting at block index 0.
            Dialogs.LandLot.DlgLotSelection dlg = new Dialogs.LandLot.DlgLotSelection(1, CurrentDrawingDoc, blockIndex);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Uses the same guard chain as KeyIn_CreateLotsSheet, without the sheet style check, then
        /// opens the lot selection dialog with 2 as its first argument.
        /// </summary>
        void KeyIn_LotsExclusion(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_EXCLUSION);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc == null)
                return;

            if (CurrentDrawingDoc.LotPlans == null || CurrentDrawingDoc.LotPlans.Count == 0)
            {
                SysaNix.CPUserMessage.Show(LotPlan.LotPlanStrings.NoLotPlanCreated, SysaNix.MessageType.Message);
                return;
            }
            if (CurrentDrawingDoc.LotPlans[0].Blocks.Count == 0)
                TGUtilities.BuildLotBlocksFromXAttributes(CurrentDrawingDoc);

            if (CurrentDrawingDoc.LotPlans[0].Blocks == null || CurrentDrawingDoc.LotPlans[0].Blocks.Count == 0 ||
                CurrentDrawingDoc.LotPlans[0].Blocks[0].Lots == null || CurrentDrawingDoc.LotPlans[0].Blocks[0].Lots.Count == 0)
            {
                SysaNix.CPUserMessage.Show(LotPlan.LotPlanStrings.NoLotCreated, SysaNix.MessageType.Message);
                return;
            }
            
            int blockIndex = 0;
            Dialogs.LandLot.DlgLotSelection dlg = new Dialogs.LandLot.DlgLotSelection(2, CurrentDrawingDoc, blockIndex);
            dlg.ShowDialog();
        }

        /// <summary>
        /// The division handlers below all share this shape. They differ only in the feature ID
        /// they mark and the DivisionTypeId they pass to ExecuteLotDivisionCommand.
        /// </summary>
        void KeyIn_DivideLotByAzimuth(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYAZIMUTH);

            if (!IsDesignModel())
                return;
            // Unlike the sheet and exclusion handlers, no lot-plan check is made here. A null
            // drawing document skips the command without any message.
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYAZIMUTH);
        }

        void KeyIn_DivideLotBypoint(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYPOINT);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYPOINT);
        }

        void KeyIn_DivideLotBypointAzimuth(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYPOINTAZIMUTH);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYPOINTAZIMUTH);
        }

        void KeyIn_DivideLotByParallel(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYPARALLEL);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYPARALLEL);
        }

        void KeyIn_DivideLotByParallelDistance(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYPARALLELDISTANCE);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYPARALLELDISTANCE);
        }

        void KeyIn_DivideLotByDistancesAzimuth(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYDISTANCES_AZIMUTH);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYDISTANCESAZIMUTH);
        }

        void KeyIn_DivideLotByDistancesParallel(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYDISTANCES_PARALLEL);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYDISTANCESPARALLEL);
        }

        void KeyIn_DivideLotByDistancesPerpendicular(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYDISTANCES_PERPENDICULAR);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYDISTANCESPERPENDICULAR);
        }

        void KeyIn_DivideLotByAreasAzimuth(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYAREAS_AZIMUTH);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYAREASAZIMUTH);
        }

        void KeyIn_DivideLotByAreasParallel(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYAREAS_PARALLEL);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYAREASPARALLEL);
        }

        void KeyIn_DivideLotByAreasPerpendicular(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.LOT_DIVIDE_BYAREAS_PERPENDICULAR);

            if (!IsDesignModel())
                return;
            if (CurrentDrawingDoc != null)
                ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId.BYAREASPERPENDICULAR);
        }
        /// <summary>
        /// Returns true only when the active model reference is of type msdModelTypeNormal.
        /// Otherwise it shows ModelIsInvalid itself, so callers simply return on false.
        /// </summary>
        private bool IsDesignModel()
        {
            if (MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Type !=
                Bentley.Interop.MicroStationDGN.MsdModelType.msdModelTypeNormal)
            {
                SysaNix.CPUserMessage.Show(LotPlan.LotPlanStrings.ModelIsInvalid, SysaNix.MessageType.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Starts the interactive lot selection command for the given division type on the current
        /// drawing document. Callers have already checked that CurrentDrawingDoc is not null.
        /// </summary>
        private void ExecuteLotDivisionCommand(LotPlan.TGDivLotSelectionCmd.DivisionTypeId divisionTypeId)
        {
            // Division always begins on the first block.
            int blockIndex = 0;
            LotPlan.TGDivLotSelectionCmd.StartSelectTGLotCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), divisionTypeId, CurrentDrawingDoc, blockIndex);
        }
        #endregion

        #region Elements

        /// <summary>
        /// The element handlers perform no model-type or null-document checks and pass
        /// CurrentDrawingDoc as it stands.
        /// </summary>
        void KeyIn_TgPoint(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.ELEM_CREATE_POINT);
            // Points use the placement command; the sheet, graphic scale, ramp and table handlers
            // below use StartPrimitiveCommand with an operation ID instead.
            ObjectCreation.CPObjectPlaceCmd.StartPlacementCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentDrawingDoc);
        }

        void KeyIn_TgSheet(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.ELEM_CREATE_SHEET);
            ObjectCreation.CPObjectCreationCmd.StartPrimitiveCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), ObjectCreation.TgOperationId.SheetCreation, CurrentDrawingDoc);
        }

        void KeyIn_TgGraphicScale(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.ELEM_CREATE_GRAPHICSCALE);
            ObjectCreation.CPObjectCreationCmd.StartPrimitiveCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), ObjectCreation.TgOperationId.GraphicScaleCreation, CurrentDrawingDoc);
        }

        void KeyIn_TgRamp(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.ELEM_CREATE_RAMP);
            ObjectCreation.CPObjectCreationCmd.StartPrimitiveCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), ObjectCreation.TgOperationId.RampCreation, CurrentDrawingDoc);
        }

        void KeyIn_TgTable(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.ELEM_CREATE_TABLE);
            ObjectCreation.CPObjectCreationCmd.StartPrimitiveCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), ObjectCreation.TgOperationId.TableCreation, CurrentDrawingDoc);
        }

        #endregion

		#region Project
        /// <summary>
        /// Collects the names of the project's existing Topographic documents and hands them, with
        /// the project and drawing documents, to the point-file creation object, which is then run.
        /// </summary>
        private void KeyIn_CreateTGPointsFile(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.CREATETGPOINTSFILE);

            List<String> docNames = CurrentProjectDoc.GetExistingNames(CPGraphic.Document.GraphDocType.Topographic);
            (new PointFileCreation.CPTGPointFileCreation(TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentProjectDoc, CurrentDrawingDoc, docNames)).Execute();
        }
        #endregion

        #region Survey COGO
        /// <summary>
        /// The COGO handlers take no parameters, unlike the ribbon handlers in this file, so they
        /// cannot be attached directly as ribbon command handlers. Each one marks its feature and
        /// starts a locate, division, dimension, binding or regression command on
        /// CurrentDrawingDoc.
        /// </summary>
        void KeyIn_LocatePerpendicular()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_PERPENDICULAR);
			COGO.TGLocatePointCmd.StartLocatePointCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), COGO.LocType.LocatePerpendicular, CurrentDrawingDoc);
		}

		void KeyIn_LocateTangency()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_TANGENT);
			COGO.TGLocatePointCmd.StartLocatePointCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), COGO.LocType.LocateTangency, CurrentDrawingDoc);
		}

		void KeyIn_LocateBAH()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_LOC_BAH);
			COGO.TGLocatePointCmd.StartLocatePointCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), COGO.LocType.LocateBAH, CurrentDrawingDoc);
		}

		void KeyIn_LocateAzimuth()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_LOC_AZIMUTH);
			COGO.TGLocatePointCmd.StartLocatePointCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), COGO.LocType.LocateAzimuth, CurrentDrawingDoc);
		}

		void KeyIn_LocateDxDy()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_LOC_DELTAS);
			COGO.TGLocatePointCmd.StartLocatePointCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), COGO.LocType.LocateDxDy, CurrentDrawingDoc);
		}

		void KeyIn_DivideDist()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_DIVIDE_BYDIST);
			// Distance and parts division both go through TGDivisionCmd and differ only in the
			// DivisionType value.
			COGO.TGDivisionCmd.StartLocatePointCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), COGO.DivisionType.Distance, CurrentDrawingDoc);
		}

		void KeyIn_DivideParts()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_DIVIDE_PARTS);
			COGO.TGDivisionCmd.StartLocatePointCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), COGO.DivisionType.Parts, CurrentDrawingDoc);
		}
		void KeyIn_Dimension()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_DIMENSION);
			// The dimension, binding and regression commands receive only the drawing document,
			// with no application instance.
			COGO.TGDimensionCmd.StartLocatePointCommand(CurrentDrawingDoc);
		}

		void KeyIn_Bind()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_BIND);
			COGO.TGCreatePointsAtVertices.StartCreatePointsAtVerticesCommand(CurrentDrawingDoc);
		}

		void KeyIn_RegressionLinear()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_ADJUST_LINEAR);
			COGO.TGRegressionCmd.StartLocatePointCommand(CurrentDrawingDoc, COGO.RegressionType.Linear);
		}

		void KeyIn_RegressionCircular()
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.GEOM_COGO_ADJUST_ANGULAR);
			// Circular regression is marked under the GEOM_COGO_ADJUST_ANGULAR feature ID.
			COGO.TGRegressionCmd.StartLocatePointCommand(CurrentDrawingDoc, COGO.RegressionType.Circular);
		}
		#endregion

		#region Drawing
        /// <summary>
        /// When the style dialog returns OK, reapplies point styles to every TG point in the active
        /// model. For each point, it reads the style name from the point's construction data and
        /// looks that name up among the point styles of the project's default drawing document. It
        /// then updates the point's first Point EC instance and commits the change.
        /// </summary>
        void KeyIn_AllStyles(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.DRAWING_SETSTYLE_ALL);
			// Styles come from the project's default drawing document, not from CurrentDrawingDoc.
			CPGraphic.Document.CPGraphDoc graphDoc = CurrentProjectDoc.DefaultDrawingDoc;
			Dialogs.DlgStyle dlg = new Dialogs.DlgStyle(CPTG3DStrings.styles, graphDoc);
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Bentley.Interop.MicroStationDGN.Application comApp = MicroStation.InteropServices.Utilities.ComApp;
				// The model is found by the name of the active MicroStation model reference.
				Core.ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(comApp.ActiveModelReference.Name);

				List<ulong> tgPointIds = model.Elements.GetAllTgPoints();
				foreach (ulong tgpointid in tgPointIds)
				{
					ObjectCreation.CPTGPoint cogoProp = ObjectCreation.CPTGPoint.ReadConstructionData(model, tgpointid);
					// GetStyle is asked for a PointStyle by name, and the result is cast
					// explicitly to CPStylePointStyle.
					CPGraphic.Style.CPStylePointStyle cpStylePointStyle = (CPGraphic.Style.CPStylePointStyle)(graphDoc.Settings.DrawingSettings.StyleCollection.GetStyle(CPGraphic.Style.StyleType.PointStyle, cogoProp.StyleName));

					Bentley.ECObjects.Instance.ECInstance eCInstance = (Bentley.ECObjects.Instance.ECInstance)Core.TGECHelper.GetFirstInstanceOfClassOnElement(
							model,
							tgpointid,
							"Point");

					Bentley.EC.Persistence.PersistenceService service = Bentley.EC.Persistence.PersistenceServiceFactory.GetService();
					// A new change set is built and committed for each point, so points are
					// written one at a time rather than in one batch.
					Bentley.EC.Persistence.ChangeSet cs = new Bentley.EC.Persistence.ChangeSet();

					// The instance is registered as modified, then restyled, then committed below.
					cs.Add(eCInstance, Bentley.EC.Persistence.ChangeSetElementState.Modified);
					Core.TGApplicationBase.Instance.ElementFactory.UpdateStylePoint(eCInstance, cpStylePointStyle);

					//Write new info to file
					service.CommitChangeSet(model.ECConnection, cs);
				}
			}
			// Disposal happens whether the dialog returned OK or was cancelled.
			dlg.Dispose();
		}

		void KeyIn_Symbols(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.DRAWING_SYMBOLS);
			// Only a warning message is shown; no command is started.
			SysaNix.CPUserMessage.ShowWarning(CPTG3DStrings.String18, String.Empty, null, MessageBoxButtons.OK);
		}

		#endregion

		#region Roads
		/// <summary>
		/// Builds the save-alignment selection command and subscribes
		/// selectionCommand_CreateNewRaodsItem before handing the command to MicroStation's locate
		/// state, so the handler is wired before the command can raise the event. No licensing
		/// feature is marked here.
		/// </summary>
		private void KeyIn_SaveAsHorizontalAlignment(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Commands.CPTgSaveHAlignmentCmd selectionCommand = new Commands.CPTgSaveHAlignmentCmd(TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentDrawingDoc);
			selectionCommand.CreateNewRaodsItem += new Commands.CPTgSaveHAlignmentCmd.CreateNewRoadsItemHandler(selectionCommand_CreateNewRaodsItem);
			MicroStation.InteropServices.Utilities.ComApp.CommandState.StartLocate(selectionCommand);
		}

		/// <summary>
		/// Renames the active model's TG points with consecutive numbers. The numbers start at the
		/// dialog's start number and increase by its step, following the order GetAllTgPoints
		/// returns. For example, start 100 and step 5 give the names 100, 105 and 110 to the first
		/// three points.
		/// </summary>
		private void KeyIn_Renumber(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.TG_RENUMBER);
			CPGraphic.Document.CPGraphDoc graphDoc = CurrentProjectDoc.DefaultDrawingDoc;
			int startNo, step, sNo;
			Dialogs.Coordinates.DlgRenumber dlg = new Dialogs.Coordinates.DlgRenumber();
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{		
				startNo = dlg.StartNumber;
				step = dlg.Step;

				Bentley.Interop.MicroStationDGN.Application comApp = MicroStation.InteropServices.Utilities.ComApp;
				Core.ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(comApp.ActiveModelReference.Name);
				List<ulong> tgPointIds = model.Elements.GetAllTgPoints();

				sNo = startNo;

				foreach (ulong tgpointid in tgPointIds)
				{
					// Construction data is read to obtain the point's ElementId, and that ID is
					// used below to find its EC instance.
					ObjectCreation.CPTGPoint tgpoint = Core.TGXAttribute.ReadConstructionDataIntoObject<ObjectCreation.CPTGPoint>(model, tgpointid);
					// The Point class is looked up for every point. If the schema has no such
					// class, no name is written for that point.
					Bentley.ECObjects.Schema.IECClass classPoint = model.ECSchema["Point"];
					if (classPoint != null)
					{
						Bentley.ECObjects.Instance.IECInstance instPoint = Core.TGECHelper.GetFirstInstanceOfClassOnElement(model, tgpoint.ElementId, classPoint);
						Bentley.EC.Persistence.PersistenceService service = Bentley.EC.Persistence.PersistenceServiceFactory.GetService();
						Bentley.EC.Persistence.ChangeSet changeSet = new Bentley.EC.Persistence.ChangeSet();
						changeSet.Add(instPoint, Bentley.EC.Persistence.ChangeSetElementState.Modified);
						// The name is the decimal text of the current number, for example "105".
						instPoint.SetAsString("Name", string.Format("{0}", Convert.ToString(sNo)));

						//Write new info to file
						service.CommitChangeSet(model.ECConnection, changeSet);
					}

					// The counter advances outside the class check, so every listed point consumes
					// a number even when its name is not written.
					sNo += step;
				}
			}
		}

		/// <summary>
		/// Order matters: the new ID is assigned first because the serialized data is written under
		/// it. The document is then added to the project and subscribed to change notifications. It
		/// is opened before the project's ID list is saved, so the list includes the new ID.
		/// </summary>
		void selectionCommand_CreateNewRaodsItem(CPGraphic.Document.CPGraphDocRoad roadDoc)
		{
			roadDoc.GraphDocFileID = GetNextGraphDocID();
			// The road document is serialized to a byte array, with null as the argument to
			// SaveToMemory.
			byte[] data = roadDoc.SaveToMemory(null);
			ProjectDataModel.WriteData(roadDoc.GraphDocFileID, data);
			CurrentProjectDoc.AddDocument(roadDoc);
			roadDoc.GraphDocChanged += new CPGraphic.Document.GraphDocChangedEventHandler(CurrentGraphDoc_GraphDocChanged);
			OpenGraphDoc(roadDoc);
			SaveGraphDocIDList(CurrentProjectDoc);
		}

		#endregion

		#region TopoGRAPH Settings
        /// <summary>
        /// The settings handlers all open a modal dialog on AppCfg.Instance.AppSettings with a
        /// freshly built CPSettings(null, null) and dispose it once closed. They differ in the
        /// dialog class and the flag arguments passed.
        /// </summary>
        void KeyIn_ApplicationSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APPLICATION);
			Dialogs.DlgSettings dlg = new Dialogs.DlgSettings(AppCfg.Instance.AppSettings, new CPGraphic.Document.Settings.CPSettings(null, null), null);
			dlg.ShowDialog();
			dlg.Dispose();
		}

		void KeyIn_AppSurveyingSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APP_SURVEYING);
			Dialogs.Surveying.DlgSurveyingOptions dlg = new Dialogs.Surveying.DlgSurveyingOptions(AppCfg.Instance.AppSettings, new CPGraphic.Document.Settings.CPSettings(null, null), null, true, true, true, true);
			dlg.ShowDialog();
			dlg.Dispose();
		}

		void KeyIn_AppRoadsSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APP_ROAD);
			Dialogs.Roads.DlgRoadOptions dlg = new Dialogs.Roads.DlgRoadOptions(AppCfg.Instance.AppSettings, new CPGraphic.Document.Settings.CPSettings(null, null), null, true, true, true, true);
			dlg.ShowDialog();
			dlg.Dispose();
		}

		void KeyIn_AppDrawingSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APP_DRAWING);
			Dialogs.DlgDrawingSettings dlg = new Dialogs.DlgDrawingSettings(AppCfg.Instance.AppSettings, new CPGraphic.Document.Settings.CPSettings(null, null), null, true, false, false);
			dlg.ShowDialog();
			dlg.Dispose();
		}

		#endregion

		#endregion
    }
}
