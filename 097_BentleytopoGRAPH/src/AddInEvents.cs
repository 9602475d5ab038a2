using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Operations;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using MicroStationAddIn = Bentley.MicroStation.AddIn;

using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.DTM;
using Bentley.topoGRAPH.LotPlan;

using CPControls;
using CPGraphic.Document;
using SysaNix;

using TopoViewer = Bentley.topoGRAPH.EngineViewer;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation;
using Bentley.DTM.Element;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Element = Bentley.Internal.MicroStation.Elements.Element;

namespace Bentley.topoGRAPH
{
    /// <summary>
    /// Receives the host's add-in callbacks through the AddInEventsBase overrides. Each override
    /// calls the base handler, at the start or the end depending on the event, so base processing
    /// runs alongside the project bookkeeping done here.
    /// </summary>
    public class AddInEvents : AddInEventsBase
    {
        readonly Dictionary<string, WeakReference> m_transientObjectCache;
        /// <summary>
        /// Set on the BeforeDelete model event and read by the following Delete event. The Delete
        /// handler uses this stored ID and type, not its own event arguments, to decide which
        /// drawing to remove.
        /// </summary>
        private int deletedModelID;
        /// <summary>
        /// Stored with deletedModelID so that the Delete event can skip sheet models. Sheet models
        /// never have a drawing entry, because Create only adds normal models.
        /// </summary>
        private MsdModelType deletedModelType;
        /// <summary>
        /// Static counter shared by every instance. Properties events add one,
        /// PropagateAnnotationScale events subtract one, and CacheUnload resets it to 0. A Modify
        /// element event counts as coming from a scale change only while the value is exactly 1.
        /// For example, a Properties event followed by a Modify gives 1, so the modify is treated
        /// as a scale change. After the PropagateAnnotationScale event the counter is back at 0 and
        /// later modifies are treated as ordinary edits.
        /// </summary>
        private static int changingModelProperties;
        /// <summary>
        /// True only around the delete_tg_model key-in in HandleNewDesignFileEvent. While it is
        /// set, HandleModelChangedEvent returns right after the base call, so deleting the stored
        /// project model leaves the project document's drawings untouched.
        /// </summary>
        private bool deleteingTgModel;
        /// <summary>
        /// Holds DTM elements that an undo or redo has put back. HandleUndoRedoFinishedEvent pops
        /// every entry and re-syncs its name, so the stack is empty again between undo/redo
        /// operations.
        /// </summary>
        private Stack<Element> _lastUndoRedoElements = new Stack<Element>();
        /// <summary>
        /// Maps a DTM ID to the name chosen when that DTM was added. HandleDTMElementChangedEvent
        /// uses the entry once, to fill a null or empty element name, and then removes it. Each ID
        /// therefore bridges only the first change that follows its add.
        /// </summary>
        private Dictionary<int, string> _lastAddedDTMElements = new Dictionary<int, string>();

        #region Constructor

        public AddInEvents() : base()
        {
            m_transientObjectCache = new Dictionary<string, WeakReference>();
        }
        #endregion Constructor

        public override void DebugMessage(string msg)
        {
            TGApplication.Instance.WindowManager.DebugMessage(msg);
        }

        #region AddInEvents Handler
        /// <summary>
        /// Filters by file extension before any project work. Names ending in .dgnlib or .cel clear
        /// ProjectControl and stop. Names ending in .dwg stop, and only the after-open event shows
        /// an error. All other files go through the base handler and then open or close the project
        /// according to WhenCode. Any WhenCode other than AfterDesignFileOpen or BeforeClose throws
        /// NotImplementedException.
        /// </summary>
        protected override void HandleNewDesignFileEvent(MicroStationAddIn sender, MicroStationAddIn.NewDesignFileEventArgs eventArgs)
        {
            // The extension tests ignore case, so "Lib.DGNLIB" is filtered too. A null or empty
            // name skips both filters and continues to the base handler.
            if (!String.IsNullOrEmpty(eventArgs.Name)
                && (eventArgs.Name.EndsWith(".dgnlib", StringComparison.OrdinalIgnoreCase)
                || eventArgs.Name.EndsWith(".cel", StringComparison.OrdinalIgnoreCase)))
            {
                // With ProjectControl null, the save handler and the BeforeClose branch find no
                // project control and do nothing for this library or cell file.
                TGApplication.GetInstanceAs<TGApplication>().ProjectControl = null;
                return;
            }
            if (! String.IsNullOrEmpty(eventArgs.Name)
                && eventArgs.Name.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase))
            {
                // DWG files trigger several design file events, and the message is limited to the
                // after-open one so that it appears once. The other events for the same file
                // return silently.
                if (  eventArgs.WhenCode == MicroStationAddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen)  
                {
                    CPUserMessage.ShowError(CPTG3DStrings.DWG_not_allowed, "", null, MessageBoxButtons.OK);     
                }
                return;
            }
            base.HandleNewDesignFileEvent(sender, eventArgs);
            if (eventArgs.WhenCode == MicroStationAddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen)
            {
                //Make sure a new instance of Manager is created before starting any project!  If a db change notification arrives from ComMessageQueue is part of the way through
                //resetting the Manager instance while another thread starts a project, the Manager instance can be null, crashing everything.
                TGApplication.Instance.ResetManagers();
                Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin("tg window newproject");

                // The stored project is kept in a model named AppCfg.ProjectDataModelName. If no
                // such model exists, a new project is created under the file name. If it exists,
                // the stored project is loaded from it.
                ITGModel tgModel = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(AppCfg.ProjectDataModelName);
                if (tgModel == null)
                {
                    TGApplication.GetInstanceAs<TGApplication>().ProjectControl.NewProject(eventArgs.Name, null);
                }
                else
                {
                    // If the stored project fails to load, its model is deleted by key-in while
                    // deleteingTgModel is set, so the model change events are ignored. A new
                    // project then takes its place.
                    if (!TGApplication.GetInstanceAs<TGApplication>().ProjectControl.LoadProject(tgModel, eventArgs.Name, false))
                    {
                        deleteingTgModel = true;
                        Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin("tg window delete_tg_model");
                        deleteingTgModel = false;
                        TGApplication.GetInstanceAs<TGApplication>().ProjectControl.NewProject(eventArgs.Name, null);
                    }
                }

                // Views 0 through 7 are checked in turn, and only the visible ones are refreshed
                // so that they show the project that was just opened.
                for (int view = 0; view < 8; view++ )
                {
                    if (TGApplication.GetInstanceAs<TGApplication>().ViewManager.IsVisible(view))
                        TGApplication.GetInstanceAs<TGApplication>().ViewManager.RefreshView(view);
                }
            }
            else if (eventArgs.WhenCode == MicroStationAddIn.NewDesignFileEventArgs.When.BeforeClose)
            {
                // Configuration is saved whenever a project control exists. CloseProject is
                // skipped when IsClosing is already set, because HandleExitDesignFileStateEvent
                // has then closed the project with its own arguments.
                if (TGApplication.GetInstanceAs<TGApplication>().ProjectControl != null)
                {
                    AppCfg.Instance.Save();
                    if (!TGApplication.GetInstanceAs<TGApplication>().IsClosing)
                        TGApplication.GetInstanceAs<TGApplication>().ProjectControl.CloseProject(false, false);
                }
            }
            else
                throw new System.NotImplementedException("New unhandled case");

        }

        /// <summary>
        /// Sets IsClosing before closing, so the BeforeClose branch of HandleNewDesignFileEvent
        /// that follows does not close the project a second time. The project is closed with true
        /// as the first argument, where BeforeClose passes false. The base handler runs last.
        /// </summary>
        protected override void HandleExitDesignFileStateEvent(MicroStationAddIn sender, EventArgs eventArgs)
        {
            TGApplication.GetInstanceAs<TGApplication>().IsClosing = true;
            // User closed microstation immediately after or exiting dialog was started - need to close it
            CPProjectControl projectControl = TGApplication.GetInstanceAs<TGApplication>().ProjectControl;
            if (projectControl != null)
            {
                projectControl.CloseProject(true, false);
            }
            base.HandleExitDesignFileStateEvent(sender, eventArgs);
        }

        /// <summary>
        /// The base handler always runs. Project saving follows only for master files whose
        /// lowercased name ends in "dgn", and only in the Before phase of the listed save reasons.
        /// For example, "Site.DGN" becomes "site.dgn" and passes, while "site.dwg" returns at once.
        /// </summary>
        protected override void HandleSaveEvent(MicroStationAddIn sender, MicroStationAddIn.FileSaveEventArgs eventArgs)
        {
            base.HandleSaveEvent(sender, eventArgs);
            if (!eventArgs.MasterFileName.ToLower().EndsWith("dgn")) return;
            if (eventArgs.WhenCode == MicroStationAddIn.FileSaveEventArgs.When.Before)
            {
                // Reasons not listed here, and every After-phase event, leave the project data
                // unsaved.
                if (eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.CreateCopy ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.SaveSettings ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.SaveBeforeDocumentClosed ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.PrintSave ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.Rename ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.Save_As ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.Save ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.SaveBeforeIndirectDocumentClosed ||
                    eventArgs.ReasonCode == MicroStationAddIn.FileSaveEventArgs.Reason.AutoSave)
                {
                    Bentley.topoGRAPH.CPProjectControl projectControl = Bentley.topoGRAPH.Core.TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl;
                    if (projectControl != null)
                        projectControl.SaveProject(false, true);
                }
            }
        }

	    /// <summary>
	    /// Resolves an EC instance ID to its MicroStation element and model reference, reads the
	    /// element's construction data bytes from its XAttribute, and deserializes them into a
	    /// fresh T tied to the matching ITGModel. Returns null when the element cannot be resolved.
	    /// In that case the out values are whatever TryGetElement left, which is why callers test
	    /// them again.
	    /// </summary>
	    private T FindAndCacheCalculationObject<T>(RepositoryConnection ecConnection, string instanceId, out Bentley.Internal.MicroStation.ModelReference modelReference, out Bentley.Internal.MicroStation.Elements.Element elem)  where T : CPTGMicrostationObject, new()
	    {
		    T tgCalcElement = new T();

		    if (!TGECHelper.TryGetElement(ecConnection, instanceId, out elem, out modelReference))
			    return null;
			    
		    Bentley.topoGRAPH.Core.ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.GenerateFromModelReference(modelReference);
		    // The XAttribute is keyed by the element ID converted to ulong, the same key that the
		    // update routines later use to write the data back.
		    byte[] elementData = TGXAttribute.ReadConstructionData(model, (ulong)elem.ElementID);
		    tgCalcElement.ReadFromMemory(elementData);
		    // Model is assigned after deserialization, so calcElement.Model is available to
		    // callers such as UpdatePoint, which passes it on to later calls.
		    tgCalcElement.Model = model;

		    return tgCalcElement;
	    }


        /// <summary>
        /// Static, so it is shared with the EC update path. ECEventCallback sets it around the
        /// Ramp, Sheet, Table and Point updates, so the element change events raised when those
        /// routines rewrite cells return early.
        /// </summary>
        static bool inHandleElementChangedEvent = false;
        /// <summary>
        /// True while the Modify branch of HandleUndoRedoEvent runs. While it is set,
        /// ECEventCallback skips Point instance records and still reports them as handled.
        /// </summary>
        static bool isUndoingAModify = false;
        /// <summary>
        /// Runs only when the active model is a normal model and a project document is open. It is
        /// not reentrant. An Add registers a new graphical DTM. A Modify syncs point and sheet
        /// construction data and DTM names. A Delete removes the DTM association, or the lot record
        /// when a lot element was deleted.
        /// </summary>
        protected override void HandleElementChangedEvent(MicroStationAddIn sender, MicroStationAddIn.ElementChangedEventArgs eventArgs)
        {
            Bentley.Interop.MicroStationDGN.ModelReference activeModelReference = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference;
            // Sheet and other non-normal active models are ignored entirely, including their DTM
            // and lot elements.
            if (activeModelReference.Type != MsdModelType.msdModelTypeNormal) return;

            if (AppCfg.Instance.CurrentProjectDoc == null)
                return;

            // HandleElementChangedEvent is not reentrant. 
            // You'll get this event when we change an element's attributes.
            if (inHandleElementChangedEvent)
            {
                return;
            }
            // The flag is set before the base handler, so events raised by the base handler or by
            // the updates below are ignored. The finally block clears it even when an update
            // throws.
            inHandleElementChangedEvent = true;

            try
            {
                base.HandleElementChangedEvent(sender, eventArgs);
                switch (eventArgs.Change)
                {
                    case MicroStationAddIn.ChangeTrackKind.Add:
                        if (eventArgs.NewElement != null)
                        {
                            // For an added DTM, the element is fetched again through the COM API
                            // by its ID in the active model. GetElementByID takes the ID by
                            // reference. The COM element is used to check IsGraphical and to build
                            // the DTMElement.
                            if (DTMElement.IsDTMElement(eventArgs.NewElement))
                            {
                                Bentley.Interop.MicroStationDGN.Application comApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;
                                Bentley.Interop.MicroStationDGN.ModelReference activeModel = comApp.ActiveModelReference;
                                long elementId = eventArgs.NewElement.ElementID;
                                Bentley.Interop.MicroStationDGN.Element comElement = activeModel.GetElementByID(ref elementId);
                                if (comElement != null && comElement.IsGraphical)
                                {
                                    DTMElement element = Bentley.topoGRAPH.Core.Utilities.DTMElementFromElement(comElement);
                                    if (element != null)
                                    {
                                        HandleDTMElementAddedEvent(element, eventArgs.NewElement.GetModelReference());
                                    }
                                }
                            }

                        }
                        break;
                    case MicroStationAddIn.ChangeTrackKind.Modify:
                        bool modifyFromScaleChange = changingModelProperties == 1; // a modify arriving while the model properties are being changed comes from a scale change
                        // Both checks run on every modified element. Each returns early unless the
                        // element is a cell or text whose construction data type is Point,
                        // Point_Text or Sheet, as that check requires.
                        UpdatePointElementOnModifyIfApplicable(eventArgs.NewElement, modifyFromScaleChange);
                        UpdateSheetElementOnModifyIfApplicable(eventArgs.NewElement);
                        // handle dtm element modifications
                        if (eventArgs.NewElement != null)
                        {
                            DTMElement element = DTMElementManager.FromElement(eventArgs.NewElement);
                            if (element != null)
                            {
                                // For modifies, the drawing is found through the OldModelRef
                                // handle, not through the new element's model reference.
                                Bentley.Internal.MicroStation.ModelReference modelReference = Bentley.Internal.MicroStation.ModelReference.FromHandle(eventArgs.OldModelRef);
                                HandleDTMElementChangedEvent(element, modelReference);
                            }
                        }
                        break;
                    case MicroStationAddIn.ChangeTrackKind.Delete:
                        // Only a positive ID goes on to the DTM and lot checks. A zero or negative
                        // result ends the Delete case.
                        int id = TryGetOldElementID(eventArgs);
                        if (id > 0)
                        {
                            ModelReference modelRef = ModelReference.FromHandle(eventArgs.OldModelRef);
                            // The deleted element is rebuilt from its ID and the old model handle,
                            // only to test whether it was a DTM.
                            Bentley.Internal.MicroStation.Elements.Element element = Bentley.Internal.MicroStation.Elements.Element.FromElementID((ulong)id, eventArgs.OldModelRef);
                            if (DTMElementManager.IsDTMElement(element))
                            {
                                HandleDTMElementDeletedEvent(id, modelRef);
                            }
                            else
                            {
                                // Lot cleanup is tried only when the model has a drawing whose
                                // first lot plan has lots. IsLotElement fills lotId and rId, both
                                // starting at -1, which HandleLotDelete then receives.
                                CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelRef.ID);
                                if (drawing != null && drawing.LotPlans.Count > 0 && drawing.LotPlans[0].HasLots())
                                {
                                    int lotId = -1, rId = -1;
                                    if (TGUtilities.IsLotElement(ModelReference.FromHandle(eventArgs.OldModelRef), (ulong)id, ref lotId, ref rId))
                                    {
                                        TGUtilities.HandleLotDelete(ModelReference.FromHandle(eventArgs.OldModelRef), lotId, rId);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            finally
            {
                inHandleElementChangedEvent = false;
            }
        }
        /// <summary>
        /// Gives a newly added DTM a name and registers it on the drawing whose ID matches
        /// modelReference.ID. The chosen name is also recorded in _lastAddedDTMElements, so the
        /// next change event can restore it if the element's own name is still empty.
        /// </summary>
        protected void HandleDTMElementAddedEvent(DTMElement dtm, ModelReference modelReference)
        {
            if (AppCfg.Instance.CurrentProjectDoc == null)
                return;

            List<string> mdtNames = new List<string>();
            string dtmName = dtm.Name;
            CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);
            // The drawing's document entry is found by its Guid, and the names of its existing DTM
            // entries are collected to keep generated names unique.
            CPDocumentInfo docInfo = AppCfg.Instance.CurrentProjectDoc.Content.Find(drawing.Guid);
            if (docInfo != null)
            {
                List<CPDocumentInfo> docs = docInfo.Get(DocInfoType.DTM);
                foreach (CPDocumentInfo curInfo in docs)
                {
                    mdtNames.Add(curInfo.Name);
                }
            }

            // Only a null name is generated here; an empty string is kept. Example: with existing
            // names "MDT" and "mdt 1", "MDT" is taken, "MDT 1" matches case-insensitively, and
            // "MDT 2" is free, so dtmNumber ends at 3.
            if (dtmName == null)
            {
                // default name generation
                int dtmNumber = 1;
                dtmName = "MDT"; //default mdt name MDT
                while (mdtNames.Find(curName => string.Compare(curName, dtmName, true) == 0) != null)
                {
                    dtmName = String.Format("MDT {0}", dtmNumber++); //add sequential number
                }
            }
            // hand the extra infor after this code along with the dtm ID
            if (_lastAddedDTMElements.ContainsKey(dtm.ID))
            {
                _lastAddedDTMElements[dtm.ID] = dtmName;
            }
            else
            {
                _lastAddedDTMElements.Add(dtm.ID, dtmName);
            }

            // Let Manager handle this to avoid duplicate new creation in MDT dialog
            drawing.AddDTM(dtmName, dtm.ID);
        }

        /// <summary>
        /// Pushes the DTM's current name to the drawing through RenameDTM. Right after an add, a
        /// null or empty name is first filled from _lastAddedDTMElements and the entry is removed.
        /// Example: a DTM added with no name is recorded as "MDT 1". Its first modify sets the
        /// element name to "MDT 1" and renames the entry. Later modifies rename using whatever name
        /// the element holds.
        /// </summary>
        protected void HandleDTMElementChangedEvent(DTMElement dtm, ModelReference modelReference)
        {
            if (AppCfg.Instance.CurrentProjectDoc == null)
                return;

            CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);

            if (_lastAddedDTMElements.ContainsKey(dtm.ID))
            {
                if (dtm.Name == null || dtm.Name.Length == 0)
                {
                    dtm.Name = _lastAddedDTMElements[dtm.ID];
                }
                _lastAddedDTMElements.Remove(dtm.ID);
            }
            drawing.RenameDTM(dtm.ID, dtm.Name);
        }

        /// <summary>
        /// Remote CPDocumentInfo allocated for MDT by the given dtmID
        /// if there is any.
        /// </summary>
        /// <param name="id">MDT id, which is same as the id for associate
        /// microstation element</param>
        /// <param name="modelReference">Which model contains the MDT</param>
        protected void HandleDTMElementDeletedEvent(int id, ModelReference modelReference)
        {
            // No open project document means there is no drawing to update, so the delete is
            // ignored.
            if (AppCfg.Instance.CurrentProjectDoc == null)
                return;

            CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);
            // remove the deleted MDT association
            drawing.RemoveDTM(id, true); 
        }

        /// <summary>
        /// Turns each undo/redo record into its net effect. Undoing an Add or redoing a Delete
        /// removes the element, and is cleaned up like a delete. Redoing an Add or undoing a Delete
        /// brings the element back, so a DTM is registered again. A Modify re-syncs sheet and DTM
        /// data. Nothing runs when no project is open or a topo viewer has focus.
        /// </summary>
        protected override void HandleUndoRedoEvent(MicroStationAddIn sender, MicroStationAddIn.ElementUndoRedoEventArgs eventArgs)
        {
            if (AppCfg.Instance.CurrentProjectDoc == null)
                return;

            // handled by the Topo viewer control
            TopoViewer.CPDocView focusedView = (TGApplication.Instance.WindowManager as DockingWindowManager).GetFocusedDocView();
            if (focusedView != null)
            {
                return;
            }

            base.HandleUndoRedoEvent(sender, eventArgs);
            // Example: undoing a placement arrives as Change == Add with IsUndo true. The element
            // disappears, so the same DTM or lot removal as in HandleElementChangedEvent's Delete
            // case runs.
            if ((eventArgs.Change == MicroStationAddIn.ChangeTrackKind.Add && eventArgs.IsUndo) || (eventArgs.Change == MicroStationAddIn.ChangeTrackKind.Delete && !eventArgs.IsUndo))
            {
                int id = TryGetOldElementID(eventArgs);
                if (id > 0)
                {
                    ModelReference modelRef = ModelReference.FromHandle(eventArgs.OldModelRef);
                    if (DTMElementManager.IsDTMElement(Bentley.Internal.MicroStation.Elements.Element.FromElementID((ulong)id, eventArgs.OldModelRef)))
                    {
                        HandleDTMElementDeletedEvent(id, modelRef);
                    }
                    else
                    {
                        CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelRef.ID);
                        if (drawing != null && drawing.LotPlans.Count > 0 && drawing.LotPlans[0].HasLots())
                        {
                            int lotId = -1, rId = -1;
                            if (TGUtilities.IsLotElement(modelRef, (ulong)id, ref lotId, ref rId))
                            {
                                TGUtilities.HandleLotDelete(modelRef, lotId, rId);
                            }
                        }
                    }
                }
            }
            else if ((eventArgs.Change == MicroStationAddIn.ChangeTrackKind.Add && !eventArgs.IsUndo) || (eventArgs.Change == MicroStationAddIn.ChangeTrackKind.Delete && eventArgs.IsUndo))
            {
                // The element is pushed before registration so that HandleUndoRedoFinishedEvent
                // can re-sync its name afterwards. The push happens even if no model reference is
                // found. When FromElement yields null, the DTM is registered as "MDT" under the
                // raw element ID.
                if (DTMElementManager.IsDTMElement(eventArgs.NewElement))
                {
                    ModelReference modelReference = eventArgs.NewElement.GetModelReference();
                    Bentley.DTM.Element.DTMElement element = DTMElementManager.FromElement(eventArgs.NewElement);

                    // save the element, its DTM name is restored in HandleUndoRedoFinishedEvent()
                    _lastUndoRedoElements.Push(eventArgs.NewElement);

                    // Add back the DTM
                    if (modelReference != null)
                    {
                        string description = eventArgs.NewElement.Description;
                        CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);

                        // allocate a new CPDOCINFO to associate the ID with it
                        if (element != null)
                        {
                            drawing.AddDTM(element.Name, element.ID);
                        }
                        else
                        {
                            drawing.AddDTM("MDT", (int)eventArgs.NewElement.ElementID);
                        }
                    }
                }
            }
            else if (eventArgs.Change == MicroStationAddIn.ChangeTrackKind.Modify)
            {
                // The flag makes ECEventCallback skip Point records raised while this runs. Only
                // sheet and DTM data are re-synced here; point construction data is not.
                // Exceptions are swallowed, and the finally block always clears the flag.
                isUndoingAModify = true;
                try
                {
                    UpdateSheetElementOnModifyIfApplicable(eventArgs.NewElement);
                    // handle dtm element modifications
                    if (eventArgs.NewElement != null && DTMElement.IsDTMElement(eventArgs.NewElement))
                    {
                        DTMElement element = DTMElementManager.FromElement(eventArgs.NewElement);
                        if (element != null)
                        {
                            Bentley.Internal.MicroStation.ModelReference modelReference = Bentley.Internal.MicroStation.ModelReference.FromHandle(eventArgs.OldModelRef);
                            HandleDTMElementChangedEvent(element, modelReference);
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    isUndoingAModify = false;
                }
            }
        }

        protected override void HandleXAttributeUndoRedoEvent(MicroStationAddIn sender, MicroStationAddIn.XAttributeUndoRedoEventArgs e)
        {
            base.HandleXAttributeUndoRedoEvent(sender, e);
        }

        protected override void HandleXAttributeChangedEvent(MicroStationAddIn sender, MicroStationAddIn.XAttributeChangedEventArgs e)
        {
            base.HandleXAttributeChangedEvent(sender, e);
        }
        /// <summary>
        /// Pops every element queued by HandleUndoRedoEvent, last in first out. For each element
        /// that still resolves to a model and a DTM, HandleDTMElementChangedEvent pushes its name
        /// to the drawing, using a pending name from _lastAddedDTMElements if there is one. The
        /// base handler runs after the stack is empty.
        /// </summary>
        protected override void HandleUndoRedoFinishedEvent(MicroStationAddIn sender, MicroStationAddIn.UndoRedoFinishedEventArgs eventArgs)
        {
            // restore the names of the DTMs added back by the undo/redo
            Element element = null;
            while (_lastUndoRedoElements.Count > 0)
            {
                element = _lastUndoRedoElements.Pop();
                if (element != null)
                {
                    ModelReference mod = element.GetModelReference();
                    DTMElement dtm = DTMElementManager.FromElement(element);

                    // now associate the dtm with the document infor's dtm nameing
                    if (mod != null && dtm != null)
                    {
                        HandleDTMElementChangedEvent(dtm, mod);
                    }
                }
                element = null;
            }

            base.HandleUndoRedoFinishedEvent(sender, eventArgs);
        }

        /// <summary>
        /// The base handler always runs first. While deleteingTgModel is set, nothing else happens.
        /// Otherwise each model change becomes a project document change: drawings are renamed,
        /// removed, added or made active, the property-change counter is updated, and a filled
        /// normal model has its DTMs registered. Sheet models are excluded from rename, delete and
        /// activation.
        /// </summary>
        protected override void HandleModelChangedEvent(MicroStationAddIn sender, MicroStationAddIn.ModelChangedEventArgs eventArgs)
        {
            base.HandleModelChangedEvent(sender, eventArgs);
            if (deleteingTgModel)
                return;

            switch (eventArgs.Change)
            {
                // This decrement and the Properties increment bracket a property change. The
                // Modify case of HandleElementChangedEvent reads the counter to recognise modifies
                // caused by a scale change.
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.PropagateAnnotationScale:
                    changingModelProperties--;
                    break;
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.Properties:
                    changingModelProperties++;
                    break;
                // A cache unload resets the counter to zero, so an unmatched Properties event does
                // not leave later modifies flagged.
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.CacheUnload:
                    changingModelProperties = 0;
                    break;
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.Name:
                    if (eventArgs.ModelReference.Type != MsdModelType.msdModelTypeSheet)
                        AppCfg.Instance.CurrentProjectDoc.RenameDrawing(eventArgs.ModelReference.ID, eventArgs.ModelReference.Name);
                    break;
                // The model reference is read here because the Delete case reads the stored ID and
                // type instead of its own arguments.
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.BeforeDelete:
                    deletedModelID = eventArgs.ModelReference.ID;
                    deletedModelType = eventArgs.ModelReference.Type;
                    break;
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.Delete:
                    if (deletedModelType != MsdModelType.msdModelTypeSheet)
                        AppCfg.Instance.CurrentProjectDoc.RemoveDrawing(deletedModelID);
                    break;
                // A drawing is added only for normal models in the master file that are not the
                // project data model, so reference attachments and the stored project model never
                // become drawings.
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.Create:
                    if (eventArgs.ModelReference.IsInMaster
                        && eventArgs.ModelReference.Name != AppCfg.ProjectDataModelName
                        && eventArgs.ModelReference.Type == MsdModelType.msdModelTypeNormal)
                    {
                        AppCfg.Instance.CurrentProjectDoc.AddDrawing(eventArgs.ModelReference.ID, eventArgs.ModelReference.Name, eventArgs.ModelReference.Description);
                    }
                    break;
                // Unlike the other cases, this one checks that a project document is open before
                // using it.
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.Active:
                    if (eventArgs.ModelReference.Name != AppCfg.ProjectDataModelName
                        && AppCfg.Instance.CurrentProjectDoc != null
                        && eventArgs.ModelReference.Type != MsdModelType.msdModelTypeSheet)
                    {
                        AppCfg.Instance.CurrentProjectDoc.ActiveDrawing(eventArgs.ModelReference.ID);
                    }
                    break;
                // When a model's contents are loaded, each DTM already present in a normal model
                // is registered with its stored name and ID. The drawing and model are looked up
                // for every model type but used only for normal models.
                case MicroStationAddIn.ModelChangedEventArgs.ChangeType.Filled:
                    {
                        CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing(eventArgs.ModelReference.ID);
                        ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(eventArgs.ModelReference.ID);
                        if (eventArgs.ModelReference.Type == MsdModelType.msdModelTypeNormal)
                        {
                            // register the DTMs already present in the model
                            foreach (DTMElement dtm in DTMElementManager.GetEnumerator(model.GetModelReference()))
                            {
                                drawing.AddDTM(dtm.Name, dtm.ID);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Acts only on PreAdd in a normal active model, and keeps a point and its texts from being
        /// selected together. A point is rejected if its name, description or elevation text is
        /// highlighted. A Point_Text element is rejected if its point is highlighted. The base
        /// handler runs after the response code is set.
        /// </summary>
        protected override void HandleSelectionChangedEvent(MicroStationAddIn sender, MicroStationAddIn.SelectionChangedEventArgs eventArgs)
        {
            Bentley.Interop.MicroStationDGN.ModelReference activeModelReference = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference;
            if (activeModelReference.Type != MsdModelType.msdModelTypeNormal)
                return;

            if (eventArgs.Action == MicroStationAddIn.SelectionChangedEventArgs.ActionKind.PreAdd)
            {
                ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(activeModelReference.Name);
                // The construction data type is read by file position, because the element is not
                // selected yet.
                topoGRAPH_CONSTRUCTIONDATATYPE constructionDataType = TGXAttribute.ReadConstructionDataType(eventArgs.FilePosition, model);
                if (constructionDataType == topoGRAPH_CONSTRUCTIONDATATYPE.Point)
                {
                    // a point is not selected when one of its texts is already selected
                    CPTGPoint point = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(eventArgs.FilePosition, model);
                    if (IsElementHighlighted(point.NameElementId)
                        || IsElementHighlighted(point.DescriptionElementId)
                        || IsElementHighlighted(point.ElevationElementId))
                    {
                        eventArgs.ResponseCode = MicroStationAddIn.SelectionChangedEventArgs.Response.Reject;
                    }
                }
                else if (constructionDataType == topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text)
                {
                    // a note is not selected when its point is already selected
                    byte[] xdata = TGXAttribute.ReadConstructionData(eventArgs.FilePosition, model);
                    // The note's data also holds its note type, but only the owning point's ID is
                    // used here.
                    byte noteType;
                    ulong pointId;
                    CPTGPoint.ReadTextDataFromMemory(xdata, out noteType, out pointId);
                    if (IsElementHighlighted(pointId))
                    {
                        eventArgs.ResponseCode = MicroStationAddIn.SelectionChangedEventArgs.Response.Reject;
                    }
                }
            }

            base.HandleSelectionChangedEvent(sender, eventArgs);
        }

        /// <summary>
        /// Looks the ID up in the active model through COM. An ID that resolves to no element
        /// counts as not highlighted.
        /// </summary>
        private static bool IsElementHighlighted(ulong elementId)
        {
            long id = (long)elementId;
            Bentley.Interop.MicroStationDGN.Element element = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetElementByID(ref id);
            return element != null && element.IsHighlighted;
        }


        /// <summary>
        /// Applies a changed GraphicScale EC instance. The stored object is loaded, and the
        /// instance is applied through the style when the style changed or by copying its values
        /// otherwise. The cell's child elements are then deleted and rebuilt from DrawScale, the
        /// construction data is written back, and the cell is rewritten and redrawn. It returns
        /// quietly when no stored object is found, the element cannot be resolved, or DrawScale
        /// yields nothing; by that last point the cell has already been emptied and rewritten.
        /// </summary>
        private void UpdateGraphicScale(Bentley.EC.Persistence.InstanceChangeRecord instanceRecord, RepositoryConnection ecConnection)
        {
            // find the cached calculation element
            ModelReference modelReferenceID;
            Element smElement;
            CPTGGrScale calcElement = FindAndCacheCalculationObject<CPTGGrScale>(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out modelReferenceID, out smElement);
            if (calcElement == null)
                return;

            // StyleHasChanged picks the path. A style change reapplies everything from the style
            // in the context of the model, and any other change copies the instance's property
            // values.
            if (calcElement.StyleHasChanged(instanceRecord.InstanceAfterChange))
            {
                ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(modelReferenceID.ID);
                calcElement.UpdateFromStyle(instanceRecord.InstanceAfterChange, model);
            }
            else
            {
                // update the model
                calcElement.SetFromECInstance(instanceRecord.InstanceAfterChange);
            }

            // The lookup is retried only when either out value came back null from the first
            // lookup.
            if (modelReferenceID == null || smElement == null)
            {
                if (!TGECHelper.TryGetElement(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out smElement, out modelReferenceID))
                    return;
            }

            // ElementId is refreshed from the resolved element before it is used to fetch the cell
            // and to key the construction data write.
            calcElement.ElementId = (ulong)smElement.ElementID;


            Bentley.Interop.MicroStationDGN.ModelReference activeModel = Bentley.topoGRAPH.Core.Utilities.GetInteropModelReference(modelReferenceID);

            Bentley.Interop.MicroStationDGN.ModelReference comModel = activeModel;

            // loop over elements and remove them
            long elementId = (long)calcElement.ElementId;
            // Each child is deleted as the enumeration moves onto it. The Rewrite stores the
            // emptied cell before the new graphics are inserted.
            CellElement cell = comModel.GetElementByID(ref elementId) as CellElement;
            cell.ResetElementEnumeration();
            while (cell.MoveToNextElement(false))
            {
                cell.DeleteCurrentElement();
            }
            cell.Rewrite();

            // draw again
            List<Bentley.Interop.MicroStationDGN.Element> elements = calcElement.DrawScale();


            if (elements == null || elements.Count == 0)
                return;

            TGApplication.GetInstanceAs<TGApplication>().ElementFactory.UpdateCellGraphicScale(elements.ToArray(), cell);



            // serialize calc element
            ITGModel model1 = TGApplication.GetInstanceAs<TGApplication>().ModelManager.GenerateFromModelReference(modelReferenceID);
            // The serialized object is written under the same element ID and construction data
            // type, replacing the bytes read at the start.
            byte[] data = calcElement.SaveToMemory();

            // write xdata
            TGXAttribute.UpdateConstructionData(
                model1,
                data,
                data.Length,
                calcElement.ElementId,
                calcElement.ConstructionDataType);


            // save the changes
            cell.Rewrite();

            // refresh the display
            cell.Redraw(MsdDrawingMode.Normal);


        }

        /// <summary>
        /// Same sequence as UpdateGraphicScale, plus InitRampElements before the geometry is
        /// calculated. Returns true only when the values were copied without a style change.
        /// ECEventCallback turns that true into handled = false, and a style change leaves handled
        /// true.
        /// </summary>
        private bool UpdateRamp(Bentley.EC.Persistence.InstanceChangeRecord instanceRecord, RepositoryConnection ecConnection)
        {
            bool handled = false;

            // find the cached calculation element
            ModelReference modelReferenceID;
            Element rampElement;
            CPTGRamp ramp = FindAndCacheCalculationObject<CPTGRamp>(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out modelReferenceID, out rampElement);
            if (ramp == null)
                return handled;


            if (ramp.StyleHasChanged(instanceRecord.InstanceAfterChange))
            {
                ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(modelReferenceID.ID);
                ramp.UpdateFromStyle(instanceRecord.InstanceAfterChange, model);
            }
            else
            {
                // update the model
                ramp.SetFromECInstance(instanceRecord.InstanceAfterChange);

                // Set that microstation should handle display of the element, returning false wilhl cause this to happen
                handled = true;
            }


            // refresh the cell
            if (modelReferenceID == null || rampElement == null)
            {
                if (!TGECHelper.TryGetElement(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out rampElement, out modelReferenceID))
                    return handled;
            }

            ramp.ElementId = (ulong)rampElement.ElementID;
            Bentley.Interop.MicroStationDGN.ModelReference activeModel = Bentley.topoGRAPH.Core.Utilities.GetInteropModelReference(modelReferenceID);
            Bentley.Interop.MicroStationDGN.ModelReference comModel = activeModel;

            // loop over elements and remove them
            long elementId = (long)ramp.ElementId;
            CellElement cell = comModel.GetElementByID(ref elementId) as CellElement;
            cell.ResetElementEnumeration();
            while (cell.MoveToNextElement(false))
            {
                cell.DeleteCurrentElement();
            }
            cell.Rewrite();


            // draw it
            ramp.InitRampElements();
            // CalculateRampElement produces line elements, which UpdateCellRamp places into the
            // emptied cell.
            List<Bentley.Interop.MicroStationDGN.LineElement> elements = ramp.CalculateRampElement();

            if (elements == null || elements.Count == 0)
                return handled;

            //2.  Create and place the new cells
            TGApplication.GetInstanceAs<TGApplication>().ElementFactory.UpdateCellRamp(elements.ToArray(), cell);



            // serialize calc element
            ITGModel model1 = TGApplication.GetInstanceAs<TGApplication>().ModelManager.GenerateFromModelReference(modelReferenceID);
            byte[] data = ramp.SaveToMemory();

            // write xdata
            TGXAttribute.UpdateConstructionData(
                model1,
                data,
                data.Length,
                ramp.ElementId,
                ramp.ConstructionDataType);

            // save the changes
            cell.Rewrite();

            // refresh the display
            cell.Redraw(MsdDrawingMode.Normal);

            return handled;

        }

		/// <summary>
		/// Same sequence as UpdateRamp, using DrawSheet and UpdateCellSheet. The stored object's
		/// DrawingDoc is taken from the current project document by model ID before the change is
		/// applied. Returns true only when the values were copied without a style change.
		/// </summary>
		private bool UpdateSheet(InstanceChangeRecord instanceRecord, RepositoryConnection ecConnection)
		{
			bool handled = false;

			// find the cached calculation element
			ModelReference modelReference;
			Element sheetElement;
			CPTGSheet calcElement = FindAndCacheCalculationObject<CPTGSheet>(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out modelReference, out sheetElement);
			if (calcElement == null)
				return handled;
			// Fix the reference - since we can't serialize or something...
			calcElement.DrawingDoc = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);
				
			// The result is kept in a local so that the style path and the value-copy path can be
			// chosen before handled is set.
			bool styleHasChanged = calcElement.StyleHasChanged(instanceRecord.InstanceAfterChange);

			if (styleHasChanged)
			{
				ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(modelReference.ID);
				calcElement.UpdateFromStyle(instanceRecord.InstanceAfterChange, model);
			}
			else
			{
				// update the model
				calcElement.SetFromECInstance(instanceRecord.InstanceAfterChange);
				// Set that microstation should handle display of the element, returning false wilhl cause this to happen
				handled = true;
			}

			
			// refresh the cell
			if (modelReference == null || sheetElement == null)
			{
				if (!TGECHelper.TryGetElement(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out sheetElement, out modelReference))
					return handled;
			}

			calcElement.ElementId = (ulong)sheetElement.ElementID;
			Bentley.Interop.MicroStationDGN.ModelReference activeModel = Bentley.topoGRAPH.Core.Utilities.GetInteropModelReference(modelReference);
			Bentley.Interop.MicroStationDGN.ModelReference comModel = activeModel;

			// remove all the elements
			long elementId = (long)calcElement.ElementId;
			CellElement cell = comModel.GetElementByID(ref elementId) as CellElement;
			cell.ResetElementEnumeration();
			while (cell.MoveToNextElement(false))
			{
				cell.DeleteCurrentElement();
			}
			cell.Rewrite();

			// draw it
			List<Bentley.Interop.MicroStationDGN.Element> elements = calcElement.DrawSheet();

			if (elements == null || elements.Count == 0)
				return handled;

			TGApplication.GetInstanceAs<TGApplication>().ElementFactory.UpdateCellSheet(elements.ToArray(), cell);


			// serialize calc element
			ITGModel model1 = TGApplication.GetInstanceAs<TGApplication>().ModelManager.GenerateFromModelReference(modelReference);
			byte[] data = calcElement.SaveToMemory();

			// write xdata
			TGXAttribute.UpdateConstructionData(
				model1,
				data,
				data.Length,
				calcElement.ElementId,
				calcElement.ConstructionDataType);

			// save the changes
			cell.Rewrite();

			// refresh the display
			cell.Redraw(MsdDrawingMode.Normal);

			return handled;
		}

		
		/// <summary>
		/// Like UpdateSheet, but the table cell's rotation is handled around the rebuild. After the
		/// children are deleted, the cell is turned back by the angle it had before the change. The
		/// grid from CreateGrid is inserted unrotated, and the cell is then turned to GeomTable's
		/// rotation. Example: 0.5 rad before and 0.8 rad after gives a rotation by -0.5 to 0, the
		/// grid is inserted, then a rotation by +0.8.
		/// </summary>
		private bool UpdateTable(InstanceChangeRecord instanceRecord, RepositoryConnection ecConnection)
        {
            bool handled = false;

            // find the cached calculation element
            ModelReference modelReference;
            Element tableElement;
            CPTGTable calcElement = FindAndCacheCalculationObject<CPTGTable>(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out modelReference, out tableElement);
            if (calcElement == null)
                return handled;

            // The angle is read before SetFromECInstance or UpdateFromStyle runs, because either
            // may change Rotation.
            double beforeAngle = calcElement.Rotation.Radian; // do deall with situations where user wants to modiy the xy.rotation
            bool styleHasChanged = calcElement.StyleHasChanged(instanceRecord.InstanceAfterChange);

            if (styleHasChanged)
            {
                ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(modelReference.ID);
                calcElement.UpdateFromStyle(instanceRecord.InstanceAfterChange, model);
            }
            else
            {
                // update the model
                calcElement.SetFromECInstance(instanceRecord.InstanceAfterChange);
                // Set that microstation should handle display of the element, returning false wilhl cause this to happen
                handled = true;
            }

        
            // refresh the cell
            if (modelReference == null || tableElement == null)
            {
                if (!TGECHelper.TryGetElement(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out tableElement, out modelReference))
                    return handled;
            }

            calcElement.ElementId = (ulong)tableElement.ElementID;
            Bentley.Interop.MicroStationDGN.ModelReference activeModel = Bentley.topoGRAPH.Core.Utilities.GetInteropModelReference(modelReference);
            Bentley.Interop.MicroStationDGN.ModelReference comModel = activeModel;

            long elementId = (long)calcElement.ElementId;
            CellElement cell = comModel.GetElementByID(ref elementId) as CellElement;
            // The cell is redrawn before its children are removed, and again after the new grid
            // exists.
            cell.Redraw(MsdDrawingMode.Normal);

            // remove all the elements
            cell.ResetElementEnumeration();
            while (cell.MoveToNextElement(false))
            {
                cell.DeleteCurrentElement();
            }

            // rotate the base cell (so elements are correctly rotated)
            cell.Rotate(cell.Origin, 0, 0, -beforeAngle);
            cell.Rewrite();
            // draw it
            List<Bentley.Interop.MicroStationDGN.Element> elements = calcElement.CreateGrid();

            if (elements == null || elements.Count == 0)
                return handled;

            // done to override collision filetering to ensure we have our elements enabled
            cell.Redraw(MsdDrawingMode.Normal);


            TGApplication.GetInstanceAs<TGApplication>().ElementFactory.UpdateCellTable(elements.ToArray(), cell);



            // serialize calc element
            ITGModel model1 = TGApplication.GetInstanceAs<TGApplication>().ModelManager.GenerateFromModelReference(modelReference);
            byte[] data = calcElement.SaveToMemory();

            // write xdata
            TGXAttribute.UpdateConstructionData(
                model1,
                data,
                data.Length,
                calcElement.ElementId,
                calcElement.ConstructionDataType);

            // restore the geomTable rotation
            cell.Rotate(cell.Origin, 0, 0, calcElement.GeomTable.Rotation.Radian);
            cell.Rewrite();

            // return the default handed status
            return handled;
        }

        /// <summary>
        /// Applies a changed Point EC instance to the stored point and writes its construction data
        /// back. The cell is not redrawn here. ElementId comes from the stored data. Any exception
        /// is shown to the user, and the value of handled at that moment is returned. That is false
        /// if the exception happened before the value-copy branch finished.
        /// </summary>
        private bool UpdatePoint(InstanceChangeRecord instanceRecord, RepositoryConnection ecConnection)
		{
			// This is triggered as a result of the drawing of the summary text- not interested in that
			if (TGApplicationBase.GetInstanceAs<TGApplication>().AddInEvents.IsCreatingPoints)
			{
				return true;
			}
			bool handled = false;

			try
			{
				// find the cached calculation element
				ModelReference modelReference;
				Element pointElement;
				CPTGPoint calcElement = FindAndCacheCalculationObject<CPTGPoint>(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out modelReference, out pointElement);
				if (calcElement != null && modelReference != null)
				{
					// Fix the reference - since we can't serialize models or something...
					calcElement.DrawingDoc = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);
					if (calcElement.StyleHasChanged(instanceRecord.InstanceAfterChange))
					{
						ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(modelReference.ID);
						calcElement.UpdateFromStyle(instanceRecord.InstanceAfterChange, model);
					}
					else
					{
						// Receives the model that FindAndCacheCalculationObject attached, instead
						// of one looked up by model ID as in the style branch.
						calcElement.UpdateIfECPropertyChanged(instanceRecord.InstanceAfterChange, calcElement.Model);
						// this is handled
						handled = true;
					}

					byte[] data = calcElement.SaveToMemory();
					TGXAttribute.UpdateConstructionData(
						calcElement.Model,
						data,
						data.Length,
						calcElement.ElementId,
						calcElement.ConstructionDataType);
				}
			}
			catch (System.Exception e)
			{
				CPUserMessage.ShowError("Update point: " + e.Message, "", null, MessageBoxButtons.OK);
			}
			return handled;
		}

		/// <summary>
		/// Copies the changed EC values into the stored lot object. No construction data is written
		/// and no graphics are redrawn here.
		/// </summary>
		private void UpdateLot(InstanceChangeRecord instanceRecord, RepositoryConnection ecConnection)
		{
			ModelReference modelReference;
			Element pointElement;
			CPTGLot calcElement = FindAndCacheCalculationObject<CPTGLot>(ecConnection, instanceRecord.InstanceAfterChange.InstanceId, out modelReference, out pointElement);
			if (calcElement != null && modelReference != null)
			{
				calcElement.SetFromECInstance(instanceRecord.InstanceAfterChange);
			}


		}

		/// <summary>
		/// Dispatches on the element's runtime type, cell or text. Any other element type, and
		/// null, is ignored.
		/// </summary>
		private void UpdatePointElementOnModifyIfApplicable(Bentley.Internal.MicroStation.Elements.Element element,
			bool modifyFromScaleChange)
		{
			if (element is Bentley.Internal.MicroStation.Elements.Cell)
			{
				UpdatePointElementCellOnModifyIfApplicable((Bentley.Internal.MicroStation.Elements.Cell)element);
			}
			else if (element is Bentley.Internal.MicroStation.Elements.Text)
			{
				UpdatePointElementTextOnModifyIfApplicable((Bentley.Internal.MicroStation.Elements.Text)element, modifyFromScaleChange);
			}
		}

		// The new element may be the cell forming part of a measurement point, in which case we should check if the osution has changed, in which case
		// we need to write this back to Construction data & EC data
		private void UpdatePointElementCellOnModifyIfApplicable(Bentley.Internal.MicroStation.Elements.Cell cellElement)
		{
			// This is triggered as a result of the drawing of the summary text- not interested in that
			if (TGApplicationBase.GetInstanceAs<TGApplication>().AddInEvents.IsCreatingPoints)
			{
				return;
			}

			TGApplication tgApplication = TGApplicationBase.GetInstanceAs<TGApplication>();
			ModelReference modelRef = cellElement.GetModelReference();
			ITGModel model = tgApplication.ModelManager.FindModel(modelRef.Name);
			// The model is found by the name of the cell's model. Cells whose construction data
			// type is not Point are left alone.
			topoGRAPH_CONSTRUCTIONDATATYPE constructionDataType = TGXAttribute.ReadConstructionDataType(model,
				(ulong)cellElement.ElementID);
			if (constructionDataType != topoGRAPH_CONSTRUCTIONDATATYPE.Point)
				return;

			CPTGPoint calcElement = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(model, (ulong)cellElement.ElementID);
			calcElement.Model = model;

			// Write back any position changes to construction data & EC, if there have been any changes
			bool hasChanged = calcElement.UpdateCellIfChanged(cellElement, model);
			// UpdateCellIfChanged reports whether the cell differs from the stored point.
			// Construction data is rewritten only when it does, so unchanged cells cause no
			// XAttribute write.
			if (hasChanged)
			{
				byte[] data = calcElement.SaveToMemory();
				TGXAttribute.UpdateConstructionData(
					model,
					data,
					data.Length,
					(ulong)cellElement.ElementID,
					constructionDataType);
			}
		}

		// The new element may be the text forming part of a measurement point, in which case we should check for
		// any changes and write this back to Construction data & EC data
		private void UpdatePointElementTextOnModifyIfApplicable(Bentley.Internal.MicroStation.Elements.Text textElement,
			bool modifyFromScaleChange)
		{
			// This is triggered as a result of the drawing of the summary text- not interested in that
			if (TGApplicationBase.GetInstanceAs<TGApplication>().AddInEvents.IsCreatingPoints)
			{
				return;
			}

			TGApplication tgApplication = TGApplicationBase.GetInstanceAs<TGApplication>();
			ModelReference modelRef = textElement.GetModelReference();
			ITGModel model = tgApplication.ModelManager.FindModel(modelRef.Name);
			// The model is found by the text's model name. Only Point_Text notes continue; other
			// text is ignored.
			topoGRAPH_CONSTRUCTIONDATATYPE constructionDataType = TGXAttribute.ReadConstructionDataType(model,
				(ulong)textElement.ElementID);
			if (constructionDataType != topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text)
				return;

			// We have a note. Get the data and read the corresponding point construction data.
			byte[] xdata = TGXAttribute.ReadConstructionData(model, (ulong)textElement.ElementID);
			byte noteType;
			ulong pointId;
			CPTGPoint.ReadTextDataFromMemory(xdata, out noteType, out pointId);

			// A note stores the id of its point; the point's data is updated under the point's type.
			topoGRAPH_CONSTRUCTIONDATATYPE topType = TGXAttribute.ReadConstructionDataType(model, pointId);

			// Work out if the point's values have changed, and update the EC if need be
			if (topType == topoGRAPH_CONSTRUCTIONDATATYPE.Point)
			{
				CPTGPoint calcElement = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(model, pointId);
				calcElement.Model = model;
				// Write back any position changes to construction data & EC, if there have been any changes
				bool hasChanged = calcElement.UpdateTextsIfChanged(textElement, model, modifyFromScaleChange);
				if (hasChanged)
				{
					byte[] data = calcElement.SaveToMemory();
					TGXAttribute.UpdateConstructionData(
						model,
						data,
						data.Length,
						pointId,
						topType);
				}
			}
		}

		// The new element may be the cell forming part of sheet top symbol, in which case we should check if the osution has changed, in which case
		// we need to write this back to Construction data & EC data
		private void UpdateSheetElementOnModifyIfApplicable(Bentley.Internal.MicroStation.Elements.Element element)
		{
			// The as-cast turns any non-cell into null, which ends the check. The construction
			// data type must then be Sheet.
			Bentley.Internal.MicroStation.Elements.Cell cellElement = element as Bentley.Internal.MicroStation.Elements.Cell;

			if (cellElement == null)
				return;

			TGApplication tgApplication = TGApplicationBase.GetInstanceAs<TGApplication>();
			ModelReference modelRef = cellElement.GetModelReference();
			ITGModel model = tgApplication.ModelManager.FindModel(modelRef.Name);
			topoGRAPH_CONSTRUCTIONDATATYPE constructionDataType = TGXAttribute.ReadConstructionDataType(model,
				(ulong)cellElement.ElementID);
			if (constructionDataType != topoGRAPH_CONSTRUCTIONDATATYPE.Sheet)
				return;

			CPTGSheet calcElement = TGXAttribute.ReadConstructionDataIntoObject<CPTGSheet>(model, (ulong)cellElement.ElementID);
			calcElement.Model = model;

			// Write back any position changes to construction data & EC, if there have been any changes
			bool hasChanged = calcElement.UpdateIfChanged(cellElement, model);
			// Only a moved or otherwise changed sheet cell is rebuilt. Its children are deleted,
			// redrawn through DrawSheet and UpdateCellSheet, the cell is rewritten and redrawn,
			// and the construction data is saved under the cell's ID.
			if (hasChanged)
			{
				// First we have to rerun sheet symbol drawing logic since this may have to be altered to match new position
				Bentley.Interop.MicroStationDGN.ModelReference activeModel = Bentley.topoGRAPH.Core.Utilities.GetInteropModelReference(modelRef);
				Bentley.Interop.MicroStationDGN.ModelReference comModel = activeModel;
				long elementId = (long)calcElement.ElementId;
				CellElement cell = comModel.GetElementByID(ref elementId) as CellElement;
				cell.ResetElementEnumeration();
				while (cell.MoveToNextElement(false))
				{
					cell.DeleteCurrentElement();
				}

				cell.Rewrite();

				// draw it
				List<Bentley.Interop.MicroStationDGN.Element> elements = calcElement.DrawSheet();

				//2.  Create and place the new cells
				TGApplication.GetInstanceAs<TGApplication>().ElementFactory.UpdateCellSheet(elements.ToArray(), cell);

				// Refresh and save the cell changes
				cell.Rewrite();
				cell.Redraw(MsdDrawingMode.Normal);

				// Also save the construction data
				byte[] data = calcElement.SaveToMemory();
				TGXAttribute.UpdateConstructionData(
					model,
					data,
					data.Length,
					(ulong)cellElement.ElementID,
					constructionDataType);
			}
		}

		private void UpdateDesignModelOnModifyIfApplicable(Bentley.Internal.MicroStation.Elements.Element element)
		{
			if (!DTMElementManager.IsDTMElement(element))
				return;

			DTMElement dtmElement = DTMElementManager.FromElement(element);

			TGApplication tgApplication = TGApplicationBase.GetInstanceAs<TGApplication>();
			ModelReference modelRef = element.GetModelReference();
			ITGModel model = tgApplication.ModelManager.FindModel(modelRef.Name);
		}

		#endregion AddInEvents Handler

        /// <summary>
        /// The base callback runs first, and its result is returned untouched when an EC commit is
        /// already running, which prevents reentry. Otherwise CommittingECChanges stays set until
        /// the finally block. Only InstanceChangedEvent hook 1 on a connection tied to the active
        /// model is processed, record by record, dispatching on the EC class name.
        /// </summary>
        protected override bool ECEventCallback(string application, int hookCode, object args, ref int returncode)
        {
            bool handled = base.ECEventCallback(application, hookCode, args, ref returncode);
            if (TGApplicationBase.Instance.CommittingECChanges)
            {
                return handled;
            }
            TGApplicationBase.Instance.CommittingECChanges = true;

            try
            {
                if (application.Equals(InstanceChangedEvent.ApplicationKey) &&
                    hookCode == 1)
                {
                    InstanceChangedEvent e = (InstanceChangedEvent)args;

                    // Only process changes if on the active model
                    if (!e.Arguments.Connection.DisplayLabel.Contains(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name))
                    {
                        return handled;
                    }
                    foreach (InstanceChangeRecord instanceRecord in e.Arguments.InstanceChangeRecords)
                    {
                        // Only records that are both Expanded and Modified are processed; added
                        // and deleted instances pass through.
                        if (instanceRecord.ResourceChangeType == ChangeSetElementState.Expanded &&
                            instanceRecord.InstanceChangeType == ChangeSetElementState.Modified)
                        {
                            IECClass type = instanceRecord.ClassOfInstance;
                            switch (type.Name)
                            {
                                case "Ramp":
                                    {
                                        handled = true;
                                        // Set around the redraw so the element change events raised by
                                        // rewriting the cell are ignored by HandleElementChangedEvent.
                                        // The catch below clears it also when the update throws.
                                        inHandleElementChangedEvent = true;
                                        // UpdateRamp returns true when it copied plain values,
                                        // which turns handled back to false.
                                        if (UpdateRamp(instanceRecord, e.Arguments.Connection))
                                            handled = false;
                                        inHandleElementChangedEvent = false;
                                    }

                                    break;
                                case "GraphicScale":
                                    {
                                        // The flag is not set around this update, and the record
                                        // always counts as handled whatever the update did.
                                        UpdateGraphicScale(instanceRecord, e.Arguments.Connection);
                                        handled = true;
                                    }
                                    break;

                                case "Sheet":
                                    {
                                        handled = true;
                                        inHandleElementChangedEvent = true;
                                        if (UpdateSheet(instanceRecord, e.Arguments.Connection))
                                            handled = false;
                                        inHandleElementChangedEvent = false;

                                    }
                                    break;
                                case "Table":
                                    {
                                        handled = true;
                                        inHandleElementChangedEvent = true;
                                        if (UpdateTable(instanceRecord, e.Arguments.Connection))
                                            handled = false;
                                        inHandleElementChangedEvent = false;

                                    }
                                    break;
                                case "Point":
                                    // handled is set before the check, so a Point record skipped
                                    // while undoing a modify still counts as handled. The continue
                                    // moves on to the next record and leaves the flag unchanged.
                                    handled = true;
                                    if (isUndoingAModify)
                                        continue;
                                    inHandleElementChangedEvent = true;
                                    if (UpdatePoint(instanceRecord, e.Arguments.Connection) )
                                            handled = false;
                                    inHandleElementChangedEvent = false;
                                    break;
                            
                                case "Lot":
                                    // UpdateLot runs without inHandleElementChangedEvent set, and
                                    // the record always counts as handled.
                                    UpdateLot(instanceRecord, e.Arguments.Connection);
                                    handled = true;
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {
                inHandleElementChangedEvent = false;
                throw;
            }
            finally
            {
                // The finally block clears the commit flag even when an update throws, so later EC
                // events are processed again.
                TGApplicationBase.Instance.CommittingECChanges = false;
            }
            // handled is overwritten for each processed record, so the value returned reflects the
            // last matching record. For example, a Ramp record whose values were copied and then a
            // GraphicScale record returns true.
            return handled;

        }

    }
}
