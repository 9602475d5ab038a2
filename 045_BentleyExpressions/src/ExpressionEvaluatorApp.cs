/*
 * Connects the expression evaluator to MicroStation host events so its symbols and
 * named-expression dialog follow the open design file. Run stores the add-in instance and
 * subscribes only to the design-file event. After a file opens while the evaluator's edit dialog
 * exists, EnableNamedExpressionDialogRefreshProcessing subscribes the model, XAttribute undo/redo,
 * undo/redo-finished and selection handlers. Before the file closes it removes the selection,
 * XAttribute and model handlers and resets the dialog. During undo or redo, a static flag lets the
 * handlers reload expressions once per operation. Selection batches refresh the symbol list once,
 * when the batch ends.
 */
using System;

namespace Bentley.Expressions
{
    /// <summary>
    /// Add-in Object Class
    /// </summary>
	[Bentley.MicroStation.AddIn (MdlTaskID = "EVALUATOR", KeyinTree = "Bentley.Expressions.ExpressionEvaluator.commands.xml", Password="YOUR_ADDIN_PASSWORD")]
    public sealed class ExpressionEvaluatorApp : Bentley.MicroStation.AddIn
    {
        /// <summary>
        /// Set in Run and returned by Instance; the design-file handler reaches
        /// EnableNamedExpressionDialogRefreshProcessing through it.
        /// </summary>
        private static ExpressionEvaluatorApp s_expressionEvaluatorApp = null;
        /// <summary>
        /// Set by AppXAttributeUndoRedo and read and cleared by AppUndoRedoFinished, so many
        /// expression XAttributes touched in one undo or redo cause only one reload.
        /// </summary>
        private static bool s_expressionDataUndoRedoTriggered = false;
        /// <summary>
        /// True between a SelectionFromBeginning event and the next SelectionToEnd; while true,
        /// SelectionAllAtOnce events are ignored so the batch triggers just one refresh.
        /// </summary>
        private bool m_duringChange = false;
        /// <summary>
        /// Each delegate field keeps its handler for later removal, and a non-null value marks it
        /// as subscribed, so enabling twice does not add a handler twice.
        /// </summary>
        private Bentley.MicroStation.AddIn.NewDesignFileEventHandler m_NewDesignFileDelegate = null;
        private Bentley.MicroStation.AddIn.XAttributeUndoRedoEventHandler m_XAttributeUndoRedoDelegate = null;
        private Bentley.MicroStation.AddIn.UndoRedoFinishedEventHandler m_UndoRedoFinishedDelegate = null;
        private Bentley.MicroStation.AddIn.SelectionChangedEventHandler m_SelectionChanged = null;
        private Bentley.MicroStation.AddIn.ModelChangedEventHandler m_ModelChangedDelegate = null;

        private ExpressionEvaluatorApp (System.IntPtr mdlDesc) : base (mdlDesc)
        {
        }

        /// <summary>
        /// This adds supports for Expression Evaluator
        /// This function will be called when an add-in is loaded. </summary>
        /// <param name="commandLine">The unparsed portion of the keyin that started this add-in.</param>
        /// <returns>
        /// 0: Successful
        /// Positive: Initialization failed and add-in failed to loaded properly
        /// Negative: Operation failed with the add-in being unloaded immediately
        /// </returns>
        protected override int Run (string[]commandLine)
        {
            s_expressionEvaluatorApp = this;

            if (null != ExpressionEvaluator.Instance)
                { /* Just an empty statement to avoid the warning. */ }

            // Only the design-file event is hooked at load; the other handlers wait until a file
            // opens while the edit dialog exists.
            NewDesignFileEvent += m_NewDesignFileDelegate = new Bentley.MicroStation.AddIn.NewDesignFileEventHandler(AppNewDesignFileEvent);

            return 0;
        }

        private void AppModelChangedEvent (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ModelChangedEventArgs eventArgs)
            {
            // Only a change of the active model refreshes symbols; every other change type is
            // ignored.
            switch (eventArgs.Change)
                {
                case Bentley.MicroStation.AddIn.ModelChangedEventArgs.ChangeType.Active:
                    if (null != ExpressionEvaluator.Instance)
                        ExpressionEvaluator.Instance.UpdateAvailableSymbols();
                    break;
                }
            }

        private void AppNewDesignFileEvent(Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.NewDesignFileEventArgs eventArgs)
            {
            // After a file opens, expressions are reloaded from the new file before the refresh
            // handlers are subscribed.
            if (Bentley.MicroStation.AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen == eventArgs.WhenCode)
                {
                if ((null != ExpressionEvaluator.Instance) && (null != ExpressionEvaluator.Instance.EditDialog))
                    {
                    ExpressionEvaluator.Instance.EditDialog.ReloadExpressionsFromFile();
                    ExpressionEvaluatorApp.Instance.EnableNamedExpressionDialogRefreshProcessing(true);
                    }
                }

            // Before a close, the handlers are removed first so no refresh runs during teardown;
            // then pending edits are handled with SaveUnsavedChanges(false), saving on dialog
            // close is turned off and the list is emptied.
            if (Bentley.MicroStation.AddIn.NewDesignFileEventArgs.When.BeforeDesignFileClose == eventArgs.WhenCode)
                {
                if ((null != ExpressionEvaluator.Instance) && (null != ExpressionEvaluator.Instance.EditDialog))
                    {
                    ExpressionEvaluatorApp.Instance.EnableNamedExpressionDialogRefreshProcessing(false);
                    ExpressionEvaluator.Instance.EditDialog.SaveUnsavedChanges(false);
                    ExpressionEvaluator.Instance.EditDialog.AllowSaveOnDialogClose = false;
                    ExpressionEvaluator.Instance.EditDialog.ClearExpressionList();
                    }
                }
            }

        private void AppUndoRedoFinished (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.UndoRedoFinishedEventArgs eventArgs)
            {
            // Does nothing unless an expression XAttribute was seen during this undo or redo.
            if (!s_expressionDataUndoRedoTriggered)
                return;

            if ((null != ExpressionEvaluator.Instance) && (null != ExpressionEvaluator.Instance.EditDialog))
                ExpressionEvaluator.Instance.EditDialog.ReloadExpressionsFromFile();

            // Cleared even when there is no dialog, so the next undo or redo starts unflagged.
            s_expressionDataUndoRedoTriggered = false;
            }

        private void AppXAttributeUndoRedo (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.XAttributeUndoRedoEventArgs eventArgs)
            {
            // Once the flag is set, the remaining XAttributes of the same operation are not
            // checked again.
            if (s_expressionDataUndoRedoTriggered)
                return;
            // Either a keyword XAttribute or a named-expression XAttribute sets the flag; the
            // early return skips the second check once the first matches.
            if (Bentley.Internal.MicroStation.NamedExpressionManager.IsKeywordXAttributes (eventArgs.XAttribute.MajorId))
                {
                s_expressionDataUndoRedoTriggered = true;
                return;
                }
            if (Bentley.Internal.MicroStation.NamedExpressionManager.IsNamedExpressionXAttributes (eventArgs.XAttribute.MajorId))
                s_expressionDataUndoRedoTriggered = true;
            }

        /// <summary>
        /// Called only from AppSelectionChanged, which is subscribed only after a file opened while
        /// the evaluator and its edit dialog existed.
        /// </summary>
        private void ElementListChanged ()
        {
            ExpressionEvaluator.Instance.UpdateAvailableSymbols();
        }

        private void AppSelectionChanged(Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.SelectionChangedEventArgs eventArgs)
            {
            // Trace: FromBeginning sets the flag, two AllAtOnce events are skipped, and ToEnd
            // clears the flag and refreshes once; a lone AllAtOnce with no batch open refreshes at
            // once.
            if (Bentley.MicroStation.AddIn.SelectionChangedEventArgs.ActionKind.SelectionToEnd == eventArgs.Action) // NOTE: There may be multiple of these events...only care about last one.
                {
                m_duringChange = false;
                ElementListChanged();
                return;
                }

            if (Bentley.MicroStation.AddIn.SelectionChangedEventArgs.ActionKind.SelectionFromBeginning == eventArgs.Action) // NOTE: There may be multiple of these events...always before last one
                {
                m_duringChange = true;
                return;
                }

            if (((Bentley.MicroStation.AddIn.SelectionChangedEventArgs.ActionKind.SelectionAllAtOnce == eventArgs.Action) && (!m_duringChange)))
                ElementListChanged();
            }

        /// <summary>
        /// Expression Evaluator application instance</summary>
        internal static ExpressionEvaluatorApp Instance
        {
            get
            {
                return s_expressionEvaluatorApp;
                }
            }

        /// <summary>
        /// Used to enable/disable named expression refresh.
        /// </summary>
        /// <param name="enable">True to enable refresh, false to disable</param>
        public void EnableNamedExpressionDialogRefreshProcessing(bool enable)
            {
            // Each handler is added only when its field is null, so repeated enables keep a single
            // subscription.
            if (enable)
                {
                if (null == m_ModelChangedDelegate)
                    ModelChangedEvent += m_ModelChangedDelegate = new Bentley.MicroStation.AddIn.ModelChangedEventHandler (AppModelChangedEvent);
                if (null == m_XAttributeUndoRedoDelegate)
                    XAttributeUndoRedoEvent += m_XAttributeUndoRedoDelegate = new Bentley.MicroStation.AddIn.XAttributeUndoRedoEventHandler (AppXAttributeUndoRedo);
                if (null == m_UndoRedoFinishedDelegate)
                    UndoRedoFinishedEvent += m_UndoRedoFinishedDelegate = new Bentley.MicroStation.AddIn.UndoRedoFinishedEventHandler (AppUndoRedoFinished);
                if (null == m_SelectionChanged)
                    SelectionChangedEvent += m_SelectionChanged = new Bentley.MicroStation.AddIn.SelectionChangedEventHandler (AppSelectionChanged);
                }
            else if (!enable)
                {
                // Disabling removes the selection, XAttribute and model handlers and nulls their
                // fields; the undo/redo-finished handler and its field are left in place, so a
                // later enable does not add it again.
                if (null != m_SelectionChanged)             { SelectionChangedEvent -= m_SelectionChanged; m_SelectionChanged = null; }
                if (null != m_XAttributeUndoRedoDelegate)   { XAttributeUndoRedoEvent -= m_XAttributeUndoRedoDelegate; m_XAttributeUndoRedoDelegate = null; }
                if (null != m_ModelChangedDelegate)         { ModelChangedEvent -= m_ModelChangedDelegate; m_ModelChangedDelegate = null; }
                }
            }

        /// <summary>
        /// For cleaning up allocated resources
        /// </summary>
        /// <param name="eventArgs"></param>
        protected override void OnUnloading(Bentley.MicroStation.AddIn.UnloadingEventArgs eventArgs)
            {
            // Sets the unload response to Disallow, then still removes the refresh handlers and
            // the design-file handler before the base class handles the event.
            eventArgs.ResponseCode = Bentley.MicroStation.AddIn.UnloadingEventArgs.Response.Disallow;
            EnableNamedExpressionDialogRefreshProcessing(false);
            // Nulling the field after removal means a repeated unload call does not try to remove
            // the handler again.
            if (null != m_NewDesignFileDelegate)    { NewDesignFileEvent -= m_NewDesignFileDelegate; m_NewDesignFileDelegate = null; }

            // Now let AddIn base class do its work
            base.OnUnloading(eventArgs);
            }
        }
    }
