/*
 * Presents a tabbed editor for the surveying part of a settings object, showing up to four pages
 * (fieldbook, traverse, radial shots, coordinates) picked by the constructor flags. The
 * constructor keeps the chosen sub-settings taken from the live settings object, and a null one
 * marks its page as hidden. On load, SetPropertyGrid builds a property grid for each shown page
 * and removes the tab of each hidden one, then the title and starting tab are chosen from the
 * settings' parent document and InitialPage. Grid edits and default restores both mark the view's
 * graph document as changed, and a restore rebuilds the grids.
 */
#region

using System;
using System.Windows.Forms;
using SysaNix;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using VisualHint.SmartPropertyGrid;
using Bentley.topoGRAPH.EngineViewer;
using Janus.Windows.UI;
using Janus.Windows.UI.Tab;
using Janus.Windows.EditControls;
using Bentley.topoGRAPH.PropertyGrids.Settings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

#endregion

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    /// <summary>
    /// Dialog for editing the surveying settings.
    /// </summary>
    public class DlgSurveyingOptions : DlgParent
    {
        /// <summary>
        /// Grids hosted on the pages; SetPropertyGrid recreates them, and restore sets
        /// DefaultObject on the grid of the reset page.
        /// </summary>
        private PGFieldbookSettings pgFieldbookSettings;
        private PGTraverseSettings pgTraverseSettings;
        private PGRadialShotsSettings pgRadialShotsSettings;
        private PGCoordinatesSettings pgCoordinatesSettings;
        /// <summary>
        /// Optional view handed to each grid and used to refresh the screen and flag its document
        /// as changed; every use here checks it for null first.
        /// </summary>
        private readonly CPGraphView graphView;
        private System.ComponentModel.IContainer components;
        private UIButton btRestoreDefault;
        private UIButton btOk;
        private UITab tabPages;
        private UITabPage pageFieldbook;
        private UITabPage pageTraverse;
        private UITabPage pageRadialShots;
        private UITabPage pageCoordinates;
        /// <summary>
        /// Settings being edited; its Parent picks the title, and its SurveyingSettings receives
        /// the objects built by a restore.
        /// </summary>
        private CPSettings Settings { get; set; }
        /// <summary>
        /// Source of default values, passed to every grid and used as the template when a page is
        /// restored.
        /// </summary>
        private CPSettings DefaultSettings { get; set; }
        public CPSurveyingSettings SurveyingSettings { get; set; }
        /// <summary>
        /// Sub-settings behind the fieldbook page, or null when that page is hidden; the three
        /// properties below follow the same rule for their own pages.
        /// </summary>
        public CPFieldbookSettings FieldbookSettings { get; set; }
        public CPTraverseSettings TraverseSettings { get; set; }
        public CPRadialShotsSettings RadialShotsSettings { get; set; }
        public CPCoordinatesSettings CoordinatesSettings { get; set; }
        /// <summary>
        /// Page to open on load, set by the caller before showing the dialog; it only takes effect
        /// when the settings belong to a graph document and the matching page is shown.
        /// </summary>
        public DocInfoType InitialPage { get; set; }

        #region Constructor/Dispose

        /// <summary>
        /// Each true flag stores the matching object from settings.SurveyingSettings and each false
        /// one stores null, which later hides the page; e.g. only showTraverse true leaves a single
        /// traverse tab. settings must be non-null because Load reads its Parent.
        /// </summary>
        public DlgSurveyingOptions(
            CPSettings settings, 
            CPSettings defaultSettings,
            CPGraphView graphView,
            bool showFieldbook,
            bool showTraverse, 
            bool showRadialShots,
            bool showCoordinates)
        {
            // All four pages are added to the tab control here; the hidden ones are removed only
            // later by SetPropertyGrid.
            InitializeComponent();

            Settings = settings;
            DefaultSettings = defaultSettings;
            this.graphView = graphView;

            if (showFieldbook)
            {
                FieldbookSettings = settings.SurveyingSettings.FieldbookSettings;
            }
            else
                FieldbookSettings = null;

            if (showTraverse)
            {
                TraverseSettings = settings.SurveyingSettings.TraverseSettings;
            }
            else
                TraverseSettings = null;

            if (showRadialShots)
            {
                RadialShotsSettings = settings.SurveyingSettings.RadialShotsSettings;
            }
            else
                RadialShotsSettings = null;

            if (showCoordinates)
            {
                CoordinatesSettings = settings.SurveyingSettings.CoordinatesSettings;
            }
            else
                CoordinatesSettings = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        private void DlgSurveyingOptions_Load(object sender, EventArgs e)
        {
            // Grids are built first so hidden tabs are already removed before the title and
            // selected tab are set.
            SetPropertyGrid();

            if (Settings.Parent is CPProjectDoc)
                // Show Surveying Settings for a project
                Text = CPTG3DStrings.Project 
                    + " '" + (Settings.Parent as CPProjectDoc).Name 
                    + "' - " + CPTG3DStrings.SurveyingSettings;
            else if (Settings.Parent is CPGraphDoc)
            {
                // Show Surveying Settings for a graph 
                Text = CPTG3DStrings.String95 + " '" + (Settings.Parent as CPGraphDoc).Name + "' - ";
                // Only the first shown page, in the order fieldbook, traverse, radial shots,
                // coordinates, names the title; with traverse and coordinates shown, the traverse
                // string is appended.
                if (FieldbookSettings != null)
                {
                    // Show fieldbook settings
                    Text += CPTG3DStrings.String104;
                }
                else if (TraverseSettings != null)
                {
                    // Show traverse settings
                    Text += CPTG3DStrings.String105;
                }
                else if (RadialShotsSettings != null)
                {
                    // Show radial shots settings
                    Text += CPTG3DStrings.String106;
                }
                else if (CoordinatesSettings != null)
                {
                    // Show coordinates settings
                    Text += CPTG3DStrings.String107;
                }

                // The coordinates page answers to DocInfoType.PointsCloud; when the requested page
                // is hidden, no tab is selected here.
                if (InitialPage == DocInfoType.Fieldbook && FieldbookSettings != null)
                    tabPages.SelectedTab = pageFieldbook;
                else if (InitialPage == DocInfoType.Traverse && TraverseSettings != null)
                    tabPages.SelectedTab = pageTraverse;
                else if (InitialPage == DocInfoType.RadialShots && RadialShotsSettings != null)
                    tabPages.SelectedTab = pageRadialShots;
                else if (InitialPage == DocInfoType.PointsCloud && CoordinatesSettings != null)
                    tabPages.SelectedTab = pageCoordinates;
            }
            else    
                Text = CPTG3DStrings.String96 + " - " + CPTG3DStrings.SurveyingSettings;
        }

        /// <summary>
        /// One handler shared by all four grids, subscribed each time SetPropertyGrid builds them.
        /// </summary>
        private void propertyGrids_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetGraphDocChanged();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Nothing is copied back here; the grids were bound to the sub-settings objects held
            // by this dialog.
            DialogResult = DialogResult.OK;
        }

        private void btRestoreDefault_Click(object sender, EventArgs e)
        {
            // Answering No cancels the restore; any other answer goes ahead.
            if (CPUserMessage.ShowQuestion(CPTG3DStrings.String108, "", null) == DialogResult.No)
                return;

            // Only the selected page is reset, and the null check guarantees its grid exists. The
            // new object is built from the parent SurveyingSettings and the defaults, stored in
            // Settings so later reads see it, and given to the grid.
            if (FieldbookSettings != null && tabPages.SelectedTab == pageFieldbook)
            {
                FieldbookSettings = new CPFieldbookSettings(Settings.SurveyingSettings, DefaultSettings.SurveyingSettings.FieldbookSettings);
                Settings.SurveyingSettings.FieldbookSettings = FieldbookSettings;
                pgFieldbookSettings.DefaultObject = FieldbookSettings;
            }

            if (TraverseSettings != null && tabPages.SelectedTab == pageTraverse)
            {
                TraverseSettings = new CPTraverseSettings(Settings.SurveyingSettings, DefaultSettings.SurveyingSettings.TraverseSettings);
                Settings.SurveyingSettings.TraverseSettings = TraverseSettings;
                pgTraverseSettings.DefaultObject = TraverseSettings;
            }

            if (RadialShotsSettings != null && tabPages.SelectedTab == pageRadialShots)
            {
                RadialShotsSettings = new CPRadialShotsSettings(Settings.SurveyingSettings, DefaultSettings.SurveyingSettings.RadialShotsSettings);
                Settings.SurveyingSettings.RadialShotsSettings = RadialShotsSettings;
                pgRadialShotsSettings.DefaultObject = RadialShotsSettings;
            }

            if (CoordinatesSettings != null && tabPages.SelectedTab == pageCoordinates)
            {
                CoordinatesSettings = new CPCoordinatesSettings(Settings.SurveyingSettings, DefaultSettings.SurveyingSettings.CoordinatesSettings);
                Settings.SurveyingSettings.CoordinatesSettings = CoordinatesSettings;
                pgCoordinatesSettings.DefaultObject = CoordinatesSettings;
            }

            // Rebuilds the grids of the shown pages so each one is bound to the current
            // sub-settings object, including the one just replaced.
            SetPropertyGrid();

            if (graphView != null)
            {
                // Refresh the graph to show the modified settings
                graphView.RefreshScreen(false);
            }

            // The document is flagged as changed after every confirmed restore, whether or not a
            // page matched.
            SetGraphDocChanged();
        }
        #endregion

        /// <summary>
        /// For each shown page, the old controls are cleared, a new grid bound to the current
        /// sub-settings and defaults is added, and the change handler is attached; each hidden
        /// page's tab is removed instead. Runs on load and after every restore.
        /// </summary>
        private void SetPropertyGrid()
        {
            if (FieldbookSettings != null)
            {
                pageFieldbook.Controls.Clear();
                pgFieldbookSettings = new PGFieldbookSettings(AppCfg.Instance.AppSettings, FieldbookSettings, graphView, DefaultSettings.SurveyingSettings.FieldbookSettings);
                pgFieldbookSettings.PropertyChanged += propertyGrids_PropertyChanged;
                pageFieldbook.Controls.Add(pgFieldbookSettings);
            }
            else
            {
                tabPages.TabPages.Remove(pageFieldbook);
            }

            if (TraverseSettings != null)
            {
                pageTraverse.Controls.Clear();
                pgTraverseSettings = new PGTraverseSettings(AppCfg.Instance.AppSettings, TraverseSettings, graphView, DefaultSettings.SurveyingSettings.TraverseSettings);
                pgTraverseSettings.PropertyChanged += propertyGrids_PropertyChanged;
                pageTraverse.Controls.Add(pgTraverseSettings);
            }
            else
            {
                tabPages.TabPages.Remove(pageTraverse);
            }

            if (RadialShotsSettings != null)
            {
                pageRadialShots.Controls.Clear();
                pgRadialShotsSettings = new PGRadialShotsSettings(AppCfg.Instance.AppSettings, RadialShotsSettings, graphView, DefaultSettings.SurveyingSettings.RadialShotsSettings);
                pgRadialShotsSettings.PropertyChanged += propertyGrids_PropertyChanged;
                pageRadialShots.Controls.Add(pgRadialShotsSettings);
            }
            else
            {
                tabPages.TabPages.Remove(pageRadialShots);
            }

            if (CoordinatesSettings != null)
            {
                pageCoordinates.Controls.Clear();
                pgCoordinatesSettings = new PGCoordinatesSettings(AppCfg.Instance.AppSettings, CoordinatesSettings, graphView, DefaultSettings.SurveyingSettings.CoordinatesSettings);
                pgCoordinatesSettings.PropertyChanged += propertyGrids_PropertyChanged;
                pageCoordinates.Controls.Add(pgCoordinatesSettings);
            }
            else
            {
                tabPages.TabPages.Remove(pageCoordinates);
            }
        }

        /// <summary>
        /// Sets the Changed flag of the view's graph document, doing nothing when there is no view
        /// or document; here it is only called with the default true.
        /// </summary>
        private void SetGraphDocChanged(bool changed = true)
        {
            if (graphView != null && graphView.GraphDoc != null)
                graphView.GraphDoc.Changed = changed;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the two buttons and a tab control holding the four pages in fixed order, applies
        /// the localized resources, and wires the Load and click handlers; btOk is set as both
        /// AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSurveyingOptions));
            this.btRestoreDefault = new UIButton();
            this.btOk = new UIButton();
            this.tabPages = new UITab();
            this.pageFieldbook = new UITabPage();
            this.pageTraverse = new UITabPage();
            this.pageRadialShots = new UITabPage();
            this.pageCoordinates = new UITabPage();
            ((System.ComponentModel.ISupportInitialize)(this.tabPages)).BeginInit();
            this.tabPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // btRestoreDefault
            // 
            resources.ApplyResources(this.btRestoreDefault, "btRestoreDefault");
            this.btRestoreDefault.Name = "btRestoreDefault";
            this.btRestoreDefault.OfficeColorScheme = OfficeColorScheme.Silver;
            this.btRestoreDefault.VisualStyle = VisualStyle.Office2010;
            this.btRestoreDefault.Click += new EventHandler(this.btRestoreDefault_Click);
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = DialogResult.Cancel;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = OfficeColorScheme.Silver;
            this.btOk.VisualStyle = VisualStyle.Office2010;
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // 
            // tabPages
            // 
            resources.ApplyResources(this.tabPages, "tabPages");
            this.tabPages.BackColor = System.Drawing.Color.Transparent;
            this.tabPages.FlatBorderColor = System.Drawing.SystemColors.Control;
            this.tabPages.Name = "tabPages";
            this.tabPages.OfficeColorScheme = OfficeColorScheme.Silver;
            this.tabPages.TabPages.AddRange(new UITabPage[] {
                this.pageFieldbook,
                this.pageTraverse,
                this.pageRadialShots,
                this.pageCoordinates});
            this.tabPages.VisualStyle = TabVisualStyle.Office2010;
            // 
            // pageFieldbook
            // 
            resources.ApplyResources(this.pageFieldbook, "pageFieldbook");
            this.pageFieldbook.Key = "Fieldbook";
            this.pageFieldbook.Name = "pageFieldbook";
            this.pageFieldbook.TabStop = true;
            // 
            // pageTraverse
            // 
            resources.ApplyResources(this.pageTraverse, "pageTraverse");
            this.pageTraverse.Key = "Traverse";
            this.pageTraverse.Name = "pageTraverse";
            this.pageTraverse.TabStop = true;
            // 
            // pageRadialShots
            // 
            resources.ApplyResources(this.pageRadialShots, "pageRadialShots");
            this.pageRadialShots.Key = "RadialShots";
            this.pageRadialShots.Name = "pageRadialShots";
            this.pageRadialShots.TabStop = true;
            // 
            // pageCoordinates
            // 
            resources.ApplyResources(this.pageCoordinates, "pageCoordinates");
            this.pageCoordinates.Key = "Coordinates";
            this.pageCoordinates.Name = "pageCoordinates";
            this.pageCoordinates.TabStop = true;
            // 
            // DlgSurveyingOptions
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btOk;
            this.Controls.Add(this.tabPages);
            this.Controls.Add(this.btRestoreDefault);
            this.Controls.Add(this.btOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSurveyingOptions";
            this.Load += new EventHandler(this.DlgSurveyingOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabPages)).EndInit();
            this.tabPages.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
