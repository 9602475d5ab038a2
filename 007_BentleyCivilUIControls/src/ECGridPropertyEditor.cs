/*
 * Shows EC instances as rows of an editable grid, with a toolbar and an optional property pane,
 * and hands object lookup, creation, paste, deletion and property filtering to an
 * IECGridPropertyEditorController. AddItem records each parent instance in the parallel lists of
 * InstanceData. The first item builds the columns and the adapter, observer and controller chain
 * in SetupGrid. A one-millisecond timer then calls ReloadGridItems, which restores sort, selection
 * and current cell after the model reloads, unless a BeforeGridUpdate listener cancels. Selecting
 * a row shows that parent's related instances in the property pane. When a settings file name is
 * given, column order, width, visibility, label and sort are read from an XML file and written
 * back when the parent form closes, while AddColumn and AddRow drive a separate plain DataGridView
 * for non-EC rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;   // for Image resources
using System.IO;   // for Image resources

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;

using Bentley.EC.Presentation.Catalog;
using Bentley.EC.Presentation.PersistenceIntegration.Query;
using Bentley.EC.Presentation.View;
using Bentley.EC.Presentation.Editor;
using Bentley.EC.Presentation.PresentationElements;
using Bentley.EC.Presentation.PersistenceIntegration.Query;

using Bentley.EC.Persistence.DataSourceTypeConfiguration;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Query;
using Bentley.ECObjects.Schema;

using Bentley.UI.StringTable;
using Bentley.UI.Controls.View.Cmb2Viewport;
using Bentley.UI.Attributes.ResourceManager;

using Bentley.EC;
using Bentley.EC.AbstractUI;
using Bentley.EC.Controls;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Presentation;

using Bentley.Civil.BCSystem;
using Bentley.Civil.BCSystem.ResourceManager;


namespace Bentley.Civil.UI.Controls
    {
    /// <summary>
    /// Defines Events for an EC Grid PropertyEditor
    /// </summary>
    public partial class ECGridPropertyEditor : System.Windows.Forms.UserControl, IECPresentationFilter
        {
        #region MemberVariables

        /// <summary>
        /// Entry keys used in the settings file. Each column is stored in its own section named
        /// after the field and holds one value per key, and the three sort strings are the values
        /// allowed in the Sorted entry.
        /// </summary>
        private const string COLUMN_INDEX = "Index";
        private const string COLUMN_WIDTH = "Width";
        private const string COLUMN_VISIBLE = "Visible";
        private const string COLUMN_DISPLAYLABEL = "Label";
        private const string COLUMN_SORTED = "Sorted";
        private const string SORT_ASCENDING = "Ascending";
        private const string SORT_DESCENDING = "Descending";
        private const string SORT_NONE = "None";

        /// <summary>
        /// Parallel lists of the parent instances shown as rows, their IDs, the related instances
        /// shown in the property pane and per-row dirty flags. It is created with the constructor
        /// because a default InstanceData has null lists.
        /// </summary>
        InstanceData m_instanceData = new InstanceData(true);

        /// <summary>
        /// Handler for the ShowHideProperties event.
        /// </summary>
        public delegate void ShowHidePropertiesEventHandler(object sender, ShowHidePropertiesEventArgs e);

        /// <summary>
        /// Handler for the ActivateDeactivateRule event.
        /// </summary>
        public delegate void ActivateDeactivateRuleEventHandler(object sender, ActivateDeactivateRuleEventArgs e);

        /// <summary>
        /// Handler for the BeforeGridUpdate event.
        /// </summary>
        public delegate void BeforeGridUpdateEventHandler(object sender, BeforeGridUpdateEventArgs e);

        /// <summary>
        /// Informs requestors that the user has toggled the Show/Hide Expanded Properties button.
        /// </summary>

        public event ShowHidePropertiesEventHandler ShowHideProperties;

        /// <summary>
        /// Informs requestors that the user has toggled the ActivateDeactivateRule button.
        /// </summary>

        public event ActivateDeactivateRuleEventHandler ActivateDeactivateRule;

        /// <summary>
        /// Informs requestors that the grid is about to update.
        /// </summary>

        public event BeforeGridUpdateEventHandler BeforeGridUpdate;

        /// <summary>
        /// The EC grid, adapter, observer and controller are created together in SetupGrid and
        /// discarded together by ClearItems, DeleteEntries and Dispose. A non-null m_adapter
        /// therefore implies a non-null m_observer, which ApplyGridSettings and SaveGridSettings
        /// rely on.
        /// </summary>
        private EC.Controls.ECGridControl m_ecGrid = null;
        private InMemoryContentModelAdapter m_adapter = null;
        private ContentModelObserverGrid m_observer = null;
        private ContentModelControllerGrid m_controller = null;
        private ContentGroup m_contentGroup;
        /// <summary>
        /// Plain DataGridView that only AddColumn creates, for non-EC rows; while it is non-null,
        /// DeleteEntries takes the non-EC path.
        /// </summary>
        DataGridView m_grid = null;
        /// <summary>
        /// Set by ReloadGridItems while the model reloads, so OnRowEnter ignores the row changes
        /// the reload itself causes.
        /// </summary>
        bool m_skipEvents = false;
        /// <summary>
        /// Data captured by CopyData for the next paste. Null means nothing is pending, which keeps
        /// Paste disabled when SetToolButtonStates runs with All.
        /// </summary>
        object[] m_copiedObjects = null;
        IECGridPropertyEditorController m_ecGridController;
        CatagorisedECControlCollection m_propGrid = null;
        /// <summary>
        /// Width of the property pane, recorded when it is hidden and reported through the
        /// ShowHideProperties event.
        /// </summary>
        int m_propPaneWidth;
        int m_columnIndex;
        /// <summary>
        /// Defers grid reloads to the message loop. Any number of Start calls before the next tick
        /// produce one reload, because the tick handler stops the timer first.
        /// </summary>
        System.Windows.Forms.Timer m_reloadTimer = new System.Windows.Forms.Timer();
        ToolButtonFlags m_enabledToolButtonFlags;
        /// <summary>
        /// Read by ApplyGridSettings, SaveGridSettings and OnCreateControl; null or empty turns
        /// settings persistence off.
        /// </summary>
        string m_settingsFilename;
        /// <summary>
        /// Optional list of allowed property names, read by SetupGrid. It only affects columns
        /// built after it is set, so SetColumnFilter belongs before the first AddItem.
        /// </summary>
        List<string> m_propertyNamesToDisplay;

        #endregion

        #region Constructors

        /// <summary>        
        /// ECGridPropertyEditor Constructor
        /// </summary>
        /// <param name="ecGridController">IECGridPropertyEditorController that determines 
        /// processing for the grid configured in PropertyEditor.
        /// </param>
        /// <param name="enabledToolButtons">ToolButtonFlags that determine state of the available tool buttons on the PropertyEditor.
        /// </param>
        ///
        public ECGridPropertyEditor(IECGridPropertyEditorController ecGridController, ToolButtonFlags enabledToolButtons)
            {
            // A change in the controller's object space only enables the reload timer, so the grid
            // refreshes on a later tick instead of inside the controller's call.
            m_ecGridController = ecGridController;
            m_ecGridController.ObjectSpaceChanged += new ObjectSpaceChangedHandler(OnObjectSpaceChanged);
            m_enabledToolButtonFlags = enabledToolButtons;

            InitializeComponent();

            // Until the first item arrives, only Add is configured, plus the rule button when
            // requested. AddItem and AddRow later apply the full m_enabledToolButtonFlags.
            if ((enabledToolButtons & ToolButtonFlags.ActivateDeactivateRule) == ToolButtonFlags.ActivateDeactivateRule)
                SetupToolbar(ToolButtonFlags.Add | ToolButtonFlags.ActivateDeactivateRule);
            else
                SetupToolbar(ToolButtonFlags.Add);

            // The control passes itself as the presentation filter, so property pane filtering is
            // forwarded to the controller through FilterProperty.
            SetupPropertyPane(this, enabledToolButtons);

            // A one-millisecond interval makes the reload run on the next timer message, after the
            // current event handler has returned.
            m_reloadTimer.Interval = 1;
            m_reloadTimer.Tick += new EventHandler(OnReloadTimerTick);
        }

        /// <summary>
        /// Enabling the timer is equivalent to Start; OnReloadTimerTick then raises
        /// BeforeGridUpdate and reloads.
        /// </summary>
        private void OnObjectSpaceChanged(object source, EventArgs e)
            {
            m_reloadTimer.Enabled = true;
            }
         

        /// <summary>        
        /// ECGridPropertyEditor Constructor
        /// </summary>
        /// <param name="ecGridController">IECGridPropertyEditorController that determines 
        /// processing for the grid configured in ECGridPropertyEditor.
        /// </param>
        /// <param name="visibleToolButtons">ToolButtonFlags that determine display of the available tool buttons on the ECGridPropertyEditor.
        /// </param>
        /// <param name="enabledToolButtons">ToolButtonFlags that determine state of the available tool buttons on the ECGridPropertyEditor.
        /// </param>
        /// <param name="saveSettingsFilename">Settings filename. ECGridPropertyEditor will save settings to the fully qualified filename annd reload on startup. 
        /// Set to null or empty string to disable save and load of settings.
        /// </param>
        ///
        public ECGridPropertyEditor(IECGridPropertyEditorController ecGridController, ToolButtonFlags visibleToolButtons, ToolButtonFlags enabledToolButtons, string saveSettingsFilename)
            : this(ecGridController, enabledToolButtons, saveSettingsFilename)
            {
            // Runs after both chained constructors, so these flags set the initial Enabled state
            // of the buttons. The first AddItem or AddRow call overrides them again with the
            // enabled-button flags.
            SetToolButtonStates(visibleToolButtons);
            }

        /// <summary>        
        /// ECGridPropertyEditor Constructor
        /// </summary>
        /// <param name="ecGridController">IECGridPropertyEditorController that determines 
        /// processing for the grid configured in ECGridPropertyEditor.
        /// </param>
        /// <param name="enabledToolButtonFlags">ToolButtonFlags that determine state of the available tool buttons on the ECGridPropertyEditor.
        /// </param>
        /// <param name="saveSettingsFilename">Settings filename. ECGridPropertyEditor will save settings to the fully qualified filename and reload settings on startup. 
        /// Set to null or empty string to disable save and load of settings.
        /// </param>
        ///
        public ECGridPropertyEditor(IECGridPropertyEditorController ecGridController, ToolButtonFlags enabledToolButtonFlags, string saveSettingsFilename)
            :this(ecGridController, enabledToolButtonFlags)
            {
            // Stored after the chained constructor body has run; that body does not read the file
            // name, which is first used when the control is created.
            m_settingsFilename = saveSettingsFilename;
            }

        #endregion

        #region Public Methods

        /// <summary>
        /// Set properties to display
        /// </summary>
        /// <param name="propertyNamesToDisplay">List of property names to display</param>
        public void SetColumnFilter(List<string> propertyNamesToDisplay)
            {
            // Only stored here. SetupGrid applies it the next time columns are built, and null or
            // an empty list means every property.
            m_propertyNamesToDisplay = propertyNamesToDisplay;
            }

        /// <summary>
        /// Add Item to the  ECGridPropertyEditor.
        /// </summary>
        /// <param name="ecObject">
        /// If ecObject param is an Instance it must be a single item.  
        /// If the ecObject param is not an Instance the m_ecGridController 
        /// is responsible for returning an Instance and params to be displayed. 
        /// </param>
        public void AddItem(object ecObject)
            {
            // Shows the parent form again, which NewEntry hid while the controller picked a new
            // instance.
            ShowHideParentForm(false);

            // The first item sets up the toolbar, columns and grid; later items only join the
            // existing rows.
            if (m_instanceData.ParentInstances.Count == 0)
                {
                SetupToolbar(m_enabledToolButtonFlags);         
                SetupGrid(ecObject);
                ApplyGridSettings();
                }

            // An IECInstance is used directly as the parent, with an empty related list. Any other
            // object is resolved by the controller into a parent instance plus its related
            // instances.
            IECInstance selectedInstance = ecObject as IECInstance;
            

            bool instanceIsDirty = false;
            if (selectedInstance != null)
                {
                // Duplicates are detected by InstanceId, so adding the same instance twice, or
                // another instance with that ID, changes nothing and schedules no reload.
                if (m_instanceData.Contains(selectedInstance) == false)
                    {
                    ECInstanceList allInstances = new ECInstanceList();  
                    m_instanceData.Add(selectedInstance, allInstances);
                    instanceIsDirty = true;
                    }
                }
            else
                {    
                ECInstanceList ecInstanceList = new ECInstanceList();
                IList<IECClass> ecClasses = new List<IECClass>();
                // The related instances returned through ecInstanceList become the entries shown
                // in the property pane when this parent's row is selected.
                IECInstance ecInstance = m_ecGridController.GetPropertiesForECGrid(ecObject, ecClasses, out ecInstanceList);
                if (m_instanceData.Contains(ecInstance) == false)
                    {
                    m_instanceData.Add(ecInstance, ecInstanceList);
                    instanceIsDirty = true;
                    }
                }
            // The reload goes through the timer, so several AddItem calls in one pass refresh the
            // grid once.
            if (instanceIsDirty)
                m_reloadTimer.Start(); 

            }

        /// <summary>
        /// Get all Items currently displayed in the grid - used to update values in presentation classes.
        /// </summary>
        public IEnumerable<object> GetAllObjects()
            {
            // Lazy iterator that runs only when enumerated. Each parent is cast to
            // LightweightInstance, so a parent of another type throws InvalidCastException during
            // enumeration, and the controller maps each one back to the caller's object.
            foreach (IECInstance parentInstance in m_instanceData.ParentInstances)
                {
                LightweightInstance lightweightInstance = (LightweightInstance)parentInstance;
                yield return m_ecGridController.GetObject(lightweightInstance);
                }
            }

        /// <summary>
        /// Get all Selected Items  - used to update values in presentation classes.
        /// </summary>
        /// <returns>List of the selected objects</returns>
        public List<object> GetSelectedObjects()
            {
            List<object> objects = new List<object>();
            // Returns an empty list before a grid exists. The observer maps selected row indices
            // to instances, so the grid's sort order does not matter.
            if (m_observer != null && m_observer.SelectedIndices != null)
                {
                foreach (int selectedIndex in m_observer.SelectedIndices)
                    {
                    LightweightInstance lightweightInstance = m_observer.GetHeavyweightInstanceFromRowIndex(selectedIndex) as LightweightInstance;
                    objects.Add(m_ecGridController.GetObject(lightweightInstance));
                    }
                }
            return objects;
            }

        /// <summary>
        /// Get all Visible Items  - used to update values in presentation classes.
        /// </summary>
        public IEnumerable<object> GetVisibleObjects()
            {
            if (m_ecGrid != null && m_observer != null)
                {
                // Walks every row currently in the grid and skips rows whose instance is not a
                // LightweightInstance. Nothing is yielded before the grid exists.
                for (int rowIndex = 0; rowIndex < m_ecGrid.Grid.RowCount; rowIndex++)
                    {
                    LightweightInstance lightweightInstance = m_observer.GetHeavyweightInstanceFromRowIndex(rowIndex) as LightweightInstance;
                    if (lightweightInstance != null)
                        {                    
                        yield return m_ecGridController.GetObject(lightweightInstance);
                        }
                    }
                }
            }

        /// <summary>
        /// Get Row Count  
        /// </summary>
        /// <returns>Row count in grid</returns>
        public int GetRowCount()
            {
            // -1 means no EC grid has been built yet, which keeps it apart from an empty grid's 0.
            if (m_ecGrid != null && m_observer != null)           
                return m_ecGrid.Grid.RowCount;

            return -1;
            }

        /// <summary>
        /// Get Column Count  
        /// </summary>
        /// <param name="rowIndex">Row index of instance to return.</param>
        /// <returns>Column count in grid</returns>
        public int GetColCount(int rowIndex)
            {
            // rowIndex must be a valid row; the -1 result only covers a missing grid.
            if (m_ecGrid != null && m_observer != null)
                return m_ecGrid.Grid.Rows[rowIndex].Cells.Count;
            
            return -1;
            }

        /// <summary>
        /// Get Column index from Name 
        /// </summary>
        /// <param name="name">Name of the column whose index you wish to find.</param>
        /// <returns> Index of column </returns>
        public int GetColIndexFromName(string name)
            {
            // index counts only the visible fields seen so far, which turns a field position into
            // a grid column index. For fields A (visible), B (hidden) and C (visible), the name C
            // gives 1. m_adapter must exist, so this is only valid after the first AddItem.
            int index = 0;
            for (int i = 0; i < m_adapter.ContentGroup.FieldDisplayInfos.Count; i++)
                {
                if (name == m_adapter.ContentGroup.FieldDisplayInfos[i].Name)
                    return index;

                if (m_adapter.ContentGroup.FieldDisplayInfos[i].Visible)
                    index++;
                }

            // No field has that name.
            return -1;
            }

        /// <summary>
        /// Get Item from row index
        /// </summary>
        /// <param name="index">Row index of instance to return.</param>
        /// <returns>An EC Instance</returns>
        public object GetObjectAtRowIndex(int index)
            {
            // Returns null before the grid exists or when the row holds no LightweightInstance.
            if (m_ecGrid != null && m_observer != null)
                {
                LightweightInstance lightweightInstance = m_observer.GetHeavyweightInstanceFromRowIndex(index) as LightweightInstance;
                if (lightweightInstance != null)
                    return m_ecGridController.GetObject(lightweightInstance);
                }
            return null;
            }

        /// <summary>
        /// Get DataGridViewCellStyle of row/column position  
        /// </summary>
        /// <param name="rowIndex">Row index row/column position.</param>
        /// <param name="colIndex">Column index row/colulmn position.</param>
        /// <returns>DataGridViewCellStyle</returns>
        public DataGridViewCellStyle GetCellStyleAtRowCol(int rowIndex, int colIndex)
            {
            // Requires the EC grid to exist and both indices to be in range.
            return m_ecGrid.Grid.Rows[rowIndex].Cells[colIndex].Style;
            }

        /// <summary>
        /// Set DataGridViewCellStyle of row/column position  
        /// </summary>
        /// <param name="rowIndex">Row index row/column position.</param>
        /// <param name="colIndex">Column index row/colulmn position.</param>
        /// <param name="style">DataGridViewCellStyle</param>
        public void SetCellStyleAtRowCol(int rowIndex, int colIndex, DataGridViewCellStyle style)
            {
            // Sets the cell's own style, which in DataGridView takes precedence over row and
            // column styles.
            m_ecGrid.Grid.Rows[rowIndex].Cells[colIndex].Style = style;
            }

        /// <summary>
        /// Removes all Items from the ECGridPropertyEditor.
        /// </summary>
        public void ClearItems()
            {
            // The old lists are cleared before the struct is replaced, so anything still holding
            // them sees them empty. The new InstanceData has fresh lists for the next grid.
            m_instanceData.Clear();
            m_instanceData = new InstanceData(true);

            // The grid chain is dropped because the adapter was built over the previous
            // ParentInstances list. The next AddItem sees no parents and rebuilds everything in
            // SetupGrid.
            if (m_observer != null)
                m_observer.Dispose();
            m_observer = null;
            m_adapter = null;

            if (m_ecGrid != null)
                {
                m_ecGrid.Dispose();
                m_ecGrid = null;
                }

            m_controller = null;
            }


        /// <summary>
        /// Removes rows from ECGridPropertyEditor but keeps columns.
        /// </summary>
        public void ClearRows()
            {
            // Affects only the plain non-EC grid; EC rows are removed through ClearItems or
            // DeleteItems.
            if (m_grid != null && m_grid.Rows != null)
                m_grid.Rows.Clear();
            }

        /// <summary>
        /// Delete all selected entries
        /// </summary>
        public void DeleteItems()
            {
            // Deletes the selected rows of whichever grid is in use, the same way the Delete
            // button and the Delete key do.
            DeleteEntries();
            }
        
        /// <summary>
        /// Add an button to the toolbar.  Should be called before calling AddItem()
        /// </summary>
        /// <param name="imageResourceName">Name of the resource containing the image.</param>
        /// <param name="toolTipText">Tooltip for the button.</param>
        /// <param name="onClickEventHandler">Event handler for click.</param>
        public void AddToolbarItem(string imageResourceName, string toolTipText, EventHandler onClickEventHandler)
            {
            // Adding a custom button makes the toolbar visible even if SetToolButtonStates hid it
            // for ToolButtonFlags.None; a later call with None hides it again.
            if (!toolStripButtons.Visible)
                toolStripButtons.Visible = true;

            // The image is looked up by resource name in NamedImageManager, and the handler
            // becomes the button's click event.
            ToolStripItem item = toolStripButtons.Items.Add(
                               "",
                               NamedImageManager.Instance.GetImage(imageResourceName),
                               onClickEventHandler);

            item.ToolTipText = toolTipText;

            // Repositions the button at Count - 2, so it lands ahead of the trailing toolbar items
            // instead of at the very end.
            toolStripButtons.Items.Insert(toolStripButtons.Items.Count - 2, item);
            }
        
        /// <summary>
        /// Add a spearator to the toolbar.  Should be called before calling AddItem()
        /// </summary>
        public void AddToolbarSeparator()
            {
            // The separator goes before the last toolbar item.
            toolStripButtons.Items.Insert(toolStripButtons.Items.Count - 1, new ToolStripSeparator());
            }

        /// <summary>
        /// Sets the state of the property pane to show or hide.
        /// </summary>
        /// <param name="show">Bool flag to set the show or hide.</param>
        public void SetShowHidePropertiesState(bool show)
            {
            // When the pane is shown, the grid panel docks left and the pane fills the rest beside
            // the splitter. When it is hidden, the grid panel fills the whole control.
            if (show)
                {
                panelControl.Dock = DockStyle.Left;
                splitterGridProperties.Visible = true;
                panelPropertyPane.Visible = true;
                toolStripButtonShowHideProperties.Image = NamedImageManager.Instance.GetImage("HideOptionsHorizontal");
                }
            else
                {
                splitterGridProperties.Visible = false;
                panelPropertyPane.Visible = false;
                panelControl.Dock = DockStyle.Fill;
                toolStripButtonShowHideProperties.Image = NamedImageManager.Instance.GetImage("ShowOptionsHorizontal");
                // The hidden pane keeps its Width, which is remembered here and sent with the
                // ShowHideProperties event.
                m_propPaneWidth = panelPropertyPane.Width;
                }
            }


        /// <summary>
        /// Sets the state of the the Activate Deactivate Rule button.
        /// </summary>
        /// <param name="activate">Bool flag to set the state to active or inactive.</param>
        public void SetActivateDeactivateRuleState(bool activate)
            {
            // activate selects the deactivate image and tooltip, so the button always offers the
            // opposite of the current rule state.
            if (activate)
                {
                toolStripButtonActivateDeactivateRule.Image = NamedImageManager.Instance.GetImage("Civil_Geometry_DeactivateRules");
                toolStripButtonActivateDeactivateRule.ToolTipText = StringLocalizer.Instance.GetLocalizedString("LockDeactivateRule");
                }
            else
                {
                toolStripButtonActivateDeactivateRule.Image = NamedImageManager.Instance.GetImage("Civil_Geometry_ActivateRules");
                toolStripButtonActivateDeactivateRule.ToolTipText = StringLocalizer.Instance.GetLocalizedString("UnlockActivateRule");
                }
            }

        /// <summary>
        /// Add a non-EC Column
        /// </summary>
        /// <param name="title">The title for the column.</param> 
        public void AddColumn(string title)
            {    
            // The plain grid is created lazily with the first column. It is read-only, has no row
            // headers and no new-row line, fills panelGrid and hides the no-items label.
            if (m_grid == null)
                {   
                m_grid = new DataGridView();
                m_grid.RowHeadersVisible = false;
                m_grid.Dock = DockStyle.Fill;
                m_grid.ReadOnly = true;
                m_grid.RowEnter += new DataGridViewCellEventHandler(OnNonECRowEnter);
                m_grid.AllowUserToAddRows = false;
                panelGrid.Controls.Add(m_grid);
              
                labelNoItems.Visible = false;
                }

            // The title is used as both the column's name and its header text.
            m_grid.Columns.Add(title, title);

            // Every column is resized to an equal share of the grid width less 10 pixels, using
            // integer division. A 581-pixel grid with three columns gives (581 - 10) / 3 = 190
            // each.
            int colWidth = (m_grid.Width - 10) / m_grid.Columns.Count;

            foreach (DataGridViewColumn col in m_grid.Columns)
                  col.Width = colWidth;
            }

        /// <summary>
        /// Add a non-EC Row
        /// </summary>
        /// <param name="associatedEntity">The EC Entity. AddItem() will get called with this if changed by this Editor</param>
        /// <param name="values">The values for each column.</param> 
        public void AddRow(object associatedEntity, params string[] values)
            {

            // Rows are ignored until AddColumn has created the grid.
            if (m_grid != null)
                {
                foreach (DataGridViewRow row in m_grid.Rows)
                    {
                    // Entities are matched by reference against each row's Tag, so the same entity
                    // is never shown twice and a repeated call adds nothing.
                    if (associatedEntity == row.Tag)
                        return;
                    }

                int index = m_grid.Rows.Add(values);

                // The first row enables the full set of configured tool buttons, as the first
                // AddItem does for EC rows.
                if (index == 0)
                    SetupToolbar(m_enabledToolButtonFlags); 

                // The Tag holds the entity, so DeleteEntries can hand it to the controller when
                // its row is deleted.
                m_grid.Rows[index].Tag = associatedEntity;
                }
            }

        #endregion
        #region Protected methods


        /// <summary>
        /// Layout the controls
        /// </summary>
        ///
        protected override void OnCreateControl()
            {
            // Settings are applied here too, but ApplyGridSettings returns at once unless a grid
            // already exists.
            base.OnCreateControl();

            ApplyGridSettings();

            // Saving is tied to the parent form closing, so a control given a settings file needs
            // a ParentForm by the time it is created.
            if (string.IsNullOrEmpty(m_settingsFilename) == false)
                ParentForm.FormClosing += new FormClosingEventHandler(OnParentForm_FormClosing);            
            } // OnCreateControl

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            // Tears down the grid chain the same way ClearItems does, before disposing the
            // designer components.
            if (disposing && components != null)
                {
                if (m_observer != null)
                    m_observer.Dispose();
                m_observer = null;
                m_adapter = null;

                if (m_ecGrid != null)
                    {
                    m_ecGrid.Dispose();
                    m_ecGrid = null;
                    }

                m_controller = null;
                components.Dispose();
                }
            base.Dispose(disposing);
            }


        #endregion
        #region Private/Internal Methods

        private void OnReloadTimerTick(object sender, EventArgs e)
            {
            // Stopped first so one tick handles all pending requests, and any request made during
            // the reload schedules a new tick.
            m_reloadTimer.Stop();

            //raise before grid update event and bypass setting when Cancel == true;
            if (BeforeGridUpdate != null)
                {
                BeforeGridUpdateEventArgs args = new BeforeGridUpdateEventArgs();
                BeforeGridUpdate(this, args);

                // A cancelling listener skips this reload entirely. Because the timer is already
                // stopped, the grid stays as it is until the next AddItem, settings load or object
                // space change.
                if (args.Cancel)
                    return;
                }

            ReloadGridItems();
            }

        private void OnParentForm_FormClosing(object sender, FormClosingEventArgs e)
            {
            // Column layout and sort are written whenever the parent form raises FormClosing,
            // before any other handler's cancellation takes effect.
            SaveGridSettings();
            }

        void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
            {
            // The row's instance is looked up among the parents, so the dirty flag follows the
            // instance whatever the grid's sort or filter order.
            LightweightInstance lightweightInstance = m_observer.GetHeavyweightInstanceFromRowIndex(e.RowIndex) as LightweightInstance;
            int index = m_instanceData.ParentInstances.IndexOf(lightweightInstance);
            // A row whose instance is not among the parents leaves every flag unchanged. The
            // instant-updates button passes these flags to the controller.
            if (index > -1)
                m_instanceData.ParentInstanceIsDirty[index] = true;
            }

        void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
            {
            // Edit mode is EditProgrammatically, so calling BeginEdit here gives single-click
            // editing.
            m_columnIndex = e.ColumnIndex;
            m_ecGrid.Grid.BeginEdit(true);
            }

        private void OnRowEnter(object sender, DataGridViewCellEventArgs e)
            {
            // Row entries caused by a reload are ignored, so the property pane is not refilled for
            // each row passed through along the way.
            if (m_skipEvents == false)
                {
                SelectRow(e.RowIndex);
                }
            }

        private void OnNonECRowEnter(object sender, DataGridViewCellEventArgs e)
            {
            // Keeps the entered row of the plain grid selected; DeleteEntries uses that selection
            // to find the rows to delete.
            m_grid.Rows[e.RowIndex].Selected = true;
            }


        private void OnCellMenuRequested(object sender, MenuEventArgs e)
            {
            // The grid's own cell copy and paste entries are replaced by this control's row copy,
            // paste and delete items.
            e.ContextMenu.Items.RemoveByKey("CellCopy");
            e.ContextMenu.Items.RemoveByKey("CellPaste");

            e.ContextMenu.Items.Add(contextMenuCopyItem);
            e.ContextMenu.Items.Add(contextMenuPasteItem);
            e.ContextMenu.Items.Add(contextMenuDelete);
            }

        private void OnContextPasteRowsSelect(object sender, EventArgs e)
            {
            PasteData();
            }

        private void OnContextCopyRowsSelect(object sender, EventArgs e)
            {
            CopyData();
            }

        private void OnContextDeleteSelect(object sender, EventArgs e)
            {
            DeleteEntries();
            }

        private void Grid_KeyUp(object sender, KeyEventArgs e)
            {
            // Modifiers must equal Control exactly, so Ctrl+Shift+C or Ctrl+Alt+V does nothing
            // here.
            if (e.Modifiers == Keys.Control &&
                e.KeyCode == Keys.C)
                {
                CopyData();
                return;
                }

            if (e.Modifiers == Keys.Control &&
                e.KeyCode == Keys.V)
                {
                PasteData();
                return;
                }

            // In programmatic edit mode Tab only moves the current cell; this opens an editor in
            // the cell that Tab moved to.
            if (e.KeyCode == Keys.Tab)
                {
                m_ecGrid.Grid.BeginEdit(true);
                }
            }

        private void Grid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
            {
            // The Delete key deletes all selected rows at once, with no confirmation.
            if (e.KeyCode == Keys.Delete)
                DeleteEntries();
            }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
            {
            NewEntry();
            }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
            {
            DeleteEntries();
            }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
            {
            CopyData();
            }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
            {
            PasteData();
            }

        private void toolStripButtonInteractiveSelection_Click(object sender, EventArgs e)
            {
            //We cannot support editing multiple instances
            if (m_observer != null && m_observer.SelectedIndicesCount == 1)
                {
                // With exactly one row selected, the current cell supplies the row and the column
                // whose Name identifies the property the controller edits interactively.
                int rowIndex = m_observer.Grid.Grid.CurrentCell.RowIndex;
                int colIndex = m_observer.Grid.Grid.CurrentCell.ColumnIndex;
                LightweightInstance li = m_observer.GetHeavyweightInstanceFromRowIndex(rowIndex) as LightweightInstance;

                m_ecGridController.OnInteractiveSelectionClick(m_observer.Grid.Grid.Columns[colIndex].Name, li);
                }
            }
 
        /// <summary>
        /// Selects the row and shows the instances of its object in the property pane.
        /// </summary>
        private void SelectRow(int rowIndex)
            {
            // Out-of-range indices, such as 0 on an empty grid, return without selecting anything.
            if (m_ecGrid == null || rowIndex < 0 || rowIndex >= m_ecGrid.Grid.Rows.Count)
                return;
            m_ecGrid.Grid.Rows[rowIndex].Selected = true;
            // Without a property pane (its flags were not given), only the row is selected.
            if (m_propGrid == null)
                return;
            // The row's instance is looked up by position in ParentInstances to find the related
            // instances collected for it. An unknown instance or an empty list hides the pane and
            // shows the no-properties label.
            int index = m_instanceData.ParentInstances.IndexOf(m_observer.GetHeavyweightInstanceFromRowIndex(rowIndex));
            bool hasProperties = index > -1 && m_instanceData.AllInstances[index].Count > 0;
            if (hasProperties)
                m_propGrid.ShowECInstances(m_instanceData.AllInstances[index]);
            m_propGrid.Visible = hasProperties;
            lblNoProperties.Visible = !hasProperties;
            }

        private void ShowHideParentForm(bool hide)
            {
            // A control not yet placed on a form has nothing to hide or show.
            if (this.ParentForm == null)
                return;

            if (hide)
                this.ParentForm.Hide();
            else
                this.ParentForm.Show();
            }

        private void toolStripButtonShowHideProperties_Click(object sender, EventArgs e)
            {
            // The new state is the opposite of the pane's current visibility; subscribers receive
            // it together with the remembered pane width.
            bool show = panelPropertyPane.Visible == false;
            SetShowHidePropertiesState(show);
            if (ShowHideProperties != null)
                ShowHideProperties(this, new ShowHidePropertiesEventArgs(show, m_propPaneWidth));
            }


        private void toolStripButtonActivateDeactivateRule_Click(object sender, EventArgs e)
            {
            // The controller decides the new rule state. Listeners are told about it, and then the
            // button image and tooltip are updated to match.
            bool activate = m_ecGridController.OnActiveDeactivateRuleClick();

            if (ActivateDeactivateRule != null)
                ActivateDeactivateRule(this, new ActivateDeactivateRuleEventArgs(activate));

            SetActivateDeactivateRuleState(activate);
            }

        private void CopyData()
            {
            // Copying needs at least one selected row. It stores the InstanceData of each selected
            // row's instance and enables both paste commands.
            if (m_ecGrid != null && m_ecGrid.Grid.SelectedRows.Count > 0)
                {
                List<object> copiedObjects = new List<object>();

                if (m_ecGrid != null)
                    {
                    if (m_ecGrid.Grid.SelectedRows.Count == 0)
                        SelectRow(0);

                    foreach (int selectedIndex in m_observer.SelectedIndices)
                        {
                        LightweightInstance lightweightInstance = m_observer.GetHeavyweightInstanceFromRowIndex(selectedIndex) as LightweightInstance;
                        copiedObjects.Add(lightweightInstance.InstanceData);
                        }

                    // The array replaces any earlier copy and stays until PasteData consumes it.
                    m_copiedObjects = copiedObjects.ToArray();
                    }

                toolStripButtonPaste.Enabled = true;
                contextMenuPasteItem.Enabled = true;
                }
            }

        private void PasteData()
            {
            // The copy is one-shot: after a single paste it is cleared and both paste commands are
            // disabled. Ctrl+V reaches this method even when nothing was copied, in which case the
            // controller receives null.
            m_ecGridController.OnPaste(m_copiedObjects);
            m_copiedObjects = null;
            toolStripButtonPaste.Enabled = false;
            contextMenuPasteItem.Enabled = false;
            }

        private void NewEntry()
            {
            // The parent form is hidden while the controller obtains a new instance, and AddItem
            // shows it again when an instance is returned.
            ShowHideParentForm(true);

            IECInstance selectedInstance = m_ecGridController.OnNewItemSelected();

            if (selectedInstance != null)
                {
                AddItem(selectedInstance);
                }
            }

        internal void ReloadGridItems()
            {
            if (m_observer != null)
                {
                // Row-entry events are muted until the model has reloaded, so OnRowEnter does not
                // run SelectRow for rows passed through during the reload.
                m_skipEvents = true;

                // The sort order is copied into a new list before the reload and assigned back
                // afterwards, so rows come back in the same order.
                IList<SortField> sortOrder = new List<SortField>();
                foreach (SortField sortField in m_observer.SortOrder)
                    sortOrder.Add(sortField);

                IList<int> selectedRows = new List<int>();
                IList<KeyValuePair<int, int>> selectedCells = new List<KeyValuePair<int, int>>();
                int currentRowIndex = -1;
                int currentColumnIndex = -1;

                if (m_ecGrid != null)
                    {
                    // Selection and the current cell are captured as row and column indices, not
                    // instances. After rows are added or removed, they may land on different rows.
                    foreach (DataGridViewRow row in m_ecGrid.Grid.SelectedRows)
                        selectedRows.Add(row.Index);

                    foreach (DataGridViewCell cell in m_ecGrid.Grid.SelectedCells)
                        {
                        KeyValuePair<int, int> rowcol = new KeyValuePair<int, int>(cell.RowIndex, cell.ColumnIndex);
                        selectedCells.Add(rowcol);
                        }

                    if (m_ecGrid.Grid.CurrentCell != null)
                        {
                        currentRowIndex = m_ecGrid.Grid.CurrentCell.RowIndex;
                        currentColumnIndex = m_ecGrid.Grid.CurrentCell.ColumnIndex;
                        }
                    }

                try
                    {
                    // Any exception from the reload is swallowed, and the restore still runs
                    // against whatever the grid now holds.
                    m_observer.ReloadModel();
                    }
                catch
                    {
                    // May no longer exist.
                    }

                m_observer.SortOrder = sortOrder;

                m_skipEvents = false;

                // m_ecGrid is null before the first item and after ClearItems, so in that case the
                // no-items and no-properties labels are shown.
                if (m_ecGrid == null)
                    {
                    labelNoItems.Visible = true;
                    if (m_propGrid != null)
                        {
                        m_propGrid.Visible = false;
                        lblNoProperties.Visible = true;
                        }
                    }
                else
                    {
                    if (m_ecGrid.Grid.Rows.Count > 0)
                        {
                        if (selectedRows.Count > 0 || selectedCells.Count > 0)
                            {
                            // The current cell is restored only when both saved indices still fit
                            // the reloaded grid, and an editor opens unless the cell is read-only.
                            if (currentColumnIndex > -1 && currentRowIndex > -1 &&
                                currentColumnIndex < m_ecGrid.Grid.Columns.Count &&
                                currentRowIndex < m_ecGrid.Grid.Rows.Count)
                                {
                                m_ecGrid.Grid.CurrentCell = m_ecGrid.Grid[currentColumnIndex, currentRowIndex];
                                m_ecGrid.Grid.Refresh();
                                m_ecGrid.Grid.Focus();

                                if (m_ecGrid.Grid.CurrentCell != null && m_ecGrid.Grid.CurrentCell.ReadOnly == false)
                                    m_ecGrid.Grid.BeginEdit(true);
                                }

                            // Saved rows are reselected one by one through SelectRow, so the
                            // property pane ends up showing the last of them. When only cells were
                            // selected, row 0 is selected instead.
                            if (selectedRows.Count > 0)
                                {
                                foreach (int rowIndex in selectedRows)
                                    SelectRow(rowIndex);
                                }
                            else
                                {
                                SelectRow(0);
                                }

                            if (selectedCells.Count > 0)
                                {
                                foreach (KeyValuePair<int, int> rowcol in selectedCells)
                                    {
                                    int rowIndex = rowcol.Key;
                                    int colIndex = rowcol.Value;
                                    // Cell positions beyond the reloaded grid are skipped.
                                    if (rowIndex < m_ecGrid.Grid.Rows.Count && colIndex < m_ecGrid.Grid.Rows[rowIndex].Cells.Count)
                                        m_ecGrid.Grid.Rows[rowIndex].Cells[colIndex].Selected = true;
                                    }
                                }
                            }
                        else
                            {
                            // When nothing was selected before the reload, the first row is
                            // selected and its properties are shown.
                            SelectRow(0);
                            }
                        }
                    }

                // The controller is notified after every reload attempt once an observer exists,
                // even when the reload threw.
                m_ecGridController.OnGridItemsReloaded();
                }
            }


        /// <summary>
        /// Applies saved settings for the grid to the current grid.
        /// </summary>
        private void ApplyGridSettings()
            {
            // Nothing is applied without a settings file, or before SetupGrid has built the
            // adapter.
            if (string.IsNullOrEmpty(m_settingsFilename))
                return;

            if(m_adapter == null)
                return;

            //Restore grids settings
            //Column Order, Column Visible, Column width and Sort Order            
            SortedList<int, FieldDisplayInfo> currentFieldDisplayInfos = new SortedList<int, FieldDisplayInfo>();
            XmlSettings settingsFile = new XmlSettings(m_settingsFilename);
            string retStr;

            // Each field's settings live in a section named after the field. A missing or empty
            // entry leaves that value of the field unchanged.
            foreach (FieldDisplayInfo fieldDisplayInfo in m_adapter.ContentGroup.FieldDisplayInfos)
                {
                // Fields with these three names are always hidden and skip every saved entry.
                if (fieldDisplayInfo.Name == "HorizontalName" || fieldDisplayInfo.Name == "StartDistanceValueManip" || fieldDisplayInfo.Name == "EndDistanceValueManip")
                    fieldDisplayInfo.Visible = false;
                else
                    {
                    retStr = settingsFile.GetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_VISIBLE);
                    if (string.IsNullOrEmpty(retStr) == false)
                        fieldDisplayInfo.Visible = Convert.ToBoolean(retStr);

                    retStr = settingsFile.GetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_WIDTH);
                    if (string.IsNullOrEmpty(retStr) == false)
                        fieldDisplayInfo.Width = Convert.ToInt32(retStr);

                    retStr = settingsFile.GetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_INDEX);
                    // The saved index is the SortedList key, so iterating its Values yields the
                    // fields in saved order.
                    if (string.IsNullOrEmpty(retStr) == false)
                        currentFieldDisplayInfos.Add(Convert.ToInt32(retStr), fieldDisplayInfo);

                    retStr = settingsFile.GetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_DISPLAYLABEL);
                    if (string.IsNullOrEmpty(retStr) == false)
                        fieldDisplayInfo.Label = retStr;

                    retStr = settingsFile.GetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_SORTED);
                    if (string.IsNullOrEmpty(retStr) == false)
                        {
                        // Sort fields are appended in field-list order. Only the values Ascending
                        // and Descending add one, so None or any other text leaves the field
                        // unsorted.
                        if (retStr == SORT_ASCENDING)
                            {
                            SortField nameField = new SortField(fieldDisplayInfo.Name, true);
                            m_observer.SortOrder.Add(nameField);
                            }
                        else if (retStr == SORT_DESCENDING)
                            {
                            SortField nameField = new SortField(fieldDisplayInfo.Name, false);
                            m_observer.SortOrder.Add(nameField);
                            }
                        }
                    }
                }

            // if we've loaded all the necessary displayinfos then display them restoring the users display order. 
            if (currentFieldDisplayInfos.Count == m_adapter.ContentGroup.FieldDisplayInfos.Count)
                {
                // The saved order replaces the current one only when every field supplied an
                // index. For fields A, B and C saved as 2, 0 and 1, the new order is B, C, A; if
                // any field lacks a saved index, the existing order is kept.
                m_adapter.ContentGroup.FieldDisplayInfos.Clear();
                m_adapter.ContentGroup.FieldDisplayInfos.AddRange(currentFieldDisplayInfos.Values);
                }

            // A reload is scheduled so the grid picks up the new visibility, widths, labels, order
            // and sort.
            m_reloadTimer.Start();
            }

        /// <summary>
        /// Save the settings for the current grid.
        /// </summary>
        private void SaveGridSettings()
            {
            // Nothing is saved without a file name. Without a grid, the file is still saved, but
            // no field entries are written.
            if (string.IsNullOrEmpty(m_settingsFilename))
                return;

            //Save grids settings
            //Column Order, Column Visible, Column width and Sort Order
            XmlSettings settingsFile = new XmlSettings(m_settingsFilename);

            if (m_adapter != null)
                {
                // displayOrder is the field's position in the current list, which
                // ApplyGridSettings reads back as the column index.
                int displayOrder = 0;

                foreach (FieldDisplayInfo fieldDisplayInfo in m_adapter.ContentGroup.FieldDisplayInfos)
                    {
                    settingsFile.SetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_INDEX, displayOrder.ToString());
                    settingsFile.SetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_VISIBLE, fieldDisplayInfo.Visible.ToString());
                    settingsFile.SetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_DISPLAYLABEL, fieldDisplayInfo.Label);
                    settingsFile.SetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_WIDTH, fieldDisplayInfo.Width.ToString());

                    // Only the first sort field is recorded as sorted, and every other field gets
                    // None. When no sort is active, no Sorted entry is written for any field.
                    if (m_observer.SortOrder.Count > 0)
                        {
                        if (m_observer.SortOrder[0].Name == fieldDisplayInfo.Name)
                            {
                            if (m_observer.SortOrder[0].SortAscending)
                                settingsFile.SetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_SORTED, SORT_ASCENDING);
                            else
                                settingsFile.SetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_SORTED, SORT_DESCENDING);
                            }
                        else
                            {
                            settingsFile.SetSectionEntryValue(fieldDisplayInfo.Name, COLUMN_SORTED, SORT_NONE);
                            }
                        }
                    displayOrder++;
                    }
                }

            settingsFile.SaveSettings();
            }

        private void DeleteEntries()
            {
            // When a plain grid exists, the non-EC path runs and the EC grid is left alone.
            if (m_grid != null)
                {
                // NonEC Grids only need to delete the visible rows
                List<object> objects = new List<object>();
                List<int> rowIndices = new List<int>();
                foreach (DataGridViewRow row in m_grid.SelectedRows)
                    {
                    objects.Add(row.Tag);
                    rowIndices.Add(row.Index); 
                    }

                // Indices are removed from highest to lowest so earlier removals do not shift the
                // rows still to be removed. For selected rows 1 and 3, row 3 goes first.
                rowIndices.Sort();
                rowIndices.Reverse();

                foreach (int index in rowIndices)
                    {
                    m_grid.Rows.RemoveAt(index);
                    }

                // The controller receives the Tags of the removed rows.
                m_ecGridController.DeleteItems(objects);
                }
            else
                {
                if (m_observer != null)
                    {
                    // EC Grids need to delete all Items whose Instances were passed to the 
                    // ECGridPropertyEditor as a row may display multiple items while still using one ec Instance.
                    List<object> objects = new List<object>();
                    // Each selected row's instance is removed from the instance lists, and its
                    // InstanceData is collected for the controller.
                    foreach (int rowIndex in m_observer.SelectedIndices)
                        {
                        LightweightInstance lightweightInstance = m_observer.GetHeavyweightInstanceFromRowIndex(rowIndex) as LightweightInstance;
                        objects.Add(lightweightInstance.InstanceData);
                        m_instanceData.Remove(lightweightInstance);
                        }

                    // The InstanceData of the remaining parents is kept so the grid can be rebuilt
                    // from them.
                    List<object> tmpObjects = new List<object>();
                    foreach (LightweightInstance parentInstance in m_instanceData.ParentInstances)
                        tmpObjects.Add(parentInstance.InstanceData);

                    // The layout is saved before the grid is torn down and applied again after the
                    // rebuild.
                    SaveGridSettings();
                    // Replacing the lists and dropping the grid chain makes the first AddItem
                    // below run SetupGrid again on fresh lists.
                    m_instanceData = new InstanceData(true);


                    if (m_observer != null)
                        m_observer.Dispose();
                    m_observer = null;
                    m_adapter = null;

                    if (m_ecGrid != null)
                        {
                        m_ecGrid.Dispose();
                        m_ecGrid = null;
                        }

                    m_controller = null;

                    // The controller deletes the items before the surviving objects are added
                    // back.
                    m_ecGridController.DeleteItems(objects);

                    // Each surviving object is added back through AddItem, which rebuilds the grid
                    // on the first one and schedules a reload.
                    foreach (object ecObject in tmpObjects)
                        AddItem(ecObject);

                    // With settings enabled, this reapplies the saved layout to the rebuilt
                    // columns. It returns at once when nothing was added back, because no adapter
                    // exists then.
                    ApplyGridSettings();
                    }
                }
            }


        private void timerReload_Tick(object sender, EventArgs e)
            {
            // Follows the same flow as OnReloadTimerTick for the timer passed as sender: disable
            // it, let BeforeGridUpdate cancel, then reload.
            Timer timer = sender as Timer;
            timer.Enabled = false;

            //raise before grid update event and bypass setting when Cancel == true;
            if (BeforeGridUpdate != null)
                {
                BeforeGridUpdateEventArgs args = new BeforeGridUpdateEventArgs();
                BeforeGridUpdate(this, args);

                if (args.Cancel)
                    return;
                }

            ReloadGridItems();
            }

        private void toolStripButtonInstantUpdates_Click(object sender, EventArgs e)
            {
            // CheckOnClick has already flipped Checked before Click fires, so Checked is the new
            // state. Checked means instant updates are on, and the tooltip then offers to turn
            // them off.
            if (toolStripButtonInstantUpdates.Checked)
                {
                toolStripButtonInstantUpdates.Image = NamedImageManager.Instance.GetImage("On");
                toolStripButtonInstantUpdates.ToolTipText = StringLocalizer.Instance.GetLocalizedString("TurnOff");
                }
            else
                {
                toolStripButtonInstantUpdates.Image = NamedImageManager.Instance.GetImage("Off");
                toolStripButtonInstantUpdates.ToolTipText = StringLocalizer.Instance.GetLocalizedString("TurnOn");
                }

            // The related-instance lists and dirty flags are passed in ParentInstances order,
            // index for index.
            m_ecGridController.OnInstantUpdatesClick(toolStripButtonInstantUpdates.Checked, m_instanceData.AllInstances, m_instanceData.ParentInstanceIsDirty );
            }

        #endregion


        #region IECPresentationFilter Members

        PresentationFilterReturnValue IECPresentationFilter.FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
            {
            // The property pane's filter queries are forwarded unchanged to the grid controller.
            return m_ecGridController.FilterProperty(requestor, controlType, propertyEnabler, category, stateFileName, propertyValue, instanceListSet);
            }

        #endregion
        /// <summary>
        /// Event arguments passed to listener of the ShowHideProperties event
        /// </summary>
        public class ShowHidePropertiesEventArgs : EventArgs
            {
            /// <summary>
            /// Set only through the internal constructor, so only this control raises the event
            /// with these values.
            /// </summary>
            private bool m_show;
            private int m_propertyPaneWidth;


            /// <summary>
            /// ShowHidePropertiesEventArgs constructor
            /// </summary>
            internal ShowHidePropertiesEventArgs(bool show, int propertyPaneWidth)
                {
                m_show = show;
                m_propertyPaneWidth = propertyPaneWidth;
                }

            /// <summary>
            /// True if we are showing the property pane, false if we are hiding it.
            /// </summary>
            public bool Show
                {
                get { return m_show; }
                }

            /// <summary>
            /// Width of the property pane.
            /// </summary>
            public int PropetyPaneWidth
                {
                get { return m_propertyPaneWidth; }
                }
            }

        /// <summary>
        /// Event arguments passed to listener of the ActivateDeactivateRule event
        /// </summary>
        public class ActivateDeactivateRuleEventArgs : EventArgs
            {
            /// <summary>
            /// Holds the state the controller returned when the rule button was clicked.
            /// </summary>
            private bool m_active;

            /// <summary>
            /// ActivateDeactivateRuleEventArgs constructor
            /// </summary>
            internal ActivateDeactivateRuleEventArgs(bool active)
                {
                m_active = active;
                }

            /// <summary>
            /// True if the rule is active, false if it is inactive.
            /// </summary>
            public bool Active
                {
                get { return m_active; }
                }
            }

        /// <summary>
        /// Event arguments passed to listener of the BeforeGridUpdate event
        /// </summary>
        public class BeforeGridUpdateEventArgs : EventArgs
            {
            /// <summary>
            /// Starts false. Any listener may set it, and OnReloadTimerTick checks it after all
            /// listeners have run.
            /// </summary>
            private bool m_cancel;

            /// <summary>
            /// BeforeGridUpdateEventArgs 
            /// </summary>
            internal BeforeGridUpdateEventArgs()
                {

                }

            /// <summary>
            /// True if listeners are cancelling the grid update, otherwise false..
            /// </summary>
            public bool Cancel
                {
                get { return m_cancel; }
                set { m_cancel = value; }
                }
            }

        #region InstanceData

        /// <summary>
        /// A struct that holds four reference-type lists, so copies share the same lists. Add,
        /// Clear, RemoveAt and Remove keep the lists the same length, with entry i of each
        /// describing the same parent.
        /// </summary>
        internal struct InstanceData
            {
            internal IList<IECInstance> ParentInstances;
            internal IList<string> ParentInstanceIDs;
            internal IList<ECInstanceList> AllInstances;
            internal IList<bool> ParentInstanceIsDirty;

            /// <summary>
            /// Creates the four empty lists. A default InstanceData would leave them null, so every
            /// instance in this control is made through this constructor.
            /// </summary>
            internal InstanceData(bool initAll)
                {
                ParentInstances = new List<IECInstance>();
                ParentInstanceIDs = new List<string>();
                AllInstances = new List<ECInstanceList>();
                ParentInstanceIsDirty = new List<bool>();
                }

            internal void Add(IECInstance parentInstance, ECInstanceList allInstances)
                {
                ParentInstances.Add(parentInstance);
                // The dirty flag starts false and is set by OnGridCellEndEdit after an edit in
                // that parent's row.
                ParentInstanceIDs.Add(parentInstance.InstanceId);
                AllInstances.Add(allInstances);
                ParentInstanceIsDirty.Add(false);
                }


            internal void Clear()
                {
                ParentInstances.Clear();
                ParentInstanceIDs.Clear();
                AllInstances.Clear();
                ParentInstanceIsDirty.Clear();
                }

            /// <summary>
            /// Matches by InstanceId, unlike Remove, which matches by the instance itself.
            /// </summary>
            internal bool Contains(IECInstance parentInstance)
                {
                if (ParentInstanceIDs.Contains(parentInstance.InstanceId))
                    {
                    return true;
                    }

                return false;
                }

            internal void RemoveAt(int index)
                {
                ParentInstances.RemoveAt(index);
                ParentInstanceIDs.RemoveAt(index);
                AllInstances.RemoveAt(index);
                ParentInstanceIsDirty.RemoveAt(index);
                }

            /// <summary>
            /// Looks the instance up with IndexOf and does nothing when it is absent.
            /// </summary>
            internal void Remove(IECInstance parentInstance)
                {
                int index = ParentInstances.IndexOf(parentInstance);
                if (index > -1)
                    {
                    ParentInstances.RemoveAt(index);
                    ParentInstanceIDs.RemoveAt(index);
                    AllInstances.RemoveAt(index);
                    ParentInstanceIsDirty.RemoveAt(index);
                    }
                }

            }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the context menu strip; Dispose checks it before tearing down the grid chain.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuCopyItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuPasteItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuDelete;

        private Panel panelControl;
        private ToolStrip toolStripButtons;
        private ToolStripButton toolStripButtonNew;
        private ToolStripButton toolStripButtonDelete;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private Splitter splitterGridProperties;
        private Panel panelPropertyPane;
        private ToolStripButton toolStripButtonShowHideProperties;
        private Panel panelGrid;
        private ToolStripButton toolStripButtonInteractiveSelection;
        private ToolStripButton toolStripButtonInstantUpdates;
        private Label labelNoItems;
        private Label lblNoProperties;
        private ToolStripButton toolStripButtonActivateDeactivateRule;

        /// <summary>
        /// panelControl holds the toolbar and the grid panel, and the splitter and property pane
        /// sit to its right. Controls are added in the order pane, splitter, then panelControl.
        /// WinForms docks in reverse order of addition, so panelControl takes the left edge first,
        /// the splitter docks beside it and the pane fills what is left. The instant-updates button
        /// starts checked, with CheckOnClick.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCopyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuPasteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.panelControl = new System.Windows.Forms.Panel();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.labelNoItems = new System.Windows.Forms.Label();
            this.toolStripButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInteractiveSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInstantUpdates = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShowHideProperties = new System.Windows.Forms.ToolStripButton();
            this.splitterGridProperties = new System.Windows.Forms.Splitter();
            this.panelPropertyPane = new System.Windows.Forms.Panel();
            this.lblNoProperties = new System.Windows.Forms.Label();
            this.toolStripButtonActivateDeactivateRule = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip1.SuspendLayout();
            this.panelControl.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.toolStripButtons.SuspendLayout();
            this.panelPropertyPane.SuspendLayout();
            this.SuspendLayout();

            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newToolStripMenuItem,
                this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(117, 48);

            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.newToolStripMenuItem.Text = "New";

            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.deleteToolStripMenuItem.Text = "Delete";

            this.contextMenuCopyItem.Name = "contextMenuCopyItem";
            this.contextMenuCopyItem.Size = new System.Drawing.Size(32, 19);
            this.contextMenuCopyItem.Text = "CopyRows";
            this.contextMenuCopyItem.Click += new System.EventHandler(this.OnContextCopyRowsSelect);

            this.contextMenuPasteItem.Name = "contextMenuPasteItem";
            this.contextMenuPasteItem.Size = new System.Drawing.Size(32, 19);
            this.contextMenuPasteItem.Text = "PasteRows";
            this.contextMenuPasteItem.Click += new System.EventHandler(this.OnContextPasteRowsSelect);

            this.contextMenuDelete.Name = "contextMenuDelete";
            this.contextMenuDelete.Size = new System.Drawing.Size(32, 19);
            this.contextMenuDelete.Text = "Delete";
            this.contextMenuDelete.Click += new System.EventHandler(this.OnContextDeleteSelect);

            this.panelControl.Controls.Add(this.panelGrid);
            this.panelControl.Controls.Add(this.toolStripButtons);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(581, 300);
            this.panelControl.TabIndex = 1;

            this.panelGrid.Controls.Add(this.labelNoItems);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 25);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(581, 275);
            this.panelGrid.TabIndex = 2;

            this.labelNoItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoItems.ForeColor = System.Drawing.Color.Red;
            this.labelNoItems.Location = new System.Drawing.Point(0, 0);
            this.labelNoItems.Name = "labelNoItems";
            this.labelNoItems.Size = new System.Drawing.Size(581, 275);
            this.labelNoItems.TabIndex = 0;
            this.labelNoItems.Text = "No Items To Display";
            this.labelNoItems.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.toolStripButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripButtonNew,
                this.toolStripButtonDelete,
                this.toolStripButtonCopy,
                this.toolStripButtonPaste,
                this.toolStripButtonInteractiveSelection,
                this.toolStripButtonInstantUpdates,
                this.toolStripButtonActivateDeactivateRule,
                this.toolStripButtonShowHideProperties});
            this.toolStripButtons.Location = new System.Drawing.Point(0, 0);
            this.toolStripButtons.Name = "toolStripButtons";
            this.toolStripButtons.Size = new System.Drawing.Size(581, 25);
            this.toolStripButtons.TabIndex = 1;
            this.toolStripButtons.Text = "toolStrip1";

            this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNew.Text = "New";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);

            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDelete.Text = "Delete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);

            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);

            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);

            this.toolStripButtonInteractiveSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInteractiveSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInteractiveSelection.Name = "toolStripButtonInteractiveSelection";
            this.toolStripButtonInteractiveSelection.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonInteractiveSelection.ToolTipText = "Graphic Edit";
            this.toolStripButtonInteractiveSelection.Click += new System.EventHandler(this.toolStripButtonInteractiveSelection_Click);

            this.toolStripButtonInstantUpdates.Checked = true;
            this.toolStripButtonInstantUpdates.CheckOnClick = true;
            this.toolStripButtonInstantUpdates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonInstantUpdates.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInstantUpdates.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInstantUpdates.Name = "toolStripButtonInstantUpdates";
            this.toolStripButtonInstantUpdates.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonInstantUpdates.Text = "toolStripButton1";
            this.toolStripButtonInstantUpdates.Click += new System.EventHandler(this.toolStripButtonInstantUpdates_Click);

            this.toolStripButtonShowHideProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowHideProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonShowHideProperties.Name = "toolStripButtonShowHideProperties";
            this.toolStripButtonShowHideProperties.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonShowHideProperties.Click += new System.EventHandler(this.toolStripButtonShowHideProperties_Click);

            this.splitterGridProperties.Location = new System.Drawing.Point(581, 0);
            this.splitterGridProperties.Name = "splitterGridProperties";
            this.splitterGridProperties.Size = new System.Drawing.Size(3, 300);
            this.splitterGridProperties.TabIndex = 2;
            this.splitterGridProperties.TabStop = false;

            this.panelPropertyPane.Controls.Add(this.lblNoProperties);
            this.panelPropertyPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPropertyPane.Location = new System.Drawing.Point(584, 0);
            this.panelPropertyPane.Name = "panelPropertyPane";
            this.panelPropertyPane.Size = new System.Drawing.Size(320, 300);
            this.panelPropertyPane.TabIndex = 3;

            this.lblNoProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNoProperties.ForeColor = System.Drawing.Color.Red;
            this.lblNoProperties.Location = new System.Drawing.Point(0, 0);
            this.lblNoProperties.Name = "lblNoProperties";
            this.lblNoProperties.Size = new System.Drawing.Size(320, 300);
            this.lblNoProperties.TabIndex = 1;
            this.lblNoProperties.Text = "No Properties To Display";
            this.lblNoProperties.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.toolStripButtonActivateDeactivateRule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonActivateDeactivateRule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonActivateDeactivateRule.Name = "toolStripButtonActivateDeactivate";
            this.toolStripButtonActivateDeactivateRule.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonActivateDeactivateRule.Text = "ActivateDeactivate";
            this.toolStripButtonActivateDeactivateRule.Click += new System.EventHandler(this.toolStripButtonActivateDeactivateRule_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelPropertyPane);
            this.Controls.Add(this.splitterGridProperties);
            this.Controls.Add(this.panelControl);
            this.Name = "ECGridPropertyEditor";
            this.Size = new System.Drawing.Size(904, 300);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelControl.ResumeLayout(false);
            this.panelControl.PerformLayout();
            this.panelGrid.ResumeLayout(false);
            this.toolStripButtons.ResumeLayout(false);
            this.toolStripButtons.PerformLayout();
            this.panelPropertyPane.ResumeLayout(false);
            this.ResumeLayout(false);
            }

        /// <summary>
        /// All is a bit of its own, not the union of the others. With All set, SetToolButtonStates
        /// enables every button and ignores the other flags except ActivateDeactivateRule. Without
        /// All, None hides the toolbar.
        /// </summary>
        [Flags]
        public enum ToolButtonFlags
            {
            All = 0x01,
            None = 0x02,
            Add = 0x04,
            Cut = 0x08,
            Copy = 0x10,
            Delete = 0x20,
            InteractiveSelection = 0x40,
            /// <summary>
            /// Enables the instant-updates toggle button.
            /// </summary>
            DelayUpdates = 0x80,
            /// <summary>
            /// Shows the rule button in place of the instant-updates button.
            /// </summary>
            ActivateDeactivateRule = 0x100,
            ShowHideExtendedProperties = 0x200,
            }

        private void SetupPropertyPane(Bentley.ECObjects.UI.IECPresentationFilter presentationFilter, ToolButtonFlags enabledToolButtonFlags)
            {
            // The property pane exists only with ShowHideExtendedProperties or All. Otherwise the
            // splitter and pane are removed, and m_propGrid stays null, which SelectRow checks.
            if ((enabledToolButtonFlags & ToolButtonFlags.ShowHideExtendedProperties) == ToolButtonFlags.ShowHideExtendedProperties ||
                (enabledToolButtonFlags & ToolButtonFlags.All) == ToolButtonFlags.All)
                {
                // The filter given here is this control, whose FilterProperty forwards to the
                // controller.
                m_propGrid = new ECGridCategorizedECControlCollection(this, presentationFilter);

                panelPropertyPane.Controls.Add(m_propGrid);
                m_propGrid.AutoResizeColumns = true;
                m_propGrid.Padding = new System.Windows.Forms.Padding(0, 3, 3, 3);
                m_propGrid.Dock = DockStyle.Fill;
                m_propGrid.Visible = true;

                toolStripButtonShowHideProperties.Visible = true;
                }
            else
                {
                toolStripButtonShowHideProperties.Visible = false;
                Controls.Remove(splitterGridProperties);
                Controls.Remove(panelPropertyPane);
                panelControl.Dock = DockStyle.Fill;
                }
            }

        private void SetupToolbar(ToolButtonFlags enabledToolButtonFlags)
            {
            // Images and tooltips are loaded by resource name each time the toolbar is set up, the
            // context menu items are refreshed too, and then the enabled states are applied.
            toolStripButtonNew.Image = NamedImageManager.Instance.GetImage("New");
            toolStripButtonNew.ToolTipText = StringLocalizer.Instance.GetLocalizedString("AddNew");

            toolStripButtonDelete.Image = NamedImageManager.Instance.GetImage("Delete");
            toolStripButtonDelete.ToolTipText = StringLocalizer.Instance.GetLocalizedString("Delete");

            toolStripButtonCopy.Image = NamedImageManager.Instance.GetImage("ClipboardCopy");
            toolStripButtonCopy.ToolTipText = StringLocalizer.Instance.GetLocalizedString("Copy");

            toolStripButtonPaste.Image = NamedImageManager.Instance.GetImage("ClipboardPaste");
            toolStripButtonPaste.ToolTipText = StringLocalizer.Instance.GetLocalizedString("Paste");

            toolStripButtonInteractiveSelection.Image = NamedImageManager.Instance.GetImage("Interactive");
            toolStripButtonInteractiveSelection.ToolTipText = StringLocalizer.Instance.GetLocalizedString("InteractiveEdit");

            toolStripButtonInstantUpdates.Image = NamedImageManager.Instance.GetImage("On");
            toolStripButtonInstantUpdates.ToolTipText = StringLocalizer.Instance.GetLocalizedString("TurnOff");

            toolStripButtonShowHideProperties.Image = NamedImageManager.Instance.GetImage("HideOptionsHorizontal");
            toolStripButtonShowHideProperties.ToolTipText = StringLocalizer.Instance.GetLocalizedString("ShowHideProperties");


            contextMenuCopyItem.Image = NamedImageManager.Instance.GetImage("ClipboardCopy");
            contextMenuCopyItem.Text = StringLocalizer.Instance.GetLocalizedString("Copy");

            contextMenuPasteItem.Image = NamedImageManager.Instance.GetImage("ClipboardPaste");
            contextMenuPasteItem.Text = StringLocalizer.Instance.GetLocalizedString("Paste");

            contextMenuDelete.Image = NamedImageManager.Instance.GetImage("Delete");
            contextMenuDelete.Text = StringLocalizer.Instance.GetLocalizedString("Delete");

            // Right alignment keeps the show/hide properties button at the far end of the strip.
            toolStripButtonShowHideProperties.Alignment = ToolStripItemAlignment.Right;

            SetToolButtonStates(enabledToolButtonFlags);
            }


        private void SetToolButtonStates(ToolButtonFlags enabledToolButtonFlags)
            {
            // With All, every button is enabled except Paste while nothing has been copied, and in
            // that case the context menu paste item is disabled too.
            if ((enabledToolButtonFlags & ToolButtonFlags.All) == ToolButtonFlags.All)
                {
                foreach (ToolStripItem item in toolStripButtons.Items)
                    {
                    if (item == toolStripButtonPaste && m_copiedObjects == null)
                        {
                        item.Enabled = false;
                        contextMenuPasteItem.Enabled = false;   
                        }
                    else
                        item.Enabled = true;
                    }
                }
            else
                {
                // Without All, each button follows its own flag, and Copy and Paste share one
                // result, so either Cut or Copy enables both. For Add | Delete, only New and
                // Delete are enabled.
                toolStripButtonNew.Enabled = (enabledToolButtonFlags & ToolButtonFlags.Add) == ToolButtonFlags.Add;
                toolStripButtonPaste.Enabled = toolStripButtonCopy.Enabled = ((enabledToolButtonFlags & ToolButtonFlags.Cut) == ToolButtonFlags.Cut ||
                                                                            (enabledToolButtonFlags & ToolButtonFlags.Copy) == ToolButtonFlags.Copy);
                toolStripButtonDelete.Enabled = ((enabledToolButtonFlags & ToolButtonFlags.Delete) == ToolButtonFlags.Delete);
                toolStripButtonInteractiveSelection.Enabled = (enabledToolButtonFlags & ToolButtonFlags.InteractiveSelection) == ToolButtonFlags.InteractiveSelection;
                toolStripButtonInstantUpdates.Enabled = (enabledToolButtonFlags & ToolButtonFlags.DelayUpdates) == ToolButtonFlags.DelayUpdates;
                toolStripButtonShowHideProperties.Enabled = (enabledToolButtonFlags & ToolButtonFlags.ShowHideExtendedProperties) == ToolButtonFlags.ShowHideExtendedProperties;
            
                // None hides the whole toolbar.
                if ((enabledToolButtonFlags & ToolButtonFlags.None) == ToolButtonFlags.None)
                    toolStripButtons.Visible = false;
                }

                // Checked whether or not All is set; it swaps the instant-updates button for the
                // rule button.
                if ((enabledToolButtonFlags & ToolButtonFlags.ActivateDeactivateRule) == ToolButtonFlags.ActivateDeactivateRule)
                    {
                    toolStripButtonInstantUpdates.Visible = false;
                    toolStripButtonActivateDeactivateRule.Visible = true;
                    }
                }

        private Image GetImage(string imageName)
            {
            // Loads an icon from an embedded resource under the Images namespace and converts it
            // to a bitmap. GetManifestResourceStream returns null for an unknown name.
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream s = asm.GetManifestResourceStream("Bentley.Civil.UI.Controls.Images." + imageName);

            return new Icon(s).ToBitmap();
            }

        private void SetupGrid(object ecObject)
            {
            // Builds the column definitions from the classes the controller returns for the first
            // item, then creates the grid chain if none exists.
            this.Text = "Property Table Editor";

            // A fresh content group is built on each call, but only the call that also creates the
            // grid hands it to the adapter.
            m_contentGroup = new ContentGroup();
            m_contentGroup.FieldDisplayInfos = new List<FieldDisplayInfo>();

            
            IList<IECClass> ecClasses = new List<IECClass>();
            ECInstanceList ecInstanceList;
            IECInstance instance = m_ecGridController.GetPropertiesForECGrid(ecObject, ecClasses, out ecInstanceList);

            // The related instances are wrapped in a list set so the controller's
            // ShouldDisplayProperty sees them as context.
            ECInstanceListSet instanceListSet = new ECInstanceListSet();
            instanceListSet.Add(ecInstanceList);

            bool doAdd = false;

            foreach (IECClass ecClass in ecClasses)
                {
                IECRelationshipClass ecRelationship = ecClass as IECRelationshipClass;
                // An ordinary class adds each of its properties as a column bound to that
                // property.
                if (ecRelationship == null)
                    { 
                    // Watch Out: we are assuming the first one is the one to modify in AddItem.
                    foreach (IECProperty ecProperty in ecClass)
                        {
                        // A non-empty name filter skips properties not listed; null or empty shows
                        // them all.
                        if (m_propertyNamesToDisplay != null && m_propertyNamesToDisplay.Count > 0)
                            {
                            if (m_propertyNamesToDisplay.Contains(ecProperty.Name) == false)
                                continue;
                            }

                        // doAdd is reset for each property and cleared when any of its custom
                        // attributes has the same class name as the hide class.
                        doAdd = true;

                        IECInstance[] customAttributes = ecProperty.GetCustomAttributes();
                        foreach (IECInstance customAttribute in customAttributes)
                            {
                            if (customAttribute.ClassDefinition.Name == ECHelper.HidePropertyClass.Name)
                                doAdd = false;
                            }

                        if (doAdd)
                            m_contentGroup.FieldDisplayInfos.Add(new FieldDisplayInfo(ecProperty));
                        }
                    }
                else
                    {
                    // For a relationship class, the columns come from the first target class. If
                    // the related list holds an instance of that class, the controller uses it to
                    // decide each property's visibility and read-only state.
                    IECClass targetClass = ecRelationship.Target.GetClasses()[0].Class;
                    IECInstance targetInstance = null;
                    foreach (IECInstance tmpInstance in ecInstanceList)
                        {
                        if (tmpInstance.ClassDefinition == targetClass)
                            {
                            targetInstance = tmpInstance;
                            break;
                            }
                        }
                     

                    foreach (IECProperty ecProperty in targetClass)
                        {
                        if (m_propertyNamesToDisplay != null && m_propertyNamesToDisplay.Count > 0)
                            {
                            if (m_propertyNamesToDisplay.Contains(ecProperty.Name) == false)
                                continue;
                            }

                        doAdd = true;

                        // Hidden properties are dropped. Without a target instance, every
                        // remaining property is shown editable.
                        if (ECHelper.GetHidden(ecProperty))
                            doAdd = false;

                        PresentationFilterReturnValue returnValue = PresentationFilterReturnValue.ShowEditable;
                        if (targetInstance != null)
                            returnValue = m_ecGridController.ShouldDisplayProperty(targetInstance[ecProperty.Name], instanceListSet);

                        if (doAdd && returnValue != PresentationFilterReturnValue.ShowNoDisplay)
                            {
                            IECPrimitiveType ecPrimType = ecProperty.Type as IECPrimitiveType;
                            // Only primitive-typed properties become columns, typed by their CLR
                            // type.
                            if (ecPrimType != null)
                                {
                                string columnName = ecProperty.Name;
                                string columnLabel = ecProperty.DisplayLabel;
                                bool visible = true;
                                bool isReadOnly = returnValue == PresentationFilterReturnValue.ShowReadOnly;
                                // The column reads through an EC expression of the form
                                // relationship:0:class.property; relationship R, class T and
                                // property P give R:0:T.P.
                                FieldDisplayInfo fieldDisplayInfo = new FieldDisplayInfo(columnName, columnLabel, visible, isReadOnly, ecRelationship.Name + ":0:" + targetClass.Name + "." + ecProperty.Name, PresentationConstants.ACCESSORSYNTAX_ECEXPRESSION, ecPrimType.NativeCLRType);
                                m_contentGroup.FieldDisplayInfos.Add(fieldDisplayInfo);
                                }
                            }
                        }
                    }
                }

            // The grid and its adapter chain are built only while m_ecGrid is null. ClearItems and
            // DeleteEntries set it back to null, so the next call builds them again.
            if (m_ecGrid == null)
                {
                m_ecGrid = new Bentley.EC.Controls.ECGridControl();
                // Editing starts only through this control's BeginEdit calls: on cell click, on
                // Tab, and when a reload restores the current cell.
                m_ecGrid.Grid.EditMode = DataGridViewEditMode.EditProgrammatically;
                m_ecGrid.Dock = DockStyle.Fill;
                m_ecGrid.Grid.RowHeadersVisible = false;

                m_ecGrid.Grid.PreviewKeyDown += new PreviewKeyDownEventHandler(Grid_PreviewKeyDown);
                m_ecGrid.Grid.KeyUp += new KeyEventHandler(Grid_KeyUp);
                m_ecGrid.Grid.RowEnter += new DataGridViewCellEventHandler(OnRowEnter);
                m_ecGrid.Grid.CellClick += new DataGridViewCellEventHandler(OnGridCellClick);
                m_ecGrid.Grid.CellEndEdit += new DataGridViewCellEventHandler(OnGridCellEndEdit);

                // The adapter reads its rows from the current InstanceData's ParentInstances list,
                // which AddItem fills after this call returns.
                m_adapter = new InMemoryContentModelAdapter(m_contentGroup, m_ecGridController.GetECSession(), -1, m_instanceData.ParentInstances);
                m_observer = ContentModelObserverGrid.Observe(m_adapter, m_ecGrid);
                m_controller = ContentModelControllerGrid.Control(m_observer, true);

                panelGrid.Controls.Add(m_ecGrid);

                // Cell context menus pass through OnCellMenuRequested, which swaps in this
                // control's copy, paste and delete items.
                m_controller.CellMenuRequested += new EventHandler<MenuEventArgs>(OnCellMenuRequested);

                labelNoItems.Visible = false;
                }
                           

            }
        #endregion
        }
    }
