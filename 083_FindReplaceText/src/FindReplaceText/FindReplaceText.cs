/*
 * Hosts a MicroStation find-and-replace add-in built around one native FindReplaceMgr that the
 * add-in allocates, shares and frees. FindReplaceTextApp owns that manager and a lazily created
 * dialog, and resets the manager's state or cache when the host reports element, selection,
 * reference, model, file or cache events. Keyins handlers reach both through the static
 * FindReplaceTextApp.Application, so the add-in must be constructed before any keyin runs. They
 * write option fields on the manager, call the matching Module1 routine and refresh the dialog if
 * one exists. fruserprompt is a small end-of-run prompt that shows found and replaced counts and
 * lets the user choose whether to restore the view.
 */
using System;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.Ustn;

namespace FindReplaceText
{
    [AddInAttribute (MdlTaskID = "CHNGTXT", KeyinTree = "findreplacetextkeyins.xml", Password="YOUR_ADDIN_PASSWORD")]  
    public sealed partial class FindReplaceTextApp : Bentley.MicroStation.AddIn
    {
        /// <summary>
        /// Native manager shared by the event handlers, the dialog and every keyin via State; null
        /// if allocation returned null or after Cleanup.
        /// </summary>
        private unsafe FindReplaceMgr* m_appMgr;
        /// <summary>
        /// Created only on first read of Dialog; ActiveDialog returns it as is, so keyins can
        /// refresh it without creating one.
        /// </summary>
        private Findreplacetextui m_dialog;

        unsafe private FindReplaceTextApp (IntPtr mdlDesc) : base (mdlDesc)
        {
            m_appMgr = null;
            m_dialog = null;
            // Publishes this instance through the static Application property before the handlers
            // are attached, because each handler and keyin looks it up there.
            m_app = this;

            this.ExitDesignFileStateEvent += new Bentley.MicroStation.AddIn.EventHandler(OnExit);

            this.ElementChangedEvent += new Bentley.MicroStation.AddIn.ElementChangedEventHandler(ElementChanged);
            this.ElementUndoRedoEvent += new Bentley.MicroStation.AddIn.ElementUndoRedoEventHandler(UndoRedo);
            this.SelectionChangedEvent += new Bentley.MicroStation.AddIn.SelectionChangedEventHandler(SelectionChanged);
            this.ReferenceAttachedEvent += new Bentley.MicroStation.AddIn.ReferenceAttachedEventHandler(ReferenceAttached);
            this.ReferenceDetachedEvent += new Bentley.MicroStation.AddIn.ReferenceDetachedEventHandler(ReferenceDetached);
            this.ReferenceModifiedEvent += new Bentley.MicroStation.AddIn.ReferenceModifiedEventHandler(ReferenceModified);
            this.ModelChangedEvent += new Bentley.MicroStation.AddIn.ModelChangedEventHandler(ModelChanged);
            this.LevelChangeEvent += new Bentley.MicroStation.AddIn.LevelChangeEventHandler(LevelChanged);
            this.NewDesignFileEvent += new Bentley.MicroStation.AddIn.NewDesignFileEventHandler(NewDesignFile);
            this.DgnCacheUnloadingEvent += new Bentley.MicroStation.AddIn.DgnCacheUnloadingEventHandler(CacheUnloaded);

            // The manager is created last, after every subscription, so a host event can only ever
            // see a null or a fully constructed State.
            CreateManager();
        }

        unsafe private void CreateManager()
        {
            // Raw allocation and construction are separate steps: the block is allocated first,
            // then constructed in place by ConstructFindReplaceMgr, which lets the catch below
            // free a block whose construction failed.
            FindReplaceMgr* mgr = (FindReplaceMgr*)Module1.@new(96);
            try
            {
                // A null allocation leaves m_appMgr null instead of throwing, which is why the
                // handlers test State before using it.
                m_appMgr = (mgr != null) ? Module1.ConstructFindReplaceMgr(mgr) : null;
            }
            catch
            {
                // If the native constructor throws, the raw block is freed here so it does not
                // leak, and the exception still propagates to the caller.
                Module1.delete(mgr);
                throw;
            }
        }

        /// <summary>
        /// Shared by the reference, model, new-file and cache-unload events, which call
        /// ResetFindReplaceState rather than the lighter ResetCache used for element and selection
        /// events.
        /// </summary>
        unsafe private void ResetState()
        {
            if (State != null)
                Module1.ResetFindReplaceState(State);
        }

        unsafe private void Cleanup()
        {
            // ReleaseFoundElement runs before delete because it needs the manager still alive;
            // nulling the field afterwards makes a second Cleanup call do nothing to the manager.
            if (m_appMgr != null)
            {
                FindReplaceMgr* mgr = m_appMgr;

                Module1.ReleaseFoundElement(mgr);
                Module1.delete(mgr);
                m_appMgr = null;
            }

            if (m_dialog != null)
            {
                m_dialog.Dispose();
            }

            // Cleared even when it was already null, so the next read of Dialog builds a new form
            // instead of reusing a disposed one.
            m_dialog = null;
        }

        unsafe private void OnExit (Bentley.MicroStation.AddIn sender, System.EventArgs eventArgs)
        {
            // FinishFindReplace must run before Cleanup, since Cleanup deletes the manager it is
            // given.
            FindReplaceMgr* appMgr = m_appMgr;

            if (appMgr != null)
                Module1.FinishFindReplace(appMgr, false);

            Cleanup ();

            // A fresh manager is created so the next design file has state for the keyins.
            CreateManager ();
        }

        // when an element changes we need to expire our cache...
        unsafe private void ElementChanged (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ElementChangedEventArgs eventArgs)
        {
            if (State != null)
                Module1.ResetCache(State);
        }

        /// <summary>
        /// Makes the same ResetCache call as ElementChanged when an element undo or redo is
        /// reported.
        /// </summary>
        unsafe private void UndoRedo (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ElementUndoRedoEventArgs args)
        {
            if (State != null)
                Module1.ResetCache(State);
        }

        unsafe private void SelectionChanged (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.SelectionChangedEventArgs args)
        {
            // The cache is reset only in ACTIVE_SELECTION mode; selection changes are ignored in
            // any other mode.
            if(State != null && State->m_mode == Mode.ACTIVE_SELECTION)
                Module1.ResetCache(State);
        }

        private void ReferenceAttached (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ReferenceAttachedEventArgs args)
        {
            ResetState ();
        }

        private void ReferenceDetached (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ReferenceDetachedEventArgs args)
        {
            ResetState ();
        }

        private void ReferenceModified (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ReferenceModifiedEventArgs args)
        {
            ResetState ();
        }

        private void ModelChanged (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ModelChangedEventArgs args)
        {
            // Only a read-only change of a model reference is handled; every other model change
            // returns at once without resetting state.
            if (args.Change != ModelChangedEventArgs.ChangeType.ModelReferenceReadOnlyChanged)
                return;

            // The dialog is refreshed only if it exists, so this event never creates it.
            if (Application.ActiveDialog != null && null != args.ModelReference)
                Application.ActiveDialog.UpdateReadOnlyState (args.ModelReference.IsReadOnly);
            
            ResetState ();
        }

        private void NewDesignFile (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.NewDesignFileEventArgs eventArgs)
        {
            ResetState ();
        }

        private void CacheUnloaded (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.DgnCacheUnloadingEventArgs eventArgs)
        {
            ResetState ();
        }

        protected override sealed void OnUnloading (Bentley.MicroStation.AddIn.UnloadingEventArgs eventArgs)
        {
            // Unloading frees the manager and the dialog but, unlike OnExit, does not create a new
            // manager.
            Cleanup ();
        }

        /// <summary>
        /// Hides the base Application member with a typed one so callers get State, Dialog and
        /// ActiveDialog without a cast.
        /// </summary>
        public static new FindReplaceTextApp Application
        {
            get {return m_app;}
        }

        public Findreplacetextui ActiveDialog
        {
            get {return m_dialog;}
        }

        unsafe public FindReplaceMgr* State
        {
            get { return m_appMgr; }
        }

        /// <summary>
        /// Lazy getter: the first read creates the form and hooks its Closed event, and later reads
        /// return the same instance until Cleanup clears it.
        /// </summary>
        public Findreplacetextui Dialog
        {
            get
            {
                if (m_dialog != null)
                    return m_dialog;

                m_dialog = new Findreplacetextui ();
				m_dialog.Closed += new System.EventHandler(OnDailogExit);
                return m_dialog;
            }
        }

        /// <summary>
        /// Nothing happens here because the constructor already set up the manager and the event
        /// subscriptions.
        /// </summary>
        protected override sealed int Run (String[] commandLine)
        {
            return 0;
        }

        /// <summary>
        /// Single static slot; a later constructed instance would replace it for every keyin.
        /// </summary>
        static private FindReplaceTextApp m_app = null;
    }

    public partial class fruserprompt : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Only stores the run results; the labels and title are built from them in InitApp after
        /// InitializeComponent has created the controls.
        /// </summary>
        unsafe public fruserprompt (ViewGeomInfo* viewportState,bool aborted, int foundCount, int replaceCount, bool restoreView)
        {
            m_viewportState = viewportState;
            m_foundCount = foundCount;
            m_replaceCount = replaceCount;
            m_aborted = aborted;
            m_restoreView = restoreView;

            //
            // Required for Windows Form Designer support
            //
            try
            {
                InitializeComponent();

                InitApp();
            }
            catch
            {
                // If building the form fails, the partially built adapter is disposed before the
                // exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        // Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                try{
                    if (components != null) components.Dispose ();
                }
                finally{
                    // The finally block makes sure base disposal still runs even if disposing the
                    // designer components throws.
                    base.Dispose( disposing );
                }
            }
            else
            {
                base.Dispose( disposing );
            }
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fruserprompt));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.statLabel = new System.Windows.Forms.Label();
            this.revertViewCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.statLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.revertViewCheckBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.okButton, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // statLabel
            // 
            resources.ApplyResources(this.statLabel, "statLabel");
            this.statLabel.Name = "statLabel";
            // 
            // revertViewCheckBox
            // 
            resources.ApplyResources(this.revertViewCheckBox, "revertViewCheckBox");
            this.revertViewCheckBox.Name = "revertViewCheckBox";
            this.revertViewCheckBox.UseVisualStyleBackColor = true;
            this.revertViewCheckBox.CheckedChanged += new System.EventHandler(this.revertViewCheckBox_CheckedChanged);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // fruserprompt
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fruserprompt";
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fruserprompt_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Instance Data
            /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Kept as a raw pointer for the lifetime of the prompt; the prompt does not free it.
        /// </summary>
        unsafe private ViewGeomInfo * m_viewportState;
        private int m_foundCount;
        private int m_replaceCount;
        private bool m_aborted;
        private bool m_restoreView;
        private TableLayoutPanel tableLayoutPanel1;
        private CheckBox revertViewCheckBox;
        private Button okButton;
        private Label statLabel; 
        #endregion

        #region Initialization
        /// <summary>
        /// Picks the title and the first line from m_aborted, then adds one stats line, all taken
        /// from the resources.
        /// </summary>
        private void InitApp ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fruserprompt));
            string message;
            if (m_aborted)
                Text = resources.GetString("DismissMessageTitle");
            else
                Text = resources.GetString("EndMessageTitle");

            if (m_aborted)
                message = resources.GetString("DismissMessage");
            else 
                message = resources.GetString("EndMessage");

            message += "\n";

            // With no replacements only the found count is shown, e.g. 5 found and 0 replaced
            // formats FindStats with 5; otherwise ReplaceStats gets the replace count first, e.g.
            // 3 then 5.
            if (0 == m_replaceCount)
                message += String.Format (resources.GetString("FindStats"), m_foundCount);
            else
                message += String.Format (resources.GetString("ReplaceStats"), m_replaceCount,m_foundCount);

            this.statLabel.Text = message;

            // The checkbox starts from the value passed in, and its handler copies every later
            // toggle back into m_restoreView.
            revertViewCheckBox.Checked = m_restoreView;

            resources.ReleaseAllResources();
        }
        #endregion


        private void revertViewCheckBox_CheckedChanged (object sender, System.EventArgs e)
        {
            m_restoreView = this.revertViewCheckBox.Checked;
        }

        private void fruserprompt_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape closes the prompt; KeyPreview is set in InitializeComponent so this form sees
            // the key before its controls do.
            if (Keys.Escape == e.KeyCode)
            {
                Close ();
            }
        }

        /// <summary>
        /// Returns the user's last choice, or the constructor value if the box was never toggled.
        /// </summary>
        public bool ResotreView()
        {
            return m_restoreView;
        }

    }

    public partial class Keyins
    {
        unsafe static public void ChangeText(string unparsed)
        {
            // The replacement runs first, then UpdateForCommit; FindTextStr below makes only the
            // second call.
            Module1.ReplaceText(FindReplaceTextApp.Application.State);
            Module1.UpdateForCommit(FindReplaceTextApp.Application.State);
        }

        unsafe static public void FindTextStr(string unparsed)
        {
            Module1.UpdateForCommit(FindReplaceTextApp.Application.State);
        }

        public static void DialogText(string unparsed)
        {
            TextDialog(unparsed);
        }

        unsafe public static void TextDialog(string unparsed)
        {
            Findreplacetextui dialog = FindReplaceTextApp.Application.Dialog;

            // Settings are loaded into the dialog before it is attached and shown, and
            // ClearFindReplaceMgrBuffer runs only after Show.
            dialog.InitFromSettings();
            dialog.AttachAsTopLevelForm(FindReplaceTextApp.Application, true);
            dialog.Show();
			Module1.ClearFindReplaceMgrBuffer(FindReplaceTextApp.Application.State);
        }

        unsafe static public void SetDialogSearchInCells(string unparsed)
        {
            // Convert.ToBoolean accepts "True" or "False" in any case, returns false for a null
            // string and throws FormatException for other text.
            Boolean searchInCells = Convert.ToBoolean(unparsed);

            FindReplaceMgr *appMgr = FindReplaceTextApp.Application.State;

            appMgr->m_searchInCells = searchInCells;
            // Changing a search option resets the cache so earlier results are not reused under
            // the new option; the animation setters below do not reset it.
            Module1.ResetCache(appMgr);
			
            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateInCells();
        }

        unsafe static public void SetDialogSearchRegex(string unparsed)
        {
            Boolean searchRegex = Convert.ToBoolean(unparsed);

            FindReplaceMgr *appMgr = FindReplaceTextApp.Application.State;

            appMgr->m_searchRegex = searchRegex;
            Module1.ResetCache(appMgr);
			
            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateRegularExpression();
        }

        unsafe static public void SetDialogSearchWholeWords(string unparsed)
        {
            Boolean searchWholeWords = Convert.ToBoolean(unparsed);

            FindReplaceMgr *appMgr = FindReplaceTextApp.Application.State;

            appMgr->m_wholeWord = searchWholeWords;
            Module1.ResetCache(appMgr);
			
            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateSearchWholeWords();
        }

        unsafe static public void SetDialogSearchMatchCase(string unparsed)
        {
            Boolean searchMatchCase = Convert.ToBoolean(unparsed);

            FindReplaceMgr *appMgr = FindReplaceTextApp.Application.State;

            appMgr->m_matchCase = searchMatchCase;
            Module1.ResetCache(appMgr);
			
            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateMatchCase();
        }

        unsafe static public void SetDialogPan(string unparsed)
        {
            // Only the view animation flag changes, so the cache is left as it is.
            FindReplaceTextApp.Application.State->m_animatePan = Convert.ToBoolean(unparsed);

            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateAnimateView();
        }

        unsafe static public void SetDialogRotate(string unparsed)
        {
            FindReplaceTextApp.Application.State->m_animateRotate = Convert.ToBoolean(unparsed);

            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateRotateView();
        }

        unsafe static public void SetDialogZoom(string unparsed)
        {
            FindReplaceTextApp.Application.State->m_animateZoom = Convert.ToBoolean(unparsed);

            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateZoomToView();
        }

        unsafe static public void SetDialogZoomLevel(string unparsed)
        {
            Double zoom = Convert.ToDouble(unparsed);

            // Values outside 2.0 to 128 inclusive are silently ignored, e.g. "1.5" or a null
            // string (which converts to 0) keep the old speed, yet the dialog is still refreshed.
            if (zoom >= 2.0 && zoom <= 128)
                FindReplaceTextApp.Application.State->m_searchSpeed = zoom;

            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;

            if (dialog != null)
                dialog.UpdateZoomFactor();
        }

        unsafe static public void SetDialogSearchInsideFence(string unparsed)
        {
            Boolean searchInsideFence = Convert.ToBoolean(unparsed);
            // Passes the parsed flag straight to SetFindReplaceActive; no dialog refresh follows.
            Module1.SetFindReplaceActive(FindReplaceTextApp.Application.State, searchInsideFence);
        }

        static public void SetDialogEndToolMode(string unparsed)
        {
        }

        unsafe static public void ChangeAllFiltered(string unparsed)
        {
            Module1.ChangeAllFiltered(FindReplaceTextApp.Application.State);
        }

        static public void FenceChangeText(string unparsed)
        {
            // Forces the inside-fence flag on before the filtered change, so the fence state stays
            // on after the command ends.
            SetDialogSearchInsideFence ("True");
            ChangeAllFiltered (unparsed);
        }

        static public void ChangeTextFence(string unparsed)
        {
            // Does the same work as FenceChangeText under a second keyin name.
            SetDialogSearchInsideFence ("True");
            ChangeAllFiltered (unparsed);
        }

        unsafe static public void ChangeAll(string unparsed)
        {
            // AcceptReplace runs before ReplaceAll.
            Module1.AcceptReplace(FindReplaceTextApp.Application.State);
            Module1.ReplaceAll(FindReplaceTextApp.Application.State);
        }
    }
}
