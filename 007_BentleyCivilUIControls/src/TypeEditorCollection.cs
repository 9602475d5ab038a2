/*
 * Shows the first EC instance of an instance list set as a stack of rows, one per visible
 * property: an optional lock checkbox, a label and an editor, placed in three panels docked to the
 * left. SetInstanceListSet rebuilds the rows only when the filtered property names or their
 * read-only state change, or when another instance is to be shown; it then resizes the control and
 * raises the shared size event. While it shows an instance, it listens to that instance's value
 * changes and re-shows it, except during a rebuild. Pressing Enter, clicking a boolean checkbox,
 * or finishing a typed change sets the property's companion lock value to true. When built with a
 * menu provider, a nested context menu joins standard text-box edit items with the provider's
 * entries.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;

using Bentley.UI;
using Bentley.UI.Controls.WinForms;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI.MultiPropertyGrid;
using Bentley.EC.Controls;

namespace Bentley.Civil.UI.Controls
    {
    /// <summary>
    /// TypeEditor collection.
    /// </summary>
    [ToolboxItem(false)]
    public class TypeEditorCollection : ECInstanceDisplayControlBase
        {
        #region private data members
        /// <summary>
        /// Set by any keypress other than Enter and cleared by LockControl. AfterChange locks the
        /// property only while this is set, so a value change made without typing does not lock it.
        /// </summary>
        private bool m_changed = false;
        /// <summary>
        /// The names of the properties in the last built rows, joined in iteration order with no
        /// separator. PropertySetChanged builds the same string and compares it with this one to
        /// decide whether rows must be rebuilt.
        /// </summary>
        private string m_currentProperties = "";
        /// <summary>
        /// The same joined names as m_currentProperties, limited to the rows that were built
        /// read-only; a change in read-only state alone also forces a rebuild.
        /// </summary>
        private string m_currentReadOnlyProperties = "";
        // IECMenuProvider set for App or Dialog
        private ECMenuProviderList m_menuProviders = new ECMenuProviderList ();
        /// <summary>
        /// Fixed layout in pixels: each row is 20 high with a gap of 4 before it, so rows are 24
        /// apart and row i's lock checkbox sits at y = 4 + i*24.
        /// </summary>
        private const int TYPEEDITOR_WIDTH = 150;
        private const int TYPEEDITOR_HEIGHT = 20;
        private const int TYPEEDITOR_GAP = 4;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components = null; 
        
        /// <summary>
        /// The last list set passed to SetInstanceListSet. RefreshProperties and ReloadProperties
        /// pass it in again, and ReleaseInstances unsubscribes every instance it holds.
        /// </summary>
        private ECInstanceListSet m_listSet = null;
        /// <summary>
        /// True while SetInstanceListSet runs. Value-changed callbacks check it and do nothing, so
        /// a change raised during a rebuild does not start another one.
        /// </summary>
        private bool m_inDisplay = false;
        /// <summary>
        /// The first instance of the first list from the last rebuild, and the one subscribed to
        /// value changes. A list set whose first instance is a different reference forces a rebuild
        /// even when the property names match.
        /// </summary>
        private IECInstance m_ecInstance = null;
        /// <summary>
        /// Optional filter that can hide a property or force it read-only. When it is null, every
        /// non-null, non-lock property is shown with its own read-only state.
        /// </summary>
        private IECPresentationFilter m_filter = null;
        private PropertySelectedChangedHandler m_propertySelectedChanged;
        /// <summary>
        /// With left docking and AutoSize GrowAndShrink, each panel is as wide as its widest child,
        /// and SetInstanceListSet adds the three widths together to get this control's width.
        /// </summary>
        private Panel lockPanel;
        private Panel labelPanel;
        private Panel propertyPanel;
        /// <summary>
        /// Shared backing delegate for ChangeSize and NaturalSizeChange. A handler added through
        /// either event is called whenever a rebuild changes the size.
        /// </summary>
        private EventHandler m_sizeChanged;
        #endregion

        #region events
        /// <summary>
        /// Occurs when <see cref="TypeEditorCollection"/> control is to change size.
        /// </summary>
        public event EventHandler ChangeSize
            {
            add 
                {
                // Because NaturalSizeChange uses the same delegate, a handler added here can be
                // removed through NaturalSizeChange, and the other way round.
                m_sizeChanged += value;
                }
            remove
                {
                m_sizeChanged -= value;
                }
            }

        /// <summary>
        /// Occurs when the selected property changes.
        /// </summary>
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

        /// <summary>
        /// Occurs when the natural size of this control changes.
        /// </summary>
        public override event EventHandler NaturalSizeChange
            {
            add
                {
                m_sizeChanged += value;
                }
            remove
                {
                m_sizeChanged -= value;
                }
            }
        #endregion

        #region constructors
        /// <summary>
        /// Constructs a <see cref="TypeEditorCollection"/> object.
        /// </summary>
        public TypeEditorCollection()
            {
            // Creates the three panels. Every other constructor chains here, so the panels exist
            // before SetInstanceListSet clears them.
            InitializeComponent();
            }

        /// <summary>
        /// Constructs a <see cref="TypeEditorCollection"/> with initial EC instance to display and a filter.
        /// </summary>
        /// <param name="filter"><see cref="IECPresentationFilter"/> used to filter this control.</param>
        public TypeEditorCollection(IECPresentationFilter filter) : this()
            {
            // SetInstanceListSet and PropertySetChanged call this filter with the same arguments,
            // so both agree on which properties are visible and which are read-only.
            m_filter = filter;
            }

        /// <summary>
        /// Constructs a <see cref="TypeEditorCollection"/> with initial EC instance to display, a filter and
        /// custom context menu provider.
        /// </summary>
        /// <param name="filter"><see cref="IECPresentationFilter"/> used to filter this control.</param>
        /// <param name="menuProvider"><see cref="IECContextMenuProvider"/> custom context menu provider.</param>
        public TypeEditorCollection(IECPresentationFilter filter, IECContextMenuProvider menuProvider) : this (filter)
            {
            // This provider is the only one in the list; the context menu asks each listed
            // provider for extra entries every time it pops up.
            m_menuProviders.Add (menuProvider);
            // SetInstanceListSet gives this menu to each editor it creates, and
            // ECTypeEditorControl passes it on to its own child controls. Without this
            // constructor, no menu is assigned here.
            this.ContextMenu = new TypeEditorCollectionContextMenu (this);
            }
        #endregion

        #region Override
        /// <summary>
        /// Sets the display information of this control.
        /// </summary>
        /// <param name="listSet">The <see cref="ECInstanceListSet"/> object to display.</param>
        protected override void SetInstanceListSet(ECInstanceListSet listSet)
            {     
            // The finally block clears m_inDisplay even if building a row throws, so later value
            // changes are not ignored.
            try
                {
                m_inDisplay = true;

                m_listSet = listSet;

                // Rows are rebuilt only when the visible property names or their read-only state
                // differ from the last build, or another instance is to be shown. Otherwise nothing
                // below runs, so the existing rows, the subscribed instance and the size all stay as
                // they were. m_listSet is still replaced.
                if (PropertySetChanged (listSet) || ((null != listSet) && (0 != listSet.Count) && (0 != listSet[0].Count) && !Object.ReferenceEquals (listSet[0][0], m_ecInstance)))
                    {

                    PresentationFilterReturnValue propFilterValue;
                    // i counts the rows built and sets each row's vertical position. tabIndex
                    // counts every lock and editor control, so tab order runs through lock,
                    // editor, then the next row's lock.
                    int i = 0;
                    int tabIndex = 0;
                    // Both strings are rebuilt below with the same rules as PropertySetChanged, so
                    // the next comparison matches only if nothing visible has changed.
                    m_currentProperties = "";
                    m_currentReadOnlyProperties = "";
                    Control firstControlToFocus = null;
                    // Old rows are removed from all three panels before new ones are added.
                    lockPanel.Controls.Clear ();
                    labelPanel.Controls.Clear ();
                    propertyPanel.Controls.Clear ();
                    // Unsubscribes from the instance shown before, so it no longer triggers
                    // re-shows. If the same instance is shown again, the handler is removed and
                    // added back once.
                    if (null != m_ecInstance)
                        {
                        m_ecInstance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);
                        }

                    // A null or empty list set builds no rows, leaving i at zero, so the height
                    // below becomes 4.
                    if ((null != listSet) && (0 != listSet.Count))
                        {
                        ECInstanceList insList = listSet[0];

                        if (0 != insList.Count)
                            {
                            // Only the first instance of the first list gets rows; any other
                            // instances and lists are not displayed.
                            m_ecInstance = insList[0];
                            m_ecInstance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);

                            IECPropertyValue propertyValue;

                            foreach (IECPropertyValue val in m_ecInstance)
                                {
                                // Reset for each property so the previous property's verdict does
                                // not carry over. Without a filter it stays zero.
                                propFilterValue = 0;
                                if (null != m_filter)
                                    {
                                    propFilterValue = m_filter.FilterProperty(
                                        "TypeEditorCollection",
                                        "TypeEditorCollection",
                                        "none",
                                        "",
                                        string.Empty,
                                        val,
                                        null);
                                    }

                                // Hidden properties, null values and lock properties get no row. A
                                // lock property appears only as the checkbox beside the property
                                // it locks.
                                if (PresentationFilterReturnValue.Hide != propFilterValue)
                                    {
                                    if (!val.IsNull)
                                        {
                                        if (!ECHelper.IsLockProperty(val.Property))
                                            {
                                            // The property is read-only if it is read-only itself
                                            // or the filter asks for it; that one flag disables
                                            // its lock checkbox, label and editor together.
                                            Boolean readOnly = val.IsReadOnly || (PresentationFilterReturnValue.ShowPropertyReadOnly == propFilterValue);

                                            // Looks up the lock companion of val. When this is
                                            // null, no checkbox is made and the lock column is
                                            // left empty at that row.
                                            propertyValue = ECHelper.GetLockPropertyValue(val);

                                            Control lockControl = null;
                                            Control propertyControl = null;

                                            m_currentProperties += val.Property.Name;

                                            if (readOnly)
                                                {
                                                m_currentReadOnlyProperties += val.Property.Name;
                                                }

                                            if (null != propertyValue)
                                            {
                                                lockControl = new ECCheckBoxControl(propertyValue);
                                                // The checkbox sits at the top of the row slot: row
                                                // 0 at y = 4, row 2 at 4 + 2*24 = 52.
                                                lockControl.Location = new Point(0, TYPEEDITOR_GAP + i * (TYPEEDITOR_HEIGHT + TYPEEDITOR_GAP));
                                                lockControl.Name = "lockControl" + i.ToString();
                                                lockControl.TabIndex = tabIndex++;
                                                lockControl.Enabled = !readOnly;
                                                // Width equals height, so the checkbox is square.
                                                lockControl.Width = lockControl.Height;
                                                // Tag holds the property being locked, not the lock
                                                // value, the same as the editor's Tag.
                                                lockControl.Tag = val;
                                                lockControl.MouseEnter += new EventHandler(ecControlProperty_MouseEnter);
                                                lockPanel.Controls.Add (lockControl);
                                            }

                                            Label label = new Label();
                                            label.AutoSize = true;
                                            // Labels are placed 9 pixels into each 24-pixel step
                                            // (row 0 at 9, row 1 at 33), lower than the editor at
                                            // 6, to line up the text with the editor.
                                            label.Location = new Point(0, 9 + i * (TYPEEDITOR_HEIGHT + TYPEEDITOR_GAP));
                                            label.Name = "label" + i.ToString();
                                            label.Text = val.Property.DisplayLabel;
                                            label.Enabled = !readOnly;
                                            label.MouseEnter += new EventHandler(ecControlProperty_MouseEnter);
                                            labelPanel.Controls.Add (label);

                                            // need to handle booleans in particular (render checkbox)
                                            //
                                            if (val.Type is LightweightBooleanType)
                                                {
                                                // Boolean properties are edited with a checkbox, and
                                                // a click on it locks the property at once.
                                                propertyControl = new ECCheckBoxControl(val);
                                                propertyControl.Click += new EventHandler(ecControlProperty_Click);
                                                }
                                            else
                                                {
                                                // Other types use ECTypeEditorControl. Its
                                                // AfterChange locks the property only if a key was
                                                // pressed since the last lock.
                                                propertyControl = new ECTypeEditorControl(val);
                                                ((ECTypeEditorControl)propertyControl).AfterChange += new EventHandler<ValueChangeEventArgs>(TypeEditorCollection_AfterChange);
                                                }

                                            // The editor is at y = 6 + i*24, 2 pixels below the
                                            // top of the row's lock checkbox slot.
                                            propertyControl.Location = new Point(0, 6 + i * (TYPEEDITOR_HEIGHT + TYPEEDITOR_GAP));
                                            propertyControl.Name = "propertyControl" + i.ToString();
                                            // Every editor gets the fixed size of 150 by 20,
                                            // whatever the value's length.
                                            propertyControl.Size = new Size(TYPEEDITOR_WIDTH, TYPEEDITOR_HEIGHT);
                                            propertyControl.TabIndex = tabIndex++;
                                            propertyControl.Enabled = !readOnly;
                                            propertyControl.Tag = val;
                                            propertyControl.MouseEnter += new EventHandler(ecControlProperty_MouseEnter);
                                            // KeyPress locks on Enter and marks any other key as a
                                            // pending change for AfterChange.
                                            propertyControl.KeyPress += new KeyPressEventHandler(ecControlProperty_KeyPress);
                                            propertyControl.ContextMenu = this.ContextMenu;
                                            propertyPanel.Controls.Add (propertyControl);

                                            // The first row built gets the focus once all rows are
                                            // laid out.
                                            if (null == firstControlToFocus)
                                                {
                                                firstControlToFocus = propertyControl;
                                                }

                                            i++;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    // Total height is one leading gap plus 24 per row; for 3 rows, 4 + 3*24 = 76.
                    int height = TYPEEDITOR_GAP + i * (TYPEEDITOR_HEIGHT + TYPEEDITOR_GAP);
                    // The panels size to their content, so the width follows the widest checkbox,
                    // label and editor.
                    int width = lockPanel.Width + labelPanel.Width + propertyPanel.Width;

                    // Size and event are changed only on a real difference, so a rebuild that
                    // gives the same size raises no event.
                    if ((this.Height != height) || (this.Width != width))
                        {
                        this.Height = height;
                        this.Width = width;

                        if (null != m_sizeChanged)
                            {
                            m_sizeChanged (this, new EventArgs ());
                            }
                        }

                    // move focus to first control if we have one
                    if (null != firstControlToFocus)
                        {
                        firstControlToFocus.Focus ();
                        }
                    }
                }
            finally
                {
                m_inDisplay = false;
                }
            }

        /// <summary>
        /// Gets the display size for this control.
        /// </summary>
        public override Size NaturalSize
            {
            // The size set by the last rebuild.
            get { return this.Size; }
            }

        /// <summary>
        /// Displays or refreshes the properties of its current list of instance
        /// </summary>
        public override void RefreshProperties()
            {
            if (null != m_listSet)
                {
                // Passes the stored list set in again. With the same first instance and unchanged
                // property names, SetInstanceListSet rebuilds nothing.
                this.SetInstanceListSet (m_listSet);
                }
            }

        /// <summary>
        /// Narrow ECPropertyGridView.RefreshProperties()  so derived objects can reload themselves.
        /// </summary>
        public override void ReloadProperties()
            {
            if (null != m_listSet)
                {
                // Same as RefreshProperties: the stored list set is passed in again, so rows are
                // rebuilt only if the visible or read-only properties changed.
                this.SetInstanceListSet (this.m_listSet);
                }
            } // ReloadProperties

        /// <summary>
        /// Runs on every value change of the subscribed instance and re-shows that instance, so
        /// properties whose visibility or read-only state depends on the changed value are updated.
        /// </summary>
        private void m_ecInstance_ECPropertyValueChanged(object sender, ECPropertyValueChangedEventArgs args)
            {
            // this flag is useful for preventing infinite loops wether that is checked here or somewhere else
            // (like msAvail paste)
            if (!this.m_inDisplay)
                {
                // reload the properties becuse a dependancy property may have changed (in the future we may be able 
                // to remove this logic if ECInstance.ECPropertyValueChanged gave us a better clue about what was going on)
                this.ShowECInstance(args.PropertyValue.Instance);
                }            
            }

        /// <summary>
        /// Prepares the display for instances being unloaded.
        /// </summary>
        public override void ReleaseInstances()
            {
            // Removes this control's handler from every instance in the stored list set, including
            // instances that were never subscribed.
            if (null != this.m_listSet)
            foreach (ECInstanceList ecInstanceList in this.m_listSet)
                {
                foreach (IECInstance ecInstance in ecInstanceList)
                    {
                    ecInstance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);
                    }
                }
            }
        #endregion

        #region internal methods
        private void ecControlProperty_MouseEnter(object sender, EventArgs e)
            {
            // Moving the mouse over a row part, or over the lock or label panel, focuses this
            // control's grandparent unless the focus is already inside it.
            if (null != this.Parent)
                {
                if (null != this.Parent.Parent)
                    {
                    if (!this.Parent.Parent.ContainsFocus)
                        {
                        this.Parent.Parent.Focus();
                        }
                    }
                }
            }

        private void TypeEditorCollection_AfterChange(object sender, ValueChangeEventArgs e)
            {
            // Locks only after typing. For example, typing "5" sets m_changed, and the AfterChange
            // that follows locks the property and clears the flag.
            if (m_changed)
                {
                Control control = sender as Control;
                LockControl(control);
                }
            }

        /// <summary>
        /// A click on a boolean checkbox always locks its property.
        /// </summary>
        private void ecControlProperty_Click(object sender, EventArgs e)
            {
            Control control = sender as Control;
            LockControl(control);
            }
        private void ecControlProperty_KeyPress(object sender, KeyPressEventArgs e)
            {
            // Enter locks right away; any other key only marks a pending change, which AfterChange
            // then locks.
            if (e.KeyChar == '\r')
                {
                Control control = sender as Control;
                LockControl(control);
                }
            else
                {
                m_changed = true;
                }
            }

        /// <summary>
        /// Reads the edited property from the control's Tag and sets its lock companion to true.
        /// m_changed is cleared in every case, even when there is no lock companion or no Tag.
        /// </summary>
        private void LockControl(Control control)
            {
            if (null != control)
                {
                if (null != control.Tag)
                    {
                    IECPropertyValue value = control.Tag as IECPropertyValue;

                    if (null != value)
                        {
                        IECPropertyValue lockValue = ECHelper.GetLockPropertyValue(value);

                        if (null != lockValue)
                            {
                            lockValue.NativeValue = true;
                            }
                        }
                    }
                }

            m_changed = false;
            }

        /// <summary>
        /// Goes over the properties with the same filter, null and lock rules as the row building,
        /// but builds nothing, and returns true if the joined names or read-only names differ from
        /// the last build. A null or empty list set gives empty strings, so it returns false if the
        /// last build also had no rows.
        /// </summary>
        private bool PropertySetChanged(ECInstanceListSet listSet)
            {
            PresentationFilterReturnValue propFilterValue = 0;

            string currentProperties = "";
            string currentReadOnlyProperties = "";

            if ((null != listSet) && (0 != listSet.Count))
                {
                ECInstanceList instList = listSet[0];

                if (0 != instList.Count)
                    {
                    IECInstance inst = instList[0];

                    foreach (IECPropertyValue val in inst)
                        {
                        propFilterValue = 0;
                        if (null != m_filter)
                            {
                            propFilterValue = m_filter.FilterProperty(
                                "TypeEditorCollection",
                                "TypeEditorCollection",
                                "none",
                                "",
                                string.Empty,
                                val,
                                null);
                            }

                        if (PresentationFilterReturnValue.Hide != propFilterValue)
                            {
                            if (!val.IsNull && !ECHelper.IsLockProperty(val.Property))
                                {
                                Boolean readOnly = val.IsReadOnly || (PresentationFilterReturnValue.ShowPropertyReadOnly == propFilterValue);
                                currentProperties += val.Property.Name;
                                if (readOnly)
                                    {
                                    currentReadOnlyProperties += val.Property.Name;
                                    }
                                }
                            }
                        }
                    }
                }

            if (!currentProperties.Equals(this.m_currentProperties) || !currentReadOnlyProperties.Equals(this.m_currentReadOnlyProperties))
                {
                return true;
                }

            return false;
            }
        #endregion

        #region protected methods
        /// <summary>
        /// Disposes elements in this object.
        /// </summary>
        /// <param name="disposing">Flag indicating whether is disposing.</param>
        protected override void Dispose(bool disposing)
            {
            // Disposes components only when called with disposing set to true; base.Dispose runs
            // in both cases.
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Creates the three column panels. The last control added is docked first, so lockPanel is
        /// leftmost, then labelPanel, then propertyPanel.
        /// </summary>
        private void InitializeComponent()
            {
            lockPanel = new Panel ();
            labelPanel = new Panel ();
            propertyPanel = new Panel ();
            this.SuspendLayout();

            lockPanel.AutoSize = true;
            lockPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            lockPanel.Dock = DockStyle.Left;
            lockPanel.Location = new Point (0, 0);
            lockPanel.Margin = new System.Windows.Forms.Padding (2);
            lockPanel.Name = "lockPanel";
            lockPanel.Size = new Size (0, 24);
            lockPanel.TabIndex = 100;
            lockPanel.MouseEnter += new EventHandler (ecControlProperty_MouseEnter);
            //
            labelPanel.AutoSize = true;
            labelPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            labelPanel.Dock = DockStyle.Left;
            labelPanel.Location = new Point (0, 0);
            labelPanel.Margin = new System.Windows.Forms.Padding (2);
            labelPanel.Name = "labelPanel";
            labelPanel.Size = new Size (0, 24);
            labelPanel.TabIndex = 100;
            labelPanel.MouseEnter += new EventHandler (ecControlProperty_MouseEnter);
            //
            propertyPanel.AutoSize = true;
            propertyPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            propertyPanel.Dock = DockStyle.Left;
            propertyPanel.Location = new Point (0, 0);
            propertyPanel.Margin = new System.Windows.Forms.Padding (2);
            propertyPanel.Name = "propertyPanel";
            propertyPanel.Size = new Size (0, 24);
            propertyPanel.TabIndex = 100;
            //
            this.AutoScaleDimensions = new SizeF (6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add (propertyPanel);
            this.Controls.Add (labelPanel);
            this.Controls.Add (lockPanel);
            this.Name = "TypeEditorCollection";
            this.Size = new Size (TYPEEDITOR_WIDTH, 24);
            this.ResumeLayout(false);
            this.PerformLayout ();
            }

        #endregion

        #region class TypeEditorCollectionContextMenu
        /// <summary>
        /// TypeEditorCollection's context menu.
        /// </summary>
        class TypeEditorCollectionContextMenu : ContextMenu
            {
            /// <summary>
            /// The owning collection whose menu provider list is asked for entries.
            /// </summary>
            private TypeEditorCollection m_typeEditorCollection;
            /// <summary>
            /// Constructs TypeEditorCollectionContextMenu with a given TypeEditorCollection.
            /// </summary>
            /// <param name="typeEditorCollection">The given TypeEditorCollection</param>
            public TypeEditorCollectionContextMenu (TypeEditorCollection typeEditorCollection)
                {
                this.m_typeEditorCollection = typeEditorCollection;
                }

            /// <summary>
            /// Collects the menu items from the IECContextMenuProviders.
            /// </summary>
            /// <param name="menuItems">ContextMenuEntryArray menu items</param>
            /// <param name="controlType">Specifies the context of the menu.</param>
            /// <param name="isEditingValue">true if editing value of the item.</param>
            /// <param name="control">The control that activate the menu.</param>
            public virtual void CollectMenuEntries (ContextMenuEntryArray menuItems, string controlType, bool isEditingValue, object control)
                {
                // For each provider, finds the edited property value when the source control is a
                // TextBox whose parent provides it, then asks the provider for entries.
                if (null != this.m_typeEditorCollection.m_menuProviders)
                    {
                    foreach (IECContextMenuProvider provider in this.m_typeEditorCollection.m_menuProviders)
                        {
                        // Worked out again for each provider; the result is the same every time.
                        TextBox tb = SourceControl as TextBox;
                        IECPropertyValue propVal = null;
                        if (null != tb)
                            {
                            IPropertyProviderTypeDescriptorContext propProvider = tb.Parent as IPropertyProviderTypeDescriptorContext;
                            if (null != propProvider)
                                {
                                propVal = propProvider.PropertValue;
                                }
                            }

                        IECContextMenuEntry[] entries = provider.GetMenuItems (
                            "",
                            controlType,
                            isEditingValue,
                            null,
                            null, // ICustomCatTypeDescriptor
                            propVal, // propertyValue
                            null, // PropDescriptor
                            control, // control
                            menuItems); // existing menu items...

                        if (null != entries)
                            {
                            // Entries are appended, so entries from earlier providers come before
                            // those from later ones.
                            menuItems.InsertRange(menuItems.Count, entries);
                            }
                        }
                    }
                }

            /// <summary>
            /// Called immediately before this object is shown; rebuilds its contents for the source control.
            /// </summary>
            /// <param name="e">Arbitrary event data</param>
            protected override void OnPopup(EventArgs e)
                {
                // The menu is rebuilt on every popup because the source control and its state can
                // change between popups.
                MenuItems.Clear();

                TextBox tb = this.SourceControl as TextBox;
                if (null != tb)
                    {
                    // Standard edit items are added only when the menu was opened on a TextBox.
                    this.AddStandardMenuItems(tb);
                    }

                ContextMenuEntryArray menuItems = new ContextMenuEntryArray();
                // isEditingValue is true exactly when the source control is a TextBox.
                CollectMenuEntries(menuItems, "TypeEditorCollection", (null != tb), this.SourceControl);
                ContextMenuUtils.CreateCollectedMenuEntries(menuItems, this.MenuItems);

                base.OnPopup(e);
                }

            private void AddStandardMenuItems(TextBox sourceControl)
                {
                // Enabling rules: Undo needs CanUndo and an editable box; Cut needs a selection
                // and an editable box; Copy needs a selection; Paste and Delete need an editable
                // box; SelectAll is always enabled.
                bool selectionNotEmpty    = (0 != sourceControl.SelectedText.Length);
                bool mustSupplyBodyToEdit = (false == sourceControl.ReadOnly);

                // note - the MenuItems do their thing on their own...
                this.MenuItems.Add (new StandardMenuItem ("Undo", StandardMenuAction.Undo, sourceControl, (false == sourceControl.CanUndo) ? false : mustSupplyBodyToEdit));
                // A "-" caption makes a separator.
                this.MenuItems.Add (new MenuItem ("-"));
                this.MenuItems.Add (new StandardMenuItem ("Cut", StandardMenuAction.Cut, sourceControl, (false == selectionNotEmpty) ? false : mustSupplyBodyToEdit));
                this.MenuItems.Add (new StandardMenuItem ("Copy", StandardMenuAction.Copy, sourceControl, selectionNotEmpty));
                this.MenuItems.Add (new StandardMenuItem ("Paste", StandardMenuAction.Paste, sourceControl, mustSupplyBodyToEdit));
                this.MenuItems.Add (new StandardMenuItem ("Delete", StandardMenuAction.Delete, sourceControl, mustSupplyBodyToEdit));
                this.MenuItems.Add (new MenuItem ("-"));
                this.MenuItems.Add (new StandardMenuItem ("SelectAll", StandardMenuAction.SelectAll, sourceControl, true));
                }

            }

        /// <summary>
        /// Each value chooses one TextBox operation in StandardMenuItem.OnClick.
        /// </summary>
        internal enum StandardMenuAction
            {
            Undo = 1,
            Cut = 2,
            Copy = 3,
            Paste = 4,
            Delete = 5,
            SelectAll = 6,
            }

        #endregion

        #region class StandardMenuItem
        /// <summary>
        /// Standard menu item.
        /// </summary>
        class StandardMenuItem : MenuItem
            {
            /// <summary>
            /// The action run on click, against the TextBox the menu was opened on.
            /// </summary>
            StandardMenuAction m_action;
            TextBox m_sourceControl;

            /// <summary>
            /// Constructs a StandardMenuItem.
            /// </summary>
            /// <param name="key">Displayed Key.</param>
            /// <param name="menuAction">Executed Action.</param>
            /// <param name="sourceControl">Source Control.</param>
            /// <param name="enabled">Flag indicating if the menu is enabled.</param>
            internal StandardMenuItem ( string key, StandardMenuAction menuAction, TextBox sourceControl, bool enabled) : base (key)
                {
                this.m_action = menuAction;
                this.m_sourceControl = sourceControl;
                this.Enabled = enabled;
                }

            /// <summary>
            /// Disposes elements in this object.
            /// </summary>
            /// <param name="disposing">Flag indicating whether is disposing.</param>
            protected override void Dispose (bool disposing)
                {
                if (disposing && (null != m_sourceControl))
                    {
                    m_sourceControl.Dispose ();
                    }

                base.Dispose (disposing);
                }

            /// <summary>
            /// Activates this menu.
            /// </summary>
            /// <param name="eventArgs">Event Arguments.</param>
            protected override void OnClick (EventArgs eventArgs)
                {
                // Runs the stored action on the source TextBox; any other value does nothing.
                switch (this.m_action)
                    {
                    case StandardMenuAction.Undo:
                        this.m_sourceControl.Undo ();
                        break;

                    case StandardMenuAction.Cut:
                        this.m_sourceControl.Cut ();
                        break;

                    case StandardMenuAction.Copy:
                        this.m_sourceControl.Copy ();
                        break;

                    case StandardMenuAction.Paste:
                        this.m_sourceControl.Paste ();
                        break;

                    case StandardMenuAction.Delete:
                        // Delete calls Clear, which empties all of the text, not just the
                        // selection.
                        this.m_sourceControl.Clear ();
                        break;

                    case StandardMenuAction.SelectAll:
                        this.m_sourceControl.SelectAll ();
                        break;

                    default:
                        break;
                    } // switch
                }
            }

        #endregion
        }
    }
