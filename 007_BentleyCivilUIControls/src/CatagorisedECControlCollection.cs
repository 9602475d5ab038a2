/*
 * Shows a set of EC instances as a stack of collapsible category panels. There is one panel per
 * type descriptor that an ECMultiInstancePropertyAdapter produces. Each panel holds a four-column
 * table with a lock checkbox, a label, a spacer and a value editor for every property.
 * SetInstanceListSet is the entry point: it builds or reuses panels by title, disposes panels that
 * are no longer present, widens the editor columns and hooks value-change listeners on the first
 * instance list. A change to a property carrying RequiresReload schedules a debounced rebuild
 * through a WinForms timer, which validates pending input and then calls SetInstanceListSet again
 * with the same list set. Editing a value sets that property's lock value to true, and a custom
 * context menu passes text commands to the focused text box and appends entries from menu
 * providers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.UI.MultiPropertyGrid;
using Bentley.Civil.UI.Controls;
using Bentley.EC.Controls;
using Bentley.Civil.Objects;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.UI.Controls.WinForms.Accessories;
using Bentley.UI.Controls.WinForms.PropertyGrid.Attributes;

namespace Bentley.Civil.UI.Controls
    {
    //The content of this file is the TypeEditorCollection in Civil and has been renamed so that we do
    //not need to have the same type by name in recompiled assemblies
    public class CatagorisedECControlCollection : ECInstanceDisplayControlBase
        {
        #region private fields
        /// <summary>
        /// Default and minimum editor size in pixels. The control starts at 110 by 20,
        /// CheckSizeOfGroupPannels widens the editor column only when the measured width exceeds
        /// 110, and RecalculateNaturalSize never reports less than these values.
        /// </summary>
        private const int TYPEEDITOR_WIDTH = 110;
        private const int TYPEEDITOR_HEIGHT = 20;

        /// <summary>
        /// Holds the PropertySelectedChanged subscribers; the event's add and remove accessors
        /// combine into this delegate instead of a compiler-generated field.
        /// </summary>
        private   PropertySelectedChangedHandler          m_propertySelectedChanged;//this behaves like a multicast event
        private   ECMultiInstancePropertyAdapter          m_propertyAdapter;
        /// <summary>
        /// The list set currently shown. Its first list is the one whose instances carry this
        /// control's value-change listeners, and ReloadInstanceLists rebuilds from it.
        /// </summary>
        private   ECInstanceListSet                       m_listSet;
        /// <summary>
        /// Optional presentation filter passed to the property adapter on every SetInstanceListSet;
        /// when it is null, no filter is added.
        /// </summary>
        private   IECPresentationFilter                   m_filter;
        private   GroupPanelContainer                     m_groupPanelContainer;
        /// <summary>
        /// True only while SetInstanceListSet is rebuilding, so PropertyValueChangedHandler ignores
        /// value changes raised during the rebuild.
        /// </summary>
        private   bool                                    m_reloading;
        private   System.Windows.Forms.Timer              m_reloadTimer;
        /// <summary>
        /// Time of the most recent ReloadProperties call. OnReloadTimeout waits until more than
        /// RELOAD_TIMEOUT_MILLISECONDS have passed since then, so a burst of requests yields one
        /// reload.
        /// </summary>
        private   DateTime                                m_lastReloadRequest;
        private   bool                                    m_needReload;
        /// <summary>
        /// Set around the validate-and-reload step so that ReloadProperties calls raised during it
        /// do not restart the timer.
        /// </summary>
        private   bool                                    m_inReload;
        /// <summary>
        /// Last size reported through NaturalSize; NaturalSizeChange fires only when a
        /// recalculation differs from it.
        /// </summary>
        private   Size                                    m_naturalSize;
        private   bool                                    m_autoResizeColumns;
        /// <summary>
        /// Upper bound for the measured editor width: a quarter of the primary screen's working
        /// width, so 1920 pixels gives 480.
        /// </summary>
        private   int                                     m_MAX_COLUMN_WIDTH;
        /// <summary>
        /// Widest editor width measured so far. CheckSizeOfGroupPannels uses it as a floor, so the
        /// editor column does not narrow on later calls, but it is capped by m_MAX_COLUMN_WIDTH.
        /// </summary>
        private   int                                     m_maxCurrentWidth=0;
        /// <summary>
        /// When false, AddChangeListeners and RemoveChangeListeners do nothing, so value changes
        /// never trigger a reload or a refresh.
        /// </summary>
        private   bool                                    m_handleRefreshReloadChanges = true;
        /// <summary>
        /// Menu providers asked for extra entries each time the context menu pops up.
        /// </summary>
        private   ECMenuProviderList                      m_menuProviders        = new ECMenuProviderList();
        #endregion //private fields
        #region APIs
        /// <summary>
        /// Starts at the 110 by 20 default size with no filter, no menu provider and no custom
        /// context menu.
        /// </summary>
        public CatagorisedECControlCollection()
            {
            // The group panel container fills this control and holds every CategoryPanel; all
            // panel lookups go through its GroupPanels.
            m_groupPanelContainer = new GroupPanelContainer();
            m_groupPanelContainer.Dock = DockStyle.Fill;
            Controls.Add(m_groupPanelContainer);

            Size = new Size(TYPEEDITOR_WIDTH, TYPEEDITOR_HEIGHT);
            m_MAX_COLUMN_WIDTH = Screen.PrimaryScreen.WorkingArea.Width / 4;
            }

        /// <summary>
        /// Only this constructor installs the custom context menu. Each editor copies the parent's
        /// ContextMenu when it is created, so all editors share this one. A null menuProvider
        /// leaves the provider list empty, so only the standard text items appear.
        /// </summary>
        public CatagorisedECControlCollection(IECPresentationFilter filter, IECContextMenuProvider menuProvider) : this()
            {
            m_filter = filter;
            if (null != menuProvider)
                m_menuProviders.Add (menuProvider);
            ContextMenu = new CatagorisedECControlCollectionContextMenu(this);
            }

        protected override void OnControlRemoved (ControlEventArgs e)
            {
            base.OnControlRemoved (e);
            }

        protected override void OnHandleDestroyed (EventArgs e)
            {
            // Flags every editor to skip validation before the window handle goes away;
            // ConfigureComponent does the same to old editors before discarding them.
            if (null != m_groupPanelContainer)
                {
                foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                    {
                    CategoryPanel catPanel = groupPanel as CategoryPanel;
                    if ( null != catPanel && null != catPanel.LayoutPanel )
                        {
                        foreach ( Control control in catPanel.LayoutPanel.Controls)
                            {
                            TypeEditorControl commonControl = control as TypeEditorControl;
                            if (null != commonControl)
                                commonControl.SkipValidation = true;
                            }
                        }
                    }
                }
            base.OnHandleDestroyed (e);
            }

        protected override void Dispose (bool disposing)
            {
            // Stopping and releasing the reload timer here keeps OnReloadTimeout from rebuilding a
            // control that is being disposed.
            if (null != m_reloadTimer)
                {
                m_reloadTimer.Stop();
                m_reloadTimer.Dispose();
                m_reloadTimer = null;
                }
            base.Dispose (disposing);
            }

        /// <summary>
        /// Read by CategoryPanel when it lays out columns and adds editors, so a change takes
        /// effect only for panels configured afterwards, such as on the next SetInstanceListSet.
        /// When true, columns are sized by percentage and editors fill their cell. When false, the
        /// editor column gets a fixed width that CheckSizeOfGroupPannels may widen.
        /// </summary>
        public bool AutoResizeColumns
            {
            internal get {return m_autoResizeColumns;}

            set {m_autoResizeColumns = value;}
            }

        /// <summary>
        /// Makes the category for that particular title to be explicitly expanded.
        /// This also overrides the system default (i.e. expanded or collapsed)
        /// </summary>
        public void ExpandPanel (string title)
            {
            // Unlike CollapsePanel, this makes no check for Fixed, so a fixed panel (one with an
            // empty title) becomes expanded as well. An unknown title does nothing.
            CategoryPanel catPanel = FindCategoryPanelByTitle(title);
            if (null != catPanel)
                {
                catPanel.DisplayState = GroupDisplayState.Expanded;
                CheckSizeOfGroupPannels();
                }
            }

        /// <summary>
        /// Makes the category collapsed. Doesn't affect the default behaviour.
        /// </summary>
        public void CollapsePanel (string title)
            {
            CategoryPanel catPanel = FindCategoryPanelByTitle(title);
            if (null != catPanel)
                {
                // Fixed panels, which are those with an empty title, are left as they are.
                if (catPanel.DisplayState != GroupDisplayState.Fixed)
                    {
                    catPanel.DisplayState = GroupDisplayState.Collapsed;
                    CheckSizeOfGroupPannels();
                    }
                }
            }

        /// <summary>
        /// Fixed panels appear neither in this list nor in the one from GetCollapsedPanels; titles
        /// come in container order.
        /// </summary>
        public List<string> GetExpandedPanels ()
            {
            List<string> categoryTitles = new List<string>();
            foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                {
                CategoryPanel catPanel = groupPanel as CategoryPanel;
                if (null != catPanel && catPanel.DisplayState == GroupDisplayState.Expanded )
                    categoryTitles.Add(catPanel.Title);
                }
            return categoryTitles;
            }

        public List<string> GetCollapsedPanels ()
            {
            List<string> categoryTitles = new List<string>();
            foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                {
                CategoryPanel catPanel = groupPanel as CategoryPanel;
                if (null != catPanel && catPanel.DisplayState == GroupDisplayState.Collapsed )
                    categoryTitles.Add(catPanel.Title);
                }
            return categoryTitles;
            }

        private string GetTitle(object obj)
            {
            // Descriptors that are not IECNamed get an empty title, which makes their
            // CategoryPanel fixed rather than collapsible.
            IECNamed named = obj as IECNamed;
            string title = string.Empty;
            if (null != named)
                title = named.DisplayLabel;
            return title;
            }

        /// <summary>
        /// Returns the first panel whose title is exactly equal (case-sensitive), or null. Titles
        /// are the key by which SetInstanceListSet reuses panels.
        /// </summary>
        private CategoryPanel FindCategoryPanelByTitle(string title)
            {
            foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                {
                CategoryPanel catPanel = groupPanel as CategoryPanel;
                if (null != catPanel && title == catPanel.Title)
                    return catPanel;
                }
            return null;
            }

        /// <summary>
        /// Computes one editor width shared by all panels, widens each panel's editor column and
        /// editors to it, refits panel heights, then updates the natural size. It measures text
        /// with a Graphics from this control, which is why both OnHandleCreated and
        /// SetInstanceListSet call it.
        /// </summary>
        private void CheckSizeOfGroupPannels()
            {
            if (IsDisposed)
                return;
            Graphics g = this.CreateGraphics();
            int minWidth = TYPEEDITOR_WIDTH;
            foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                {
                CategoryPanel catPanel = groupPanel as CategoryPanel;
                if ( null != catPanel && null != catPanel.LayoutPanel )
                    {
                    foreach ( Control control in catPanel.LayoutPanel.Controls)
                        {
                        TypeEditorControl common = control as TypeEditorControl;
                        if (null != common)
                            {
                            int oldMinWidth = minWidth;
                            minWidth = TypeEditorControl.CalculateMinWidthOfTypeEditor(g,
                                common.Font, common.TypeConverter, minWidth);
                            // Each editor's type converter may raise minWidth. When it does not,
                            // the editor's current text is measured instead, raised to the widest
                            // width seen so far and capped. For example, with a 480 cap and text
                            // measuring 600 pixels, minWidth becomes 480 and m_maxCurrentWidth is
                            // stored as 480.
                            if (minWidth == oldMinWidth)
                                {
                                //If the sizes are the same then we are beyond the size of the displayname -> see if the
                                // displayname or the value itself is way to large and resize if necessary
                                string text = common.Text;
                                SizeF size =  g.MeasureString(text, common.Font);
                                minWidth = Math.Max (minWidth, Convert.ToInt32(size.Width));
                                minWidth = Math.Max (minWidth, m_maxCurrentWidth);
                                if (minWidth > m_MAX_COLUMN_WIDTH)
                                    minWidth = m_MAX_COLUMN_WIDTH;
                                m_maxCurrentWidth = minWidth;
                                }
                            }
                        }
                    }
                }
            // Fallback drop-down button size when visual styles are off; with them on, the themed
            // combo box button size replaces it.
            Size dropDownButtonSize = new Size(16, 16);
            if (System.Windows.Forms.Application.RenderWithVisualStyles)
                {
                System.Windows.Forms.VisualStyles.VisualStyleRenderer visualStyleRenderer;
                visualStyleRenderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer( System.Windows.Forms.VisualStyles.VisualStyleElement.ComboBox.DropDownButton.Normal );
                dropDownButtonSize = visualStyleRenderer.GetPartSize( g, System.Windows.Forms.VisualStyles.ThemeSizeType.True );
                }

            foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                {
                CategoryPanel catPanel = groupPanel as CategoryPanel;
                if (null != catPanel)
                    {
                    // Panels are left alone when columns auto-resize or when no editor needs more
                    // than 110 pixels.
                    if (!m_autoResizeColumns && (minWidth > TYPEEDITOR_WIDTH) && (null != catPanel.LayoutPanel))
                        {
                        // Column 3 holds the editors. Its width adds the drop-down button and the
                        // container's horizontal padding to the measured width. For example, 200
                        // plus a 16-pixel button plus padding of 3 and 3 gives 225, while each
                        // editor gets 216.
                        catPanel.LayoutPanel.ColumnStyles[3].Width = minWidth + dropDownButtonSize.Width +
                            m_groupPanelContainer.Padding.Left + m_groupPanelContainer.Padding.Right;
                        foreach ( Control c in catPanel.LayoutPanel.Controls)
                            {
                            TypeEditorControl control = c as TypeEditorControl;
                            if (null != control)
                                control.Width = minWidth + dropDownButtonSize.Width;

                            }
                        }
                     //to add space for the text since its wrapped around...
                    catPanel.Height = catPanel.PreferredSize.Height +
                                    m_groupPanelContainer.Padding.Top +
                                    m_groupPanelContainer.Padding.Bottom;
                    }
                }
            RecalculateNaturalSize();
            }
        #endregion

        #region IECInstanceDisplayControl, IReloadableContent, IECResizableContent implementations

        //IECInstanceDisplayControl:
        public override event PropertySelectedChangedHandler PropertySelectedChanged
            {
            add
                {   
                m_propertySelectedChanged += value;
                }
            remove
                {
                m_propertySelectedChanged -= value;
                }
            }

        public override event EventHandler NaturalSizeChange;

        /// <summary>
        /// Override to supply a derived panel type; SetInstanceListSet calls this only for titles
        /// that have no panel yet.
        /// </summary>
        protected virtual CategoryPanel CreateCategoryPanel (ICustomTypeDescriptor type, string title)
            {
            return new CategoryPanel (type, title, this);
            }

        /// <summary>
        /// Rebuilds the display for a new list set, or for the same one when reloading. It unhooks
        /// listeners from the old first list, builds a fresh adapter, reuses or creates one panel
        /// per descriptor title, removes panels whose titles are gone, resizes, and hooks listeners
        /// on the new first list. If two descriptors share a title, the later one reconfigures the
        /// panel made for the earlier one.
        /// </summary>
        protected override void SetInstanceListSet (ECInstanceListSet listSet)
            {
            //Be sure to Remove Listeners to the old listset...
            if (null != m_listSet  && m_listSet.Count > 0)
                RemoveChangeListeners (m_listSet[0]);

            // Set before the adapter is built so that value changes raised while panels are
            // rebuilt do not schedule another reload; it is cleared at the end.
            m_reloading = true;
            m_listSet = listSet;

            ECFilterList filters = new ECFilterList();
            if (null != m_filter)
                filters.Add (m_filter);

            //pass in "CatagorisedECControlCollection" which is the name of the type of helper we need to find...
            m_propertyAdapter = new ECMultiInstancePropertyAdapter (listSet, filters, null, "CatagorisedECControlCollection", null);
            // Each descriptor becomes one category panel, in the order the adapter returns them;
            // new panels are added to the end of the container.
            IList tds = m_propertyAdapter.GetTypeDescriptors();
            List<string> titles = new List<string>();
            foreach (ICustomTypeDescriptor td in tds)
                {
                string title = GetTitle (td);
                titles.Add (title);
                CategoryPanel categoryPanel = FindCategoryPanelByTitle (title);
                if (null == categoryPanel)
                    {
                    categoryPanel = CreateCategoryPanel (td, title);
                    m_groupPanelContainer.Controls.Add (categoryPanel);
                    }
                else
                    categoryPanel.ConfigureComponent (td);
                }

            //Now remove CategoryPanels that are not in our new collection
            List<CategoryPanel> categoryPanelsToBeDisposed = new List<CategoryPanel>();
            // Stale panels are gathered first and removed afterwards so the container is not
            // changed while its panels are being enumerated.
            foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                {
                CategoryPanel categoryPanel = groupPanel as CategoryPanel;
                if ( null != categoryPanel && (!titles.Contains (categoryPanel.Title)))
                    categoryPanelsToBeDisposed.Add (categoryPanel);
                }

            foreach (CategoryPanel panel in categoryPanelsToBeDisposed)
                {
                m_groupPanelContainer.Controls.Remove(panel);
                panel.Dispose();
                }

            // Sizing runs after panels change so that the editor column width accounts for newly
            // created editors.
            CheckSizeOfGroupPannels();
            // Listeners are added to the first list only, and only when the set is not empty.
            if (m_listSet.Count > 0)
                AddChangeListeners(m_listSet[0]);
            m_reloading = false;
            }

        /// <summary>
        /// Natural width is the widest panel's preferred width. Natural height is the sum of
        /// preferred heights plus the container's top and bottom padding for each panel, floored at
        /// 110 by 20. For example, panels of 200x60 and 150x40 with padding of 3 and 3 give 200 by
        /// 112. NaturalSizeChange fires only when this differs from the last value.
        /// </summary>
        private void RecalculateNaturalSize()
            {
            //The NaturalSize would be the longest one plus the heights that are needed so they
            // fit perfectly by default. Note: we don't want to resize if we are much smaller (the user can resize)...
            int maxWidth = 0;
            int sumHeight = 0;
            foreach (Control c in m_groupPanelContainer.Controls)
                {
                 CategoryPanel panel = c as CategoryPanel;
                 if (null != panel)
                    {
                    maxWidth = Math.Max (maxWidth, panel.PreferredSize.Width);
                    sumHeight += panel.PreferredSize.Height +
                                    m_groupPanelContainer.Padding.Top +
                                    m_groupPanelContainer.Padding.Bottom;
                    }
                }
            Size naturalSize = new Size(Math.Max (maxWidth, TYPEEDITOR_WIDTH), Math.Max (sumHeight, TYPEEDITOR_HEIGHT));
            if (m_naturalSize != naturalSize)
                {
                m_naturalSize = naturalSize;
                if (null != NaturalSizeChange)
                    NaturalSizeChange(this, new EventArgs());
                }
            }

        protected override void OnLoad(EventArgs e)
            {
            base.OnLoad(e);
            }

        protected override void OnVisibleChanged(EventArgs e)
            {
            base.OnVisibleChanged(e);
            // On becoming visible, each panel refits its table width to its current content panel
            // width.
            if (Visible)
                {
                foreach (GroupPanel groupPanel in m_groupPanelContainer.GroupPanels)
                    {
                    CategoryPanel categoryPanel = groupPanel as CategoryPanel;
                    if (null != categoryPanel)
                        {
                        categoryPanel.CheckSize();
                        }
                    }
                }
            }
        protected override void OnSizeChanged(EventArgs e)
            {
            base.OnSizeChanged(e);
            }

        /// <summary>
        /// Reloading an instance makes difficult that events that were subscribed to an instance should be notified
        /// that the other instance is the one that must consider being watched.
        /// We need to temporary subscribe to EventPropertyChanged for the new instance list
        /// </summary>
        /// <param name="instanceList"></param>
        private void AddChangeListeners(ECInstanceList instanceList)
            {
             // The handler is the public PropertyValueChangedHandler, so only changes to
             // properties marked RequiresReload or RequiresRefresh have an effect.
             foreach (IECInstance instance in instanceList)
                {
                if (m_handleRefreshReloadChanges)
                {
                instance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(PropertyValueChangedHandler);
                }
                }
            }

        private void RemoveChangeListeners(ECInstanceList instanceList)
            {
            foreach (IECInstance instance in instanceList)
                {
                if (m_handleRefreshReloadChanges)
                {        
                // Removing works with a freshly created delegate because delegates to the same
                // method on the same object compare equal.
                instance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(PropertyValueChangedHandler);
                }
                }
            }

        /// <summary>
        /// Think carefully before calling this method directly, as it doesn't reload controls NECESSARILY.
        /// Instead it notifies the Type Editor Collection that it added this callback for the properties that
        /// need reloading, thereby allowing an initiator to reload the whole control.
        /// </summary>
        /// <example>
        /// <code>
        /// viewLabelPropertyDescriptor.ECPropertyValue.PropertyValueChanged += new ECPropertyValueChangedHandler(ExampleAdapter_PropertyValueChanged);
        /// </code>
        /// where ExampleAdapter_PropertyValueChanged is defined like:
        /// <code>
        /// private void ExampleAdapter_PropertyValueChanged(object sender, ECPropertyValueChangedEventArgs args)
        ///     {
        ///     IECPropertyValue propValue = args.PropertyValue;
        ///     if(propValue == null)
        ///         return;
        ///         
        ///     IECProperty prop = propValue.Property;
        ///     if(prop.IsDefined("UI_Hints"))
        ///         {
        ///         prop.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(ExampleAdapter_PropertyValueChanged);
        ///         typeEditorCollection.ReloadProperties();
        ///         }
        ///     }
        /// </code>
        /// </example>
        public void PropertyValueChangedHandler(object sender, ECPropertyValueChangedEventArgs args)
            {
            // Changes are ignored while SetInstanceListSet runs. When a property carries both
            // attributes, RequiresReload wins and only the reload is scheduled. The reload is
            // deferred through the timer, so several quick changes lead to one rebuild.
            if (!m_reloading)
                {
                IECPropertyValue pv = args?.PropertyValue;
                if (pv != null)
                    {
                    IECProperty prop = pv.Property;
                    // A null result from GetCustomAttributes is treated as the attribute being
                    // absent.
                    if (prop != null && prop.GetCustomAttributes(REQUIRES_RELOAD_CLASSNAME) != null)
                        {
                        ReloadProperties();
                        }
                    else if (prop != null && prop.GetCustomAttributes(REQUIRES_REFRESH_CLASSNAME) != null)
                        {
                        RefreshProperties();
                        }
                    }
                }
            }

        public override void RefreshProperties()
            {
            }

        /// <summary>
        /// Names of the custom attributes that PropertyValueChangedHandler looks up on a changed
        /// property.
        /// </summary>
        internal const string REQUIRES_RELOAD_CLASSNAME = "RequiresReload";
        internal const string REQUIRES_REFRESH_CLASSNAME = "RequiresRefresh";
        public override Size NaturalSize
            {
            get {return m_naturalSize;}
            }

        /// <summary>
        /// Unhooks the value-change handler from every list in the current set, not only the first
        /// one.
        /// </summary>
        public override void ReleaseInstances()
            {
            foreach (ECInstanceList ecInstanceList in m_listSet)
                {
                RemoveChangeListeners(ecInstanceList);
                }
            }

        protected override void OnHandleCreated(EventArgs e)
            {
            base.OnHandleCreated (e);
            // Sizes are recomputed once a handle exists, because widths are measured with a
            // Graphics from this control and panels may have been filled before the handle was
            // created.
            CheckSizeOfGroupPannels();
            }
        #endregion

        #region IECInstanceDisplayControl, IReloadableContent, IECResizableContent implementations
        /// <summary>
        /// Quiet period, in milliseconds, that must pass after the last ReloadProperties call
        /// before a rebuild; the timer ticks at half this period.
        /// </summary>
        private const int RELOAD_TIMEOUT_MILLISECONDS = 200;

        /// <summary>
        /// If any ECPropertyValues have been marked with a Category=RequiresReload in the UI_Hints,
        /// the reload method works out which objects have changed and prompts an automatic reload of the control,
        /// so that all dependent TypeDescriptors are updated.
        /// </summary>
        private void ReloadInstanceLists()
            {
            // Reuses the current list set, so the adapter re-reads descriptors and existing panels
            // are reconfigured in place by title; nothing happens before a list set has been
            // assigned.
            if (null != m_listSet)
                SetInstanceListSet (m_listSet);
            }

        private void OnReloadTimeout(object sender, EventArgs eventArgs)
            {
            if (m_needReload)
                {
                TimeSpan span = new TimeSpan(DateTime.Now.Ticks - m_lastReloadRequest.Ticks);
                // Debounce check on each tick. For example, with requests at 0 and 150 ms and
                // ticks every 100 ms, 50 ms have passed at the 200 ms tick and 150 ms at the 300
                // ms tick. At the 400 ms tick 250 ms have passed, which exceeds 200, so the timer
                // stops and one rebuild runs.
                if (span.TotalMilliseconds > RELOAD_TIMEOUT_MILLISECONDS)
                    {
                    m_reloadTimer.Stop();
                    // While set, ReloadProperties calls raised by Validate or by the rebuild do
                    // nothing. The finally block clears it even if the rebuild throws, so later
                    // requests are not ignored.
                    m_inReload = true;
                    try
                        {
                        // validate before we reload instances so as not to wipe away user input
                        Validate();
                        ReloadInstanceLists();
                        }
                    finally
                        {
                        m_inReload = false;
                        }
                    }
                }
            }

        /// <summary>
        /// Schedules a rebuild rather than performing one. The timer is created on first use with a
        /// 100 ms interval (1 * 200 / 2) and started if idle. Each call pushes the deadline back by
        /// resetting m_lastReloadRequest. Calls made while a reload is running are dropped.
        /// </summary>
        public override void ReloadProperties()
            {
            if (!m_inReload)
                {
                if (null == m_reloadTimer)
                    {
                    m_reloadTimer = new System.Windows.Forms.Timer();
                    m_reloadTimer.Interval = 1 * RELOAD_TIMEOUT_MILLISECONDS / 2;
                    m_reloadTimer.Tick += new EventHandler(OnReloadTimeout);
                    }
                if (!m_reloadTimer.Enabled)
                    m_reloadTimer.Start();
                m_lastReloadRequest = DateTime.Now;
                m_needReload = true;
                }
            }
        #endregion

        #region CategoryPanel class
        /// <summary>
        /// One collapsible group for a category. Its content panel holds a TableLayoutPanel with
        /// one row per property and four columns: lock checkbox, label, spacer and editor.
        /// ConfigureComponent replaces that table whole each time the descriptor changes.
        /// </summary>
        protected class CategoryPanel : GroupPanel
            {
            private ICustomTypeDescriptor       m_typeDescriptor;
            private TableLayoutPanel            m_container;
            private CatagorisedECControlCollection m_parent;
            /// <summary>
            /// Set by any key press other than Enter in one of this panel's editors, and cleared by
            /// LockControl.
            /// </summary>
            private bool                        m_changed;

            #region public APIs
            public CategoryPanel (ICustomTypeDescriptor typeDescriptor, string title, CatagorisedECControlCollection parent)
                {
                m_parent = parent;
                // An empty title makes the panel fixed, which CollapsePanel will not change;
                // titled panels start expanded.
                if (title == String.Empty)
                    DisplayState = GroupDisplayState.Fixed;
                else
                    DisplayState= GroupDisplayState.Expanded;
                Title = title;
                Padding = new Padding(0);
                Margin  = new Padding(0);

                ConfigureComponent(typeDescriptor);
                }

            /// <summary>
            /// Returns the Parent (single cell) that is responsable of the all the editors...
            /// </summary>
            public CatagorisedECControlCollection CatagorisedECControlCollection
                {
                get {return m_parent;}
                }

            protected virtual void AddControlColumns (TableLayoutPanel container)
                {
                // Column 3 holds the editors. When auto-resizing, the label column sizes to its
                // content and the rest split 49, 1 and 50 percent. Otherwise the editor column
                // gets an absolute width of at least 114, carried over from the previous table's
                // column 3 so that a width set by CheckSizeOfGroupPannels survives a reconfigure.
                float TypeEditorWidth = 114f;
                if (null != m_container)
                    TypeEditorWidth = Math.Max (TypeEditorWidth, m_container.ColumnStyles[3].Width);

                container.ColumnCount = 4;
                if (m_parent.AutoResizeColumns)
                    {
                    container.ColumnStyles.Add (new ColumnStyle (SizeType.AutoSize));
                    container.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 49));
                    container.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 1));
                    container.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 50));
                    }
                else
                    {
                    container.ColumnStyles.Add (new ColumnStyle (SizeType.AutoSize));
                    container.ColumnStyles.Add (new ColumnStyle (SizeType.AutoSize));
                    container.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 100));
                    container.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, TypeEditorWidth));
                    }
                }

            /// <summary>
            /// This function creates TypeFields.
            /// </summary>
            /// <param name="container"></param>
            /// <param name="pD"></param>
            /// <param name="propertyCount"></param>
            protected virtual void AddControlsForPropertyValue(TableLayoutPanel container, PropertyDescriptor pD, int propertyCount)
                {
                // Fills row propertyCount with an optional lock checkbox in column 0, a label in
                // column 1 and an editor in column 3; column 2 stays empty.
                IECPropertyValue pV = ECMultiInstancePropertyAdapter.GetPropertyValueFromPropertyDescriptor(pD);
                if (null != pV)
                    {
                    // A lock property gets no controls of its own; its value appears as the column
                    // 0 checkbox on the row of the property it locks.
                    if (ECHelper.IsLockProperty (pV.Property))
                        return;

                    IECPropertyValue lockPropValue = ECHelper.GetLockPropertyValue(pV);
                    if (null != lockPropValue)
                        {
                        ECCheckBoxControl checkBox = new ECCheckBoxControl (lockPropValue);
                        checkBox.Width = checkBox.Height; //to be a square...
                        checkBox.Anchor = AnchorStyles.Left;
                        checkBox.Margin  = new Padding(0);
                        // The lock can be toggled only when both the value and the descriptor are
                        // writable.
                        checkBox.Enabled = !pV.IsReadOnly && !pD.IsReadOnly;
                        container.Controls.Add(checkBox, 0, propertyCount);
                        }
                    }

                Label label = new Label();
                label.Top = 5;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.AutoSize = true;
                label.Text = pD.DisplayName;
                label.Margin  = new Padding(0);
                label.Enabled = !pD.IsReadOnly;
                container.Controls.Add (label, 1, propertyCount);

                Control control2;
                // With no property value from the adapter, the descriptor gets a type editor.
                IECPrimitiveType primType = (null != pV) ? pV.Type as IECPrimitiveType : null;
                // Boolean and BoolEntry values get a 20 by 20 checkbox whose click locks the
                // property at once. Other values get a TypeEditorControl that locks on Validated
                // after typing.
                if ((null != primType) &&
                    ((primType.NativeCLRType == typeof(Boolean)) || (primType.NativeCLRType == typeof(Bentley.Civil.Objects.BoolEntry))))
                    {
                    control2 = new CheckBoxControl (pD);
                    control2.Click += new EventHandler(ecControlProperty_Click);
                    control2.Size = new Size(TYPEEDITOR_HEIGHT, TYPEEDITOR_HEIGHT);
                    }
                else
                    {
                    object value = pD.GetValue (null);
                    // m_container still refers to the table being replaced, so the matching editor
                    // from the previous build, if any, is passed to the new editor's constructor;
                    // on the first build it is null.
                    TypeEditorControl commonControl = GetControlForProperty (pV, m_container) as TypeEditorControl;
                    if (null != commonControl)
                        control2 = new TypeEditorControl (pD, value, commonControl);
                    else
                        control2 = new TypeEditorControl (pD, value);

                    // In fixed-column mode the editor starts at the column's absolute width;
                    // CheckSizeOfGroupPannels may widen both later.
                    if (!m_parent.AutoResizeColumns)
                        control2.Width = Convert.ToInt32(container.ColumnStyles[3].Width);

                    control2.Validated += new EventHandler(ecControlProperty_Validated);
                    }

                control2.Anchor = AnchorStyles.Left;
                control2.Margin  = new Padding (2, 2, 2, 2);
                control2.Enabled = !pD.IsReadOnly;
                control2.ContextMenu = m_parent.ContextMenu;

                // Key presses on every editor, checkbox or not, feed the lock logic in
                // ecControlProperty_KeyPress.
                control2.KeyPress += new KeyPressEventHandler(ecControlProperty_KeyPress);

                if (m_parent.AutoResizeColumns && !(control2 is CheckBoxControl))
                    control2.Dock = System.Windows.Forms.DockStyle.Fill;
                container.Controls.Add(control2, 3, propertyCount);
                }

            protected void ecControlProperty_Click(object sender, EventArgs e)
                {
                LockControl (sender as Control);
                }

            protected void ecControlProperty_KeyPress(object sender, KeyPressEventArgs e)
                {
                // Enter (character 13) locks the editor's property at once; any other key only
                // marks the panel changed, so that Validated locks it later.
                if (e.KeyChar == 13)
                    {
                    LockControl (sender as Control);
                    }
                else
                    {
                    m_changed = true;
                    }
                }

            /// <summary>
            /// Builds a complete new table for the descriptor and adds it to the content panel,
            /// then moves focus to the matching control in it and hides, removes and disposes the
            /// old table. The old table stays until the new one is ready, so FocusSimilarControl
            /// can read which editor was active and AddControlsForPropertyValue can find the old
            /// editors. Row numbers count every descriptor property, including lock properties that
            /// add no controls.
            /// </summary>
            public void ConfigureComponent (ICustomTypeDescriptor typeDescriptor)
                {
                int propertyCount = 0;
                // Old editors are told to skip validation since they are about to be discarded.
                if (null != m_container)
                    {
                    foreach (Control c in m_container.Controls)
                        {
                        TypeEditorControl control = c as TypeEditorControl;
                        if (null != control)
                            control.SkipValidation = true;
                        }
                    }

                TableLayoutPanel container = new TableLayoutPanel();
                container.AutoSize = true;
                // Fixed panels start the table 2 pixels down and others at the top edge. Both are
                // inset 2 pixels from the left, which matches the ContentPanel width minus 4 used
                // below and in CheckSize.
                if (DisplayState == GroupDisplayState.Fixed)
                    container.Location = new Point(2, 2);
                else
                    container.Location = new Point(2, 0);
                container.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                container.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
                container.Margin      = new Padding(0);
                container.Padding     = new Padding(0);
                AddControlColumns(container);

                foreach (PropertyDescriptor pD in typeDescriptor.GetProperties())
                    {
                    AddControlsForPropertyValue (container, pD, propertyCount);
                    propertyCount++;
                    }
                container.Size = new Size (Math.Max(container.PreferredSize.Width, ContentPanel.Width - 4), container.PreferredSize.Height);
                ContentPanel.Controls.Add (container);
                if (null != m_container)
                    {
                    FocusSimilarControl (container);
                    m_container.Visible = false;
                    ContentPanel.Controls.Remove (m_container);
                    m_container.Dispose();
                    }
                m_container = container;
                m_typeDescriptor = typeDescriptor;
                }

            public TableLayoutPanel LayoutPanel
                {
                get {return m_container;}
                }

            /// <summary>
            /// Sets the lock value of the control's property to true when the property has one, and
            /// clears m_changed either way; a null control only clears the flag.
            /// </summary>
            private void LockControl(Control control)
                {
                if (null != control)
                    {
                    IECPropertyValue propValue = GetPropertyValueForControl (control);
                    if (null != propValue)
                        {
                        IECPropertyValue lockPropValue = ECHelper.GetLockPropertyValue (propValue);
                        if (null != lockPropValue)
                            lockPropValue.NativeValue = true;
                        }
                    }
                m_changed = false;
                }

            /// <summary>
            /// Resolves a control to its property value. It tries a TypeEditorControl directly or
            /// through its parent, which covers the inner text box of an editor, then a
            /// CheckBoxControl, then any IPropertyProviderTypeDescriptorContext, and returns null
            /// when none match.
            /// </summary>
            private IECPropertyValue GetPropertyValueForControl (Control control)
                {
                TypeEditorControl commonControl = control as TypeEditorControl;
                if (null == commonControl)
                    commonControl = control.Parent as TypeEditorControl;
                if (null != commonControl)
                    return ECMultiInstancePropertyAdapter.GetPropertyValueFromPropertyDescriptor (commonControl.PropertyDescriptor);
                else
                    {
                    CheckBoxControl checkBox = control as CheckBoxControl;
                    if (null != checkBox)
                        return ECMultiInstancePropertyAdapter.GetPropertyValueFromPropertyDescriptor (checkBox.PropertyDescriptor);

                    IPropertyProviderTypeDescriptorContext propContext = control as IPropertyProviderTypeDescriptorContext;
                    if (null != propContext)
                        return propContext.PropertValue;
                    }
                return null;
                }

            /// <summary>
            /// Keeps the user in place across a rebuild by finding the control in the new table
            /// bound to the same property as the panel's active control. For a composite editor it
            /// tabs into its first child and copies selection and caret from the old editor;
            /// otherwise it makes the new control active. Nothing happens when no control was
            /// active or no match exists.
            /// </summary>
            private void FocusSimilarControl(TableLayoutPanel container)
                {
                Control control = this.ActiveControl;
                bool focus = this.ContainsFocus;

                if ((null != control))
                    {
                    IECPropertyValue propValue = GetPropertyValueForControl (control);
                    if (null != propValue)
                        {
                        Control newControl = GetControlForProperty (propValue, container);
                        if (null != newControl)
                            {
                            if (newControl.Controls.Count > 0)
                                {
                                int selectionStart  = 0;
                                int selectionLength = 0;
                                Point caretPos = Point.Empty;
                                // The active control is normally the inner child of an editor, so
                                // the old selection is read from its parent.
                                TypeEditorControl common = control.Parent as TypeEditorControl;
                                if (null != common)
                                    {
                                    selectionStart = common.SelectionStart;
                                    selectionLength = common.SelectionLength;
                                    caretPos = common.CaretPos;
                                    }
                                // SelectNextControl starting at newControl with nesting on moves
                                // to the first tab stop inside it.
                                SelectNextControl (newControl, true, true, true, true);
                                TypeEditorControl newCommon = newControl as TypeEditorControl;
                                if (null != newCommon)
                                    {
                                    newCommon.SelectionStart = selectionStart;
                                    newCommon.SelectionLength = selectionLength;
                                    newCommon.CaretPos = caretPos;
                                    }
                                }
                            else
                                this.ActiveControl = newControl;
                            return;
                            }
                        }
                    }
                }

            /// <summary>
            /// Linear search for the first control whose property is the same IECProperty object as
            /// propValue's. It returns null if either argument is null or nothing matches.
            /// </summary>
            private Control GetControlForProperty (IECPropertyValue propValue, TableLayoutPanel container)
                {
                if ((null != propValue) && (null != container))
                    {
                    foreach (Control c in container.Controls)
                        {
                        IECPropertyValue propertyValue = GetPropertyValueForControl (c);
                        if ((null != propertyValue) && (propValue.Property == propertyValue.Property))
                            return c;
                        }
                    }
                return null;
                }

            /// <summary>
            /// Keeps the table 2 pixels inside each side of the content panel; it is called on
            /// resize and when the outer control becomes visible.
            /// </summary>
            internal void CheckSize()
                {
                if ((null != m_container) && (null != ContentPanel))
                    m_container.Width = ContentPanel.Width - 4;
                }

            protected override void OnSizeChanged(EventArgs e)
                {
                base.OnSizeChanged(e);
                CheckSize();
                }
            #endregion APIs

            #region TypeEditor event handlers
            private void TypeEditorCollection_AfterChange(object sender, ValueChangeEventArgs e)
                {
                // NOTE: This method is work around approach.  Because of complex interactions between
                // the Framework value change events, the Caption_Leave event and the very implementation
                // of the TypeEditorCollection class, it was difficult to achieve the same look:feel
                // of the AfterChange with the way TEC works...
                // So we will ignore the After Change, and use  the 'other' events to fire...
                if (m_changed)
                    LockControl ( sender as Control);
                }

            private void ecControlProperty_Validated(object sender, EventArgs e)
                {
                // Locks only if the editor has been typed into since the last lock.
                if (m_changed)
                    LockControl ( sender as Control);
                }

            #endregion
            }

        #endregion

        #region CatagorisedECControlCollection Contexmenu and StandardMenu Items
        // Handle delegation of Undo, Copy, Paste etc. to text boxes
        private class CatagorisedECControlCollectionContextMenu : ContextMenu
            {
            private CatagorisedECControlCollection m_parent;
            public CatagorisedECControlCollectionContextMenu(CatagorisedECControlCollection parent)
                {
                m_parent = parent;
                }
            /// <summary>
            /// Asks each provider in turn for entries and appends the returned items in provider
            /// order. It passes the property value of the editor that owns the text box the menu
            /// opened on, or null when the menu opened elsewhere.
            /// </summary>
            public virtual void CollectMenuEntries (ContextMenuEntryArray menuItems, string controlType, bool isEditingValue, object control)
                {
                // This logic determines if we can display the Lock Entries.
                ECMenuProviderList menuProviders;
                if (null != (menuProviders = m_parent.m_menuProviders))
                    {
                    foreach (IECContextMenuProvider menuProvider in menuProviders)
                        {
                        IECPropertyValue propValue = null;
                        IECContextMenuEntry[] items;
                        // Extract the property value
                        TextBox sourceControl = SourceControl as TextBox;
                        if (null != sourceControl)
                            {
                            // parent should be a TypeEditor control and should have a valid property value to pass.
                            IPropertyProviderTypeDescriptorContext parent = sourceControl.Parent as IPropertyProviderTypeDescriptorContext;
                            if (null != parent)
                                {
                                propValue = parent.PropertValue;
                                }
                            }
                        if (null != (items = menuProvider.GetMenuItems("", controlType, isEditingValue, null, null, propValue, null, control, menuItems)))
                            menuItems.InsertRange (menuItems.Count, items);
                        }
                    }
                }

            protected override bool ProcessCmdKey (ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
                {
                return base.ProcessCmdKey (ref msg, keyData);
                }

            // by default, only delegate Ctrl-keyboard accelerators
            protected override bool ProcessCmdKey (ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData, System.Windows.Forms.Control control)
                {
                StandardMenuAction menuAction = StandardMenuAction.None;
                TextBox textBox = control as TextBox;

                if (null != textBox)
                    {
                    // Maps Ctrl+Z, X, C, V and A on a text box to the matching action and reports
                    // the key as handled. Ctrl+B, W and Y, and any other key, leave the action at
                    // None and go to the base handler.
                    switch (keyData)
                        {
                    case (Keys.Control | Keys.Z):
                        menuAction = StandardMenuAction.Undo;
                        break;
                    case (Keys.Control | Keys.X):
                        menuAction = StandardMenuAction.Cut;
                        break;
                    case (Keys.Control | Keys.C):
                        menuAction = StandardMenuAction.Copy;
                        break;
                    case (Keys.Control | Keys.V):
                        menuAction = StandardMenuAction.Paste;
                        break;
                    case (Keys.Control | Keys.A):
                        menuAction = StandardMenuAction.SelectAll;
                        break;
                    case (Keys.Control | Keys.B):
                    case (Keys.Control | Keys.W):
                    case (Keys.Control | Keys.Y): // Bold, Italic and Underline for RichText
                        break;
                        }
                    if (StandardMenuAction.None != menuAction)
                        {
                        CatagorisedECControlCollection.StandardMenuItem.DoAction (textBox, menuAction);
                        return true;
                        }
                    }
                return base.ProcessCmdKey (ref msg, keyData, control);
                }


            /// <summary>
            /// The menu is rebuilt at every popup. Previous items are cleared and standard editing
            /// items are added only when the menu opened on a text box. Provider entries are then
            /// collected under control type "TypeEditorCollection" and converted into menu items
            /// after them.
            /// </summary>
            protected override void OnPopup (System.EventArgs e)
                {
                this.MenuItems.Clear();

                // then add application specified Contextmenu entries - Take items from IECContextMenuProvider
                TextBox textBox = SourceControl as TextBox;
                if (null != textBox)
                    AddStandardMenuItems (textBox);
                ContextMenuEntryArray entries = new ContextMenuEntryArray();
                CollectMenuEntries (entries, "TypeEditorCollection", (null != textBox), SourceControl);

                ContextMenuUtils.CreateCollectedMenuEntries(entries, MenuItems);
                base.OnPopup (e);
                }

            /// <summary>
            /// Enablement follows the text box state. Undo needs CanUndo and a writable box, Cut
            /// needs selected text and a writable box, and Copy needs selected text. Paste and
            /// Delete need a writable box, and SelectAll is always enabled.
            /// </summary>
            private void AddStandardMenuItems (TextBox sourceControl)
                {
                bool textSelected = (sourceControl.SelectedText.Length > 0);
                bool enabled = !sourceControl.ReadOnly;

                this.MenuItems.Add(new StandardMenuItem ("Undo", StandardMenuAction.Undo, sourceControl, sourceControl.CanUndo && enabled));
                this.MenuItems.Add(new MenuItem("-"));
                this.MenuItems.Add(new StandardMenuItem ("Cut", StandardMenuAction.Cut, sourceControl, textSelected && enabled));
                this.MenuItems.Add(new StandardMenuItem ("Copy", StandardMenuAction.Copy, sourceControl, textSelected));
                this.MenuItems.Add(new StandardMenuItem ("Paste", StandardMenuAction.Paste, sourceControl, enabled));
                this.MenuItems.Add(new StandardMenuItem ("Delete", StandardMenuAction.Delete, sourceControl, enabled));
                this.MenuItems.Add(new MenuItem("-"));
                this.MenuItems.Add(new StandardMenuItem ("SelectAll", StandardMenuAction.SelectAll, sourceControl, true));
                }
            }

        /// <summary>
        /// Shared by the menu items and ProcessCmdKey; None means the key or item triggers no text
        /// action.
        /// </summary>
        internal enum StandardMenuAction {None, Undo, Cut, Copy, Paste, Delete, SelectAll}

        /// <summary>
        /// Menu item bound to one text box and one action; a click runs DoAction on that box.
        /// </summary>
        private class StandardMenuItem : System.Windows.Forms.MenuItem
            {
            StandardMenuAction              m_action;
            TextBox                         m_sourceControl;
            internal StandardMenuItem (string key, StandardMenuAction menuAction, TextBox sourceControl, bool enabled) : base (key)
                {
                m_action = menuAction;
                m_sourceControl = sourceControl;
                Enabled = enabled;

                // if you use these strings here and on the menu, you will lose proper internationalization
                switch (m_action)
                    {
                case StandardMenuAction.Undo:
                    Shortcut = Shortcut.CtrlZ;
                    break;
                case StandardMenuAction.Cut:
                    Shortcut = Shortcut.CtrlX;
                    break;
                case StandardMenuAction.Copy:
                    Shortcut = Shortcut.CtrlC;
                    break;
                case StandardMenuAction.Paste:
                    Shortcut = Shortcut.CtrlV;
                    break;
                case StandardMenuAction.Delete:
                    Shortcut = Shortcut.Del;
                    break;
                case StandardMenuAction.SelectAll:
                    Shortcut = Shortcut.CtrlA;
                    break;
                    }
                // Shortcuts are assigned but not shown beside the item text.
                ShowShortcut = false;
                }

            protected override void Dispose(bool disposing)
                {
                if (disposing)
                    {
                    if (null != m_sourceControl)
                        m_sourceControl.Dispose();
                    }
                base.Dispose(disposing);
                }

            protected override void OnClick (EventArgs eventArgs)
                {
                DoAction (m_sourceControl, m_action);
                }

            /// <summary>
            /// Delete calls Clear, which removes all text in the box rather than only the
            /// selection; None does nothing.
            /// </summary>
            internal static void DoAction (TextBox control, StandardMenuAction action)
                {
                switch (action)
                    {
                case StandardMenuAction.Undo:
                    control.Undo();
                    break;
                case StandardMenuAction.Cut:
                    control.Cut();
                    break;
                case StandardMenuAction.Copy:
                    control.Copy();
                    break;
                case StandardMenuAction.Paste:
                    control.Paste();
                    break;
                case StandardMenuAction.Delete:
                    control.Clear();
                    break;
                case StandardMenuAction.SelectAll:
                    control.SelectAll();
                    break;
                    }
                }
            }
        #endregion
        }
    }
