using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Security.Permissions;

using Bentley.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.PresentationRules;
using Bentley.ECObjects.UI;

using Bentley.EC.Presentation.Constraints;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Rows are kept in a four-column table panel. Column 1 holds each row's editor, which focus
    /// tracking reads, and column 3 is the tool column that DisplayTools hides. The control resizes
    /// itself to the panel's preferred size on every layout.
    /// </summary>
    [ToolboxItem(false)]
    public class LockablePropertyGrid : UserControl, IMouseTransparent
    {
        private BorderStyle m_borderStyle = BorderStyle.FixedSingle;
        private Dictionary<string, LockablePropertyGridRow> m_rows = new Dictionary<string, LockablePropertyGridRow>();
        private IECInstance m_instance;
        private IECInstance m_lockInstance;
        private Dictionary<string, string> m_lockXRef = new Dictionary<string, string>();
        private IECPresentationFilter m_filter;
        private Bitmap m_lock;
        private Bitmap m_link;
        private Bitmap m_tool;
        private Bitmap m_blank;
        private DisplayToolOptions m_displayTools = DisplayToolOptions.ECBased;
        private SortedList<int, LockablePropertyGridRow> m_sortedRows;
        private TableLayoutPanel m_layoutPanel;
        private bool m_visibleCore = false;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Default constructor
        /// </summary>
        public LockablePropertyGrid()
        {
            InitializeComponent();

            System.Reflection.Assembly myself = System.Reflection.Assembly.GetExecutingAssembly();

            Stream bitmaStream = myself.GetManifestResourceStream("Bentley.Civil.UI.Controls.Images.LOCKSHUT.bmp");
            m_lock = new Bitmap(bitmaStream);
            m_lock.MakeTransparent(m_lock.GetPixel(1, 1));

            bitmaStream = myself.GetManifestResourceStream("Bentley.Civil.UI.Controls.Images.TOOL.bmp");
            m_tool = new Bitmap(bitmaStream);
            m_tool.MakeTransparent(m_tool.GetPixel(1, 1));

            bitmaStream = myself.GetManifestResourceStream("Bentley.Civil.UI.Controls.Images.LINKED.bmp");
            m_link = new Bitmap(bitmaStream);
            m_link.MakeTransparent(m_link.GetPixel(1, 1));

            bitmaStream = myself.GetManifestResourceStream("Bentley.Civil.UI.Controls.Images.BLANK.bmp");
            m_blank = new Bitmap(bitmaStream);
            m_blank.MakeTransparent(m_blank.GetPixel(1, 1));
        }
        #region Public Methods
        /// <summary>
        /// Display editable fields on the property grid using a particular instance
        /// </summary>
        /// <param name="instance">Instance display</param>
        public void Display(IECInstance instance)
        {
            Display(instance, null, null);
        }
        /// <summary>
        /// Display editable fields on the property grid using a particular instance 
        /// and lock with a specific instance
        /// </summary>
        /// <param name="instance">Instance to display</param>
        /// <param name="lockInstance">Instance to lock with</param>
        public void Display(IECInstance instance, IECInstance lockInstance)
        {
            Display(instance, lockInstance, null);
        }
        /// <summary>
        /// Display editable fields on the property grid using a particular instance 
        /// filtering the results on a specific constraintSet
        /// </summary>
        /// <param name="instance">Instance to display</param>
        /// <param name="filter">Constraint set to filter the results with</param>
        public void Display(IECInstance instance, IECPresentationFilter filter)
        {
            Display(instance, null, filter);
        }
        /// <summary>
        /// Display editable fields on the property grid using a particular instance 
        /// and lock with a specific instance and filtering the results on a specific constraintSet
        /// </summary>
        /// <param name="instance">Instance to display</param>
        /// <param name="lockInstance">Instance to lock with</param>
        /// <param name="filter">Constraint set to filter the results with</param>
        public void Display(IECInstance instance, IECInstance lockInstance, IECPresentationFilter filter)
        {
            // sort by priority...
            SortedList<int, LockablePropertyGridRow> oldSortedRows = null;

            this.SuspendLayout();

            // This check runs after SuspendLayout, so a null instance throws and leaves layout
            // suspended.
            if (instance == null)
                throw new ArgumentNullException("instance");

            // The old instance is detached before the new one is attached. If this were skipped, a
            // stale instance would keep raising change events into this grid and stay referenced
            // by it.
            if (null != m_instance)
            {
                oldSortedRows = m_sortedRows;
                // remove all of the rows from the list.  Avoid holding onto old instances...
                m_rows.Clear();
                m_lockXRef.Clear();
                m_instance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(
                    InstanceECPropertyValueChanged);
                m_instance = null;
                m_lockInstance = null;
                m_filter = null;
            }

            m_instance = instance;
            m_lockInstance = lockInstance;
            m_filter = filter;

            // The new panel is built before the old one is removed, so m_sortedRows already holds
            // the new rows at this point. oldSortedRows holds the rows that are disposed below.
            TableLayoutPanel old = m_layoutPanel;
            m_layoutPanel = DisplayInstances();
            CheckPanelSetup();

            // When old is non-null, a previous Display ran with an instance, so oldSortedRows is
            // set.
            if (old != null)
            {
                old.Hide();
                foreach (LockablePropertyGridRow row in oldSortedRows.Values)
                    row.Hide();
            }

            // the old panel will be cleaned up when the new one is added.
            if (old != null)
            {
                Controls.Remove(old);
                if (oldSortedRows != null)
                {
                    foreach (LockablePropertyGridRow row in oldSortedRows.Values)
                        row.Dispose();
                }
                old.Dispose();
            }

            Controls.Add(m_layoutPanel);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region TAB stuff
        protected override bool ProcessTabKey(bool forward)
        {
            Control activeControl = ActiveControl;
            TypeEditorControl sub = activeControl as TypeEditorControl;
            // When a type editor has focus, the focus is moved explicitly before the base tab
            // handling runs.
            if (null != sub)
            {
                // begin - there is some missing logic from the above ContainerControl class
                // well actually - there's some broken logic from the main control...
                // select next control is broken...
                SelectNextControl(ActiveControl, forward, true, true, false);
                // end
            }

            return base.ProcessTabKey(forward);
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool ret = base.ProcessDialogKey(keyData);

            return ret;
        }
        #endregion
        #region Public Class methods
        /// <summary>
        /// Manually synchronize the instance 
        /// </summary>
        public void Synchronize()
        {
            foreach (LockablePropertyGridRow row in m_rows.Values)
            {
                row.UpdateValue();
                row.UpdateLock();
            }
        }
        /// <summary>
        /// Select all of the text in the currently focused TypeEditor control
        /// </summary>
        public void SelectAllFocusedRow()
        {
            foreach (LockablePropertyGridRow row in m_rows.Values)
            {
                row.SelectAllIfFocused();
            }
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Retrieve (read-only) the Relationship Instance for the control
        /// </summary>
        public IECInstance Instance
        {
            get
            {
                return m_instance;
            }
        }
        /// <summary>
        /// Indexer to retrieve a particular LockablePropertyGridRow 
        /// </summary>
        public LockablePropertyGridRow this[string name]
        {
            get
            {
                return m_rows[name];
            }
        }
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                foreach (LockablePropertyGridRow le in m_rows.Values)
                {
                    le.BackColor = value;
                }
                base.BackColor = value;
                CheckPanelSetup();
            }
        }
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                foreach (LockablePropertyGridRow le in m_rows.Values)
                {
                    le.ForeColor = value;
                }
                base.ForeColor = value;
                CheckPanelSetup();
            }
        }
        /// <summary>
        /// Retrieve the number of rows in the control(read-only)
        /// </summary>
        public int Count
        {
            get
            {
                return m_rows.Count;
            }
        }
        public int FocusItemIndex
        {
            get
            {
                if (m_layoutPanel != null)
                {
                    // The result is 1-based and counts only visible rows. It is -1 when no visible
                    // row editor has focus or no panel exists.
                    int visibleRowCount = 1;
                    for (int rowIndex = 0; rowIndex < m_layoutPanel.RowCount; rowIndex++)
                    {
                        // Column 1 holds the row editor. The cast result is dereferenced with no
                        // null check, unlike in the setter.
                        Control ctrl = m_layoutPanel.GetControlFromPosition(1, rowIndex);
                        if (ctrl.Visible)
                        {
                            if (ctrl.ContainsFocus)
                                return visibleRowCount;

                            visibleRowCount++;
                        }
                    }
                }
                return -1;
            }
            set
            {
                if (m_layoutPanel != null)
                {
                    // The value is a 1-based position among visible rows, matching the getter.
                    // Values of 0 or less, or values beyond the visible count, activate nothing.
                    int visibleRowCount = 0;
                    for (int rowIndex = 0; visibleRowCount < value && rowIndex < m_layoutPanel.RowCount; rowIndex++)
                    {
                        Control ctrl = m_layoutPanel.GetControlFromPosition(1, rowIndex);
                        if (null != ctrl)
                        {
                            if (ctrl.Visible)
                            {
                                if (visibleRowCount == (value - 1))
                                {
                                    ctrl.GetContainerControl().ActivateControl(ctrl);
                                    break;
                                }

                                visibleRowCount++;
                            }
                        }
                    }
                }
            }
        }
        public IECPropertyValue FocusedPropertyValue
        {
            get
            {
                foreach (LockablePropertyGridRow le in m_rows.Values)
                {
                    if (le.ContainsFocus)
                        return le.PropertyValue;
                }
                // This is the fallback for when no row reports containing focus: the active
                // control's parent carries the row in its Tag.
                if (null != this.ActiveControl)
                {
                    LockablePropertyGridRow le = this.ActiveControl.Parent.Tag as LockablePropertyGridRow;
                    if (le != null)
                    {
                        return le.PropertyValue;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// BorderStyle property, determines the border style of the Property Grid
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                return m_borderStyle;
            }
            set
            {
                m_borderStyle = value;

                foreach (LockablePropertyGridRow l in m_rows.Values)
                {
                    // change underlying style
                    l.BorderStyle = m_borderStyle;
                }
                CheckPanelSetup();
            }
        }
        /// <summary>
        /// Sets whether the grid will display the lock/link columns
        /// </summary>
        public DisplayToolOptions DisplayTools
        {
            get { return m_displayTools; }
            set
            {
                m_displayTools = value;
                // set ec based grid line
                if (m_layoutPanel != null)
                {
                    // This mirrors ConstructLayoutPanel. ECBased collapses the tool column to zero
                    // width, and any other option sizes it to its content.
                    if (DisplayToolOptions.ECBased == m_displayTools)
                    {
                        m_layoutPanel.ColumnStyles[3].SizeType = SizeType.Absolute;
                        m_layoutPanel.ColumnStyles[3].Width = 0;
                    }
                    else
                    {
                        m_layoutPanel.ColumnStyles[3].SizeType = SizeType.AutoSize;
                    }
                }
            }


        }
        #endregion
        #region Events
        public event EventHandler<LockablePropertyGridRowToolClickEventArgs> GridRowClick;
        public event EventHandler<LockablePropertyGridRowToolClickEventArgs> LinkClick;
        public event EventHandler<LockablePropertyGridRowToolTipEventArgs> DisplayLockToolTip;
        public event EventHandler<LockablePropertyGridRowToolTipEventArgs> DisplayToolToolTip;
        #endregion
        /// <summary>
        /// Releases the resources used by the UserControl.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != m_instance)
                {
                    m_instance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(
                        InstanceECPropertyValueChanged);
                }
                if (components != null)
                {

                    components.Dispose();
                }

            }

            base.Dispose(disposing);
        }

        #region Internal Imagea
        internal Bitmap LockImage
        {
            get
            {
                return m_lock;
            }
        }
        internal Bitmap LinkImage
        {
            get
            {
                return m_link;
            }
        }
        public Bitmap ToolImage
        {
            get
            {
                return m_tool;
            }
            set
            {
                m_tool = value;
            }
        }
        internal Bitmap BlankImage
        {
            get
            {
                return m_blank;
            }
        }
        #endregion
        #region Internal Methods
        internal bool HasLinkClick
        {
            get
            {
                return null != LinkClick;
            }
        }
        internal void OnToolClick(string gridRowName)
        {
            if (null != GridRowClick)
            {
                // The name must be a key in m_rows, or the lookup throws.
                GridRowClick(this, new LockablePropertyGridRowToolClickEventArgs(gridRowName, m_rows[gridRowName].PropertyValue));
            }
        }
        internal bool OnLinkClick(string gridRowName)
        {
            // This returns false when no handler is attached, so the caller can fall back to its
            // own behaviour.
            bool handled = false; ;
            if (null != LinkClick)
            {
                LockablePropertyGridRowToolClickEventArgs e = new LockablePropertyGridRowToolClickEventArgs(gridRowName, m_rows[gridRowName].PropertyValue);
                LinkClick(this, e);
                handled = e.Handled;
            }
            return handled;
        }

        internal string GetLockToolTip(string gridRowName)
        {
            // Without a handler the tooltip stays empty. A handler may also set ToolTip to null.
            string toolTip = string.Empty;

            if (null != DisplayLockToolTip)
            {
                LockablePropertyGridRowToolTipEventArgs e = new LockablePropertyGridRowToolTipEventArgs(gridRowName, m_rows[gridRowName].PropertyValue);
                DisplayLockToolTip(this, e);
                toolTip = e.ToolTip;
            }
            return toolTip;
        }

        internal string GetToolToolTip(string gridRowName)
        {
            string toolTip = string.Empty;

            if (null != DisplayToolToolTip)
            {
                LockablePropertyGridRowToolTipEventArgs e = new LockablePropertyGridRowToolTipEventArgs(gridRowName, m_rows[gridRowName].PropertyValue);
                DisplayToolToolTip(this, e);
                toolTip = e.ToolTip;
            }
            return toolTip;
        }
        #endregion

        /// <summary>
        /// Intercept the WM_NCHITTEST message to allow for mouse transparency
        /// </summary>
        /// <param name="m">Windows message</param>
        [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            const int WM_NCHITTEST = 0x0084;
            // The base handler runs first, and its hit-test result is overridden with -1
            // (HTTRANSPARENT). The message then passes to the window underneath, but only while
            // the parent reports mouse transparency.
            if (m.Msg == WM_NCHITTEST && IsMouseTransparent)
            {
                m.Result = (IntPtr)(-1);
            }
        }

        /// <summary>
        /// Override of OnLayout - resizes the control on resizing the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            if (m_layoutPanel != null)
            {
                Size extraSize = new Size(0, 0);
                // In ECBased mode the width is one pixel narrower than the panel, which appears to
                // hide the trailing border of the zero-width column.
                if (m_displayTools == DisplayToolOptions.ECBased)
                {
                    extraSize.Width = -1;
                }

                Size newClientSize = Size.Add(m_layoutPanel.PreferredSize, extraSize);
                m_layoutPanel.Size = m_layoutPanel.PreferredSize;
                this.Size = newClientSize;
            }
        }
        protected override void SetVisibleCore(bool value)
        {
            // The requested visibility is recorded even when the control isn't actually shown
            // because its parent is hidden.
            m_visibleCore = value;
            base.SetVisibleCore(value);
        }
        public bool WantsToBeVisible
        {
            get { return m_visibleCore; }
        }

        /// <summary>
        /// Repaint the border and style of the control
        /// </summary>
        private void CheckPanelSetup()
        {
            if (m_layoutPanel != null)
            {
                m_layoutPanel.BackColor = BackColor;
                if (BorderStyle.FixedSingle == m_borderStyle)
                {
                    m_layoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                }
                else
                {
                    m_layoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                }
            }
        }

        /// <summary>
        /// Display all of the rows using the container - and using the property grid...
        /// </summary>
        private TableLayoutPanel DisplayInstances()
        {
            TableLayoutPanel panel = ConstructLayoutPanel(m_displayTools);

            m_instance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(
                    InstanceECPropertyValueChanged);

            // add all visible instances...
            m_sortedRows = new SortedList<int, LockablePropertyGridRow>(new RowSorter());
            foreach (IECPropertyValue value in m_instance)
            {
                // if it is one of the specified properties - retrieve the validity
                if (!ECHelper.GetHidden(value.Property))
                {
                    // filter them if there is such a filter
                    PresentationFilterReturnValue data = PresentationFilterReturnValue.ReadWrite;
                    // if there is no filter - then just forget about it...
                    if (null != m_filter)
                    {
                        data = m_filter.FilterProperty("LockablePropertyGrid", "LockablePropertyGrid",
                            "none", string.Empty, string.Empty, value, null);
                        if (PresentationFilterReturnValue.Hide == data)
                            continue;
                    }

                    int priority = ECHelper.GetPropertyPriority(value.Property);
                    IECPropertyValue lockValue = null;
                    // With no separate lock instance, the lock comes from the value's own
                    // companion property. Otherwise the lock instance is looked up with the same
                    // access string.
                    if (null == m_lockInstance)
                    {
                        lockValue = ECHelper.GetLockPropertyValue(value);
                    }
                    else
                    {
                        // check to see if the passed in value is not the last value
                        lockValue = m_lockInstance[value.AccessString];
                    }
                    // this may not belong here...
                    while (m_sortedRows.ContainsKey(priority))
                    {
                        priority--;
                    }

                    LockablePropertyGridRow gridRow = new LockablePropertyGridRow(
                        m_rows.Count,
                        panel,
                        this,
                        value,
                        lockValue,
                        ECHelper.HasTool(value.Property) || DisplayToolOptions.Always == DisplayTools);

                    gridRow.BorderStyle = m_borderStyle;
                    gridRow.BackColor = BackColor;
                    gridRow.ForeColor = ForeColor;
                    gridRow.ReadOnly = PresentationFilterReturnValue.ReadOnly == data;

                    // Rows are keyed by property name, and Add throws on a duplicate. The indexer
                    // and the tool and link callbacks look rows up by this name.
                    m_rows.Add(value.Property.Name, gridRow);
                    if (null != lockValue)
                    {
                        // associate the lock with the attribute
                        m_lockXRef.Add(lockValue.AccessString, value.Property.Name);
                    }
                    m_sortedRows.Add(priority, gridRow);
                }
            }
            // Indexes are reassigned in sorted order so the tab order follows the displayed
            // priority order rather than the enumeration order.
            for (int i = 0; i < m_sortedRows.Count; i++)
            {
                LockablePropertyGridRow row = m_sortedRows.Values[i];
                // just to make sure that the tab order goes correctly - force this so that the property order is the same as
                // the order that they are added to the control
                row.Index = i;
            }
            return panel;
        }
        /// <summary>
        /// An external change has occurred.  Lock the property
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="args">Not used</param>
        private void InstanceECPropertyValueChanged(object sender, ECPropertyValueChangedEventArgs args)
        {
            foreach (LockablePropertyGridRow row in m_rows.Values)
            {
                // similar lock property logic is in the LockablePropertyGridRow::ExternalPropertyChanged
                if (row.LockProperty != null && row.LockProperty.Property == args.PropertyValue.Property)
                {
                    row.UpdateLock();
                    IECPropertyValue focusedValue = FocusedPropertyValue;
                    // When a row becomes locked while its editor has focus, focus moves forward to
                    // the next control, unless the row is suspending updates.
                    if(row.Locked == LockedStatus.Locked &&
                       !row.SuspendUpdate && null != focusedValue && focusedValue.Property == row.PropertyValue.Property)
                    {
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                    }

                    // This assumes the grid has a parent when a property change arrives.
                    this.Parent.Refresh();
                    break;
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LockablePropertyGrid
            // 
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Name = "LockablePropertyGrid";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

#region Private Helpers
        private class RowSorter : IComparer<int>
        {
            /// <summary>
            /// Dynamic sort function
            /// </summary>
            /// <param name="x">left side value</param>
            /// <param name="y">right side value</param>
            public int Compare(int x, int y)
            {
                // The comparison is reversed, so higher priorities sort first. Subtraction is fine
                // for ordinary priority values, but it overflows when the operands are near
                // int.MinValue or int.MaxValue and can then give the wrong sign.
                return y - x;
            }
        }
        /// <summary>
        /// Construct the layout panel
        /// </summary>
        /// <param name="displayTools">if ECBased, tool column will not be displayed</param>
        /// <returns>Layout panel</returns>
        private static TableLayoutPanel ConstructLayoutPanel(DisplayToolOptions displayTools)
        {
            // The panel auto-sizes and grows by rows. Column 1 has a fixed width of 90, and the
            // other columns size to their content.
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Location = new Point(0, 0);
            panel.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            panel.AutoSize = true;
            panel.ColumnCount = 4;
            panel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            panel.Margin = new Padding(0);
            panel.Padding = new Padding(0);
            panel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            if (DisplayToolOptions.ECBased == displayTools)
            {
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
            }
            else
            {
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            }
            return panel;
        }
#endregion

        #region IMouseTransparent Members
        /// <summary>
        /// When IsMouseTransparent == true, transfers all mouse handling from the control to it's parent 
        /// </summary>
        public bool IsMouseTransparent
        {
            get 
            {
                IMouseTransparent mt = this.Parent as IMouseTransparent;
                return (mt != null && mt.IsMouseTransparent);
            }
        }

        #endregion
    }
}
