/*
 * A tabbed dialog that edits up to four road settings objects: the road settings and its stakeout,
 * vertical and section sub-settings. Each object is shown through its own property grid on a tab.
 * The constructor's four flags decide which objects are held, and a null field means its tab is
 * removed when the grids are built. On load the grids are built and a title is composed from the
 * owner of the settings. Restore-default replaces the object on the selected tab with one built
 * from the default settings, stores it back in the settings tree and rebuilds every grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SysaNix;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.PropertyGrids.Settings;
using CPGraphic.Document;
using Janus.Windows.UI.Tab;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.Dialogs.Roads {

    /// <summary>
    /// Dialogo para editar las propiedades de una carretera: carretera, replanteo, alzado y secciones
    /// </summary>
    public class DlgRoadOptions : DlgParent {

        /// <summary>
        /// Grids for the four tabs; SetPropertyGrid creates a new one for each non-null settings
        /// object on every call.
        /// </summary>
        PGRoadSettings pgRoadSettings;
        PGStakeoutSettings pgStakeoutSettings;
        PGVerticalSettings pgVerticalSettings;
        PGSectionSettings pgSectionSettings;
        CPGraphView graphView;
        CPSettings settings;
        /// <summary>
        /// Source of values for restore-default, and passed to each grid as its default
        /// counterpart.
        /// </summary>
        CPSettings defaultSettings;
        /// <summary>
        /// Objects being edited; null means the matching tab is removed. All are reached through
        /// settings.RoadSettings.
        /// </summary>
        CPRoadSettings roadSettings;
        CPStakeoutSettings stakeoutSettings;
        CPVerticalSettings verticalSettings;
        CPSectionSettings sectionSettings;
        IContainer components;
        Janus.Windows.EditControls.UIButton btRestoreDefault;
        private Janus.Windows.EditControls.UIButton btOk;
        private UITab tabPages;
        private UITabPage pageRoad;
        private UITabPage pageStakeout;
        private UITabPage pageVertical;
        private UITabPage pageSections;

        /// <summary>
        /// Read by SetPropertyGrid and passed to the section grid; it must be set before the dialog
        /// loads to affect the first build.
        /// </summary>
        public bool ShowOnlySectionPlatform { get; set; }

        /// <summary>
        /// Passed to the stakeout grid, with the same timing as ShowOnlySectionPlatform.
        /// </summary>
        public bool HideProfileProperties { get; set; }

        /// <summary>
        /// Passed to the road grid; it is not reset in the constructor, so it keeps the bool
        /// default false until a caller sets it.
        /// </summary>
        public bool HideHAlignmentProperties { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DlgRoadOptions(CPSettings settings, CPSettings defaultSettings, CPGraphView graphView, bool showRoad, bool showStakeout, bool showVertical, bool showSections) {
            InitializeComponent();
            // The constructor resets these flags, so callers must set them after construction and
            // before the dialog is shown.
            this.ShowOnlySectionPlatform = false;
            this.HideProfileProperties = false;

            this.defaultSettings = defaultSettings;
            this.settings = settings;
            this.graphView = graphView;

            // The three sub-settings are read through settings.RoadSettings even when showRoad is
            // false, so settings.RoadSettings must be non-null whenever any flag is set.
            if (showRoad) {                
                roadSettings = settings.RoadSettings;
                
            } else {
                roadSettings = null;
            }
            
            if (showStakeout) {
                stakeoutSettings = settings.RoadSettings.StakeoutSettings;
                
            } else {
                stakeoutSettings = null;
            }

            if (showVertical) {
                
                verticalSettings = settings.RoadSettings.VerticalSettings;
                
            } else {
                verticalSettings = null;
            }

            if (showSections) {
                
                sectionSettings = settings.RoadSettings.SectionSettings;
                
            } else {
                sectionSettings = null;
            }
        }

        /// <summary>
        /// Stablish the name of the dialog when it is loaded
        /// </summary>
        private void DlgRoadOptions_Load(object sender, System.EventArgs e) {
            // The title depends on the owner of settings. For a graph document, the first non-null
            // object among stakeout, vertical and sections names the part being edited.
            SetPropertyGrid();
            if (settings.Parent is CPProjectDoc) {
                this.Text = CPTG3DStrings.String52 + " '" + (settings.Parent as CPProjectDoc).Name + "' - " + CPTG3DStrings.String97;
            } else {
                if (settings.Parent is CPGraphDoc) {
                    this.Text = CPTG3DStrings.String95 + " '" + (settings.Parent as CPGraphDoc).Name + "' - ";
                    if (stakeoutSettings != null) {
                        this.Text += CPTG3DStrings.String98;
                    } else {
                        if (verticalSettings != null) {
                            this.Text += CPTG3DStrings.String99;
                        } else {
                            if (sectionSettings != null) {
                                this.Text += CPTG3DStrings.String100;
                            }
                        }
                    }
                } else {
                    this.Text = CPTG3DStrings.String96 + " - " + CPTG3DStrings.String97;
                }
            }
        }

        /// <summary>
        /// The button's designer DialogResult is Cancel; a click replaces it with OK.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// After the user confirms, only the object on the selected tab is reset. For example, on
        /// the vertical tab a new CPVerticalSettings is built from the default, keeping the current
        /// object's ParentSettings, and it is stored in settings.RoadSettings.VerticalSettings; the
        /// other objects stay as they are.
        /// </summary>
        private void btRestoreDefault_Click(object sender, EventArgs e) {
            if (CPUserMessage.ShowQuestion(CPTG3DStrings.String101) == DialogResult.No) {
                return;
            }
            if (roadSettings != null && tabPages.SelectedTab == pageRoad) {
                // Replacing RoadSettings puts a new object in settings.RoadSettings; the other
                // shown local fields are moved to its sub-settings.
                roadSettings = new CPRoadSettings(roadSettings.ParentSettings, defaultSettings.RoadSettings);
                settings.RoadSettings = roadSettings;
                pgRoadSettings.DefaultObject = roadSettings;
                if (stakeoutSettings != null) {
                    stakeoutSettings = roadSettings.StakeoutSettings;
                }
                if (verticalSettings != null) {
                    verticalSettings = roadSettings.VerticalSettings;
                }
                if (sectionSettings != null) {
                    sectionSettings = roadSettings.SectionSettings;
                }
            }
            // Each block tests the selected tab again, so at most one of the four resets runs per
            // click.
            if (stakeoutSettings != null && tabPages.SelectedTab == pageStakeout) {
                stakeoutSettings = new CPStakeoutSettings(stakeoutSettings.ParentSettings, defaultSettings.RoadSettings.StakeoutSettings);
                settings.RoadSettings.StakeoutSettings = stakeoutSettings;
                pgStakeoutSettings.DefaultObject = stakeoutSettings;
            }
            if (verticalSettings != null && tabPages.SelectedTab == pageVertical) {
                verticalSettings = new CPVerticalSettings(verticalSettings.ParentSettings, defaultSettings.RoadSettings.VerticalSettings);
                settings.RoadSettings.VerticalSettings = verticalSettings;
                pgVerticalSettings.DefaultObject = verticalSettings;
            }
            if (sectionSettings != null && tabPages.SelectedTab == pageSections) {
                sectionSettings = new CPSectionSettings(sectionSettings.ParentSettings, defaultSettings.RoadSettings.SectionSettings);
                settings.RoadSettings.SectionSettings = sectionSettings;
                pgSectionSettings.DefaultObject = sectionSettings;
            }
            // A full rebuild is needed because, after a road reset, the stakeout, vertical and
            // section grids would still hold the replaced sub-settings.
            SetPropertyGrid();
        }

        /// <summary>
        /// Add the property grid to the dialog
        /// </summary>
        private void SetPropertyGrid() {
            // Clearing every page first removes the previous grids before new ones are added.
            this.pageRoad.Controls.Clear();
            this.pageStakeout.Controls.Clear();
            this.pageVertical.Controls.Clear();
            this.pageSections.Controls.Clear();

            if (roadSettings != null) {
                this.pgRoadSettings = new PGRoadSettings(AppCfg.Instance.AppSettings, roadSettings, graphView, defaultSettings.RoadSettings, HideHAlignmentProperties);
                this.pageRoad.Controls.Add(pgRoadSettings);
                
            } else {
                // Restore never turns a null field non-null, so the set of tabs chosen in the
                // constructor stays the same across rebuilds.
                tabPages.TabPages.Remove(pageRoad);
                
            }

            if (stakeoutSettings != null) {
                this.pgStakeoutSettings = new PGStakeoutSettings(AppCfg.Instance.AppSettings, stakeoutSettings, graphView, defaultSettings.RoadSettings.StakeoutSettings, HideProfileProperties);
                this.pageStakeout.Controls.Add(pgStakeoutSettings);
                
            } else {
                tabPages.TabPages.Remove(pageStakeout);
                
            }

            if (verticalSettings != null) {
                this.pgVerticalSettings = new PGVerticalSettings(AppCfg.Instance.AppSettings, verticalSettings, graphView, defaultSettings.RoadSettings.VerticalSettings);
                this.pageVertical.Controls.Add(pgVerticalSettings);
                
            } else {
                tabPages.TabPages.Remove(pageVertical);
                
            }

            if (sectionSettings != null) {
                this.pgSectionSettings = new PGSectionSettings(AppCfg.Instance.AppSettings, sectionSettings, graphView, defaultSettings.RoadSettings.SectionSettings, ShowOnlySectionPlatform);
                this.pageSections.Controls.Add(pgSectionSettings);
                
            } else {
                tabPages.TabPages.Remove(pageSections);
                
            }
        }

        #region Designer Generated Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRoadOptions));
            this.btRestoreDefault = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.tabPages = new Janus.Windows.UI.Tab.UITab();
            this.pageRoad = new Janus.Windows.UI.Tab.UITabPage();
            this.pageStakeout = new Janus.Windows.UI.Tab.UITabPage();
            this.pageVertical = new Janus.Windows.UI.Tab.UITabPage();
            this.pageSections = new Janus.Windows.UI.Tab.UITabPage();
            ((System.ComponentModel.ISupportInitialize)(this.tabPages)).BeginInit();
            this.tabPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // btRestoreDefault
            // 
            resources.ApplyResources(this.btRestoreDefault, "btRestoreDefault");
            this.btRestoreDefault.Name = "btRestoreDefault";
            this.btRestoreDefault.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btRestoreDefault.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btRestoreDefault.Click += new System.EventHandler(this.btRestoreDefault_Click);
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // tabPages
            // 
            resources.ApplyResources(this.tabPages, "tabPages");
            this.tabPages.Name = "tabPages";
            this.tabPages.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.tabPages.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageRoad,
            this.pageStakeout,
            this.pageVertical,
            this.pageSections});
            this.tabPages.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.OfficeXP;
            // 
            // pageRoad
            // 
            resources.ApplyResources(this.pageRoad, "pageRoad");
            this.pageRoad.Key = "Road";
            this.pageRoad.Name = "pageRoad";
            this.pageRoad.TabStop = true;
            // 
            // pageStakeout
            // 
            resources.ApplyResources(this.pageStakeout, "pageStakeout");
            this.pageStakeout.Key = "Stakeout";
            this.pageStakeout.Name = "pageStakeout";
            this.pageStakeout.TabStop = true;
            // 
            // pageVertical
            // 
            resources.ApplyResources(this.pageVertical, "pageVertical");
            this.pageVertical.Key = "Vertical";
            this.pageVertical.Name = "pageVertical";
            this.pageVertical.TabStop = true;
            // 
            // pageSections
            // 
            resources.ApplyResources(this.pageSections, "pageSections");
            this.pageSections.Key = "Sections";
            this.pageSections.Name = "pageSections";
            this.pageSections.TabStop = true;
            // 
            // DlgRoadOptions
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btOk;
            this.Controls.Add(this.tabPages);
            this.Controls.Add(this.btRestoreDefault);
            this.Controls.Add(this.btOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRoadOptions";
            this.Load += new System.EventHandler(this.DlgRoadOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabPages)).EndInit();
            this.tabPages.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
