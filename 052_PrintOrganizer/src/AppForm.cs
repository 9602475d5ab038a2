/*
 * Builds and runs the main window of the print organizer. It holds a tree view and a list view of
 * print definitions, a status list box, menus, a toolbar, a status bar and a column-header menu,
 * and it routes commands to the tree view, the list view or the DocumentManager singleton. The
 * m_activeView field picks which view the Edit, toolbar and print commands act on, and each menu's
 * opening handler asks those same objects which items to enable. The constructor must run
 * InitializeComponent, CreateAdditionalComponents and LayoutComponents in that order. Window
 * bounds, bar visibility and recent files are read on Load and written on Closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.Print;
using Bentley.UI.Drawing;
using Bentley.Print;
using Bentley.Windowing;
using Bentley.UI.Controls.WinForms;

using BentleyStrc = System.Runtime.InteropServices;

namespace PrintOrganizer
{
    /// <summary>
    /// Form class for Print Organizer application window.
    /// </summary>
    /// 
    class AppForm : Bentley.MicroStation.WinForms.Adapter
    {
        #region Class Specific Data Members

        /// <summary>
        /// Runtime tree view, built in CreateAdditionalComponents and placed on the form by
        /// LayoutComponents, where it takes the slot of designer_treeView. Edit, Move, Properties
        /// and toolbar commands go to it while m_activeView refers to it, and the tree context menu
        /// commands always go to it.
        /// </summary>
        private AppTreeView m_treeView;
        /// <summary>
        /// Runtime list view, built like the tree view but configured from the designer_listView
        /// resources. Select All, the List/Details mode, View All Files, Show In Groups and the
        /// column commands always go to it; the other Edit commands go to it when m_activeView is
        /// not the tree view.
        /// </summary>
        private AppListView m_listView;
        /// <summary>
        /// Wraps the designer list box m_listboxCtl and the horizontal splitter. The form only asks
        /// it to initialize and to delete its contents, which happens from ClearStatusMessages and
        /// from a double-click on the list box.
        /// </summary>
        private AppStatusWindow m_statusWindow;

        /// <summary>
        /// Read only by ViewMenuOpening: while it is false, the View &gt; Status Messages item is
        /// hidden each time the View menu opens. It starts false.
        /// </summary>
        private bool m_showStatusWindow = false;
        /// <summary>
        /// When true, assignments through the ActiveView setter are dropped and m_activeView keeps
        /// its current view; reading ActiveView is not affected.
        /// </summary>
        private bool m_ignoreActiveViewUpdates;
        /// <summary>
        /// Holds the view that commands target, either m_treeView or m_listView, typed as Object so
        /// handlers test it with is. The constructor sets it to the tree view. Handlers built on
        /// if/else treat anything that is not an AppTreeView, null included, as the list view,
        /// while the Delete, Move, Reverse and Properties handlers do nothing when it is neither
        /// type.
        /// </summary>
        private Object m_activeView;
        /// <summary>
        /// Records whether AttachFormToMicroStation has attached the form, so repeated ShowForm
        /// calls attach only once and DetachFormFromMicroStation acts only after an attach.
        /// </summary>
        private bool m_attachedToMicroStation = false;

        /// <summary>
        /// Column show/hide dialog bound to m_listView. It is created in the constructor and
        /// created again on demand by the two handlers that open it if it is null. The header
        /// context menu asks it for the custom column list, the names to leave out of the menu and
        /// the names to show disabled.
        /// </summary>
        private ColumnsDialog m_ShowHideDialog;

        #endregion

        #region Events

        // Event that will be raised when Print Organizer is closing.
        public EventHandler FormIsClosing;

        // Event that will be raised when Print Organizer tooltoolbar button is clicked.
        public EventHandler ToolbarItemClickedEvent;
        
        // Event that will be raised when Print Organizer menu item is clicked.
        public EventHandler MenuItemClickedEvent;

        #endregion

        #region Public Data Members

        public DataObject MstnDropData;

        #endregion


        // List to store dropped object info.
        //
        private List<DropObject> m_droppedObjectList;


        // List holding recent files.
        //
        private RecentFileList m_recentFileList;

        // Current location of form's left top corner. This is updated whenever
        // form is moved, provided form is not minimized. This information is
        // stored in keytab.
        //
        private Point m_currentLocation;

        // Current size of the form. This is updated when form's size is changed,
        // provided form is not minimized. This informaution is stored in keytab.
        //
        private Size m_currentSize;

        /// <summary>
        /// Implements class constructor.
        /// </summary>
        /// 
        public AppForm()
        {
            // Must come first: it creates the designer controls, such as the list box, splitters,
            // image lists, context menus and strips, that CreateAdditionalComponents, SetMSIcons
            // and LayoutComponents reference. Without it those fields are still null when the next
            // steps run.
            InitializeComponent();

            // These need to be created before LayoutComponents is called
            CreateAdditionalComponents();
            
            // Icons are replaced only in graphics mode; otherwise the toolbar, menus and image
            // lists keep the images loaded from the form's resources by InitializeComponent.
            if (App.IsRunningInMstnGraphicsMode)
                SetMSIcons();

            // Replaces the designer controls with the runtime views by clearing and refilling the
            // control collection, so it has to follow CreateAdditionalComponents.
            LayoutComponents();

            if (App.IsRunningInMstnGraphicsMode)
            {
                // Attaches the form to the host as a top-level window, passing false, and then
                // registers the help file and topic for the form. This call does not set
                // m_attachedToMicroStation, so the first ShowForm in graphics mode still runs the
                // attach inside AttachFormToMicroStation.
                AttachAsTopLevelForm(App.GetInstance(), false);
                SetHelpInfo(Utilities.GetChmFile(), "PrintOrganizerAppForm");
            }

            // Hide the recent file menu item.

            int fileMenuRecentFileIndex = m_menuFile.DropDownItems.IndexOf(m_menuItemFileRecentFile);
            // The Recent File item stays in the menu only as a position marker.
            // UpdateFileMenuWithRecentFileList inserts entries after it, and
            // RemoveRecentFileMenuItems deletes whatever lies between it and
            // m_menuItemFileRecentFileSeparator, so it is hidden rather than removed.
            m_menuFile.DropDownItems[fileMenuRecentFileIndex].Visible = false;

            // Initialize window objects.
            //
            m_statusWindow.Initialize();
            // Each view is initialized only after LayoutComponents has parented it on the form;
            // the status window is initialized first.
            m_listView.Initialize();
            m_treeView.Initialize();

            // Give focus to tree view.
            //
            m_treeView.Focus();
            // Commands start out aimed at the tree view. After this, m_activeView changes only
            // through the ActiveView setter, and only while IgnoreActiveViewUpdates is false.
            m_activeView = m_treeView;

            //Initialize the ShowHide column list.
            m_ShowHideDialog = new ColumnsDialog(m_listView);
            // Must follow the ColumnsDialog creation on the line above, because
            // PopulateHeaderContextMenu clears the header menu and returns with it empty when
            // m_ShowHideDialog is null. The menu is rebuilt again each time it opens.
            PopulateHeaderContextMenu(m_lvHeaderContextMenuStrip);

            //Initialize the drop object list.
            m_droppedObjectList = new List<DropObject>();

            //Reset the foundation preferences from config options
            //
            App.PrintManager.GetFoundationPreferences().ResetFromConfigVars();

            // Tooltip only; a click on this label opens printer setup through
            // StatusStripPrinterLabelClick.
            m_statusStripLabelPrinter.ToolTipText = LocalizableStrings.TOOLTIP_OpenPrinterSetup;
        }

        /// <summary>
        /// Gets the Provider Manager object.
        /// </summary>
        /// 
        private ProviderManager ProviderManager
        {
            // Fetches the singleton on every access instead of caching it in a field.
            get { return PrintOrganizer.ProviderManager.GetInstance(); }
        }

        /// <summary>
        /// Gets the Document Manager object.
        /// </summary>
        /// 
        private DocumentManager DocumentManager
        {
            // Same pattern as ProviderManager. Inside this class the name DocumentManager resolves
            // to this property, so every document command and every enable check made when a menu
            // opens goes through GetInstance.
            get { return PrintOrganizer.DocumentManager.GetInstance(); }
        }

        /// <summary>
        /// Sets up additional components to be contained in this form. This 
        /// includes all classes derived from Control class, menu and tool bars.
        ///
        /// These components are initialized variables declared outside this method.
        /// </summary>
        /// 
        private void CreateAdditionalComponents()
        {
            // Resource manager for AppForm's own resources. The runtime views borrow the property
            // sets stored for the designer controls under the keys designer_listView and
            // designer_treeView, so they receive the values the designer saved for those controls.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppForm));

            // Status window.
            //
            m_statusWindow = new AppStatusWindow(this, m_listboxCtl, m_horizSplitter);

            // List view.
            //
            m_listView = new AppListView(this);
            
            this.m_listView.Name = "m_listView";
            // The stored designer properties are applied first, and the explicit settings below
            // run afterwards, so for any property set in both places the value below wins.
            resources.ApplyResources(this.m_listView, "designer_listView");

            this.m_listView.AllowColumnReorder = true;
            this.m_listView.AllowDrop = true;
            this.m_listView.AutoArrange = false;
            this.m_listView.FullRowSelect = true;
            // HideSelection false keeps the selected rows highlighted while focus is in the tree
            // view or a menu, and FullRowSelect lets a click anywhere on a Details row select the
            // whole item.
            this.m_listView.HideSelection = false;
            this.m_listView.LabelEdit = true;
            // The image lists come from the designer. In graphics mode SetMSIcons later overwrites
            // their first slots and appends the flex definition image to each.
            this.m_listView.LargeImageList = m_lvImageListLarge;
            this.m_listView.SmallImageList = m_lvImageListSmall;
            this.m_listView.UseCompatibleStateImageBehavior = false;
            // Details is the starting mode. The View menu and the toolbar drop-down switch modes
            // through OnItemListView and OnItemDetailsView, and the Show/Hide Columns item is
            // disabled while the view is in List mode.
            this.m_listView.View = System.Windows.Forms.View.Details;
            
            // The drag, click, label-edit and column events are handled by methods of the list
            // view itself; the form only wires them up, so the behaviour for these events lives in
            // AppListView.
            this.m_listView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(m_listView.listView_ItemDrag);
            this.m_listView.DragEnter += new System.Windows.Forms.DragEventHandler(m_listView.listView_DragEnter);
            this.m_listView.DragOver += new System.Windows.Forms.DragEventHandler(m_listView.listView_DragOver);
            this.m_listView.DragDrop += new System.Windows.Forms.DragEventHandler(m_listView.listView_DragDrop);
            this.m_listView.DragLeave += new System.EventHandler(m_listView.listView_DragLeave);
            this.m_listView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(m_listView.listView_QueryContinueDrag);
            this.m_listView.Click += new System.EventHandler(m_listView.listView_Click);
            this.m_listView.DoubleClick += new System.EventHandler(m_listView.listView_DoubleClick);
            this.m_listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(m_listView.listview_ColumnClick);
            this.m_listView.Enter += new System.EventHandler(m_listView.listView_Enter);
            this.m_listView.MouseMove += new System.Windows.Forms.MouseEventHandler(m_listView.listView_MouseMove);
            this.m_listView.MouseClick += new System.Windows.Forms.MouseEventHandler(m_listView.listView_MouseClick);
            this.m_listView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(m_listView.listView_ItemSelectionChanged);
            this.m_listView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(m_listView.listView_BeforeLabelEdit);
            this.m_listView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(m_listView.listView_AfterLabelEdit);
            this.m_listView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(m_listView.listView_ColumnWidthChanging);
            this.m_listView.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(m_listView.listView_ColumnReordered);

            // Both the item context menu and the header context menu are handed to the list view;
            // the header menu's items are built in this form by PopulateHeaderContextMenu.
            this.m_listView.SetContextMenu(this.m_lvContextMenuStrip);
            this.m_listView.SetHeaderContextMenu(this.m_lvHeaderContextMenuStrip);
            this.m_listView.MouseDown += new System.Windows.Forms.MouseEventHandler(m_listView.listView_MouseDown);
            this.m_listView.MouseLeave += new System.EventHandler(m_listView.listView_MouseLeave);
            
            // Tree view.
            //
            m_treeView = new AppTreeView(this);
            
            this.m_treeView.Name = "m_treeView";
            // Same resource copying as for the list view, using the designer_treeView key, before
            // the explicit settings below override individual properties.
            resources.ApplyResources(this.m_treeView, "designer_treeView");
            
            this.m_treeView.AllowDrop = true;
            this.m_treeView.HideSelection = false;
            this.m_treeView.ImageList = m_tvImageList;
            this.m_treeView.LabelEdit = true;

            // As with the list view, every tree event handler wired here is a method of
            // AppTreeView.
            this.m_treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(m_treeView.treeView_ItemDrag);
            this.m_treeView.DragEnter += new System.Windows.Forms.DragEventHandler(m_treeView.treeView_DragEnter);
            this.m_treeView.DragOver += new System.Windows.Forms.DragEventHandler(m_treeView.treeView_DragOver);
            this.m_treeView.DragDrop += new System.Windows.Forms.DragEventHandler(m_treeView.treeView_DragDrop);
            this.m_treeView.DragLeave += new System.EventHandler(m_treeView.treeView_DragLeave);
            this.m_treeView.QueryContinueDrag += new QueryContinueDragEventHandler(m_treeView.treeView_QueryContinueDrag);
            this.m_treeView.Enter += new EventHandler(m_treeView.treeView_Enter);
            this.m_treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(m_treeView.treeView_NodeMouseClick);
            this.m_treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(m_treeView.treeView_NodeMouseDoubleClick);
            this.m_treeView.AfterSelect += new TreeViewEventHandler(m_treeView.treeView_AfterSelect);
            this.m_treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(m_treeView.treeView_BeforeLabelEdit);
            this.m_treeView.AfterLabelEdit += new NodeLabelEditEventHandler(m_treeView.treeView_AfterLabelEdit);
            
            // The tree gets only an item context menu; its Opening event is wired to
            // TreeViewContextMenuOpening in InitializeComponent.
            this.m_treeView.SetContextMenu(this.m_tvContextMenuStrip);

            // Office style renderer
            //
            m_mainMenuStrip.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;                
            // The menu bar, the toolbar and both item context menus share one renderer instance so
            // they draw in the same style; the column-header context menu keeps the default
            // renderer.
            m_tvContextMenuStrip.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;                
            m_lvContextMenuStrip.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;                
            m_mainToolbarStrip.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;
        }

        /// <summary>
        /// Activates all components contained in this form.
        /// </summary>
        /// 
        private void LayoutComponents()
        {
            // Clearing removes everything InitializeComponent added, including designer_treeView
            // and designer_listView, which are not added back; the runtime views take their places
            // in the same order.
            Controls.Clear();

            // The add order drives docking. WinForms docks controls starting from the last one
            // added, so the menu strip, status strip and toolbar claim the outer edges first, then
            // the list box, splitters and tree view, and the list view, added first, is laid out
            // last in the space that remains.
            Controls.Add(m_listView);
            Controls.Add(m_vertSplitter);
            Controls.Add(m_treeView);
            Controls.Add(m_horizSplitter);
            Controls.Add(m_listboxCtl);
            Controls.Add(m_mainToolbarStrip);
            Controls.Add(m_mainStatusBarStrip);
            Controls.Add(m_mainMenuStrip);
            
            // ResumeLayout(false) followed by PerformLayout runs one layout pass per strip and
            // then one for the whole form, now that the final control set is in place.
            m_mainMenuStrip.ResumeLayout(false);
            m_mainMenuStrip.PerformLayout();
            m_mainStatusBarStrip.ResumeLayout(false);
            m_mainStatusBarStrip.PerformLayout();
            m_mainToolbarStrip.ResumeLayout(false);
            m_mainToolbarStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Load icons from the icon file if the application is running inside
        /// the editor. Besides, toolbar's height need to be adjusted accordingly.
        /// </summary>
        /// 
        private void SetMSIcons()
        {
            int width  = Bentley.Internal.MicroStation.Session.Instance.PreferredIconWidth;        
            int height = Bentley.Internal.MicroStation.Session.Instance.PreferredIconHeight;
            // The toolbar scaling size is square and is built from the preferred height, so a
            // preferred height of 24 gives toolbar images of 24 by 24 and, on the lines below, a
            // toolbar 24 pixels high.
            Size imageScalingSize = new Size(height, height);
            // The status bar, tree, small list and menu images use this fixed 16 by 16 size, and
            // the large list icons use 32 by 32, whatever size the session prefers.
            Size toolBarItemSize  = new Size(16, 16);
            Size largeToolBarItemSize = new Size(32, 32);

            m_mainToolbarStrip.ImageScalingSize = imageScalingSize;
            int toolBarWidth = m_mainToolbarStrip.Size.Width;
            // Only the toolbar height changes; its current width is kept.
            m_mainToolbarStrip.Size = new Size(toolBarWidth, height);

            // Each toolbar image is looked up by name at the scaled size and replaces the image
            // set from resources; the same name is reused for a menu item and its matching button,
            // at different sizes.
            m_mainToolStripItemNew.Image             = Utilities.GetNamedImage("New", imageScalingSize);
            m_mainToolStripItemOpen.Image            = Utilities.GetNamedImage("FileOpen", imageScalingSize);
            m_mainToolStripItemSave.Image            = Utilities.GetNamedImage("Save", imageScalingSize);
            m_mainToolStripItemPrint.Image           = Utilities.GetNamedImage("Printer", imageScalingSize);
            m_mainToolStripItemPrintPreview.Image    = Utilities.GetNamedImage("PrintPreview", imageScalingSize);
            m_mainToolStripItemCreatePDF.Image       = Utilities.GetNamedImage("CreatePDF", imageScalingSize);
            m_mainToolStripItemAddFiles.Image        = Utilities.GetNamedImage("AddEntries", imageScalingSize);
            m_mainToolStripItemAddFolder.Image       = Utilities.GetNamedImage("NewFolder", imageScalingSize);
            m_mainToolStripItemDelete.Image          = Utilities.GetNamedImage("Delete", imageScalingSize);
            m_mainToolStripItemProperties.Image      = Utilities.GetNamedImage("Properties", imageScalingSize);
            m_mainToolStripItemMoveUp.Image          = Utilities.GetNamedImage("UpItem", imageScalingSize);
            m_mainToolStripItemMoveToTop.Image       = Utilities.GetNamedImage("FirstItem", imageScalingSize);
            m_mainToolStripItemMoveDown.Image        = Utilities.GetNamedImage("DownItem", imageScalingSize);
            m_mainToolStripItemMoveToBottom.Image    = Utilities.GetNamedImage("LastItem", imageScalingSize);
            m_mainToolStripItemBrowseUp.Image        = Utilities.GetNamedImage("FolderUp", imageScalingSize);
            m_mainToolStripItemListViewModeBtn.Image = Utilities.GetNamedImage("ViewMode", imageScalingSize);
            
            m_statusStripLabelPrinter.Image = Utilities.GetNamedImage("Printer", toolBarItemSize);
            m_statusStripLabelReadOnly.Image = Utilities.GetNamedImage("ReadOnly", toolBarItemSize);

            // Slots 0 to 2 are overwritten in place, so the indexes already used for closed
            // folders, open folders and print definitions keep their meaning. The flex definition
            // image is appended after whatever images the list already holds.
            m_tvImageList.Images[0] = Utilities.GetNamedImage("FolderClosed", toolBarItemSize);
            m_tvImageList.Images[1] = Utilities.GetNamedImage("FolderOpen", toolBarItemSize);
            m_tvImageList.Images[2] = Utilities.GetNamedImage("PrintDefinition", toolBarItemSize);
            m_tvImageList.Images.Add(Utilities.GetNamedImage("FlexPrintDefinition", toolBarItemSize));

            // Same pattern for the small and large list images: slot 0 becomes the closed folder
            // and slot 1 a print definition, and the flex image is appended at the end.
            m_lvImageListSmall.Images[0] = Utilities.GetNamedImage("FolderClosed", toolBarItemSize);
            m_lvImageListSmall.Images[1] = Utilities.GetNamedImage("PrintDefinition", toolBarItemSize);
            m_lvImageListSmall.Images.Add(Utilities.GetNamedImage("FlexPrintDefinition", toolBarItemSize));

            m_lvImageListLarge.Images[0] = Utilities.GetNamedImage("FolderClosed", largeToolBarItemSize);
            m_lvImageListLarge.Images[1] = Utilities.GetNamedImage("PrintDefinition", largeToolBarItemSize);
            m_lvImageListLarge.Images.Add(Utilities.GetNamedImage("FlexPrintDefinition", largeToolBarItemSize));

            // Menu items get fixed 16 by 16 images; the multi-kind Properties item reuses the
            // Properties image.
            m_menuItemFileNew.Image = Utilities.GetNamedImage("New", toolBarItemSize);
            m_menuItemFileOpen.Image = Utilities.GetNamedImage("FileOpen", toolBarItemSize);
            m_menuItemFileSave.Image = Utilities.GetNamedImage("Save", toolBarItemSize);
            m_menuItemFileAddFiles.Image = Utilities.GetNamedImage("AddEntries", toolBarItemSize);
            m_menuItemFileAddFolder.Image = Utilities.GetNamedImage("NewFolder", toolBarItemSize);
            m_menuItemFilePrint.Image = Utilities.GetNamedImage("Printer", toolBarItemSize);
            m_menuItemFilePrintPreview.Image = Utilities.GetNamedImage("PrintPreview", toolBarItemSize);
            m_menuItemEditProperties.Image = Utilities.GetNamedImage("Properties", toolBarItemSize);
            m_menuItemEditPropertiesMulti.Image = Utilities.GetNamedImage("Properties", toolBarItemSize);
            m_menuItemEditDelete.Image = Utilities.GetNamedImage("Delete", toolBarItemSize);
            m_menuItemEditMoveDown.Image = Utilities.GetNamedImage("DownItem", toolBarItemSize);
            m_menuItemEditMoveToBottom.Image = Utilities.GetNamedImage("LastItem", toolBarItemSize);
            m_menuItemEditMoveToTop.Image = Utilities.GetNamedImage("FirstItem", toolBarItemSize);
            m_menuItemEditMoveUp.Image = Utilities.GetNamedImage("UpItem", toolBarItemSize);
        }

        /// <summary>
        /// Ignore UpdateState call to the active view?
        /// </summary>
        public bool IgnoreActiveViewUpdates
        {
            get { return m_ignoreActiveViewUpdates; }
            set { m_ignoreActiveViewUpdates = value; }
        }

        /// <summary>
        /// Gets or sets the current active view.
        /// </summary>
        /// 
        public Object ActiveView
        {
            get { return m_activeView; }
            set
            {
                // The assignment is dropped while IgnoreActiveViewUpdates is true. For example,
                // with the flag set, assigning the list view leaves the tree view as the target of
                // the Edit, print and toolbar commands.
                if (true != m_ignoreActiveViewUpdates)
                    m_activeView = value;
            }
        }

        /// <summary>
        /// Gets the List to store dropped object info.
        /// </summary>
        /// 
        public List<DropObject> DroppedObjectList
        {
            // Returns the list created in the constructor itself, not a copy, so callers add and
            // remove drop entries directly in it.
            get { return m_droppedObjectList; } 
        }

        /// <summary>
        /// Overrides the OnLoad method of form.
        /// </summary>
        ///
        /// <param name="e">
        /// A form event argument.
        /// </param>
        /// 
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Overrides the OnVisibleChanged method of form.
        /// </summary>
        ///
        /// <param name="e">
        /// A form event argument.
        /// </param>
        /// 
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Overrides the OnPaint method of form.
        /// </summary>
        ///
        /// <param name="paintEventArgs">
        /// A paint event argument.
        /// </param>
        /// 
        protected override void OnPaint(PaintEventArgs paintEventArgs)
        {
            base.OnPaint(paintEventArgs);
        }

        /// <summary>
        /// Overrides the OnClosing method of form.
        /// </summary>
        ///
        /// <param name="cancelEventArgs">
        /// A cancel event argument.
        /// </param>
        /// 
        protected override void OnClosing(System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            // Only forwards to the base class; the closing work is done in Form_Closing, which is
            // wired to the FormClosing event.
            base.OnClosing(cancelEventArgs);
        }

        /// <summary>
        /// Saves the current form bounds, size and position to the keytab.
        /// </summary>
        private void SaveFormSizeToPeristentSettings()
        {
            // Stores a description of the current monitor setup next to the window bounds, so
            // UpdateFormSizeFromPeristentSettings restores the bounds only when the monitor setup
            // is identical.
            App app = App.GetInstance();

            Screen[] screenArray = Screen.AllScreens;
            // GetLength(0) on the one-dimensional screen array is simply its element count.
            int screenCount = screenArray.GetLength(0);

            // Update number of screens
            app.PersistentSettings.SetIntValue("NumberOfScreens", screenCount);

            // Update each screen
            for (int i = 0; i < screenCount; i++)
            {
                string key;

                // Bounds
                key = string.Format("Screen{0}_Bounds", i);
                // Rectangle.ToString text is stored under per-index keys. For example, a first
                // screen of 1920 by 1080 pixels writes {X=0,Y=0,Width=1920,Height=1080} under
                // Screen0_Bounds, and its working area, the bounds minus docked bars, under
                // Screen0_WorkingArea.
                app.PersistentSettings.SetStringValue(key, screenArray[i].Bounds.ToString());

                // Working Area
                key = string.Format("Screen{0}_WorkingArea", i);
                app.PersistentSettings.SetStringValue(key, screenArray[i].WorkingArea.ToString());
            }

            // Save form's size, position only if the app form is visible

            if (App.GetInstance().IsFormVisible)
            {
                // The tracked values are saved rather than Size and Location, because the trackers
                // skip updates while the form is minimized. When the form is not visible, the
                // previously saved bounds stay as they were.
                app.PersistentSettings.SetIntValue("AppWindowHeight", m_currentSize.Height);
                app.PersistentSettings.SetIntValue("AppWindowWidth", m_currentSize.Width);
                app.PersistentSettings.SetIntValue("AppWindowLeft", m_currentLocation.X);
                app.PersistentSettings.SetIntValue("AppWindowTop", m_currentLocation.Y);
            }
        }

        /// <summary>
        /// Updates the form size and position from the keytab.
        /// </summary>
        /// 

        private void UpdateFormSizeFromPeristentSettings()
        {
            App app = App.GetInstance();

            Screen[] screenArray = Screen.AllScreens;
            int screenCount = screenArray.GetLength(0);

            // Number of screens
            int iScreenCount = app.PersistentSettings.GetIntValue("NumberOfScreens", -1);
            
            // A missing setting reads as -1, which can never equal the length of the screen array,
            // so on a first run nothing is restored and the form keeps its designer size and
            // position. A change in the number of screens also skips the restore.
            if (iScreenCount != screenCount)
            {
                return;
            }
            else
            {
                // Compare each screen
                for (int i = 0; i < screenCount; i++)
                {
                    string key;
                    
                    // Bounds
                    key = string.Format("Screen{0}_Bounds", i);
                    string tmpBounds = app.PersistentSettings.GetStringValue(key, string.Empty);
                    
                    // Screens are compared by index and as text, ignoring case. Any difference in
                    // one screen's bounds or working area, such as a changed resolution or a moved
                    // taskbar, abandons the restore and leaves the form unchanged.
                    if (string.Compare(tmpBounds, screenArray[i].Bounds.ToString(), true) != 0)
                    {
                        return;
                    }
                    
                    key = string.Format("Screen{0}_WorkingArea", i);
                    string tmpArea = app.PersistentSettings.GetStringValue(key, string.Empty);
                    if (string.Compare(tmpArea, screenArray[i].WorkingArea.ToString(), true) != 0)
                    {
                        return;
                    }
                }
            }
            
            // Each value falls back to the current one if its key is missing. Setting Height,
            // Width, Left and Top one by one raises SizeChanged and LocationChanged, which update
            // the trackers too unless the form is minimized.
            Height = app.PersistentSettings.GetIntValue("AppWindowHeight", Height);
            Width = app.PersistentSettings.GetIntValue("AppWindowWidth", Width);
            Left = app.PersistentSettings.GetIntValue("AppWindowLeft", Left);
            Top = app.PersistentSettings.GetIntValue("AppWindowTop", Top);

            // The trackers are synced explicitly because the change handlers skip updates while
            // the form is minimized.
            m_currentLocation = Location;
            m_currentSize = Size;
        }

        #region Form Event Handling

        private void Form_Load (Object sender, EventArgs e)
        {
            // Create a recent file list and read the contents from the file.
            // 
            m_recentFileList = new RecentFileList(10);
            // Loads the saved entries. The File menu's opening handler reads this list each time
            // the menu opens, and AddToRecentFileList records files into it only once it exists.
            m_recentFileList.ReadList();
            
            //Update form size and location from the persistent settings
            m_currentLocation = Location;
            // The trackers are seeded with the designer bounds first, so
            // SaveFormSizeToPeristentSettings has real values even when the restore below returns
            // early.
            m_currentSize     = Size;
            UpdateFormSizeFromPeristentSettings();
            
            //update toolbar/statuasbar visibility from the persistent settings
            App app = App.GetInstance();
            // The current visibility serves as the default, so a missing setting keeps the
            // designer state. The assignment inside the parentheses sets the strip's Visible and
            // hands the same value to the menu item's Checked, keeping the two in step.
            bool showToolBar = app.PersistentSettings.GetBoolValue("ShowToolbar", m_mainToolbarStrip.Visible);
            m_menuItemViewToolbar.Checked = (m_mainToolbarStrip.Visible = showToolBar);
            bool showStatusBar = app.PersistentSettings.GetBoolValue("ShowStatusBar", m_mainStatusBarStrip.Visible);
            m_menuItemViewStatusBar.Checked = (m_mainStatusBarStrip.Visible = showStatusBar);
        }
        private void Form_LocationChanged(object sender, EventArgs e)
        {
            // A minimized window's Location is not where it should reopen, so only positions taken
            // while the window is normal or maximized are recorded.
            if (WindowState != FormWindowState.Minimized)
            {   // Update current location if the form is not minimized.
                m_currentLocation = Location;
            }
        }
        private void Form_SizeChanged(object sender, EventArgs e)
        {
            // Same rule for size: while the form is minimized, the last size from a normal or
            // maximized state is kept for saving.
            if (WindowState != FormWindowState.Minimized)
            {   // Update current size if the form is not minimized.
                m_currentSize = Size;
            }
        }
        private void Form_Closing (object sender, FormClosingEventArgs e)
        {
            App.Logger.trace("Form.Form_Closing begin");

            //
            // Determine if the close of the MDI child is canceled.
            //
            e.Cancel = false;

            // Store current window size to keytab.
            //
            SaveFormSizeToPeristentSettings();

            //update toolbar/statuasbar visibility into the persistent settings
            App app = App.GetInstance();
            // Bar visibility is saved only while the form is visible, which matches the rule used
            // for the window bounds.
            if (app.IsFormVisible)
            {
                app.PersistentSettings.SetBoolValue("ShowToolbar", m_mainToolbarStrip.Visible);
                app.PersistentSettings.SetBoolValue("ShowStatusBar", m_mainStatusBarStrip.Visible);
            }

            // Store the recent file list to custom preferences file.
            // 
            if (null != m_recentFileList)
            {
                // The recent list is written here, as are the window settings above, even when the
                // close is cancelled further down.
                m_recentFileList.WriteList();
            }

            // Notify listeners that the form is closing.
            //
            if (null != FormIsClosing)
            {
                // Listeners hear about the close before the document is asked to close, so they
                // are notified even when the close is then cancelled.
                FormIsClosing(this, new System.EventArgs());
            }
            // If CloseDocument returns false, the whole close is cancelled and the form stays
            // open. Only when it succeeds are the static custom column list cleared and the form
            // detached from the host.
            if (DocumentManager.CloseDocument())
            {
                ColumnsDialog.ClearCustomColumnList();
                DetachFormFromMicroStation();
            }
            else
            {
                e.Cancel = true;
            }
            App.Logger.trace("Form.Form_Closing end");
        }
        private void Form_Closed(object sender, FormClosedEventArgs e)
        {
            App.Logger.trace("Form.Form_Closed begin");
            // Runs only after a close that was not cancelled, and hands control to ExitInstance on
            // the App singleton.
            App.GetInstance().ExitInstance();
        }
        
        /// <summary>
        /// Attaches the form for docked display inside the editor.
        /// </summary>
        /// 
        private void AttachFormToMicroStation(bool enableDocking)
        {
            // Attaches only once. DetachFormFromMicroStation clears the flag again, so hiding the
            // form and showing it again attaches it anew.
            if (false == m_attachedToMicroStation)
            {
                bool preventAutoDock = false; // No auto docking since we want to dock to right
                                              //
                AttachAsTopLevelForm(App.GetInstance(), preventAutoDock, "PrintOrganizer");
                
                // set docking behavior
                //
                if (enableDocking)
                {
                    // With docking enabled, the form is registered as a dock panel on the right
                    // edge under a fixed identifier and its current title. It may dock
                    // horizontally or vertically, is marked NETDockable and is centred on its
                    // parent.
                    Bentley.Windowing.WindowManager manager = Bentley.Windowing.WindowManager.GetForMicroStation();
                    Bentley.Windowing.WindowContent windowContent = manager.DockPanel(this, 
                                                        "Bentley.MicroStation.PrintOrganizer", 
                                                        Text,
                                                        Bentley.Windowing.DockLocation.Right);
                    windowContent.CanDockHorizontally = true;
                    windowContent.CanDockVertically = true;
                    NETDockable = true;
                    CenterToParent();
                }
                // The flag is set whether or not docking was requested, so later calls do nothing
                // until a detach.
                m_attachedToMicroStation = true;
            }
        }

        /// <summary>
        /// Detaches the form for un-docked display.
        /// </summary>
        /// 
        private void DetachFormFromMicroStation()
        {
            App.Logger.trace("Form.DetachFormFromMicroStation begin");
            // Detaches only if attached, then clears the flag so a later ShowForm attaches again;
            // calling this twice in a row is harmless.
            if (true == m_attachedToMicroStation)
            {
                DetachFromMicroStation();
                m_attachedToMicroStation = false;
            }
            App.Logger.trace("Form.DetachFormFromMicroStation end");
        }
        /// <summary>
        /// Displays the window.
        /// </summary>
        ///
        /// <remarks>
        /// This method gives an opportunity to attach the window to the editor
        /// when running in graphics mode, then shows the window.
        /// </remarks>
        /// 
        public void ShowForm()
        {
            // Outside graphics mode the form is shown as a plain window without attaching it to
            // the host.
            if (App.IsRunningInMstnGraphicsMode)
                AttachFormToMicroStation(false);
            Show();
        }

        /// <summary>
        /// Hides the window.
        /// </summary>
        ///
        /// <remarks>
        /// This method gives an opportunity to detach the window from the editor.
        /// </remarks>
        /// 
        public void HideForm()
        {
            // Detaching before hiding means the next ShowForm goes through the attach path again.
            DetachFormFromMicroStation();
            Hide();
        }
        
        /// <summary>
        /// Updates the values on status bar for specific statuses.
        /// </summary>
        ///
        /// <param name="index">
        /// A status bar panel item index.
        /// </param>
        ///
        /// <param name="label"> 
        /// Information to be displayed on the panel.
        /// </param>
        /// 
        public void UpdateStatusBar(StatusBarPanelItem index, string label)
        {
            // Picks one status strip label by panel; an index that matches none of the four
            // branches changes nothing.
            if (StatusBarPanelItem.Action == index)
            {
                m_statusStripLabelMain.Text = label;
            }
            else if (StatusBarPanelItem.Printer == index)
            {
                m_statusStripLabelPrinter.Text = label;
            }
            else if (StatusBarPanelItem.ItemsInfo == index)
            {
                m_statusStripLabelItemsInfo.Text = label;
            }
            else if (StatusBarPanelItem.ReadOnly == index)
            {
                // The read-only panel shows an icon, not text. It is made visible only when the
                // label equals READONLY ignoring case, so readonly or ReadOnly shows it and any
                // other text hides it.
                if (string.Compare(label, "READONLY", true) == 0)
                    m_statusStripLabelReadOnly.Visible = true;
                else
                    m_statusStripLabelReadOnly.Visible = false;
            }
        }     
        
        /// <summary>
        /// Updates the form title.
        /// </summary>
        ///
        /// <param name="title">
        /// New title for the form.
        /// </param>
        /// 
        public void UpdateTitle(string title)
        {
            Text = title;
        }

        /// <summary>
        /// Clears existing status messages from the status window.
        /// </summary>
        /// 
        public void ClearStatusMessages()
        {
            // Same action as double-clicking the status list box.
            m_statusWindow.DeleteContents();
        }

        #endregion


        /// <summary>
        /// Raises an event that a menu item is clicked
        /// </summary>
        private void MenuItemClicked(Object sender, EventArgs e)
        {
            // Listeners receive the clicked menu item as sender before the command runs. The
            // toolbar buttons that reuse the Edit handlers raise this event too, with the toolbar
            // as sender.
            if (null != MenuItemClickedEvent)
            {
                MenuItemClickedEvent(sender, e);
            }
        }

        #region Menu Event Handling

        /// <summary>
        /// Initializes the File menu items just before the menu is activated.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuOpening(object sender, System.EventArgs e)
        {
            // Update list of recently opened files and
            // set the enabled state
            UpdateFileMenuWithRecentFileList();

            // Each item's enabled state comes from the object that performs the command: the
            // document manager for document and print commands, the tree view for adding folders
            // and files. It is recomputed every time the File menu opens.
            m_menuItemFileNew.Enabled = DocumentManager.OnUpdateItemFileNew();                        
            m_menuItemFileOpen.Enabled = DocumentManager.OnUpdateItemFileOpen();
            m_menuItemFileSave.Enabled = DocumentManager.OnUpdateItemFileSave();
            m_menuItemFileSaveAs.Enabled = DocumentManager.OnUpdateItemFileSaveAs();
            m_menuItemPrintDefName.Enabled = DocumentManager.OnUpdateItemEditPrintDefName();
            m_menuItemOutputFileNames.Enabled = DocumentManager.OnUpdateItemEditOutputFileNames();
            m_menuItemFileAddFolder.Enabled = m_treeView.OnUpdateItemAddFolder();
            m_menuItemFileAddFiles.Enabled = m_treeView.OnUpdateItemAddFiles();
            m_menuItemFilePrintPreview.Enabled = DocumentManager.OnUpdateItemPrintPreview();
            m_menuItemFilePrinterSetup.Enabled = DocumentManager.OnUpdateItemPrinterSetup();
            m_menuItemFilePrint.Enabled = DocumentManager.OnUpdateItemPrint();
            m_menuItemFileCreatePDF.Enabled = DocumentManager.OnUpdateItemCreatePDF();
            // Exit is enabled through OnUpdateItemExit, which returns true, so the item cannot be
            // disabled by document state.
            m_menuItemFileExit.Enabled = OnUpdateItemExit();
        }

        /// <summary>
        /// Event handler for menu item File > New.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemNew_Click (object sender, System.EventArgs e)
        {
            // Pattern shared by the menu handlers: raise MenuItemClickedEvent first, then run the
            // command through the document manager or one of the views.
            MenuItemClicked(sender, e);
            DocumentManager.OnFileNew();
        }
        
        /// <summary>
        /// Event handler for menu item File > Open.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemOpen_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnFileOpen();
        }
        
        /// <summary>
        /// Event handler for menu item File > Save.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemSave_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnFileSave();
        }
        
        /// <summary>
        /// Event handler for menu item File > Save As.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemSaveAs_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnFileSaveAs();
        }
        
        /// <summary>
        /// Event handler for menu item File > Print Definition Name Options.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemPrintDefName_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnEditPrintDefName();
        }
        
        /// <summary>
        /// Event handler for menu item File > Output File Name Options.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemOutputFileNames_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnEditOutputFileNames();
        }
        
        /// <summary>
        /// Event handler for menu item File > Add Folder.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemAddFolder_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            m_treeView.OnAddFolder();
        }

        /// <summary>
        /// Event handler for menu item File > Add Active File.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemAddActiveFile_Click(object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            m_treeView.OnAddActiveFile();
        }
        
        /// <summary>
        /// Event handler for menu item File > Add Files.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemAddFiles_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            m_treeView.OnAddFiles();
        }
        
        /// <summary>
        /// Event handler for menu item File > Printer Setup.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemPrinterSetup_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnPrinterSetup();
        }
        
        /// <summary>
        /// Event handler for menu item File > Preview Print.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemPrintPreview_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // Preview, print and PDF from the File menu and the toolbar pass m_activeView, so what
            // they act on depends on which view is the command target; the context menu versions
            // pass their own view instead.
            DocumentManager.OnPrintPreview(m_activeView);
        }
        
        /// <summary>
        /// Event handler for menu item File > Print.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemPrint_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // The second argument is null for every print and PDF call in this form, from the
            // menus, the toolbar and both context menus.
            DocumentManager.OnPrint(m_activeView, null);
        }

        /// <summary>
        /// Event handler for menu item File > Create PDF.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemCreatePDF_Click(object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnCreatePDF(m_activeView, null);
        }

        /// <summary>
        /// Returns true in every case, so Exit is never disabled.
        /// </summary>
        private bool OnUpdateItemExit()
        {
            return true;
        }

        /// <summary>
        /// Event handler for menu item File > Exit.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemExit_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // Close raises FormClosing, so Exit can still be refused when the document manager
            // does not close the document.
            Close();
        }
        
        /// <summary>
        /// Initializes the Edit menu items just before the menu is activated.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuOpening(object sender, System.EventArgs e)
        {
            // Select All is asked of the list view and Find/Replace of the document manager,
            // whichever view is the command target.
            m_menuItemEditSelectAll.Enabled = m_listView.OnUpdateItemSelectAll();
            m_menuItemEditFindReplace.Enabled = DocumentManager.OnUpdateItemFindReplace();

            // Cut/Copy/Paste are always hidden
            //
            m_menuItemEditSeparator1.Visible = false;
            // The Enabled values computed below for these three items have no visible effect while
            // the items stay hidden.
            m_menuItemEditCut.Visible = false;
            m_menuItemEditCopy.Visible = false;
            m_menuItemEditPaste.Visible = false;                

            // The remaining items are asked of whichever view is the command target; anything that
            // is not the tree view, null included, takes the list view branch.
            if (m_activeView is AppTreeView)
            {
                m_menuItemEditReverse.Enabled = m_treeView.OnUpdateItemReverse();
                m_menuItemEditRename.Enabled = m_treeView.OnUpdateItemRename();
                m_menuItemEditRenameByExpression.Enabled = m_treeView.OnUpdateItemRenameByExpression();
                m_menuItemEditDelete.Enabled = m_treeView.OnUpdateItemDelete();
                
                m_menuItemEditCut.Enabled = m_treeView.OnUpdateItemCut();
                m_menuItemEditCopy.Enabled = m_treeView.OnUpdateItemCopy();
                m_menuItemEditPaste.Enabled = m_treeView.OnUpdateItemPaste();
                
                m_menuItemEditMoveToTop.Enabled = m_treeView.OnUpdateItemMoveToTop();
                m_menuItemEditMoveUp.Enabled = m_treeView.OnUpdateItemMoveUp();
                m_menuItemEditMoveDown.Enabled = m_treeView.OnUpdateItemMoveDown();
                m_menuItemEditMoveToBottom.Enabled = m_treeView.OnUpdateItemMoveToBottom();

                m_menuItemEditProperties.Enabled = m_treeView.OnUpdateItemProperties();
                // For the tree view, the single Properties item is shown and the multi-kind
                // submenu is hidden.
                m_menuItemEditProperties.Visible = true;
                m_menuItemEditPropertiesMulti.Visible = false;
            }
            else
            {
                m_menuItemEditReverse.Enabled = m_listView.OnUpdateItemReverse();
                m_menuItemEditRename.Enabled = m_listView.OnUpdateItemRename();
                m_menuItemEditRenameByExpression.Enabled = m_listView.OnUpdateItemRenameByExpression();
                m_menuItemEditDelete.Enabled = m_listView.OnUpdateItemDelete();
                
                m_menuItemEditCut.Enabled = m_listView.OnUpdateItemCut();
                m_menuItemEditCopy.Enabled = m_listView.OnUpdateItemCopy();
                m_menuItemEditPaste.Enabled = m_listView.OnUpdateItemPaste();
                
                m_menuItemEditMoveToTop.Enabled = m_listView.OnUpdateItemMoveToTop();
                m_menuItemEditMoveUp.Enabled = m_listView.OnUpdateItemMoveUp();
                m_menuItemEditMoveDown.Enabled = m_listView.OnUpdateItemMoveDown();
                m_menuItemEditMoveToBottom.Enabled = m_listView.OnUpdateItemMoveToBottom();

                m_menuItemEditProperties.Enabled = m_listView.OnUpdateItemProperties();
                // When the list selection mixes definition kinds, the submenu holding the CAD and
                // query entries replaces the plain Properties item, so exactly one of the two is
                // visible.
                bool bMixedItemsSelected = m_listView.OnUpdateItemMixedProperties();
                m_menuItemEditPropertiesMulti.Visible = bMixedItemsSelected;
                m_menuItemEditProperties.Visible = !bMixedItemsSelected;
            }
        }

        /// <summary>
        /// Event handler for menu item Edit > Rename.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemRename_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // OnItemRename picks the tree or list rename by the target view's type.
            OnItemRename(m_activeView);
        }
        private void EditMenuItemRenameByExpression_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // The name-expression dialog opens only when the target view has a target node or
            // selected items; see OnItemRenameByExpression.
            OnItemRenameByExpression(m_activeView);
        }

        /// <summary>
        /// Event handler for menu item Edit > Delete.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemDelete_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);           
            // Goes to the view that is the command target and does nothing when m_activeView is
            // neither type. The Move and Reverse handlers below follow the same rule, and the
            // toolbar reuses the Delete, Properties and Move handlers.
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemDelete();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemDelete();
            }
        }

        /// <summary>
        /// Event handler for menu item Edit > Cut.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemCut_Click (object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Copy.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemCopy_Click (object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Paste.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemPaste_Click (object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Move To Top.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemMoveToTop_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);           
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemMoveToTop();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemMoveToTop();
            }
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Move Up.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemMoveUp_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemMoveUp();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemMoveUp();
            }
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Move Down.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemMoveDown_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);            
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemMoveDown();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemMoveDown();
            }
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Move To Bottom.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemMoveToBottom_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemMoveToBottom();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemMoveToBottom();
            }
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Reverse.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemReverse_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);              
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemReverse();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemReverse();
            }
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Select All.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemSelectAll_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // Always acts on the list view, whichever view is the command target.
            m_listView.OnSelectAll();
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Select All CAD.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemSelectAllCAD_Click (object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Select All Raster.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemSelectAllRaster_Click (object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Select All DPR.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemSelectAllDPR_Click (object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Select All Specs.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemSelectAllSpecs_Click (object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Find/Replace.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemFindReplace_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);            
            // Find/Replace receives the command target view along with the request.
            DocumentManager.OnEditFindReplace(m_activeView);
        }
        
        /// <summary>
        /// Event handler for menu item Edit > Properties.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemProperties_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemProperties();
            }
            else if (m_activeView is AppListView)
            {
                // From the list view, the single Properties item passes PrintDefinitionType.FP,
                // while the CAD and query entries of the mixed submenu pass CAD and FPQ. From the
                // tree view, all three handlers call the same parameterless OnItemProperties.
                m_listView.OnItemProperties(PrintDefinitionType.FP);
            }
        }
        private void EditMenuItemCadProperties_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemProperties();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemProperties(PrintDefinitionType.CAD);
            }
        }
        private void EditMenuItemQueryProperties_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            if (m_activeView is AppTreeView)
            {
                m_treeView.OnItemProperties();
            }
            else if (m_activeView is AppListView)
            {
                m_listView.OnItemProperties(PrintDefinitionType.FPQ);
            }
        }

        /// <summary>
        /// Event handler for menu item Edit > Preferences.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void EditMenuItemPreferences_Click(object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnEditPreferences();
        }

        /// <summary>
        /// Initializes the View menu items just before the menu is activated.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ViewMenuOpening(object sender, System.EventArgs e)
        {
            // Tree view and list view options are always hidden; the status window option is hidden unless enabled.

            m_menuItemViewTreeView.Visible = false;
            m_menuItemViewListView.Visible = false;
            if (!m_showStatusWindow)
            {
                m_menuItemViewStatusMessages.Visible = false;
            }

            // The check marks mirror the list view's current mode each time the menu opens instead
            // of being stored in the menu itself.
            m_menuItemViewList.Checked = m_listView.OnSetCheckItemListView();
            m_menuItemViewDetails.Checked = m_listView.OnSetCheckItemDetailsView();
            m_menuItemViewShowHideColumn.Enabled = true;
            // Show/Hide Columns is enabled first and then disabled in List mode. For example,
            // after switching to Details it becomes available again the next time the menu opens.
            if (m_menuItemViewList.Checked)
            {
                m_menuItemViewShowHideColumn.Enabled = false;
            }

            // View All Files and Show In Groups also read their checks from the list view; these
            // are the same flags the column dialog and the header menu use.
            m_menuItemViewViewAllFiles.Checked = m_listView.OnSetCheckItemViewAllFiles();
            m_menuItemViewShowInGroups.Checked = m_listView.OnSetCheckItemShowInGroups();
        }
        
        /// <summary>
        /// Event handler for menu item View > Toolbar.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ViewMenuItemToolbar_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // The item has CheckOnClick set, so the click has already flipped Checked; assigning
            // it from the strip's new visibility keeps the two in step.
            m_mainToolbarStrip.Visible = !m_mainToolbarStrip.Visible;
            m_menuItemViewToolbar.Checked = m_mainToolbarStrip.Visible;
        }
        
        /// <summary>
        /// Event handler for menu item View > Status Bar.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ViewMenuItemStatusBar_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            m_mainStatusBarStrip.Visible = !m_mainStatusBarStrip.Visible;
            m_menuItemViewStatusBar.Checked = m_mainStatusBarStrip.Visible;
        }
        
        /// <summary>
        /// Event handler for menu item View > Tree View.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ViewMenuItemTreeView_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // Toggles the tree view and leaves its menu item enabled; the item itself is hidden
            // each time ViewMenuOpening runs.
            m_treeView.Visible = !m_treeView.Visible;
            m_menuItemViewTreeView.Checked = m_treeView.Visible;
            m_menuItemViewTreeView.Enabled = true;
        }
        
        /// <summary>
        /// Event handler for menu item View > List View.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ViewMenuItemListView_Click (object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // The tree view's dock is set from the list view's state before the flip. If the list
            // view is about to be hidden the tree fills the space, and if it is about to reappear
            // the tree returns to the left edge.
            if (m_listView.Visible)
                m_treeView.Dock = DockStyle.Fill;
            else
                m_treeView.Dock = DockStyle.Left;

            m_listView.Visible = !m_listView.Visible;
            m_menuItemViewListView.Checked = m_listView.Visible;
            m_menuItemViewListView.Enabled = true;
        }

        /// <summary>
        /// Event handler for menu item View > Status Window.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ViewMenuItemStatusWindow_Click (object sender, EventArgs e)
        {
            MenuItemClicked(sender, e);
            // Toggles the status list box; the menu item that triggers this is visible only while
            // m_showStatusWindow is true.
            m_listboxCtl.Visible = !m_listboxCtl.Visible;
            m_menuItemViewStatusMessages.Checked = m_listboxCtl.Visible;
        }

        /// <summary>
        /// Event handler for menu item View > List/Details
        /// </summary>
        private void ViewMenuItemDisplay_Click(Object sender, EventArgs e)
        {
            MenuItemClicked(sender, e);

            // One handler serves both the View menu items and the toolbar drop-down items. The
            // sender's identity picks the mode, and any other sender does nothing beyond raising
            // the event.
            if (sender == m_menuItemViewList ||
                sender == m_toolStripMenuItemListMode)
                m_listView.OnItemListView();
            else if (sender == m_menuItemViewDetails ||
                        sender == m_toolStripMenuItemDetailsMode)
                m_listView.OnItemDetailsView();
        }

        /// <summary>
        /// Event handler for menu item View > View All Files.
        /// </summary>
        private void ViewMenuItemViewAllFiles_Click(Object sender, EventArgs e)
        {
            MenuItemClicked(sender, e);
            m_listView.OnItemViewAllFiles();
        }

        /// <summary>
        /// Event handler for menu item View > Show In Groups.
        /// </summary>
        private void ViewMenuItemShowInGroups_Click(Object sender, EventArgs e)
        {
            MenuItemClicked(sender, e);
            m_listView.OnItemShowInGroups();
        }

        private void m_menuItemViewShowHideColumn_Click(Object sender, EventArgs args)
        {
            MenuItemClicked(sender, args);
            // The dialog is created again only if it is null. It receives the list view's View All
            // and Show In Groups state before it opens modally over the form.
            if (m_ShowHideDialog == null)
                m_ShowHideDialog = new ColumnsDialog(m_listView);

            m_ShowHideDialog.ViewAllMode = m_listView.ViewAll;
            m_ShowHideDialog.ShowInGroups = m_listView.ShowInGroups;
            m_ShowHideDialog.ShowDialog(this);
        }
        
        /// <summary>
        /// Initializes the Tools menu items just before the menu is activated.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ToolsMenuOpening(object sender, System.EventArgs e)
        {
            // Define Print Styles is disabled while the host reports DWG work mode.
            m_menuItemToolsDefinePrintStyles.Enabled = !App.GetInstance().IsMstnInDwgWorkMode();
            // Convert is enabled according to whichever view is the command target, with the list
            // view used whenever the target is not the tree view.
            if (m_activeView is AppTreeView)
                m_menuItemToolsConvertToStaticPrintDefs.Enabled = m_treeView.OnConvertToCADPrintDefinitions();
            else
                m_menuItemToolsConvertToStaticPrintDefs.Enabled = m_listView.OnConvertToCADPrintDefinitions();
        }
        
        /// <summary>
        /// Event handler for menu item Tools > Define Print Styles.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ToolsMenuItemDefinePrintStyles_Click(object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            App app = App.GetInstance();
            app.OnDefinePrintStyles();           
        }
        
        /// <summary>
        /// Event handler for menu item Tools > Apply Print Style.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ToolsMenuItemApplyPrintStyle_Click(object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            // Applying a style receives the command target view, as converting to static
            // definitions does below.
            DocumentManager.OnApplyPrintStyle(m_activeView);
        }

        /// <summary>
        /// Event handler for menu item Tools > Convert CAD
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ToolsMenuItemConvertToStaticPrintDefs_Click(object sender, System.EventArgs e)
        {
            MenuItemClicked(sender, e);
            DocumentManager.OnConvertToStatic(m_activeView);
        }
        #endregion

        #region Toolbar Event Handling
        
        /// <summary>
        /// Updates availability of the tool buttons.
        /// </summary>
        /// 
        public void UpdateToolbarItems()
        {
            // The Create PDF tool button is always hidden
            m_mainToolStripItemCreatePDF.Visible = false;

            // Call into various component's update methods to determine the enabled state
            m_mainToolStripItemNew.Enabled = DocumentManager.OnUpdateItemFileNew();                        
            // The toolbar has no opening event, so these states refresh only when this public
            // method is called from outside the form.
            m_mainToolStripItemOpen.Enabled = DocumentManager.OnUpdateItemFileOpen();
            m_mainToolStripItemSave.Enabled = DocumentManager.OnUpdateItemFileSave();
            m_mainToolStripItemPrint.Enabled = DocumentManager.OnUpdateItemPrint();
            m_mainToolStripItemPrintPreview.Enabled= DocumentManager.OnUpdateItemPrintPreview();
            // Computed even though the button was just hidden.
            m_mainToolStripItemCreatePDF.Enabled = DocumentManager.OnUpdateItemCreatePDF();

            m_mainToolStripItemAddFolder.Enabled = m_treeView.OnUpdateItemAddFolder();
            m_mainToolStripItemAddFiles.Enabled = m_treeView.OnUpdateItemAddFiles();

            // Browse Up is asked of the tree view, whichever view is the command target.
            m_mainToolStripItemBrowseUp.Enabled = m_treeView.OnUpdateItemBrowseUp();

            // Same view rule as EditMenuOpening: the tree view when it is the target, otherwise
            // the list view.
            if (m_activeView is AppTreeView)
            {
                m_mainToolStripItemDelete.Enabled = m_treeView.OnUpdateItemDelete();

                m_mainToolStripItemMoveToTop.Enabled = m_treeView.OnUpdateItemMoveToTop();
                m_mainToolStripItemMoveUp.Enabled = m_treeView.OnUpdateItemMoveUp();
                m_mainToolStripItemMoveDown.Enabled = m_treeView.OnUpdateItemMoveDown();
                m_mainToolStripItemMoveToBottom.Enabled = m_treeView.OnUpdateItemMoveToBottom();

                m_mainToolStripItemProperties.Enabled = m_treeView.OnUpdateItemProperties();
            }
            else
            {
                m_mainToolStripItemDelete.Enabled = m_listView.OnUpdateItemDelete();

                m_mainToolStripItemMoveToTop.Enabled = m_listView.OnUpdateItemMoveToTop();
                m_mainToolStripItemMoveUp.Enabled = m_listView.OnUpdateItemMoveUp();
                m_mainToolStripItemMoveDown.Enabled = m_listView.OnUpdateItemMoveDown();
                m_mainToolStripItemMoveToBottom.Enabled = m_listView.OnUpdateItemMoveToBottom();

                m_mainToolStripItemProperties.Enabled = m_listView.OnUpdateItemProperties();
                bool bMixedItemsSelected = m_listView.OnUpdateItemMixedProperties();
                // When the list selection mixes definition kinds the Properties button is
                // disabled, because this assignment replaces the one two lines above.
                m_mainToolStripItemProperties.Enabled = !bMixedItemsSelected;
            }
        }

        /// <summary>
        /// Event handler for toolbar item clicked event.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ToolbarItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (null != ToolbarItemClickedEvent)
            {
                // ToolbarItemClickedEvent is raised with the toolbar as sender and empty arguments
                // before the clicked button is handled.
                ToolbarItemClickedEvent(sender, new System.EventArgs());
            }
            // Buttons are matched by reference. A click on the view-mode drop-down matches no
            // branch and only raises the event.
            if (e.ClickedItem == m_mainToolStripItemNew)
            {
                DocumentManager.OnFileNew();
            }
            else if (e.ClickedItem == m_mainToolStripItemOpen)
            {
                DocumentManager.OnFileOpen();
            }
            else if (e.ClickedItem == m_mainToolStripItemSave)
            {
                DocumentManager.OnFileSave();
            }
            else if (e.ClickedItem == m_mainToolStripItemPrintPreview)
            {
                DocumentManager.OnPrintPreview(m_activeView);
            }
            else if (e.ClickedItem == m_mainToolStripItemPrint)
            {
                DocumentManager.OnPrint(m_activeView, null);
            }
            else if (e.ClickedItem == m_mainToolStripItemCreatePDF)
            {
                DocumentManager.OnCreatePDF(m_activeView, null);
            }
            else if (e.ClickedItem == m_mainToolStripItemAddFolder)
            {
                m_treeView.OnAddFolder();
            }
            else if (e.ClickedItem == m_mainToolStripItemAddFiles)
            {
                m_treeView.OnAddFiles();
            }
            else if (e.ClickedItem == m_mainToolStripItemDelete)
            {
                // These buttons reuse the Edit menu handlers, passing the toolbar and the click
                // arguments, so MenuItemClickedEvent is raised as well as ToolbarItemClickedEvent.
                EditMenuItemDelete_Click(sender, e);
            }
            else if (e.ClickedItem == m_mainToolStripItemProperties)
            {
                EditMenuItemProperties_Click(sender, e);
            }
            else if (e.ClickedItem == m_mainToolStripItemMoveToTop)
            {
                EditMenuItemMoveToTop_Click(sender, e);
            }
            else if (e.ClickedItem == m_mainToolStripItemMoveUp)
            {
                EditMenuItemMoveUp_Click(sender, e);
            }
            else if (e.ClickedItem == m_mainToolStripItemMoveDown)
            {
                EditMenuItemMoveDown_Click(sender, e);
            }
            else if (e.ClickedItem == m_mainToolStripItemMoveToBottom)
            {
                EditMenuItemMoveToBottom_Click(sender, e);
            }
            else if (e.ClickedItem == m_mainToolStripItemBrowseUp)
            {
                // Browse Up goes to the tree view whichever view is the command target.
                m_treeView.OnItemBrowseUp();
            }
        }

        #endregion

        /// <summary>
        /// Event handler for menu item Display Mode
        /// </summary>
        private void ListViewModeMenuOpening(Object sender, EventArgs e)
        {
            // The check marks for the toolbar drop-down come from the list view each time it
            // opens, as in ViewMenuOpening.
            m_toolStripMenuItemListMode.Checked = m_listView.OnSetCheckItemListView();
            m_toolStripMenuItemDetailsMode.Checked = m_listView.OnSetCheckItemDetailsView();
        }

        #region Tree View Context Menu Event Handling
        
        /// <summary>
        /// Event handler for opening the context menu in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="cancelEventArgs">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuOpening(Object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            // The tree view sets the visibility and enabled state of each item passed in, so the
            // argument order must match the parameters of AppTreeView.ContextMenuOpening. The
            // cancel argument lets it stop the menu from opening.
            m_treeView.ContextMenuOpening(sender, cancelEventArgs,
                                          m_tvContextMenuItemExpandAll,
                                          m_tvContextMenuItemCollapseAll,
                                          m_tvContextMenuItemAddFolder,
                                          m_tvContextMenuItemSeparator1,
                                          m_tvContextMenuItemPrint,
                                          m_tvContextMenuItemPrintPreview,
                                          m_tvContextMenuItemCreatePDF,
                                          m_tvContextMenuItemSeparator2,
                                          m_tvContextMenuItemCut,
                                          m_tvContextMenuItemCopy,
                                          m_tvContextMenuItemPaste,
                                          m_tvContextMenuItemSeparator3,
                                          m_tvContextMenuItemDelete,
                                          m_tvContextMenuItemRename,
                                          m_tvContextMenuItemSeparator4,
                                          m_tvContextMenuItemProperties);
        }

        /// <summary>
        /// Event handler for the list view context menu having opened.
        /// </summary>
        void m_lvContextMenuStrip_Opened(object sender, EventArgs e)
        {
            // Keep the header context menu in sync with the columns.
            //
            m_listView.SetHeaderContextMenu(m_lvHeaderContextMenuStrip);
        }

        #region Tree View Context Menu Item Event Handling
        
        /// <summary>
        /// Event handler for menu item Expand All in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemExpandAll_Click(Object sender, System.EventArgs e)
        {
            m_treeView.OnItemExpandAll();
        }
        
        /// <summary>
        /// Event handler for menu item Collapse All in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemCollapseAll_Click(Object sender, System.EventArgs e)
        {
            m_treeView.OnItemCollapseAll();
        }

        /// <summary>
        /// Event handler for menu item Add Folder in treeview context menu
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 

        private void TreeViewContextMenuItemAddFolder_Click(Object sender, System.EventArgs e)
        {
          // The right-clicked node becomes the active folder before AddFolder runs, so the command
          // works from the node the menu was opened on instead of the previously active folder.
          if (m_treeView.ActiveFolder != m_treeView.TargetNode)
          {
            m_treeView.ActiveFolder = m_treeView.TargetNode;
          }
              
          m_treeView.AddFolder();
        }
               
        /// <summary>
        /// Event handler for menu item Print in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemPrint_Click(Object sender, System.EventArgs e)
        {
            // The tree context menu commands pass m_treeView directly, so they act on the tree
            // whichever view is the command target.
            DocumentManager.OnPrint(m_treeView, null);
        }
        
        /// <summary>
        /// Event handler for menu item Print Preview in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemPrintPreview_Click(Object sender, System.EventArgs e)
        {
            DocumentManager.OnPrintPreview(m_treeView);
        }

        /// <summary>
        /// Event handler for menu item Create PDF in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemCreatePDF_Click(Object sender, System.EventArgs e)
        {
            DocumentManager.OnCreatePDF(m_treeView, null);
        }

        /// <summary>
        /// Event handler for menu item Delete in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemDelete_Click(Object sender, System.EventArgs e)
        {
            m_treeView.OnItemDelete();
        }
        
        /// <summary>
        /// Event handler for menu item Rename in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemRename_Click(Object sender, System.EventArgs e)
        {
            OnItemRename(m_treeView);
        }
        
        /// <summary>
        /// Event handler for menu item Cut in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemCut_Click(Object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Copy in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemCopy_Click(Object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Paste in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemPaste_Click(Object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Properties in tree view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void TreeViewContextMenuItemProperties_Click(Object sender, System.EventArgs e)
        {
            m_treeView.OnItemProperties();
        }
        #endregion
        #endregion

        #region List View Context Menu Event Handling
        
        /// <summary>
        /// Event handler for opening the context menu in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="cancelEventArgs">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuOpening(Object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            // The list view sets the state of each item passed in, so the argument order must
            // match the parameters of AppListView.ContextMenuOpening.
            m_listView.ContextMenuOpening(sender, cancelEventArgs,
                                          m_lvContextMenuItemPrint,
                                          m_lvContextMenuItemPrintPreview,
                                          m_lvContextMenuItemCreatePDF,
                                          m_lvContextMenuItemSeparator1,
                                          m_lvContextMenuItemCut,
                                          m_lvContextMenuItemCopy,
                                          m_lvContextMenuItemPaste,
                                          m_lvContextMenuItemSeparator2,
                                          m_lvContextMenuItemDelete,
                                          m_lvContextMenuItemRename,
                                          m_lvContextMenuItemSeparator3,
                                          m_lvContextMenuItemShowInGroups,
                                          m_lvContextMenuItemSeparator4,
                                          m_lvContextMenuItemProperties);

            // Runs after the list view has set its items, so it overrides whatever visibility the
            // list view gave the plain Properties item. A mixed selection shows the multi-kind
            // submenu instead; that submenu is not passed to the list view.
            bool bMixedItemsSelected = m_listView.OnUpdateItemMixedProperties();
            m_lvContextMenuItemPropertiesMultiProv.Visible = bMixedItemsSelected;
            m_lvContextMenuItemProperties.Visible = !bMixedItemsSelected;
        }

        #region List View Context Menu Item Event Handling
        
        /// <summary>
        /// Event handler for menu item Print in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemPrint_Click(Object sender, System.EventArgs e)
        {
            // As in the tree menu, the list view is passed directly instead of m_activeView.
            DocumentManager.OnPrint(m_listView, null);
        }
        
        /// <summary>
        /// Event handler for menu item Print Preview in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemPrintPreview_Click(Object sender, System.EventArgs e)
        {
            DocumentManager.OnPrintPreview(m_listView);
        }

        /// <summary>
        /// Event handler for menu item Create PDF in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemCreatePDF_Click(Object sender, System.EventArgs e)
        {
            DocumentManager.OnCreatePDF(m_listView, null);
        }

        /// <summary>
        /// Event handler for menu item Delete in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemDelete_Click(Object sender, System.EventArgs e)
        {
            m_listView.OnItemDelete();
        }
        
        /// <summary>
        /// Event handler for menu item Rename in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemRename_Click(Object sender, System.EventArgs e)
        {
            OnItemRename(m_listView);
        }
        
        /// <summary>
        /// Event handler for menu item Cut in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemCut_Click(Object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Copy in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemCopy_Click(Object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Event handler for menu item Paste in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemPaste_Click(Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Event handler for menu item Show In Groups in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemShowInGroups_Click(Object sender, EventArgs e)
        {
            m_listView.OnItemShowInGroups();
        }
        
        /// <summary>
        /// Event handler for menu item Properties in list view.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void ListViewContextMenuItemProperties_Click(Object sender, System.EventArgs e)
        {
            // Plain Properties passes PrintDefinitionType.FP, and the CAD and query entries of the
            // mixed submenu pass CAD and FPQ.
            m_listView.OnItemProperties(PrintDefinitionType.FP);
        }
        private void ListViewContextMenuItemCadProperties_Click (object sender, System.EventArgs e)
        {
            m_listView.OnItemProperties(PrintDefinitionType.CAD);
        }
        private void ListViewContextMenuItemQueryProperties_Click (object sender, System.EventArgs e)
        {
            m_listView.OnItemProperties(PrintDefinitionType.FPQ);
        }

        #endregion
        #endregion

        #region Status Window Event Handling

        /// <summary>
        /// Event handler for double clicking on the status window.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void StatusWindowDoubleClickEvent(Object sender, System.EventArgs e)
        {
            // Double-clicking the status list box empties it.
            m_statusWindow.DeleteContents();
        }
        #endregion

        #region Header Context Menu Event handling
        /// <summary>
        /// The menu is rebuilt on every opening so its items, check marks and disabled entries
        /// reflect the current column state and list view mode.
        /// </summary>
        private void m_lvHeaderContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Re-populate/re-construct the context menu
            PopulateHeaderContextMenu(sender as ContextMenuStrip);
        }

        private void PopulateHeaderContextMenu(ContextMenuStrip headerContextMenuStrip)
        {
            // Clearing first keeps repeated calls from stacking duplicate items. If the dialog or
            // its column list is missing, the menu is left empty.
            headerContextMenuStrip.Items.Clear();

            if (m_ShowHideDialog == null)
                return;

            List<CustomColumnInfo> customColList = m_ShowHideDialog.GetCustomColList();
            if (customColList == null)
                return;

            List<string> skippedContextMenuList = m_ShowHideDialog.GetSkippedContextMenuList();
            List<string> skippedColumnList = m_ShowHideDialog.GetSkippedColumnList();
            // Items follow the order of the custom column list and are labelled with CustomName,
            // which HeaderContextMenuItem_Click uses to find the column again.
            foreach (CustomColumnInfo colItem in customColList)
            {
                if (skippedContextMenuList != null)
                {
                    // Names in the skipped context menu list never get an item. Matching uses
                    // string.Equals, which is exact and case-sensitive.
                    if (skippedContextMenuList.Exists(s => s.Equals(colItem.CustomName)) == true)
                        continue;
                }

                if (skippedColumnList != null)
                {
                    // A skipped column is also left out when the list view is not in View All mode
                    // or is grouped, unless that column is currently shown. For example, with View
                    // All on and grouping off it is listed but disabled below, and with View All
                    // off and CustomShow false it is omitted.
                    if ((skippedColumnList.Exists(s => s.Equals(colItem.CustomName)) == true) &&
                        ( m_listView.ViewAll == false || m_listView.ShowInGroups == true ) &&
                        colItem.CustomShow == false)
                    {
                        continue;
                    }
                }

                ToolStripMenuItem ctxMenuItem = new ToolStripMenuItem();
                ctxMenuItem.Text = colItem.CustomName;

                // Toggle the check state when the menu item is clicked
                ctxMenuItem.CheckOnClick = true;

                // Display column info
                ctxMenuItem.Checked = colItem.CustomShow;

                // Raise event when menu item is clicked
                ctxMenuItem.Click += new EventHandler(HeaderContextMenuItem_Click);

                if (skippedColumnList != null)
                {
                    // Skipped columns that reach the menu show their current state but cannot be
                    // toggled.
                    if (skippedColumnList.Exists(s => s.Equals(colItem.CustomName)) == true)
                        ctxMenuItem.Enabled = false;
                }
                headerContextMenuStrip.Items.Add(ctxMenuItem);
            }

            // show separator
            ToolStripSeparator separator = new ToolStripSeparator();
            // The fixed tail of the menu, a separator with Show All and More, is added even when
            // the loop produced no column items.
            headerContextMenuStrip.Items.Add(separator);

            // Show all columns
            ToolStripMenuItem showAllItem = new ToolStripMenuItem();
            // Show All marks columns shown through HeaderContextMenuItemShowAll_Click, skipping
            // the restricted ones.
            showAllItem.Text = LocalizableStrings.LABEL_HeaderContextMenuItemShowAll;
            showAllItem.Click += new EventHandler(HeaderContextMenuItemShowAll_Click);
            headerContextMenuStrip.Items.Add(showAllItem);

            // More ... invoke dialog
            ToolStripMenuItem moreItem = new ToolStripMenuItem();
            // More opens the full Show/Hide Columns dialog, the same one the View menu opens.
            moreItem.Text = LocalizableStrings.LABEL_HeaderContextMenuItemMore;
            moreItem.Click += new EventHandler(HeaderContextMenuItemList_Click);
            headerContextMenuStrip.Items.Add(moreItem);
        }

        /// <summary>
        /// Show / Hide custom columns event handler
        /// </summary>
        private void HeaderContextMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick toggles Checked before Click is raised, so Checked already holds the
            // new state. The column is found by the item's text, which must equal a CustomName.
            ToolStripMenuItem ctxMenuItem = (ToolStripMenuItem)sender;

            CustomColumnInfo colItem = null;
            // GetCustomColItem fills colItem through the ref parameter.
            m_ShowHideDialog.GetCustomColItem(ref colItem, ctxMenuItem.Text);

            // Update show/hide column
            colItem.CustomShow = ctxMenuItem.Checked;

            // Update columns in the listview
            m_ShowHideDialog.UpdateListView();
        }
        /// <summary>
        /// Show all custom columns event handler
        /// </summary>
        private void HeaderContextMenuItemShowAll_Click(object sender, EventArgs e)
        {
            // Same null guards as PopulateHeaderContextMenu.
            if (m_ShowHideDialog == null)
                return;

            List<CustomColumnInfo> customColList = m_ShowHideDialog.GetCustomColList();
            if (customColList == null)
                return;

            List<string> skippedColumnList = m_ShowHideDialog.GetSkippedColumnList();
            foreach (CustomColumnInfo colItem in customColList)
            {
                if (skippedColumnList != null)
                {
                    // Every column is marked shown except skipped columns while the list view is
                    // not in View All mode or is grouped; unlike the menu builder, CustomShow is
                    // not consulted here. The list view is updated once, after the loop.
                    if ((skippedColumnList.Exists(s => s.Equals(colItem.CustomName)) == true) &&
                        (m_listView.ViewAll == false || m_listView.ShowInGroups == true) )
                        continue;
                }

                // Update show/hide column
                colItem.CustomShow = true;
            }

            // Update columns in the listview
            m_ShowHideDialog.UpdateListView();
        }

        /// <summary>
        /// Opens/invoke the Show/Hide Column Dialog
        /// </summary>
        private void HeaderContextMenuItemList_Click(object sender, EventArgs e)
        {
            // Same steps as View > Show/Hide Columns.
            if (m_ShowHideDialog == null)
                m_ShowHideDialog = new ColumnsDialog(m_listView);

            m_ShowHideDialog.ViewAllMode = m_listView.ViewAll;
            m_ShowHideDialog.ShowInGroups = m_listView.ShowInGroups;
            m_ShowHideDialog.ShowDialog(this);
        }

        #endregion

        #region Control Event Handling
        
        /// <summary>
        /// Invokes rename action on the active view, according to its type.
        /// </summary>
        /// 
        private void OnItemRename(Object activeView)
        {
            // Dispatches on type: an AppTreeView gets its own rename, and anything else is cast to
            // AppListView.
            if (activeView is AppTreeView)
            {
                ((AppTreeView)activeView).OnItemRename();
            }
            else
            {
                ((AppListView)activeView).OnItemRename();
            }
        }

        private void OnItemRenameByExpression(Object activeView)
        {
            // Returns without opening the dialog when the tree has no target node or the list has
            // no selected items; for example, a list view with zero selected items shows nothing.
            if ((activeView is AppTreeView && ((AppTreeView)activeView).TargetNode == null) ||
                (activeView is AppListView && ((AppListView)activeView).SelectedItems.Count <= 0)) return;

            // Opens in print definition rename mode with null as its second argument, centred over
            // the form and modal to it.
            NameExpressionDialog expressiondialog = new NameExpressionDialog(NameExpressionDialogMode.PrintDefinitionRename, null);
            expressiondialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult dlgResult = expressiondialog.ShowDialog(this);
            if (dlgResult == DialogResult.OK)
            {
                // The expression is cast with as, so a value of any other type reaches the view as
                // null.
                PrintDefNameExpression nameExpression = expressiondialog.NameExpression as PrintDefNameExpression;
                if (activeView is AppTreeView)
                {
                    ((AppTreeView)activeView).OnItemRenameByExpression(nameExpression);
                }
                else
                {
                    ((AppListView)activeView).OnItemRenameByExpression(nameExpression);
                }
            }
            // The dialog is disposed after use whether OK or Cancel was chosen.
            expressiondialog.Dispose();
        }


        /// <summary>
        /// Event handler for a click on the printer item in status bar.
        /// </summary>
        /// 
        private void StatusStripPrinterLabelClick(object sender, EventArgs e)
        {
            // Same action as File > Printer Setup.
            DocumentManager.OnPrinterSetup();
        }

        /// <summary>
        /// Event handler for the selection of an item in the Recent File
        /// drop down menu.
        /// </summary>
        ///
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        ///
        /// <param name="e">
        /// Event argument that contains event data.
        /// </param>
        /// 
        private void FileMenuItemRecentFile_Click(Object sender, System.EventArgs e)
        {
            // Only menu items are handled. The clicked entry carries its FileSpec in Tag, which
            // UpdateFileMenuWithRecentFileList set.
            if (sender is ToolStripMenuItem)
            {
                //Force repaint to take care of the case when the Open dialog could have covered
                //PO and OnPaint was not triggered when you return from the dialog.
                this.Refresh();

                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                if ((menuItem.Tag != null) && (menuItem.Tag is FileSpec))
                {
                    // Works on a copy of the tagged FileSpec, so setting AccessMode and searching
                    // do not alter the Tag, which is still needed below to remove the entry.
                    FileSpec fs = new FileSpec((FileSpec)menuItem.Tag);

                    bool found = true;

                    // A spec whose host file is not defined is searched for along the search path
                    // of the document's file manager; if it is not found, opening is skipped.
                    if (!fs.IsDefinedHfs)
                    {
                        // Search for the file in the Printer Driver's search-path
                        fs.AccessMode = FileGetMode.SearchPath;

                        found = DocumentManager.GetDocument().FileManager.SearchForHfs(fs);

                        if (!found)
                        {
                            // Display message
                            //
                            string message = Utilities.FormatString("MESSAGE_FileOpenErrorFileNotFound", new object[] { fs.Ufs });
                            // The error message includes the spec's Ufs text and uses the
                            // application name as its caption.
                            MessageBox.Show(message, LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    if (found)
                    {
                        // From here, found means the document opened. A file located by the search
                        // but refused by OpenDocument therefore also counts as a failure.
                        found = DocumentManager.OpenDocument(fs, false);
                    }

                    if (!found)
                    {
                        // Any failure, in lookup or in opening, removes the entry by the original
                        // tag, so the stale item is gone the next time the File menu is rebuilt.
                        m_recentFileList.Remove((FileSpec)menuItem.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Remove recently referring items on the file menu
        /// </summary>
        private void RemoveRecentFileMenuItems()
        {
            // The dynamic entries are exactly the items between the hidden Recent File marker and
            // the recent-file separator. With the menu order from InitializeComponent the marker
            // sits at index 16, so three entries put the separator at 20 and the loop removes
            // three items, each at index 17 as the next item slides down.
            int fileMenuRecentFileIndex = m_menuFile.DropDownItems.IndexOf(m_menuItemFileRecentFile);
            int fileMenuRecentSeparatorIndex = m_menuFile.DropDownItems.IndexOf(m_menuItemFileRecentFileSeparator);

            // Remove dynamicmenu items
            int removeFirstIndex = fileMenuRecentFileIndex + 1;
            // Despite its name, removeEndIndex is a count of items, not an index.
            int removeEndIndex = fileMenuRecentSeparatorIndex - removeFirstIndex;
            for (int i = 0; i < removeEndIndex; i++)
                m_menuFile.DropDownItems.RemoveAt(removeFirstIndex);
        }

        /// <summary>
        /// Dynamically updates the recent file reference list on the file menu.
        /// </summary>
        /// 
        private void UpdateFileMenuWithRecentFileList ()
        {
            // Runs each time the File menu opens. Old entries are removed first, and then the
            // indices are read again because the removal moved the separator.
            RemoveRecentFileMenuItems();

            int fileMenuRecentFileIndex = m_menuFile.DropDownItems.IndexOf(m_menuItemFileRecentFile);
            int fileMenuRecentSeparatorIndex = m_menuFile.DropDownItems.IndexOf(m_menuItemFileRecentFileSeparator);
            
            // With no recent files the separator is hidden as well, so the hidden marker and the
            // separator leave no gap in the menu.
            if (0 == m_recentFileList.FileSpecList.Count)
            {
                m_menuFile.DropDownItems[fileMenuRecentSeparatorIndex].Visible = false;
                return;
            }
            
            m_menuFile.DropDownItems[fileMenuRecentSeparatorIndex].Visible = true;
            
            // Entries are inserted one after another starting just below the marker, which keeps
            // the recent list's order; each takes its text from GetDisplayName and its handler
            // from FileMenuItemRecentFile_Click.
            int insertItemPostion = fileMenuRecentFileIndex + 1;
            for (int i = 0; i < m_recentFileList.FileSpecList.Count; i++)
            {
                FileSpec fs = m_recentFileList.FileSpecList[i];

                // Insert a new item to the menu file
                //
                ToolStripMenuItem newMenuItem = new ToolStripMenuItem(m_recentFileList.GetDisplayName(i),
                                                                      null,
                                                                      new EventHandler(FileMenuItemRecentFile_Click));
                // Tag holds a separate FileSpec built from the list entry.
                newMenuItem.Tag = new FileSpec(fs);
                m_menuFile.DropDownItems.Insert(insertItemPostion, newMenuItem);

                insertItemPostion++;
            }
        }

        /// <summary>
        /// Adds recently opened file specification to the recent file reference list.
        /// </summary>
        /// 
        public void AddToRecentFileList(FileSpec fspec)
        {
            // The list exists only after Form_Load, so files opened before that are not recorded.
            if (null != m_recentFileList)
            {
                m_recentFileList.Add(fspec);
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MenuStrip m_mainMenuStrip;
        private System.Windows.Forms.StatusStrip m_mainStatusBarStrip;
        private System.Windows.Forms.ToolStrip m_mainToolbarStrip;
        /// <summary>
        /// Status message list box; AppStatusWindow receives it in CreateAdditionalComponents, and
        /// double-clicking it clears the messages.
        /// </summary>
        private System.Windows.Forms.ListBox m_listboxCtl;
        /// <summary>
        /// Also handed to AppStatusWindow together with the list box.
        /// </summary>
        private System.Windows.Forms.Splitter m_horizSplitter;
        private System.Windows.Forms.Splitter m_vertSplitter;
        private System.Windows.Forms.ToolStripStatusLabel m_statusStripLabelMain;
        private System.Windows.Forms.ToolStripStatusLabel m_statusStripLabelPrinter;
        private System.Windows.Forms.ToolStripStatusLabel m_statusStripLabelItemsInfo;
        private System.Windows.Forms.ToolStripMenuItem m_menuFile;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileNew;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileOpen;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileSave;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator m_menuItemFileSeparator1;
        private System.Windows.Forms.ToolStripSeparator m_menuItemFileSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileAddFolder;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileAddFiles;
        private System.Windows.Forms.ToolStripSeparator m_menuItemFileSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilePrintPreview;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilePrinterSetup;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilePrint;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileCreatePDF;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileExit;
        private System.Windows.Forms.ToolStripMenuItem m_menuEdit;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditRename;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditRenameByExpression;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditDelete;
        private System.Windows.Forms.ToolStripSeparator m_menuItemEditSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditMoveToTop;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditMoveUp;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditMoveDown;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditMoveToBottom;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditReverse;
        private System.Windows.Forms.ToolStripSeparator m_menuItemEditSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditProperties;
        private System.Windows.Forms.ToolStripMenuItem m_menuView;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewToolbar;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewStatusBar;
        private System.Windows.Forms.ToolStripSeparator m_menuItemViewSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewList;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewDetails;
        private System.Windows.Forms.ToolStripSeparator m_menuItemViewSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewViewAllFiles;
        private System.Windows.Forms.ImageList m_tvImageList;
        private System.Windows.Forms.ImageList m_lvImageListLarge;
        private System.Windows.Forms.ImageList m_lvImageListSmall;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemNew;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemOpen;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemSave;
        private System.Windows.Forms.ToolStripSeparator m_mainToolStripItemSeparator1;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemPrint;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemPrintPreview;
        private System.Windows.Forms.ToolStripSeparator m_mainToolStripItemSeparator2;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemAddFiles;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewShowInGroups;
        /// <summary>
        /// Designer-only controls: their resource keys configure the runtime views, and
        /// LayoutComponents removes them from the form.
        /// </summary>
        private System.Windows.Forms.TreeView designer_treeView;
        private System.Windows.Forms.ListView designer_listView;
        private System.Windows.Forms.ToolStripSeparator m_menuItemFileSeparator5;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditSelectAll;
        private System.Windows.Forms.ToolStripSeparator m_menuItemEditSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditCut;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditCopy;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditPaste;
        private System.Windows.Forms.ToolStripSeparator m_menuItemEditSeparator4;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditFindReplace;
        private System.Windows.Forms.ToolStripSeparator m_menuItemEditSeparator5;
        private System.Windows.Forms.ToolStripMenuItem m_menuTools;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemDelete;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemProperties;
        private System.Windows.Forms.ToolStripSeparator m_mainToolStripItemSeparator3;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemMoveToTop;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemMoveUp;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemMoveDown;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemMoveToBottom;
        private System.Windows.Forms.ToolStripSeparator m_mainToolStripItemSeparator4;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemAddFolder;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemCreatePDF;
        private System.Windows.Forms.ToolStripButton m_mainToolStripItemBrowseUp;
        private System.Windows.Forms.ToolStripSeparator m_mainToolStripItemSeparator5;
        private System.Windows.Forms.ContextMenuStrip m_tvContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemExpandAll;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemCollapseAll;
        private System.Windows.Forms.ToolStripSeparator m_tvContextMenuItemSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemPrint;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemCreatePDF;
        private System.Windows.Forms.ToolStripSeparator m_tvContextMenuItemSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemPaste;
        private System.Windows.Forms.ToolStripSeparator m_tvContextMenuItemSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemRename;
        private System.Windows.Forms.ToolStripSeparator m_tvContextMenuItemSeparator4;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemProperties;
        private System.Windows.Forms.ContextMenuStrip m_lvContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemPrint;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemCreatePDF;
        private System.Windows.Forms.ToolStripSeparator m_lvContextMenuItemSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemPaste;
        private System.Windows.Forms.ToolStripSeparator m_lvContextMenuItemSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemRename;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemDelete;
        private System.Windows.Forms.ToolStripSeparator m_lvContextMenuItemSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemProperties;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemShowInGroups;
        private System.Windows.Forms.ToolStripSeparator m_lvContextMenuItemSeparator4;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewTreeView;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewListView;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewStatusMessages;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemViewShowHideColumn;
        /// <summary>
        /// Filled in code by PopulateHeaderContextMenu each time it opens; the designer gives it a
        /// check margin and no image margin so the column items show check marks.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip m_lvHeaderContextMenuStrip;
        /// <summary>
        /// Toolbar drop-down whose two items share ViewMenuItemDisplay_Click with the View menu's
        /// List and Details items.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton m_mainToolStripItemListViewModeBtn;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemListMode;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemDetailsMode;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPrintDefName;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemOutputFileNames;
        /// <summary>
        /// Kept hidden and used as the insertion marker for recent file entries.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileRecentFile;
        /// <summary>
        /// Marks the lower end of the recent entries and is hidden while the recent list is empty.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator m_menuItemFileRecentFileSeparator;
        private System.Windows.Forms.ToolStripStatusLabel m_statusStripLabelReadOnly;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditPreferences;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemToolsDefinePrintStyles;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemToolsApplyPrintStyle;
        private System.Windows.Forms.ToolStripMenuItem m_tvContextMenuItemAddFolder;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemToolsConvertToStaticPrintDefs;
        /// <summary>
        /// Submenu with the CAD and query properties entries, shown in place of the plain
        /// Properties item when the list selection mixes definition kinds.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemPropertiesMultiProv;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemPropertiesCadProv;
        private System.Windows.Forms.ToolStripMenuItem m_lvContextMenuItemPropertiesQueryProv;
        /// <summary>
        /// Edit menu counterpart of the multi-kind submenu, made visible by EditMenuOpening for a
        /// mixed list selection.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditPropertiesMulti;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditPropertiesCad;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditPropertiesQuery;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFileAddActiveFile;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the components container, which owns the image lists and context menus
            // created with it in InitializeComponent, before the base form disposes its controls.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        ///<summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppForm));

            m_mainMenuStrip = new MenuStrip();
            m_menuFile = new ToolStripMenuItem();
            m_menuItemFileNew = new ToolStripMenuItem();
            m_menuItemFileOpen = new ToolStripMenuItem();
            m_menuItemFileSave = new ToolStripMenuItem();
            m_menuItemFileSaveAs = new ToolStripMenuItem();
            m_menuItemFileSeparator1 = new ToolStripSeparator();
            m_menuItemPrintDefName = new ToolStripMenuItem();
            m_menuItemOutputFileNames = new ToolStripMenuItem();
            m_menuItemFileSeparator2 = new ToolStripSeparator();
            m_menuItemFileAddActiveFile = new ToolStripMenuItem();
            m_menuItemFileAddFolder = new ToolStripMenuItem();
            m_menuItemFileAddFiles = new ToolStripMenuItem();
            m_menuItemFileSeparator3 = new ToolStripSeparator();
            m_menuItemFilePrintPreview = new ToolStripMenuItem();
            m_menuItemFilePrinterSetup = new ToolStripMenuItem();
            m_menuItemFilePrint = new ToolStripMenuItem();
            m_menuItemFileSeparator5 = new ToolStripSeparator();
            m_menuItemFileRecentFile = new ToolStripMenuItem();
            m_menuItemFileRecentFileSeparator = new ToolStripSeparator();
            m_menuItemFileExit = new ToolStripMenuItem();
            m_menuEdit = new ToolStripMenuItem();
            m_menuItemEditRename = new ToolStripMenuItem();
            m_menuItemEditRenameByExpression = new ToolStripMenuItem();
            m_menuItemEditDelete = new ToolStripMenuItem();
            m_menuItemEditSeparator1 = new ToolStripSeparator();
            m_menuItemEditCut = new ToolStripMenuItem();
            m_menuItemEditCopy = new ToolStripMenuItem();
            m_menuItemEditPaste = new ToolStripMenuItem();
            m_menuItemEditSeparator2 = new ToolStripSeparator();
            m_menuItemEditMoveToTop = new ToolStripMenuItem();
            m_menuItemEditMoveUp = new ToolStripMenuItem();
            m_menuItemEditMoveDown = new ToolStripMenuItem();
            m_menuItemEditMoveToBottom = new ToolStripMenuItem();
            m_menuItemEditReverse = new ToolStripMenuItem();
            m_menuItemEditSeparator3 = new ToolStripSeparator();
            m_menuItemEditSelectAll = new ToolStripMenuItem();
            m_menuItemEditSeparator4 = new ToolStripSeparator();
            m_menuItemEditFindReplace = new ToolStripMenuItem();
            m_menuItemEditPreferences = new ToolStripMenuItem();
            m_menuItemEditSeparator5 = new ToolStripSeparator();
            m_menuItemEditProperties = new ToolStripMenuItem();
            m_menuItemEditPropertiesMulti = new ToolStripMenuItem();
            m_menuItemEditPropertiesCad = new ToolStripMenuItem();
            m_menuItemEditPropertiesQuery = new ToolStripMenuItem();
            m_menuView = new ToolStripMenuItem();
            m_menuItemViewToolbar = new ToolStripMenuItem();
            m_menuItemViewStatusBar = new ToolStripMenuItem();
            m_menuItemViewTreeView = new ToolStripMenuItem();
            m_menuItemViewListView = new ToolStripMenuItem();
            m_menuItemViewStatusMessages = new ToolStripMenuItem();
            m_menuItemViewShowHideColumn = new ToolStripMenuItem();
            m_menuItemViewSeparator1 = new ToolStripSeparator();
            m_menuItemViewList = new ToolStripMenuItem();
            m_menuItemViewDetails = new ToolStripMenuItem();
            m_menuItemViewSeparator2 = new ToolStripSeparator();
            m_menuItemViewViewAllFiles = new ToolStripMenuItem();
            m_menuItemViewShowInGroups = new ToolStripMenuItem();
            m_menuTools = new ToolStripMenuItem();
            m_menuItemToolsDefinePrintStyles = new ToolStripMenuItem();
            m_menuItemToolsApplyPrintStyle = new ToolStripMenuItem();
            m_menuItemToolsConvertToStaticPrintDefs = new ToolStripMenuItem();
            m_menuItemFileCreatePDF = new ToolStripMenuItem();
            m_mainStatusBarStrip = new StatusStrip();
            m_statusStripLabelMain = new ToolStripStatusLabel();
            m_statusStripLabelPrinter = new ToolStripStatusLabel();
            m_statusStripLabelItemsInfo = new ToolStripStatusLabel();
            m_statusStripLabelReadOnly = new ToolStripStatusLabel();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            m_mainToolbarStrip = new ToolStrip();
            m_mainToolStripItemNew = new ToolStripButton();
            m_mainToolStripItemOpen = new ToolStripButton();
            m_mainToolStripItemSave = new ToolStripButton();
            m_mainToolStripItemSeparator1 = new ToolStripSeparator();
            m_mainToolStripItemPrint = new ToolStripButton();
            m_mainToolStripItemPrintPreview = new ToolStripButton();
            m_mainToolStripItemCreatePDF = new ToolStripButton();
            m_mainToolStripItemSeparator2 = new ToolStripSeparator();
            m_mainToolStripItemAddFolder = new ToolStripButton();
            m_mainToolStripItemAddFiles = new ToolStripButton();
            m_mainToolStripItemDelete = new ToolStripButton();
            m_mainToolStripItemProperties = new ToolStripButton();
            m_mainToolStripItemSeparator3 = new ToolStripSeparator();
            m_mainToolStripItemMoveToTop = new ToolStripButton();
            m_mainToolStripItemMoveUp = new ToolStripButton();
            m_mainToolStripItemMoveDown = new ToolStripButton();
            m_mainToolStripItemMoveToBottom = new ToolStripButton();
            m_mainToolStripItemSeparator4 = new ToolStripSeparator();
            m_mainToolStripItemListViewModeBtn = new ToolStripDropDownButton();
            m_toolStripMenuItemListMode = new ToolStripMenuItem();
            m_toolStripMenuItemDetailsMode = new ToolStripMenuItem();
            m_mainToolStripItemSeparator5 = new ToolStripSeparator();
            m_mainToolStripItemBrowseUp = new ToolStripButton();
            m_listboxCtl = new ListBox();
            m_horizSplitter = new Splitter();
            m_tvImageList = new ImageList(components);
            m_vertSplitter = new Splitter();
            m_lvImageListLarge = new ImageList(components);
            m_lvImageListSmall = new ImageList(components);
            designer_treeView = new TreeView();
            designer_listView = new ListView();
            m_tvContextMenuStrip = new ContextMenuStrip(components);
            m_tvContextMenuItemExpandAll = new ToolStripMenuItem();
            m_tvContextMenuItemCollapseAll = new ToolStripMenuItem();
            m_tvContextMenuItemAddFolder = new ToolStripMenuItem();
            m_tvContextMenuItemSeparator1 = new ToolStripSeparator();
            m_tvContextMenuItemPrint = new ToolStripMenuItem();
            m_tvContextMenuItemPrintPreview = new ToolStripMenuItem();
            m_tvContextMenuItemCreatePDF = new ToolStripMenuItem();
            m_tvContextMenuItemSeparator2 = new ToolStripSeparator();
            m_tvContextMenuItemRename = new ToolStripMenuItem();
            m_tvContextMenuItemDelete = new ToolStripMenuItem();
            m_tvContextMenuItemSeparator3 = new ToolStripSeparator();
            m_tvContextMenuItemCut = new ToolStripMenuItem();
            m_tvContextMenuItemCopy = new ToolStripMenuItem();
            m_tvContextMenuItemPaste = new ToolStripMenuItem();
            m_tvContextMenuItemSeparator4 = new ToolStripSeparator();
            m_tvContextMenuItemProperties = new ToolStripMenuItem();
            m_lvContextMenuStrip = new ContextMenuStrip(components);
            m_lvContextMenuItemPrint = new ToolStripMenuItem();
            m_lvContextMenuItemPrintPreview = new ToolStripMenuItem();
            m_lvContextMenuItemCreatePDF = new ToolStripMenuItem();
            m_lvContextMenuItemSeparator1 = new ToolStripSeparator();
            m_lvContextMenuItemCut = new ToolStripMenuItem();
            m_lvContextMenuItemCopy = new ToolStripMenuItem();
            m_lvContextMenuItemPaste = new ToolStripMenuItem();
            m_lvContextMenuItemSeparator2 = new ToolStripSeparator();
            m_lvContextMenuItemRename = new ToolStripMenuItem();
            m_lvContextMenuItemDelete = new ToolStripMenuItem();
            m_lvContextMenuItemSeparator3 = new ToolStripSeparator();
            m_lvContextMenuItemShowInGroups = new ToolStripMenuItem();
            m_lvContextMenuItemSeparator4 = new ToolStripSeparator();
            m_lvContextMenuItemProperties = new ToolStripMenuItem();
            m_lvContextMenuItemPropertiesMultiProv = new ToolStripMenuItem();
            m_lvContextMenuItemPropertiesCadProv = new ToolStripMenuItem();
            m_lvContextMenuItemPropertiesQueryProv = new ToolStripMenuItem();
            m_lvHeaderContextMenuStrip = new ContextMenuStrip(components);
            m_mainMenuStrip.SuspendLayout();
            m_mainStatusBarStrip.SuspendLayout();
            m_mainToolbarStrip.SuspendLayout();
            this.m_tvContextMenuStrip.SuspendLayout();
            this.m_lvContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mainMenuStrip
            // 
            this.m_mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_menuFile,
            m_menuEdit,
            m_menuView,
            m_menuTools});
            resources.ApplyResources(this.m_mainMenuStrip, "m_mainMenuStrip");
            this.m_mainMenuStrip.Name = "m_mainMenuStrip";
            // 
            // m_menuFile
            // 
            this.m_menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_menuItemFileNew,
            m_menuItemFileOpen,
            m_menuItemFileSave,
            m_menuItemFileSaveAs,
            m_menuItemFileSeparator1,
            m_menuItemPrintDefName,
            m_menuItemOutputFileNames,
            m_menuItemFileSeparator2,
            m_menuItemFileAddFolder,
            m_menuItemFileAddFiles,
            m_menuItemFileAddActiveFile,
            m_menuItemFileSeparator3,
            m_menuItemFilePrintPreview,
            m_menuItemFilePrinterSetup,
            m_menuItemFilePrint,
            m_menuItemFileSeparator5,
            m_menuItemFileRecentFile,
            m_menuItemFileRecentFileSeparator,
            m_menuItemFileExit});
            this.m_menuFile.Name = "m_menuFile";
            resources.ApplyResources(this.m_menuFile, "m_menuFile");
            this.m_menuFile.DropDownOpening += new System.EventHandler(this.FileMenuOpening);
            // 
            // m_menuItemFileNew
            // 
            this.m_menuItemFileNew.Name = "m_menuItemFileNew";
            resources.ApplyResources(this.m_menuItemFileNew, "m_menuItemFileNew");
            this.m_menuItemFileNew.Click += new System.EventHandler(this.FileMenuItemNew_Click);
            // 
            // m_menuItemFileOpen
            // 
            this.m_menuItemFileOpen.Name = "m_menuItemFileOpen";
            resources.ApplyResources(this.m_menuItemFileOpen, "m_menuItemFileOpen");
            this.m_menuItemFileOpen.Click += new System.EventHandler(this.FileMenuItemOpen_Click);
            // 
            // m_menuItemFileSave
            // 
            this.m_menuItemFileSave.Name = "m_menuItemFileSave";
            resources.ApplyResources(this.m_menuItemFileSave, "m_menuItemFileSave");
            this.m_menuItemFileSave.Click += new System.EventHandler(this.FileMenuItemSave_Click);
            // 
            // m_menuItemFileSaveAs
            // 
            this.m_menuItemFileSaveAs.Name = "m_menuItemFileSaveAs";
            resources.ApplyResources(this.m_menuItemFileSaveAs, "m_menuItemFileSaveAs");
            this.m_menuItemFileSaveAs.Click += new System.EventHandler(this.FileMenuItemSaveAs_Click);
            // 
            // m_menuItemFileSeparator1
            // 
            this.m_menuItemFileSeparator1.Name = "m_menuItemFileSeparator1";
            resources.ApplyResources(this.m_menuItemFileSeparator1, "m_menuItemFileSeparator1");
            // 
            // m_menuItemPrintDefName
            // 
            this.m_menuItemPrintDefName.Name = "m_menuItemPrintDefName";
            resources.ApplyResources(this.m_menuItemPrintDefName, "m_menuItemPrintDefName");
            this.m_menuItemPrintDefName.Click += new System.EventHandler(this.FileMenuItemPrintDefName_Click);
            // 
            // m_menuItemOutputFileNames
            // 
            this.m_menuItemOutputFileNames.Name = "m_menuItemOutputFileNames";
            resources.ApplyResources(this.m_menuItemOutputFileNames, "m_menuItemOutputFileNames");
            this.m_menuItemOutputFileNames.Click += new System.EventHandler(this.FileMenuItemOutputFileNames_Click);
            // 
            // m_menuItemFileSeparator2
            // 
            this.m_menuItemFileSeparator2.Name = "m_menuItemFileSeparator2";
            resources.ApplyResources(this.m_menuItemFileSeparator2, "m_menuItemFileSeparator2");
            // 
            // m_menuItemFileAddActiveFile
            // 
            this.m_menuItemFileAddActiveFile.Name = "m_menuItemFileAddActiveFile";
            resources.ApplyResources(this.m_menuItemFileAddActiveFile, "m_menuItemFileAddActiveFile");
            this.m_menuItemFileAddActiveFile.Click += new System.EventHandler(this.FileMenuItemAddActiveFile_Click);
            // 
            // m_menuItemFileAddFolder
            // 
            this.m_menuItemFileAddFolder.Name = "m_menuItemFileAddFolder";
            resources.ApplyResources(this.m_menuItemFileAddFolder, "m_menuItemFileAddFolder");
            this.m_menuItemFileAddFolder.Click += new System.EventHandler(this.FileMenuItemAddFolder_Click);
            // 
            // m_menuItemFileAddFiles
            // 
            this.m_menuItemFileAddFiles.Name = "m_menuItemFileAddFiles";
            resources.ApplyResources(this.m_menuItemFileAddFiles, "m_menuItemFileAddFiles");
            this.m_menuItemFileAddFiles.Click += new System.EventHandler(this.FileMenuItemAddFiles_Click);
            // 
            // m_menuItemFileSeparator3
            // 
            this.m_menuItemFileSeparator3.Name = "m_menuItemFileSeparator3";
            resources.ApplyResources(this.m_menuItemFileSeparator3, "m_menuItemFileSeparator3");
            // 
            // m_menuItemFilePrintPreview
            // 
            this.m_menuItemFilePrintPreview.Name = "m_menuItemFilePrintPreview";
            resources.ApplyResources(this.m_menuItemFilePrintPreview, "m_menuItemFilePrintPreview");
            this.m_menuItemFilePrintPreview.Click += new System.EventHandler(this.FileMenuItemPrintPreview_Click);
            // 
            // m_menuItemFilePrinterSetup
            // 
            this.m_menuItemFilePrinterSetup.Name = "m_menuItemFilePrinterSetup";
            resources.ApplyResources(this.m_menuItemFilePrinterSetup, "m_menuItemFilePrinterSetup");
            this.m_menuItemFilePrinterSetup.Click += new System.EventHandler(this.FileMenuItemPrinterSetup_Click);
            // 
            // m_menuItemFilePrint
            // 
            this.m_menuItemFilePrint.Name = "m_menuItemFilePrint";
            resources.ApplyResources(this.m_menuItemFilePrint, "m_menuItemFilePrint");
            this.m_menuItemFilePrint.Click += new System.EventHandler(this.FileMenuItemPrint_Click);
            // 
            // m_menuItemFileSeparator5
            // 
            this.m_menuItemFileSeparator5.Name = "m_menuItemFileSeparator5";
            resources.ApplyResources(this.m_menuItemFileSeparator5, "m_menuItemFileSeparator5");
            // 
            // m_menuItemFileRecentFile
            // 
            this.m_menuItemFileRecentFile.Name = "m_menuItemFileRecentFile";
            resources.ApplyResources(this.m_menuItemFileRecentFile, "m_menuItemFileRecentFile");
            // 
            // m_menuItemFileRecentFileSeparator
            // 
            this.m_menuItemFileRecentFileSeparator.Name = "m_menuItemFileRecentFileSeparator";
            resources.ApplyResources(this.m_menuItemFileRecentFileSeparator, "m_menuItemFileRecentFileSeparator");
            // 
            // m_menuItemFileExit
            // 
            this.m_menuItemFileExit.Name = "m_menuItemFileExit";
            resources.ApplyResources(this.m_menuItemFileExit, "m_menuItemFileExit");
            this.m_menuItemFileExit.Click += new System.EventHandler(this.FileMenuItemExit_Click);
            // 
            // m_menuEdit
            // 
            this.m_menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_menuItemEditRename,
            m_menuItemEditRenameByExpression,
            m_menuItemEditDelete,
            m_menuItemEditSeparator1,
            m_menuItemEditCut,
            m_menuItemEditCopy,
            m_menuItemEditPaste,
            m_menuItemEditSeparator2,
            m_menuItemEditMoveToTop,
            m_menuItemEditMoveUp,
            m_menuItemEditMoveDown,
            m_menuItemEditMoveToBottom,
            m_menuItemEditReverse,
            m_menuItemEditSeparator3,
            m_menuItemEditSelectAll,
            m_menuItemEditSeparator4,
            m_menuItemEditFindReplace,
            m_menuItemEditPreferences,
            m_menuItemEditSeparator5,
            m_menuItemEditProperties,
            m_menuItemEditPropertiesMulti});
            this.m_menuEdit.Name = "m_menuEdit";
            resources.ApplyResources(this.m_menuEdit, "m_menuEdit");
            this.m_menuEdit.DropDownOpening += new System.EventHandler(this.EditMenuOpening);
            //
            // m_menuItemEditRename
            // 
            this.m_menuItemEditRename.Name = "m_menuItemEditRename";
            resources.ApplyResources(this.m_menuItemEditRename, "m_menuItemEditRename");
            this.m_menuItemEditRename.Click += new System.EventHandler(this.EditMenuItemRename_Click);
            //
            // m_menuItemEditRenameByExpression
            // 
            this.m_menuItemEditRenameByExpression.Name = "m_menuItemEditRenameByExpression";
            resources.ApplyResources(this.m_menuItemEditRenameByExpression, "m_menuItemEditRenameByExpression");
            this.m_menuItemEditRenameByExpression.Click += new System.EventHandler(this.EditMenuItemRenameByExpression_Click);
            //
            // m_menuItemEditDelete
            // 
            this.m_menuItemEditDelete.Name = "m_menuItemEditDelete";
            resources.ApplyResources(this.m_menuItemEditDelete, "m_menuItemEditDelete");
            this.m_menuItemEditDelete.Click += new System.EventHandler(this.EditMenuItemDelete_Click);
            // 
            // m_menuItemEditSeparator1
            // 
            this.m_menuItemEditSeparator1.Name = "m_menuItemEditSeparator1";
            resources.ApplyResources(this.m_menuItemEditSeparator1, "m_menuItemEditSeparator1");
            // 
            // m_menuItemEditCut
            // 
            this.m_menuItemEditCut.Name = "m_menuItemEditCut";
            resources.ApplyResources(this.m_menuItemEditCut, "m_menuItemEditCut");
            this.m_menuItemEditCut.Click += new System.EventHandler(this.EditMenuItemCut_Click);
            // 
            // m_menuItemEditCopy
            // 
            this.m_menuItemEditCopy.Name = "m_menuItemEditCopy";
            resources.ApplyResources(this.m_menuItemEditCopy, "m_menuItemEditCopy");
            this.m_menuItemEditCopy.Click += new System.EventHandler(this.EditMenuItemCopy_Click);
            // 
            // m_menuItemEditPaste
            // 
            this.m_menuItemEditPaste.Name = "m_menuItemEditPaste";
            resources.ApplyResources(this.m_menuItemEditPaste, "m_menuItemEditPaste");
            this.m_menuItemEditPaste.Click += new System.EventHandler(this.EditMenuItemPaste_Click);
            // 
            // m_menuItemEditSeparator2
            // 
            this.m_menuItemEditSeparator2.Name = "m_menuItemEditSeparator2";
            resources.ApplyResources(this.m_menuItemEditSeparator2, "m_menuItemEditSeparator2");
            // 
            // m_menuItemEditMoveToTop
            // 
            this.m_menuItemEditMoveToTop.Name = "m_menuItemEditMoveToTop";
            resources.ApplyResources(this.m_menuItemEditMoveToTop, "m_menuItemEditMoveToTop");
            this.m_menuItemEditMoveToTop.Click += new System.EventHandler(this.EditMenuItemMoveToTop_Click);
            // 
            // m_menuItemEditMoveUp
            // 
            this.m_menuItemEditMoveUp.Name = "m_menuItemEditMoveUp";
            resources.ApplyResources(this.m_menuItemEditMoveUp, "m_menuItemEditMoveUp");
            this.m_menuItemEditMoveUp.Click += new System.EventHandler(this.EditMenuItemMoveUp_Click);
            // 
            // m_menuItemEditMoveDown
            // 
            this.m_menuItemEditMoveDown.Name = "m_menuItemEditMoveDown";
            resources.ApplyResources(this.m_menuItemEditMoveDown, "m_menuItemEditMoveDown");
            this.m_menuItemEditMoveDown.Click += new System.EventHandler(this.EditMenuItemMoveDown_Click);
            // 
            // m_menuItemEditMoveToBottom
            // 
            this.m_menuItemEditMoveToBottom.Name = "m_menuItemEditMoveToBottom";
            resources.ApplyResources(this.m_menuItemEditMoveToBottom, "m_menuItemEditMoveToBottom");
            this.m_menuItemEditMoveToBottom.Click += new System.EventHandler(this.EditMenuItemMoveToBottom_Click);
            // 
            // m_menuItemEditReverse
            // 
            this.m_menuItemEditReverse.Name = "m_menuItemEditReverse";
            resources.ApplyResources(this.m_menuItemEditReverse, "m_menuItemEditReverse");
            this.m_menuItemEditReverse.Click += new System.EventHandler(this.EditMenuItemReverse_Click);
            // 
            // m_menuItemEditSeparator3
            // 
            this.m_menuItemEditSeparator3.Name = "m_menuItemEditSeparator3";
            resources.ApplyResources(this.m_menuItemEditSeparator3, "m_menuItemEditSeparator3");
            // 
            // m_menuItemEditSelectAll
            // 
            this.m_menuItemEditSelectAll.Name = "m_menuItemEditSelectAll";
            resources.ApplyResources(this.m_menuItemEditSelectAll, "m_menuItemEditSelectAll");
            this.m_menuItemEditSelectAll.Click += new System.EventHandler(this.EditMenuItemSelectAll_Click);
            // 
            // m_menuItemEditSeparator4
            // 
            this.m_menuItemEditSeparator4.Name = "m_menuItemEditSeparator4";
            resources.ApplyResources(this.m_menuItemEditSeparator4, "m_menuItemEditSeparator4");
            // 
            // m_menuItemEditFindReplace
            // 
            this.m_menuItemEditFindReplace.Name = "m_menuItemEditFindReplace";
            resources.ApplyResources(this.m_menuItemEditFindReplace, "m_menuItemEditFindReplace");
            this.m_menuItemEditFindReplace.Click += new System.EventHandler(this.EditMenuItemFindReplace_Click);
            //
            // m_menuItemEditPreferences
            //
            this.m_menuItemEditPreferences.Name = "m_menuItemEditPreferences";
            resources.ApplyResources(this.m_menuItemEditPreferences, "m_menuItemEditPreferences");
            this.m_menuItemEditPreferences.Click += new System.EventHandler(this.EditMenuItemPreferences_Click);
            // 
            // m_menuItemEditSeparator5
            // 
            this.m_menuItemEditSeparator5.Name = "m_menuItemEditSeparator5";
            resources.ApplyResources(this.m_menuItemEditSeparator5, "m_menuItemEditSeparator5");
            // 
            // m_menuItemEditProperties
            // 
            this.m_menuItemEditProperties.Name = "m_menuItemEditProperties";
            resources.ApplyResources(this.m_menuItemEditProperties, "m_menuItemEditProperties");
            this.m_menuItemEditProperties.Click += new System.EventHandler(this.EditMenuItemProperties_Click);
            // 
            // m_menuItemEditPropertiesMulti
            // 
            this.m_menuItemEditPropertiesMulti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_menuItemEditPropertiesCad,
            m_menuItemEditPropertiesQuery});
            this.m_menuItemEditPropertiesMulti.Name = "m_menuItemEditPropertiesMulti";
            resources.ApplyResources(this.m_menuItemEditPropertiesMulti, "m_menuItemEditPropertiesMulti");
            // 
            // m_menuItemEditPropertiesCad
            // 
            this.m_menuItemEditPropertiesCad.Name = "m_menuItemEditPropertiesCad";
            resources.ApplyResources(this.m_menuItemEditPropertiesCad, "m_menuItemEditPropertiesCad");
            this.m_menuItemEditPropertiesCad.Click += new System.EventHandler(this.EditMenuItemCadProperties_Click);
            // 
            // m_menuItemEditPropertiesQuery
            // 
            this.m_menuItemEditPropertiesQuery.Name = "m_menuItemEditPropertiesQuery";
            resources.ApplyResources(this.m_menuItemEditPropertiesQuery, "m_menuItemEditPropertiesQuery");
            this.m_menuItemEditPropertiesQuery.Click += new System.EventHandler(this.EditMenuItemQueryProperties_Click);
            // 
            // m_menuView
            // 
            this.m_menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_menuItemViewToolbar,
            m_menuItemViewStatusBar,
            m_menuItemViewTreeView,
            m_menuItemViewListView,
            m_menuItemViewStatusMessages,
            m_menuItemViewShowHideColumn,
            m_menuItemViewSeparator1,
            m_menuItemViewList,
            m_menuItemViewDetails,
            m_menuItemViewSeparator2,
            m_menuItemViewViewAllFiles,
            m_menuItemViewShowInGroups});
            this.m_menuView.Name = "m_menuView";
            resources.ApplyResources(this.m_menuView, "m_menuView");
            this.m_menuView.DropDownOpening += new System.EventHandler(this.ViewMenuOpening);
            // 
            // m_menuItemViewToolbar
            // 
            this.m_menuItemViewToolbar.Checked = true;
            this.m_menuItemViewToolbar.CheckOnClick = true;
            this.m_menuItemViewToolbar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_menuItemViewToolbar.Name = "m_menuItemViewToolbar";
            resources.ApplyResources(this.m_menuItemViewToolbar, "m_menuItemViewToolbar");
            this.m_menuItemViewToolbar.Click += new System.EventHandler(this.ViewMenuItemToolbar_Click);
            // 
            // m_menuItemViewStatusBar
            // 
            this.m_menuItemViewStatusBar.Checked = true;
            this.m_menuItemViewStatusBar.CheckOnClick = true;
            this.m_menuItemViewStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_menuItemViewStatusBar.Name = "m_menuItemViewStatusBar";
            resources.ApplyResources(this.m_menuItemViewStatusBar, "m_menuItemViewStatusBar");
            this.m_menuItemViewStatusBar.Click += new System.EventHandler(this.ViewMenuItemStatusBar_Click);
            // 
            // m_menuItemViewTreeView
            // 
            this.m_menuItemViewTreeView.Checked = true;
            this.m_menuItemViewTreeView.CheckOnClick = true;
            this.m_menuItemViewTreeView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_menuItemViewTreeView.Name = "m_menuItemViewTreeView";
            resources.ApplyResources(this.m_menuItemViewTreeView, "m_menuItemViewTreeView");
            this.m_menuItemViewTreeView.Click += new System.EventHandler(this.ViewMenuItemTreeView_Click);
            // 
            // m_menuItemViewListView
            // 
            this.m_menuItemViewListView.Checked = true;
            this.m_menuItemViewListView.CheckOnClick = true;
            this.m_menuItemViewListView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_menuItemViewListView.Name = "m_menuItemViewListView";
            resources.ApplyResources(this.m_menuItemViewListView, "m_menuItemViewListView");
            this.m_menuItemViewListView.Click += new System.EventHandler(this.ViewMenuItemListView_Click);
            // 
            // m_menuItemViewStatusMessages
            // 
            this.m_menuItemViewStatusMessages.Checked = true;
            this.m_menuItemViewStatusMessages.CheckOnClick = true;
            this.m_menuItemViewStatusMessages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_menuItemViewStatusMessages.Name = "m_menuItemViewStatusMessages";
            resources.ApplyResources(this.m_menuItemViewStatusMessages, "m_menuItemViewStatusMessages");
            this.m_menuItemViewStatusMessages.Click += new System.EventHandler(this.ViewMenuItemStatusWindow_Click);
            //
            // m_menuItemViewShowHideColumn
            //  
            this.m_menuItemViewShowHideColumn.Name = "m_menuItemViewShowHideColumn";
            resources.ApplyResources(this.m_menuItemViewShowHideColumn, "m_menuItemViewShowHideColumn");
            this.m_menuItemViewShowHideColumn.Click += new System.EventHandler(this.m_menuItemViewShowHideColumn_Click);
            // 
            // m_menuItemViewSeparator1
            // 
            this.m_menuItemViewSeparator1.Name = "m_menuItemViewSeparator1";
            resources.ApplyResources(this.m_menuItemViewSeparator1, "m_menuItemViewSeparator1");
            //
            // m_menuItemViewList
            // 
            this.m_menuItemViewList.Name = "m_menuItemViewList";
            resources.ApplyResources(this.m_menuItemViewList, "m_menuItemViewList");
            this.m_menuItemViewList.Click += new System.EventHandler(this.ViewMenuItemDisplay_Click);
            //
            // m_menuItemViewDetails
            // 
            this.m_menuItemViewDetails.Name = "m_menuItemViewDetails";
            resources.ApplyResources(this.m_menuItemViewDetails, "m_menuItemViewDetails");
            this.m_menuItemViewDetails.Click += new System.EventHandler(this.ViewMenuItemDisplay_Click);
            // 
            // m_menuItemViewSeparator2
            // 
            this.m_menuItemViewSeparator2.Name = "m_menuItemViewSeparator2";
            resources.ApplyResources(this.m_menuItemViewSeparator2, "m_menuItemViewSeparator2");
            // 
            // m_menuItemViewViewAllFiles
            // 
            this.m_menuItemViewViewAllFiles.Name = "m_menuItemViewViewAllFiles";
            resources.ApplyResources(this.m_menuItemViewViewAllFiles, "m_menuItemViewViewAllFiles");
            this.m_menuItemViewViewAllFiles.Click += new System.EventHandler(this.ViewMenuItemViewAllFiles_Click);
            // 
            // m_menuItemViewShowInGroups
            // 
            this.m_menuItemViewShowInGroups.Name = "m_menuItemViewShowInGroups";
            resources.ApplyResources(this.m_menuItemViewShowInGroups, "m_menuItemViewShowInGroups");
            this.m_menuItemViewShowInGroups.Click += new System.EventHandler(this.ViewMenuItemShowInGroups_Click);
            // 
            // m_menuTools
            // 
            this.m_menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_menuItemToolsDefinePrintStyles,
            m_menuItemToolsApplyPrintStyle,
            m_menuItemToolsConvertToStaticPrintDefs});
            this.m_menuTools.Name = "m_menuTools";
            resources.ApplyResources(this.m_menuTools, "m_menuTools");
            this.m_menuTools.DropDownOpening += new System.EventHandler(this.ToolsMenuOpening);
            // 
            // m_menuItemToolsDefinePrintStyles
            // 
            this.m_menuItemToolsDefinePrintStyles.Name = "m_menuItemToolsDefinePrintStyles";
            resources.ApplyResources(this.m_menuItemToolsDefinePrintStyles, "m_menuItemToolsDefinePrintStyles");
            this.m_menuItemToolsDefinePrintStyles.Click += new System.EventHandler(this.ToolsMenuItemDefinePrintStyles_Click);
            // 
            // m_menuItemToolsApplyPrintStyle
            // 
            this.m_menuItemToolsApplyPrintStyle.Name = "m_menuItemToolsApplyPrintStyle";
            resources.ApplyResources(this.m_menuItemToolsApplyPrintStyle, "m_menuItemToolsApplyPrintStyle");
            this.m_menuItemToolsApplyPrintStyle.Click += new System.EventHandler(this.ToolsMenuItemApplyPrintStyle_Click);
            // 
            // m_menuItemToolsConvertToStaticPrintDefs
            // 
            this.m_menuItemToolsConvertToStaticPrintDefs.Name = "m_menuItemToolsConvertToStaticPrintDefs";
            resources.ApplyResources(this.m_menuItemToolsConvertToStaticPrintDefs, "m_menuItemToolsConvertToStaticPrintDefs");
            this.m_menuItemToolsConvertToStaticPrintDefs.Click += new System.EventHandler(this.ToolsMenuItemConvertToStaticPrintDefs_Click);
            // 
            // m_menuItemFileCreatePDF
            // 
            this.m_menuItemFileCreatePDF.Name = "m_menuItemFileCreatePDF";
            resources.ApplyResources(this.m_menuItemFileCreatePDF, "m_menuItemFileCreatePDF");
            this.m_menuItemFileCreatePDF.Click += new System.EventHandler(this.FileMenuItemCreatePDF_Click);
            // 
            // m_mainStatusBarStrip
            // 
            this.m_mainStatusBarStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_statusStripLabelMain,
            m_statusStripLabelPrinter,
            m_statusStripLabelItemsInfo,
            m_statusStripLabelReadOnly,
            toolStripStatusLabel1});
            resources.ApplyResources(this.m_mainStatusBarStrip, "m_mainStatusBarStrip");
            this.m_mainStatusBarStrip.Name = "m_mainStatusBarStrip";
            this.m_mainStatusBarStrip.ShowItemToolTips = true;
            // 
            // m_statusStripLabelMain
            // 
            this.m_statusStripLabelMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_statusStripLabelMain, "m_statusStripLabelMain");
            this.m_statusStripLabelMain.Margin = new System.Windows.Forms.Padding(1);
            this.m_statusStripLabelMain.Name = "m_statusStripLabelMain";
            this.m_statusStripLabelMain.Spring = true;
            // 
            // m_statusStripLabelPrinter
            // 
            this.m_statusStripLabelPrinter.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.m_statusStripLabelPrinter.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            resources.ApplyResources(this.m_statusStripLabelPrinter, "m_statusStripLabelPrinter");
            this.m_statusStripLabelPrinter.Margin = new System.Windows.Forms.Padding(2, 2, 1, 0);
            this.m_statusStripLabelPrinter.Name = "m_statusStripLabelPrinter";
            this.m_statusStripLabelPrinter.Click += new System.EventHandler(this.StatusStripPrinterLabelClick);            
            // 
            // m_statusStripLabelItemsInfo
            // 
            this.m_statusStripLabelItemsInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.m_statusStripLabelItemsInfo.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.m_statusStripLabelItemsInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_statusStripLabelItemsInfo, "m_statusStripLabelItemsInfo");
            this.m_statusStripLabelItemsInfo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 0);
            this.m_statusStripLabelItemsInfo.Name = "m_statusStripLabelItemsInfo";
            // 
            // m_statusStripLabelReadOnly
            // 
            this.m_statusStripLabelReadOnly.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.m_statusStripLabelReadOnly.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.m_statusStripLabelReadOnly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_statusStripLabelReadOnly.Margin = new System.Windows.Forms.Padding(1, 2, 1, 0);
            this.m_statusStripLabelReadOnly.Name = "m_statusStripLabelReadOnly";
            resources.ApplyResources(this.m_statusStripLabelReadOnly, "m_statusStripLabelReadOnly");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // m_mainToolbarStrip
            //
            this.m_mainToolbarStrip.BackColor = System.Drawing.SystemColors.Control;
            this.m_mainToolbarStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_mainToolbarStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainToolStripItemNew,
            this.m_mainToolStripItemOpen,
            this.m_mainToolStripItemSave,
            this.m_mainToolStripItemSeparator1,
            this.m_mainToolStripItemPrint,
            this.m_mainToolStripItemPrintPreview,
            this.m_mainToolStripItemCreatePDF,
            this.m_mainToolStripItemSeparator2,
            this.m_mainToolStripItemAddFolder,
            this.m_mainToolStripItemAddFiles,
            this.m_mainToolStripItemDelete,
            this.m_mainToolStripItemProperties,
            this.m_mainToolStripItemSeparator3,
            this.m_mainToolStripItemMoveToTop,
            this.m_mainToolStripItemMoveUp,
            this.m_mainToolStripItemMoveDown,
            this.m_mainToolStripItemMoveToBottom,
            this.m_mainToolStripItemSeparator4,
            this.m_mainToolStripItemListViewModeBtn,
            this.m_mainToolStripItemSeparator5,
            this.m_mainToolStripItemBrowseUp});
            resources.ApplyResources(this.m_mainToolbarStrip, "m_mainToolbarStrip");
            this.m_mainToolbarStrip.Name = "m_mainToolbarStrip";
            this.m_mainToolbarStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolbarItemClicked); 
            // 
            // m_mainToolStripItemNew
            // 
            this.m_mainToolStripItemNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemNew, "m_mainToolStripItemNew");
            this.m_mainToolStripItemNew.Name = "m_mainToolStripItemNew";
            // 
            // m_mainToolStripItemOpen
            // 
            this.m_mainToolStripItemOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemOpen, "m_mainToolStripItemOpen");
            this.m_mainToolStripItemOpen.Name = "m_mainToolStripItemOpen";
            // 
            // m_mainToolStripItemSave
            // 
            this.m_mainToolStripItemSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemSave, "m_mainToolStripItemSave");
            this.m_mainToolStripItemSave.Name = "m_mainToolStripItemSave";
            // 
            // m_mainToolStripItemSeparator1
            // 
            this.m_mainToolStripItemSeparator1.Name = "m_mainToolStripItemSeparator1";
            resources.ApplyResources(this.m_mainToolStripItemSeparator1, "m_mainToolStripItemSeparator1");
            // 
            // m_mainToolStripItemPrint
            // 
            this.m_mainToolStripItemPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemPrint, "m_mainToolStripItemPrint");
            this.m_mainToolStripItemPrint.Name = "m_mainToolStripItemPrint";
            // 
            // m_mainToolStripItemPrintPreview
            // 
            this.m_mainToolStripItemPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemPrintPreview, "m_mainToolStripItemPrintPreview");
            this.m_mainToolStripItemPrintPreview.Name = "m_mainToolStripItemPrintPreview";
            // 
            // m_mainToolStripItemCreatePDF
            // 
            this.m_mainToolStripItemCreatePDF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemCreatePDF, "m_mainToolStripItemCreatePDF");
            this.m_mainToolStripItemCreatePDF.Name = "m_mainToolStripItemCreatePDF";
            // 
            // m_mainToolStripItemSeparator2
            // 
            this.m_mainToolStripItemSeparator2.Name = "m_mainToolStripItemSeparator2";
            resources.ApplyResources(this.m_mainToolStripItemSeparator2, "m_mainToolStripItemSeparator2");
            // 
            // m_mainToolStripItemAddFolder
            // 
            this.m_mainToolStripItemAddFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemAddFolder, "m_mainToolStripItemAddFolder");
            this.m_mainToolStripItemAddFolder.Name = "m_mainToolStripItemAddFolder";
            // 
            // m_mainToolStripItemAddFiles
            // 
            this.m_mainToolStripItemAddFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemAddFiles, "m_mainToolStripItemAddFiles");
            this.m_mainToolStripItemAddFiles.Name = "m_mainToolStripItemAddFiles";
            // 
            // m_mainToolStripItemDelete
            // 
            this.m_mainToolStripItemDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemDelete, "m_mainToolStripItemDelete");
            this.m_mainToolStripItemDelete.Name = "m_mainToolStripItemDelete";
            // 
            // m_mainToolStripItemProperties
            // 
            this.m_mainToolStripItemProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemProperties, "m_mainToolStripItemProperties");
            this.m_mainToolStripItemProperties.Name = "m_mainToolStripItemProperties";
            // 
            // m_mainToolStripItemSeparator3
            // 
            this.m_mainToolStripItemSeparator3.Name = "m_mainToolStripItemSeparator3";
            resources.ApplyResources(this.m_mainToolStripItemSeparator3, "m_mainToolStripItemSeparator3");
            // 
            // m_mainToolStripItemMoveToTop
            // 
            this.m_mainToolStripItemMoveToTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemMoveToTop, "m_mainToolStripItemMoveToTop");
            this.m_mainToolStripItemMoveToTop.Name = "m_mainToolStripItemMoveToTop";
            // 
            // m_mainToolStripItemMoveUp
            // 
            this.m_mainToolStripItemMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemMoveUp, "m_mainToolStripItemMoveUp");
            this.m_mainToolStripItemMoveUp.Name = "m_mainToolStripItemMoveUp";
            // 
            // m_mainToolStripItemMoveDown
            // 
            this.m_mainToolStripItemMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemMoveDown, "m_mainToolStripItemMoveDown");
            this.m_mainToolStripItemMoveDown.Name = "m_mainToolStripItemMoveDown";
            // 
            // m_mainToolStripItemMoveToBottom
            // 
            this.m_mainToolStripItemMoveToBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemMoveToBottom, "m_mainToolStripItemMoveToBottom");
            this.m_mainToolStripItemMoveToBottom.Name = "m_mainToolStripItemMoveToBottom";
            // 
            // m_mainToolStripItemSeparator4
            // 
            this.m_mainToolStripItemSeparator4.Name = "m_mainToolStripItemSeparator4";
            resources.ApplyResources(this.m_mainToolStripItemSeparator4, "m_mainToolStripItemSeparator4");
            // 
            // m_mainToolStripItemListViewModeBtn
            // 
            this.m_mainToolStripItemListViewModeBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_mainToolStripItemListViewModeBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuItemListMode,
            this.m_toolStripMenuItemDetailsMode});
            resources.ApplyResources(this.m_mainToolStripItemListViewModeBtn, "m_mainToolStripItemListViewModeBtn");
            this.m_mainToolStripItemListViewModeBtn.Name = "m_mainToolStripItemListViewModeBtn";
            this.m_mainToolStripItemListViewModeBtn.DropDownOpening += new System.EventHandler(this.ListViewModeMenuOpening);
            // 
            // m_toolStripMenuItemListMode
            // 
            this.m_toolStripMenuItemListMode.Name = "m_toolStripMenuItemListMode";
            resources.ApplyResources(this.m_toolStripMenuItemListMode, "m_toolStripMenuItemListMode");
            this.m_toolStripMenuItemListMode.Click += new System.EventHandler(this.ViewMenuItemDisplay_Click);
            // 
            // m_toolStripMenuItemDetailsMode
            this.m_toolStripMenuItemDetailsMode.Name = "m_toolStripMenuItemDetailsMode";
            resources.ApplyResources(this.m_toolStripMenuItemDetailsMode, "m_toolStripMenuItemDetailsMode");
            this.m_toolStripMenuItemDetailsMode.Click += new System.EventHandler(this.ViewMenuItemDisplay_Click);
            // 
            // m_mainToolStripItemSeparator5
            // 
            this.m_mainToolStripItemSeparator5.Name = "m_mainToolStripItemSeparator5";
            resources.ApplyResources(this.m_mainToolStripItemSeparator5, "m_mainToolStripItemSeparator5");
            // 
            // m_mainToolStripItemBrowseUp
            // 
            this.m_mainToolStripItemBrowseUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemBrowseUp, "m_mainToolStripItemBrowseUp");
            this.m_mainToolStripItemBrowseUp.Name = "m_mainToolStripItemBrowseUp";
            // 
            // m_listboxCtl
            // 
            resources.ApplyResources(this.m_listboxCtl, "m_listboxCtl");
            this.m_listboxCtl.FormattingEnabled = true;
            this.m_listboxCtl.Name = "m_listboxCtl";
            this.m_listboxCtl.DoubleClick += new System.EventHandler(this.StatusWindowDoubleClickEvent);
            // 
            // m_horizSplitter
            // 
            resources.ApplyResources(this.m_horizSplitter, "m_horizSplitter");
            this.m_horizSplitter.Name = "m_horizSplitter";
            this.m_horizSplitter.TabStop = false;
            // 
            // m_tvImageList
            // 
            this.m_tvImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_tvImageList.ImageStream")));
            this.m_tvImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_tvImageList.Images.SetKeyName(0, "Folder16.bmp");
            this.m_tvImageList.Images.SetKeyName(1, "SelectedFolder16.bmp");
            this.m_tvImageList.Images.SetKeyName(2, "CadFile16.bmp");
            this.m_tvImageList.Images.SetKeyName(3, "CadFile16.bmp");
            // 
            // m_vertSplitter
            // 
            resources.ApplyResources(this.m_vertSplitter, "m_vertSplitter");
            this.m_vertSplitter.Name = "m_vertSplitter";
            this.m_vertSplitter.TabStop = false;
            // 
            // m_lvImageListLarge
            // 
            this.m_lvImageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_lvImageListLarge.ImageStream")));
            this.m_lvImageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.m_lvImageListLarge.Images.SetKeyName(0, "");
            this.m_lvImageListLarge.Images.SetKeyName(1, "");
            // 
            // m_lvImageListSmall
            // 
            this.m_lvImageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_lvImageListSmall.ImageStream")));
            this.m_lvImageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.m_lvImageListSmall.Images.SetKeyName(0, "Folder16.bmp");
            this.m_lvImageListSmall.Images.SetKeyName(1, "CadFile16.bmp");
            // 
            // designer_treeView
            // 
            resources.ApplyResources(this.designer_treeView, "designer_treeView");
            this.designer_treeView.Name = "designer_treeView";
            // 
            // designer_listView
            // 
            resources.ApplyResources(this.designer_listView, "designer_listView");
            this.designer_listView.Name = "designer_listView";
            this.designer_listView.UseCompatibleStateImageBehavior = false;
            // 
            // m_tvContextMenuStrip
            // 
            this.m_tvContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_tvContextMenuItemExpandAll,
            this.m_tvContextMenuItemCollapseAll,
            this.m_tvContextMenuItemAddFolder,
            this.m_tvContextMenuItemSeparator1,
            this.m_tvContextMenuItemPrint,
            this.m_tvContextMenuItemPrintPreview,
            this.m_tvContextMenuItemCreatePDF,
            this.m_tvContextMenuItemSeparator2,
            this.m_tvContextMenuItemRename,
            this.m_tvContextMenuItemDelete,
            this.m_tvContextMenuItemSeparator3,
            this.m_tvContextMenuItemCut,
            this.m_tvContextMenuItemCopy,
            this.m_tvContextMenuItemPaste,
            this.m_tvContextMenuItemSeparator4,
            this.m_tvContextMenuItemProperties});
            this.m_tvContextMenuStrip.Name = "m_contextMenuStrip";
            resources.ApplyResources(this.m_tvContextMenuStrip, "m_tvContextMenuStrip");
            this.m_tvContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.TreeViewContextMenuOpening);
            // 
            // m_tvContextMenuItemExpandAll
            // 
            this.m_tvContextMenuItemExpandAll.Name = "m_tvContextMenuItemExpandAll";
            resources.ApplyResources(this.m_tvContextMenuItemExpandAll, "m_tvContextMenuItemExpandAll");
            this.m_tvContextMenuItemExpandAll.Click += new System.EventHandler(this.TreeViewContextMenuItemExpandAll_Click);
            // 
            // m_tvContextMenuItemCollapseAll
            // 
            this.m_tvContextMenuItemCollapseAll.Name = "m_tvContextMenuItemCollapseAll";
            resources.ApplyResources(this.m_tvContextMenuItemCollapseAll, "m_tvContextMenuItemCollapseAll");
            this.m_tvContextMenuItemCollapseAll.Click += new System.EventHandler(this.TreeViewContextMenuItemCollapseAll_Click);
            // 
            // m_tvContextMenuItemAddFolder
            // 
            this.m_tvContextMenuItemAddFolder.Name = "m_tvContextMenuItemAddFolder";
            resources.ApplyResources(this.m_tvContextMenuItemAddFolder, "m_tvContextMenuItemAddFolder");
            this.m_tvContextMenuItemAddFolder.Click += new System.EventHandler(this.TreeViewContextMenuItemAddFolder_Click);
            // 
            // m_tvContextMenuItemSeparator1
            // 
            this.m_tvContextMenuItemSeparator1.Name = "m_tvContextMenuItemSeparator1";
            resources.ApplyResources(this.m_tvContextMenuItemSeparator1, "m_tvContextMenuItemSeparator1");
            // 
            // m_tvContextMenuItemPrint
            // 
            this.m_tvContextMenuItemPrint.Name = "m_tvContextMenuItemPrint";
            resources.ApplyResources(this.m_tvContextMenuItemPrint, "m_tvContextMenuItemPrint");
            this.m_tvContextMenuItemPrint.Click += new System.EventHandler(this.TreeViewContextMenuItemPrint_Click);
            // 
            // m_tvContextMenuItemPrintPreview
            // 
            this.m_tvContextMenuItemPrintPreview.Name = "m_tvContextMenuItemPrintPreview";
            resources.ApplyResources(this.m_tvContextMenuItemPrintPreview, "m_tvContextMenuItemPrintPreview");
            this.m_tvContextMenuItemPrintPreview.Click += new System.EventHandler(this.TreeViewContextMenuItemPrintPreview_Click);
            // 
            // m_tvContextMenuItemCreatePDF
            // 
            this.m_tvContextMenuItemCreatePDF.Name = "m_tvContextMenuItemCreatePDF";
            resources.ApplyResources(this.m_tvContextMenuItemCreatePDF, "m_tvContextMenuItemCreatePDF");
            this.m_tvContextMenuItemCreatePDF.Click += new System.EventHandler(this.TreeViewContextMenuItemCreatePDF_Click);
            // 
            // m_tvContextMenuItemSeparator2
            // 
            this.m_tvContextMenuItemSeparator2.Name = "m_tvContextMenuItemSeparator2";
            resources.ApplyResources(this.m_tvContextMenuItemSeparator2, "m_tvContextMenuItemSeparator2");
            // 
            // m_tvContextMenuItemRename
            // 
            this.m_tvContextMenuItemRename.Name = "m_tvContextMenuItemRename";
            resources.ApplyResources(this.m_tvContextMenuItemRename, "m_tvContextMenuItemRename");
            this.m_tvContextMenuItemRename.Click += new System.EventHandler(this.TreeViewContextMenuItemRename_Click);
            // 
            // m_tvContextMenuItemDelete
            // 
            this.m_tvContextMenuItemDelete.Name = "m_tvContextMenuItemDelete";
            resources.ApplyResources(this.m_tvContextMenuItemDelete, "m_tvContextMenuItemDelete");
            this.m_tvContextMenuItemDelete.Click += new System.EventHandler(this.TreeViewContextMenuItemDelete_Click);
            // 
            // m_tvContextMenuItemSeparator3
            // 
            this.m_tvContextMenuItemSeparator3.Name = "m_tvContextMenuItemSeparator3";
            resources.ApplyResources(this.m_tvContextMenuItemSeparator3, "m_tvContextMenuItemSeparator3");
            // 
            // m_tvContextMenuItemCut
            // 
            this.m_tvContextMenuItemCut.Name = "m_tvContextMenuItemCut";
            resources.ApplyResources(this.m_tvContextMenuItemCut, "m_tvContextMenuItemCut");
            this.m_tvContextMenuItemCut.Click += new System.EventHandler(this.TreeViewContextMenuItemCut_Click);
            // 
            // m_tvContextMenuItemCopy
            // 
            this.m_tvContextMenuItemCopy.Name = "m_tvContextMenuItemCopy";
            resources.ApplyResources(this.m_tvContextMenuItemCopy, "m_tvContextMenuItemCopy");
            this.m_tvContextMenuItemCopy.Click += new System.EventHandler(this.TreeViewContextMenuItemCopy_Click);
            // 
            // m_tvContextMenuItemPaste
            // 
            this.m_tvContextMenuItemPaste.Name = "m_tvContextMenuItemPaste";
            resources.ApplyResources(this.m_tvContextMenuItemPaste, "m_tvContextMenuItemPaste");
            this.m_tvContextMenuItemPaste.Click += new System.EventHandler(this.TreeViewContextMenuItemPaste_Click);
            // 
            // m_tvContextMenuItemSeparator4
            // 
            this.m_tvContextMenuItemSeparator4.Name = "m_tvContextMenuItemSeparator4";
            resources.ApplyResources(this.m_tvContextMenuItemSeparator4, "m_tvContextMenuItemSeparator4");
            // 
            // m_tvContextMenuItemProperties
            // 
            this.m_tvContextMenuItemProperties.Name = "m_tvContextMenuItemProperties";
            resources.ApplyResources(this.m_tvContextMenuItemProperties, "m_tvContextMenuItemProperties");
            this.m_tvContextMenuItemProperties.Click += new System.EventHandler(this.TreeViewContextMenuItemProperties_Click);
            // 
            // m_lvContextMenuStrip
            //
            this.m_lvContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_lvContextMenuItemPrint,
            this.m_lvContextMenuItemPrintPreview,
            this.m_lvContextMenuItemCreatePDF,
            this.m_lvContextMenuItemSeparator1,
            this.m_lvContextMenuItemCut,
            this.m_lvContextMenuItemCopy,
            this.m_lvContextMenuItemPaste,
            this.m_lvContextMenuItemSeparator2,
            this.m_lvContextMenuItemRename,
            this.m_lvContextMenuItemDelete,
            this.m_lvContextMenuItemSeparator3,
            this.m_lvContextMenuItemShowInGroups,
            this.m_lvContextMenuItemSeparator4,
            this.m_lvContextMenuItemProperties,
            this.m_lvContextMenuItemPropertiesMultiProv});
            this.m_lvContextMenuStrip.Name = "m_lvContextMenuStrip";
            resources.ApplyResources(this.m_lvContextMenuStrip, "m_lvContextMenuStrip");
            this.m_lvContextMenuStrip.Opened += new System.EventHandler(this.m_lvContextMenuStrip_Opened);
            this.m_lvContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ListViewContextMenuOpening);
            // 
            // m_lvContextMenuItemPrint
            // 
            this.m_lvContextMenuItemPrint.Name = "m_lvContextMenuItemPrint";
            resources.ApplyResources(this.m_lvContextMenuItemPrint, "m_lvContextMenuItemPrint");
            this.m_lvContextMenuItemPrint.Click += new System.EventHandler(this.ListViewContextMenuItemPrint_Click);
            // 
            // m_lvContextMenuItemPrintPreview
            // 
            this.m_lvContextMenuItemPrintPreview.Name = "m_lvContextMenuItemPrintPreview";
            resources.ApplyResources(this.m_lvContextMenuItemPrintPreview, "m_lvContextMenuItemPrintPreview");
            this.m_lvContextMenuItemPrintPreview.Click += new System.EventHandler(this.ListViewContextMenuItemPrintPreview_Click);
            // 
            // m_lvContextMenuItemCreatePDF
            // 
            this.m_lvContextMenuItemCreatePDF.Name = "m_lvContextMenuItemCreatePDF";
            resources.ApplyResources(this.m_lvContextMenuItemCreatePDF, "m_lvContextMenuItemCreatePDF");
            this.m_lvContextMenuItemCreatePDF.Click += new System.EventHandler(this.ListViewContextMenuItemCreatePDF_Click);
            // 
            // m_lvContextMenuItemSeparator1
            // 
            this.m_lvContextMenuItemSeparator1.Name = "m_lvContextMenuItemSeparator1";
            resources.ApplyResources(this.m_lvContextMenuItemSeparator1, "m_lvContextMenuItemSeparator1");
            // 
            // m_lvContextMenuItemCut
            // 
            this.m_lvContextMenuItemCut.Name = "m_lvContextMenuItemCut";
            resources.ApplyResources(this.m_lvContextMenuItemCut, "m_lvContextMenuItemCut");
            this.m_lvContextMenuItemCut.Click += new System.EventHandler(this.ListViewContextMenuItemCut_Click);
            // 
            // m_lvContextMenuItemCopy
            // 
            this.m_lvContextMenuItemCopy.Name = "m_lvContextMenuItemCopy";
            resources.ApplyResources(this.m_lvContextMenuItemCopy, "m_lvContextMenuItemCopy");
            this.m_lvContextMenuItemCopy.Click += new System.EventHandler(this.ListViewContextMenuItemCopy_Click);
            // 
            // m_lvContextMenuItemPaste
            // 
            this.m_lvContextMenuItemPaste.Name = "m_lvContextMenuItemPaste";
            resources.ApplyResources(this.m_lvContextMenuItemPaste, "m_lvContextMenuItemPaste");
            this.m_lvContextMenuItemPaste.Click += new System.EventHandler(this.ListViewContextMenuItemPaste_Click);
            // 
            // m_lvContextMenuItemSeparator2
            // 
            this.m_lvContextMenuItemSeparator2.Name = "m_lvContextMenuItemSeparator2";
            resources.ApplyResources(this.m_lvContextMenuItemSeparator2, "m_lvContextMenuItemSeparator2");
            // 
            // m_lvContextMenuItemRename
            // 
            this.m_lvContextMenuItemRename.Name = "m_lvContextMenuItemRename";
            resources.ApplyResources(this.m_lvContextMenuItemRename, "m_lvContextMenuItemRename");
            this.m_lvContextMenuItemRename.Click += new System.EventHandler(this.ListViewContextMenuItemRename_Click);
            // 
            // m_lvContextMenuItemDelete
            // 
            this.m_lvContextMenuItemDelete.Name = "m_lvContextMenuItemDelete";
            resources.ApplyResources(this.m_lvContextMenuItemDelete, "m_lvContextMenuItemDelete");
            this.m_lvContextMenuItemDelete.Click += new System.EventHandler(this.ListViewContextMenuItemDelete_Click);
            // 
            // m_lvContextMenuItemSeparator3
            // 
            this.m_lvContextMenuItemSeparator3.Name = "m_lvContextMenuItemSeparator3";
            resources.ApplyResources(this.m_lvContextMenuItemSeparator3, "m_lvContextMenuItemSeparator3");
            // 
            // m_lvContextMenuItemShowInGroups
            //
            this.m_lvContextMenuItemShowInGroups.Name = "m_lvContextMenuItemShowInGroups";
            resources.ApplyResources(this.m_lvContextMenuItemShowInGroups, "m_lvContextMenuItemShowInGroups");
            this.m_lvContextMenuItemShowInGroups.Click += new System.EventHandler(this.ListViewContextMenuItemShowInGroups_Click);
            // 
            // m_lvContextMenuItemSeparator4
            // 
            this.m_lvContextMenuItemSeparator4.Name = "m_lvContextMenuItemSeparator4";
            resources.ApplyResources(this.m_lvContextMenuItemSeparator4, "m_lvContextMenuItemSeparator4");
            // 
            // m_lvContextMenuItemProperties
            // 
            this.m_lvContextMenuItemProperties.Name = "m_lvContextMenuItemProperties";
            resources.ApplyResources(this.m_lvContextMenuItemProperties, "m_lvContextMenuItemProperties");
            this.m_lvContextMenuItemProperties.Click += new System.EventHandler(this.ListViewContextMenuItemProperties_Click);
            // 
            // m_lvContextMenuItemPropertiesMultiProv
            // 
            this.m_lvContextMenuItemPropertiesMultiProv.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_lvContextMenuItemPropertiesCadProv,
            m_lvContextMenuItemPropertiesQueryProv});
            this.m_lvContextMenuItemPropertiesMultiProv.Name = "m_lvContextMenuItemPropertiesMultiProv";
            resources.ApplyResources(this.m_lvContextMenuItemPropertiesMultiProv, "m_lvContextMenuItemPropertiesMultiProv");
            // 
            // m_lvContextMenuItemPropertiesCadProv
            // 
            this.m_lvContextMenuItemPropertiesCadProv.Name = "m_lvContextMenuItemPropertiesCadProv";
            resources.ApplyResources(this.m_lvContextMenuItemPropertiesCadProv, "m_lvContextMenuItemPropertiesCadProv");
            this.m_lvContextMenuItemPropertiesCadProv.Click += new System.EventHandler(this.ListViewContextMenuItemCadProperties_Click);
            // 
            // m_lvContextMenuItemPropertiesQueryProv
            // 
            this.m_lvContextMenuItemPropertiesQueryProv.Name = "m_lvContextMenuItemPropertiesQueryProv";
            resources.ApplyResources(this.m_lvContextMenuItemPropertiesQueryProv, "m_lvContextMenuItemPropertiesQueryProv");
            this.m_lvContextMenuItemPropertiesQueryProv.Click += new System.EventHandler(this.ListViewContextMenuItemQueryProperties_Click);
            //
            // m_lvHeaderContextMenuStrip 
            //
            this.m_lvHeaderContextMenuStrip.Name = "m_lvHeaderContextMenuStrip";
            this.m_lvHeaderContextMenuStrip.ShowCheckMargin = true;
            this.m_lvHeaderContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.m_lvHeaderContextMenuStrip, "m_lvHeaderContextMenuStrip");
            this.m_lvHeaderContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_lvHeaderContextMenuStrip_Opening);
            // 
            // AppForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.Controls.Add(designer_listView);
            this.Controls.Add(m_vertSplitter);
            this.Controls.Add(designer_treeView);
            this.Controls.Add(m_horizSplitter);
            this.Controls.Add(m_listboxCtl);
            this.Controls.Add(m_mainToolbarStrip);
            this.Controls.Add(m_mainStatusBarStrip);
            this.Controls.Add(m_mainMenuStrip);
            this.MainMenuStrip = this.m_mainMenuStrip;
            this.Name = "AppForm";
            this.Load += new System.EventHandler(this.Form_Load);
            this.SizeChanged += new System.EventHandler(this.Form_SizeChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.LocationChanged += new System.EventHandler(this.Form_LocationChanged);
            this.m_mainMenuStrip.ResumeLayout(false);
            this.m_mainMenuStrip.PerformLayout();
            this.m_mainStatusBarStrip.ResumeLayout(false);
            this.m_mainStatusBarStrip.PerformLayout();
            this.m_mainToolbarStrip.ResumeLayout(false);
            this.m_mainToolbarStrip.PerformLayout();
            this.m_tvContextMenuStrip.ResumeLayout(false);
            this.m_lvContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        
    }
}
