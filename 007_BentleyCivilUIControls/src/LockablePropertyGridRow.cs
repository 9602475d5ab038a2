using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Bentley.UI;
using Bentley.UI.Controls.WinForms;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Collections;
using Bentley.Civil.UI.Controls;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Uses LockablePropertyBridge to communicate with <see cref="LockablePropertyGrid"/> control to build a row layout for properties <see cref="IECProperty"/>.
    /// </summary>
    [ToolboxItem(false)]
    [System.CLSCompliant(false)]
    public class LockablePropertyGridRow
    {
        #region Private Class

        /// <summary>
        /// Like ECTypeEditorControl only that it redirects mouse clicks to the object layered
        /// under it
        /// </summary>
        private class LPGRECTypeEditorControl : MouseTransparentECTypeEditorControl
        {
            /// <summary>
            /// Mirrors the base field m_updatingValue; the setter writes it through reflection so
            /// the base sees the same state.
            /// </summary>
            private bool m_editing = false;

            /// <summary>
            /// Flag to indicate that the value controled by this is still editing(false) or
            /// is ready to be saved/committed (true).
            /// Note: This is used to mirror the base class protected field m_updatingValue.
            /// </summary>
            public bool Editing
            {
                get { return m_editing; }
                set
                {
                    m_editing = value;
                    SetBaseUpdating(m_editing);
                }
            }

            /// <summary>
            /// Shared by every instance and looked up on first use; stays null when the field is
            /// absent, and then writes to it are skipped.
            /// </summary>
            private static System.Reflection.FieldInfo s_baseUpdating;

            /// <summary>
            /// Set the base class field 'm_updatingValue'.
            /// Use reflection to find the field once.
            /// </summary>
            /// <param name="value"></param>
            private void SetBaseUpdating(bool value)
            {
                if (s_baseUpdating == null)
                {
                    // Walks up exactly three base types from this class to find the private field;
                    // a change in the inheritance depth makes the lookup fail and the mirroring
                    // stop.
                    System.Reflection.MemberInfo[] members = this.GetType().BaseType.BaseType.BaseType.GetMember("m_updatingValue", System.Reflection.MemberTypes.Field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if(members != null && members.Length > 0)
                    {
                        s_baseUpdating = members[0] as System.Reflection.FieldInfo;
                    }
                }
                if(s_baseUpdating != null)
                {
                    s_baseUpdating.SetValue(this, value);
                }
            }

            /// <summary>
            /// Reset the 'm_updatingValue' field to mirror the value controled by this to false (un-updated or still editing)
            /// Check for tab keys (or shift tabs) and if there is a next available control set that control as the focused control, else if
            /// the next control will will be out of this context, perform validation otherwise, alert the user
            /// that the value has not been updated but allow for tabbing to the next control, hence "returning false" (this is to allow the form to 
            /// close in cases when the user elects to tab to the next control (and no control exists in this context ie. next row does not have a value)
            /// </summary>
            /// <param name="msg"></param>
            /// <param name="keyData"></param>
            /// <returns></returns>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                // Matches Tab and Shift+Tab; combinations with other modifiers fall through to the
                // base handling without the forced validation.
                if ((keyData & Keys.Tab) == Keys.Tab)//Tab was pressed of Shift + Tab
                {
                    Control c = null;
                    // XOR removes the Tab bit, so only Shift alone remains for a reverse tab and
                    // zero remains for a plain Tab.
                    if ((keyData ^ Keys.Tab) == Keys.Shift) //Shift + Tab was pressed
                    {
                        c = base.GetNextControl(base.TextBox, false);//tell the base.getnextcontrol to go in reverse (back)
                    }
                    else if ((keyData ^ Keys.Tab) == 0) // Tab was pressed
                    {
                        c = base.GetNextControl(base.TextBox, true);//tell the bease.getnext to go forward
                    }
                    if (c != null)
                    {
                        // When the next focus target is still this editor or one of its children,
                        // focus will not leave on its own, so validation is forced here.
                        if (this == c || (c.Parent == this))//this control is the parent of base.getnext or they are the same control
                        {
                            //since we are about to leave the value may still be editing so mirror that here too.
                            SetBaseUpdating(false);

                            // The cast to ContainerControl gives null if the container is of
                            // another type, and the next line then throws.
                            ContainerControl cc = this.GetContainerControl() as ContainerControl;
                            cc.Validate(false);
                        }
                    }
                }
                // The key always goes on to the base, so tabbing still proceeds after the forced
                // validation.
                return base.ProcessCmdKey(ref msg, keyData);
            }

           /// <summary>
           /// Native Editing handling
           /// </summary>
           /// <param name="keyData"></param>
           /// <returns></returns>
            protected override bool ProcessDialogKey(Keys keyData)
            {
                return base.ProcessDialogKey(keyData);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    // Clearing the updating flag on Return lets the base detect the typed value as
                    // a change.
                    SetBaseUpdating(false);
                }
                base.OnKeyDown(e);
            }

            /// <summary>
            /// Ensures the base is set to not updating (properly detect a change)
            /// </summary>
            /// <param name="e"></param>
            protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
            {
                // Cleared before base validation so that the base compares the edited value
                // instead of treating it as still being updated.
                SetBaseUpdating(false);
                base.OnValidating(e);
            }
        }
        #endregion //Private Class

        #region Private Fields
        // Location of row in grid
        private int m_index;

        private MouseTransparentLabel m_label;
        private LockablePropertyGridRow.LPGRECTypeEditorControl m_typeEditor;
        private MouseTransparentPictureBox m_lock;
        private MouseTransparentPictureBox m_tool;

        /// <summary>
        /// Guards SetLockedValue against re-entry and makes UpdateValue and SelectAllIfFocused skip
        /// while a lock change is applied.
        /// </summary>
        private bool m_suspendUpdate;

        /// <summary>
        /// Set by any key press and cleared by SetLockedValue; when it is set, validation locks the
        /// row.
        /// </summary>
        private bool m_valueTyped;

        private IECPropertyValue m_propertyValue;
        private LockablePropertyGrid m_parentGrid;
        private TableLayoutPanel m_parentPanel;
        private IECPropertyValue m_lockProperty;

        private bool m_tipRecursionLock;
        private ToolTip m_toolTips;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer m_editingTimer;

        #endregion //Private Fields

        #region Public Constructor

        public LockablePropertyGridRow(int index, TableLayoutPanel parentPanel, LockablePropertyGrid parentGrid, IECPropertyValue propertyValue, IECPropertyValue lockProperty, bool hasTool)
        {
            if (parentGrid == null)
            {
                throw new System.ArgumentNullException("parentGrid");
            }
            if (propertyValue == null)
            {
                throw new System.ArgumentNullException("propertyValue");
            }

            // The graphics object is used only to measure the editor's preferred width during
            // InitializeComponent and is released afterwards.
            using (Graphics g = parentGrid.CreateGraphics())
            {
                m_index = index;
                m_parentPanel = parentPanel;
                m_parentGrid = parentGrid;
                m_propertyValue = propertyValue;
                m_lockProperty = lockProperty;

                InitializeComponent(propertyValue, g);

                //Must set after InitializeComponent otherwise designer resets to null on reenter
                m_label.Tag = this;
                m_tool.Tag = this;
                m_lock.Tag = this;
                m_typeEditor.Tag = this;

                m_tool.Clickable = true;
                m_lock.Clickable = true;

                //apply Locked to display editor as readonly
                if (m_lockProperty != null)
                {
                    // Applies the stored lock state at once so that the editor's ReadOnly and
                    // TabStop match it from the first display.
                    SetLockedValue((LockedStatus)m_lockProperty.IntValue);
                }
                if (hasTool)
                {
                    m_tool.Image = m_parentGrid.ToolImage;
                }

                // Runs after the lock state, so a read-only property stays read-only even when the
                // lock state would have enabled it.
                if (m_propertyValue.IsReadOnly)
                {
                    m_typeEditor.ReadOnly = true;
                    m_typeEditor.TabStop = false;
                }
            }
        }

        #endregion Public Constructor
        /// <summary>
        /// LockModes property bridge value
        /// </summary>
        internal IECPropertyValue LockProperty
        {
            get { return m_lockProperty; }
        }

        /// <summary>
        /// Gets whether updates of the row are currently suspended
        /// </summary>
        internal bool SuspendUpdate
        {
            get { return m_suspendUpdate; }
        }

        /// <summary>
        /// Determines the <see cref="LockedStatus"/> based off of the lockProperty's comparison value
        /// </summary>
        public LockedStatus Locked
        {
            get
            {
                if (m_lockProperty != null)
                {
                    return (LockedStatus)m_lockProperty.IntValue;
                }
                else
                {
                    return LockedStatus.Unlocked;
                }
            }
        }

        /// <summary>
        /// Gets the name of the row's property
        /// </summary>
        public string PropertyName
        {
            get { return m_propertyValue.Property.Name; }
        }

        /// <summary>
        /// Gets/Sets a native value reference that is synced with the property value.
        /// </summary>
        public object NativeValue
        {
            //this is not IValue.Value so TypeConverters that specify the remote instance as the client-side storage type
            //will get passed the remote instance here instead of the value of the IVALUE.Value
            //ie. the type editor for a double value bound to a linestyle ECProperty will return a double here
            get
            {
                if (m_propertyValue != null)
                {
                    return m_propertyValue.NativeValue;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (m_propertyValue == null)
                {
                    return;
                }
                else if (value == null && m_propertyValue.NativeValue != null)
                {
                    m_propertyValue.NativeValue = value;
                }
                else if (value != null && !value.Equals(this.NativeValue))
                {

                    m_propertyValue.NativeValue = value;

                }
            }
        }

        /// <summary>
        /// Special access to the mTypeEditor.Text so TypeConverters that specify the remote instance
        /// as the client-side storage type can still have access to the text typed by the user
        /// </summary>
        public string StringValue
        {
            get { return m_typeEditor.StringValue; }
            set { m_typeEditor.StringValue = value; }
        }

        /// <summary>
        /// Gets/Sets whether the row can be adjusted.
        /// </summary>
        public bool ReadOnly
        {
            get { return !m_typeEditor.Enabled; }
            set
            {
                m_typeEditor.Enabled = !value;
                m_label.Enabled = !value;
            }
        }

        /// <summary>
        /// Gets the row's IECPropertyValue
        /// </summary>
        public IECPropertyValue PropertyValue
        {
            get
            {
                return m_propertyValue;
            }
        }

        /// <summary>
        /// Gets/Sets the row's back color
        /// </summary>
        public Color BackColor
        {
            get { return m_label.BackColor; }
            set
            {
                Color newValue = value;

                m_label.BackColor = newValue;

                // The editor shares the row colour only in the borderless FixedSingle layout; the
                // 3D layout keeps the window background.
                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
                    m_typeEditor.BackColor = newValue;
                }
                else
                {
                    m_typeEditor.BackColor = SystemColors.Window;
                }
                m_lock.BackColor = newValue;
                m_tool.BackColor = newValue;
            }
        }

        /// <summary>
        /// Gets/Sets the row's fore color
        /// </summary>
        public Color ForeColor
        {
            get { return m_label.ForeColor; }
            set
            {
                m_label.ForeColor = value;
                m_typeEditor.ForeColor = value;
                m_lock.ForeColor = value;
                m_tool.ForeColor = value;
            }
        }

        public BorderStyle BorderStyle
        {
            get { return m_parentGrid.BorderStyle; }
            // Only changes the control layout; the getter always reads the parent grid's style, so
            // it does not return the value set here.
            set { Layout(value); }
        }

        private void Layout(BorderStyle value)
        {
            if (value == BorderStyle.FixedSingle)
            {
                m_label.BorderStyle = BorderStyle.None;
                m_typeEditor.BorderStyle = BorderStyle.None;
                m_typeEditor.Height = 14;
                m_typeEditor.BackColor = this.BackColor;
                m_typeEditor.Size = new Size(80, 14);
            }
            else
            {
                m_label.BringToFront();
                m_label.BorderStyle = BorderStyle.None;
                m_typeEditor.BorderStyle = BorderStyle.Fixed3D;
                m_typeEditor.Height = 13;
                m_typeEditor.BackColor = SystemColors.Window;
                m_typeEditor.Size = new Size(108, 14);
                m_typeEditor.Margin = new Padding(2, 2, 2, 2);
            }
        }

        /// <summary>
        /// Gets whether any control of the row is Focused.
        /// </summary>
        public bool ContainsFocus
        {
            get { return m_typeEditor.ContainsFocus || m_lock.ContainsFocus || m_tool.ContainsFocus || m_label.ContainsFocus; }
        }

        /// <summary>
        /// Gets/Sets the Rows Index
        /// </summary>
        public int Index
        {
            get { return m_index; }
            set
            {
                // Also repositions when the stored index already matches but the editor's cell row
                // does not, which resyncs after outside changes to the panel.
                if (m_index != value || m_parentPanel.GetCellPosition(m_typeEditor).Row != value)
                {
                    m_index = value;
                    m_parentPanel.SetCellPosition(m_label, new TableLayoutPanelCellPosition(0, m_index));
                    m_parentPanel.SetCellPosition(m_typeEditor, new TableLayoutPanelCellPosition(1, m_index));
                    m_parentPanel.SetCellPosition(m_lock, new TableLayoutPanelCellPosition(2, m_index));
                    m_parentPanel.SetCellPosition(m_tool, new TableLayoutPanelCellPosition(3, m_index));
                }
                // Tab order follows the row index, so tabbing moves down the grid.
                m_typeEditor.TabIndex = m_index;
            }
        }

        /// <summary>
        /// Refreshes it's display value.  For some wpf TypeConverters, mTypeEditor.Value does not properly detect
        /// updates.
        /// </summary>
        public void UpdateValue()
        {
            // Skipped while the user is typing or a lock change is running, so a sync does not
            // overwrite text that is still being entered.
            if (!m_suspendUpdate && !(m_typeEditor.Editing))
            {
                m_typeEditor.SyncValue();
            }
        }

        /// <summary>
        /// Selects all the text when the input box has focus. This is in lieu of using ClickSelectAll because that
        /// solution's behavior is not always desirable.
        /// </summary>
        public void SelectAllIfFocused()
        {
            if (!m_suspendUpdate && !(m_typeEditor.Editing) && (m_typeEditor.Focused))
            {
                m_typeEditor.SelectAllTextBox();
            }
        }

        /// <summary>
        /// Querys for the current lock mode property value from LockablePropertyCollection and applies it to this PropertyGridRow
        /// </summary>
        public void UpdateLock()
        {
            // Not applied during typing, because applying it would end the edit and could change
            // ReadOnly under the cursor.
            if (m_lockProperty != null && !m_typeEditor.Editing)
            {
                SetLockedValue((LockedStatus)m_lockProperty.IntValue);
            }
        }

        /// <summary>
        /// Releases all resources from the Row
        /// </summary>
        public void Dispose()
        {
            // Remove from panel
            m_parentGrid.Controls.Remove(m_tool);
            m_parentGrid.Controls.Remove(m_lock);
            m_parentGrid.Controls.Remove(m_typeEditor);
            m_parentGrid.Controls.Remove(m_label);

            m_tool.Dispose();
            m_lock.Dispose();
            m_typeEditor.Dispose();
            m_label.Dispose();

            // Also disposes the tooltip component; the editing timer is separate from this
            // container.
            components.Dispose();
        }

        /// <summary>
        /// Hides the Controls without removing them from the Controls collection
        /// </summary>
        public void Hide()
        {
            m_tool.Hide();
            m_lock.Hide();
            m_typeEditor.Hide();
            m_label.Hide();
        }

        #region Controls

        #region Windows Generated
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(IECPropertyValue propertyValue, Graphics g)
        {
            this.components = new System.ComponentModel.Container();

            this.m_label = new MouseTransparentLabel();
            this.m_typeEditor = new LPGRECTypeEditorControl();
            this.m_lock = new MouseTransparentPictureBox();
            this.m_tool = new MouseTransparentPictureBox();
            this.m_toolTips = new ToolTip(this.components);

            ((System.ComponentModel.ISupportInitialize)this.m_lock).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.m_tool).BeginInit();

            // m_label
            //
            this.m_label.AutoEllipsis = true;
            this.m_label.BorderStyle = BorderStyle.None;
            this.m_label.Margin = new Padding(0);
            this.m_label.Anchor = AnchorStyles.Left;
            this.m_label.TextAlign = ContentAlignment.MiddleLeft;
            this.m_label.Name = "m_label";
            this.m_label.AutoSize = true;
            this.m_label.TabIndex = 0;
            this.m_label.TabStop = false;
            if (propertyValue.Property.Description != null && propertyValue.Property.Description != string.Empty)
            {
                this.m_label.Text = propertyValue.Property.Description;
            }
            else
            {
                this.m_label.Text = propertyValue.Property.DisplayLabel;
            }
            //
            // mTypeEditor
            //
            this.m_typeEditor.BorderStyle = BorderStyle.None;
            this.m_typeEditor.ForeColor = SystemColors.WindowText;
            
            this.m_typeEditor.Name = "m_typeEditor";
            this.m_typeEditor.Anchor = AnchorStyles.Left;
            this.m_typeEditor.InitializeControl(propertyValue);

            this.m_typeEditor.Size = new Size(m_typeEditor.GetPreferredSize(new Size(90, 14), g).Width, 14);
            this.m_typeEditor.Margin = new Padding(0);
            this.m_typeEditor.TabIndex = 1;
            this.m_typeEditor.TabStop = true;
            this.m_typeEditor.PreKeyDown += new EventHandler<KeyEventArgs>(TypeEditorPreKeyDown);
            this.m_typeEditor.Validated += new EventHandler(TypeEditorValidated);
            this.m_typeEditor.KeyPress += new KeyPressEventHandler(TypeEditorKeyPress);
            this.m_typeEditor.KeyDown += new KeyEventHandler(TypeEditorKeyDown);
            this.m_typeEditor.KeyUp += new KeyEventHandler(TypeEditorKeyUp);

            //
            // m_lock
            //
            this.m_lock.Clickable = false;
            this.m_lock.Name = "m_lock";
            this.m_lock.Anchor = (AnchorStyles.Left);
            this.m_lock.Size = new Size(20, 20);
            this.m_lock.Margin = new Padding(0);
            this.m_lock.Padding = new Padding(0);
            this.m_lock.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_lock.TabIndex = 2;
            this.m_lock.TabStop = false;
            this.m_toolTips.SetToolTip(m_lock, "x");
            this.m_lock.Click += new EventHandler(LockClick);
            //
            // m_tool
            //
            this.m_tool.Clickable = false;
            this.m_tool.Name = "m_tool";
            this.m_tool.Anchor = (AnchorStyles.Left);
            this.m_tool.Size = new Size(20, 20);
            this.m_tool.Margin = new Padding(0);
            this.m_tool.Padding = new Padding(0);
            this.m_tool.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_tool.TabIndex = 3;
            this.m_tool.TabStop = false;
            this.m_toolTips.SetToolTip(m_tool, "x");
            this.m_tool.Click += new EventHandler(ToolClick);

            this.m_toolTips.Popup += new PopupEventHandler(ToolTipsPopup);

            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;

            // Add controls to grid

            m_parentPanel.Controls.Add(this.m_tool, 3, m_index);
            m_parentPanel.Controls.Add(this.m_lock, 2, m_index);
            m_parentPanel.Controls.Add(this.m_typeEditor, 1, m_index);
            m_parentPanel.Controls.Add(this.m_label, 0, m_index);

            m_parentPanel.ColumnStyles[1].Width = m_typeEditor.Width;
        }

        private void TypeEditorValidated(object sender, EventArgs e)
        {
            // Only edits the user has typed lock the row; values set by code and merely validated
            // leave the lock state unchanged.
            if (m_valueTyped)
            {
                SetLockedValue(LockedStatus.Locked);
            }
        }

        private bool m_enterKeySurpressed = false;
        private void TypeEditorPreKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // A true result means the lock was processed. The key press is suppressed only if
                // the row ends unlocked or the editor was disposed while it was handled, so KeyUp
                // then does not advance focus.
                if (SetLockedValue(LockedStatus.Locked))
                {
                    m_enterKeySurpressed = (this.Locked == LockedStatus.Unlocked || (sender as Control).IsDisposed);
                    e.SuppressKeyPress = m_enterKeySurpressed; // otherwise a select next control event in the with an enter key in the event handler will not detect the keypress after trying to lose focus (because everything is locked)
                }
                else
                {
                    m_enterKeySurpressed = false;
                    e.Handled = false;
                }
            }
        }

        private void TypeEditorKeyDown(object sender, KeyEventArgs e)
        {
            // End unlocks a locked row and consumes the key, so the caret does not move.
            if ((e.KeyCode == Keys.End) && (this.Locked == LockedStatus.Locked))
            {
                this.SetLockedValue(LockedStatus.Unlocked);
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        private void StartEditing()
        {
            m_valueTyped = true;

            // Each key press marks the value as being edited and restarts a 1500 ms timer; the
            // edit state ends 1.5 s after the last key if no lock change ends it sooner.
            m_typeEditor.Editing = true;

            if (this.m_editingTimer == null)
            {
                this.m_editingTimer = new System.Windows.Forms.Timer();
                this.m_editingTimer.Interval = 1500;
                this.m_editingTimer.Tick += new EventHandler(EditingTimerTick);
            }
            this.m_editingTimer.Stop();
            this.m_editingTimer.Start();
        }

        private void EditingTimerTick(object sender, EventArgs e)
        {
            this.m_editingTimer.Stop();
            m_typeEditor.Editing = false;
        }

        private void TypeEditorKeyPress(object sender, KeyPressEventArgs e)
        {
            StartEditing();
            // Return has already cleared the updating flag in OnKeyDown, so the typed value is
            // pushed to the property here.
            if (e.KeyChar == '\r')//the 'm_updatingValue' field is now set to false, but the value still needs to be set
            {
                this.NativeValue = m_typeEditor.Value;
            }
            else if (e.KeyChar == '.')
            {
                Type converterType = ECPropertyPane.GetTypeConverter(m_typeEditor.PropertyValue.Property);
                IECInstance instance = m_typeEditor.PropertyValue.Property.GetCustomAttributes("ExtendType");
                bool isAngle = false;
                if(instance != null)
                {
                    bool useDMSConverter;
                    isAngle = NamedValueAccessor<Bentley.Civil.Formatting.FormatAsAngleAccessor, bool>.TryGetFrom(instance, out useDMSConverter);
                }

                // A dot turns into a colon for angle-type values, for example "12." becomes "12:".
                // converterType is dereferenced without a null check.
                if (isAngle || converterType == typeof(Bentley.Civil.Formatting.ECDirectionTypeConverter) || converterType == typeof(Bentley.Civil.Formatting.ECAngleTypeConverter) || converterType == typeof(Bentley.Civil.Formatting.RadiusTypeConverter) || converterType.GetCustomAttributes(typeof(Bentley.Civil.Formatting.AngleTypeConverterAttribute), true).Length > 0)
                {
                    foreach (Control c in m_typeEditor.Controls)
                    {
                        TextBox tb = c as TextBox;
                        if (tb != null)
                        {
                            string s = tb.Text;
                            // Converts only when the text already ends in a dot. The first TextBox
                            // child is the only one checked, whether or not it is converted.
                            if (s.Length == 0 || s[s.Length - 1] != '.') { break; }
                            // TrimEnd removes every trailing dot, so "5.." becomes "5:".
                            s = s.TrimEnd(".".ToCharArray()) + ":";
                            tb.Text = s;
                            tb.SelectionStart = tb.TextLength;
                            // Handled stops the typed dot from being inserted after the colon.
                            e.Handled = true;
                            break;
                        }
                    }
                }
            }
        }

        private void TypeEditorKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (!m_enterKeySurpressed)
                {
                    // Enter moves focus to the next control unless PreKeyDown suppressed it; the
                    // flag is always cleared for the next key.
                    m_parentGrid.SelectNextControl(m_parentGrid.ActiveControl, true, true, true, true);
                }
                m_enterKeySurpressed = false;
            }
        }

        #endregion Windows Generated

        /// <summary>
        /// Returns false only when there is no lock property or a lock change is already running.
        /// It returns true even when validation failed and nothing was applied.
        /// </summary>
        private bool SetLockedValue(LockedStatus lockValue)
        {
            if (this.m_lockProperty != null && !m_suspendUpdate)
            {
                m_suspendUpdate = true;
                try
                {
                    // A non-unlock request with changed text validates first; when validation
                    // fails the lock state is left as it is and the editing state is kept.
                    if (lockValue != LockedStatus.Unlocked && m_typeEditor.Text.Length != 0 && StringValue != m_typeEditor.Text)
                    {
                        if (!m_typeEditor.Validate())
                        {
                            return true;
                        }
                        if ((int)lockValue != this.m_lockProperty.IntValue)
                        {
                            this.m_lockProperty.IntValue = (int)lockValue;
                        }
                    }
                    else
                    {
                        if ((int)lockValue != this.m_lockProperty.IntValue)
                        {
                            this.m_lockProperty.IntValue = (int)lockValue;
                        }
                    }
                   
                    // The numbers match the code's own branches: 1 is locked and editable, 2 is a
                    // link that makes the editor read-only, 3 is read-only with no icon, and any
                    // other value is unlocked.
                    if (this.m_lockProperty.IntValue == 1)
                    {
                        m_lock.Image = m_parentGrid.LockImage;
                        m_typeEditor.ReadOnly = m_propertyValue.IsReadOnly;
                        m_typeEditor.TabStop = !m_propertyValue.IsReadOnly;
                    }
                    else if (this.m_lockProperty.IntValue == 2)
                    {
                        m_lock.Image = m_parentGrid.LinkImage;
                        m_typeEditor.ReadOnly = true;
                        m_typeEditor.TabStop = false;
                    }
                    else if (this.m_lockProperty.IntValue == 3)
                    {
                        m_lock.Image = null;
                        m_typeEditor.ReadOnly = true;
                        m_typeEditor.TabStop = false;
                    }
                    else
                    {
                        // m_lockProperty is never null in this branch, so the blank image is
                        // always used here.
                        if (m_parentGrid.HasLinkClick || m_lockProperty != null)
                        {
                            m_lock.Image = m_parentGrid.BlankImage;
                        }
                        else
                        {
                            m_lock.Image = null;
                        }
                        m_typeEditor.ReadOnly = m_propertyValue.IsReadOnly;
                        m_typeEditor.TabStop = !m_propertyValue.IsReadOnly;
                    }
                }
                finally
                {
                    m_suspendUpdate = false;
                }
            }
            else
            {
                return false;//user clicked on lock, but no link.
            }

            // Any applied lock change ends the edit: it clears the typed flag, stops the timer and
            // mirrors the updating flag as false.
            m_valueTyped = false;            
            if (this.m_editingTimer != null) { this.m_editingTimer.Stop(); }
            m_typeEditor.Editing = false;

            return true;
        }

        private void ToolClick(object sender, EventArgs e)
        {
            m_parentGrid.OnToolClick(m_propertyValue.Property.Name);
        }

        /// <summary>
        /// Called by m_lock.Click Event and converts Locked Status to the opposite state on each request
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LockClick(object sender, EventArgs e)
        {
            // If there is no lock property, or the grid handles the link click itself, nothing
            // more happens; otherwise only Locked and Unlocked toggle, and other states ignore the
            // click.
            if (this.m_lockProperty == null || m_parentGrid.OnLinkClick(m_propertyValue.Property.Name))
            {
                return;
            }
            LockedStatus ls = (LockedStatus)m_lockProperty.IntValue;
            switch (ls)
            {
                case LockedStatus.Unlocked:
                    SetLockedValue(LockedStatus.Locked);
                    break;

                case LockedStatus.Locked:
                    SetLockedValue(LockedStatus.Unlocked);
                    break;
            }
        }

        private void ToolTipsPopup(object sender, PopupEventArgs e)
        {
            // SetToolTip inside Popup can raise Popup again; the flag makes that nested call
            // return at once.
            if ((!m_tipRecursionLock))
            {
                m_tipRecursionLock = true;
                try
                {
                    if ((e.AssociatedControl == m_lock && m_lock.Image != null))
                    {
                        string lt = m_parentGrid.GetLockToolTip(m_propertyValue.Property.Name);
                        // An empty text from the grid cancels the tip, and so does a control with
                        // no image. The "x" placeholder set at start is never shown.
                        if (lt == string.Empty)
                        {
                            e.Cancel=true;
                        }
                        else
                        {
                            m_toolTips.SetToolTip(m_lock, lt);
                        }
                    }
                    else if ((e.AssociatedControl == m_tool && m_tool.Image != null))
                    {
                        string tt = m_parentGrid.GetToolToolTip(m_propertyValue.Property.Name);
                        if (tt == string.Empty)
                        {
                            e.Cancel = true; ;
                        }
                        else
                        {
                            m_toolTips.SetToolTip(m_tool, tt);
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                finally
                {
                    m_tipRecursionLock = false;
                }
            }
        }
        #endregion //Controls
    }
}
