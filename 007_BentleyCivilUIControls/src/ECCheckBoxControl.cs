using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Resources;

using Bentley.EC.Controls;
using Bentley.ECObjects.Instance;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Represents an EC1 version of the CheckBox
    /// </summary>
    [ToolboxBitmapAttribute(typeof(ECCheckBoxControl), "Bentley.Civil.UI.Controls.ECTypeEditorControl.ECTypeEditorControl.bmp"),
       ToolboxItem(true)]
    public class ECCheckBoxControl : CheckBox, IPropertyProviderTypeDescriptorContext
    {
        /// <summary>
        /// The property value.
        /// </summary>
        private IECPropertyValue m_ecPropertyValue;

        /// <summary>
        /// Indicates whether the control is updating the value from the underlying data source.
        /// </summary>
        static private bool m_updatingValue = false;

        // BeforeChange
        private EventHandler<ValueChangeEventArgs> m_beforeChangeHandler;
        /// <summary>
        /// Accessors are written out so handlers are stored in a private delegate that
        /// OnBeforeChange and OnAfterChange invoke directly.
        /// </summary>
        public event EventHandler<ValueChangeEventArgs> BeforeChange
        {
            add { m_beforeChangeHandler += value; }
            remove { m_beforeChangeHandler -= value; }
        }

        // AfterChange
        private EventHandler<ValueChangeEventArgs> m_afterChangeHandler;
        public event EventHandler<ValueChangeEventArgs> AfterChange
        {
            add { m_afterChangeHandler += value; }
            remove { m_afterChangeHandler -= value; }
        }

        /// <summary>
        /// Constructs the ECCheckBoxControl
        /// </summary>
        public ECCheckBoxControl()
        {
        }

        /// <summary>
        /// Initializes this control
        /// </summary>
        public void InitializeControl(IECPropertyValue ecPropertyValue)
        {
            // Clean up current data source
            if (null != m_ecPropertyValue)
            {
                // Detaching from the previous instance keeps it from updating this control after
                // the data source is replaced.
                m_ecPropertyValue.Instance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(ECPropertyValueChanged);
                m_ecPropertyValue = null;
            }

            // Set the data source
            m_ecPropertyValue = ecPropertyValue;

            // Initialize control
            CheckAlign = ContentAlignment.MiddleCenter;
            // The text is cleared and the box centered so only the check mark shows, for use
            // inside a property cell.
            this.Text = "";
            if (null != m_ecPropertyValue)
            {
                // The stored value is read, read-only or not, so the box shows the stored value.
                Checked = GetPropertyValueBoolValue();
            }

            // Attach to changed events from the data source
            if (null != m_ecPropertyValue)
                m_ecPropertyValue.Instance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(ECPropertyValueChanged);
        }

        /// <summary>
        /// Constructs the ECCheckBoxControl with an IECPropertyValue
        /// </summary>
        public ECCheckBoxControl(IECPropertyValue ecPropertyValue)
        {
            // Initializes the control with the given data source
            InitializeControl(ecPropertyValue);
        }

        /// <summary>
        /// Gets or sets the value of this control as a string
        /// </summary>
        public string StringValue
        {
            get { return Checked.ToString(); }
            set { Checked = Convert.ToBoolean(value); }
        }

        /// <summary>
        // Accesses the native value of the property value as a bool
        /// </summary>
        private bool GetPropertyValueBoolValue()
        {
            if (null == m_ecPropertyValue)
                return false;
            // The stored value may be either a BoolEntry, which also carries a frozen flag, or a
            // plain bool; any other type makes the cast throw.
            Objects.BoolEntry freezableLandXY = m_ecPropertyValue.NativeValue as Objects.BoolEntry;
            if (null != freezableLandXY)
                return freezableLandXY.Value;
            else
                return (bool)m_ecPropertyValue.NativeValue;
        }

        /// <summary>
        // Sets the native value of the property value as a bool
        /// </summary>
        private void SetPropertyValueBoolValue(bool value)
        {
            if (null == m_ecPropertyValue)
                return;
            Objects.BoolEntry freezableLandXY = m_ecPropertyValue.NativeValue as Objects.BoolEntry;
            if (null != freezableLandXY)
            {
                // A new entry is built rather than changing the old one, and it keeps the old
                // frozen flag so only the yes/no part changes.
                Objects.BoolEntry newEntry = new Objects.BoolEntry(value, freezableLandXY.IsFrozen);
                m_ecPropertyValue.NativeValue = newEntry;
            }
            else
                m_ecPropertyValue.NativeValue = value;
        }

        /// <summary>
        /// Syncs the value with the underlying data source
        /// </summary>
        internal void SyncValue()
        {
            if (null != m_ecPropertyValue)
            {
                bool currentVal = GetPropertyValueBoolValue();
                // Checked is assigned only when it differs, so syncing an unchanged value raises
                // no CheckedChanged and does not write back to the source.
                if (currentVal != Checked)
                {
                    Checked = GetPropertyValueBoolValue();
                }
            }
        }

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e"> 
        /// A PaintEventArgs that contains the event data. 
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // TFS# 505282 - During painting have the control explicitly draw the 
            // focus rectangle if the control is focused
            if (this.Focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
        }

        /// <summary>
        /// Raises the OnClick event.
        /// </summary>
        /// <param name="e"> 
        /// A EventArgs that contains the event data. 
        /// </param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Repainting after a click draws the focus rectangle from OnPaint straight away.
            Invalidate();
        }

        /// <summary> 
        /// Raises the CheckedChanged event. 
        /// </summary> 
        protected override void OnCheckedChanged(EventArgs e) 
        {
            // Update the property value
            if ((null != m_ecPropertyValue) && (!m_ecPropertyValue.IsReadOnly))
            {
                // The finally block clears the flag even when a handler or the setter throws;
                // otherwise later changes from the source would no longer reach the display.
                try
                {
                    bool newValue = Checked;

                    // The flag is set before writing so the change notification caused by this
                    // write is ignored in ECPropertyValueChanged instead of setting Checked again.
                    m_updatingValue = true;
                    // The old value is taken to be the inverse of the new one, which holds for a
                    // two-state box. BeforeChange, the write, and AfterChange always run in that
                    // order.
                    OnBeforeChange(!newValue, newValue);  // TFS# 505282 - Publish the events on both sides of the setter setting
                                                          // so that we can try and set
                    SetPropertyValueBoolValue(newValue);
                    OnAfterChange(!newValue, newValue);
                }
                finally
                {
                    m_updatingValue = false;
                }
            }

            // CheckedChanged is raised for subscribers only after the source has been updated, so
            // they read the new stored value.
            base.OnCheckedChanged(e);
        }

        /// <summary>
        /// Handles ECPropertyValueChanged events
        /// </summary>
        private void ECPropertyValueChanged(object sender, ECPropertyValueChangedEventArgs args)
        {
            // The instance raises changes for all of its properties, so both the instance and the
            // property must match by reference before the display changes.
            bool modExists = System.Object.ReferenceEquals(m_ecPropertyValue.Instance, args.PropertyValue.Instance);
            bool propExists = System.Object.ReferenceEquals(m_ecPropertyValue.Property, args.PropertyValue.Property);

            if (modExists && propExists)
            {
                // Update the display
                if (!m_updatingValue)
                {
                    // Assigning Checked here runs OnCheckedChanged, which writes the same value
                    // back and raises BeforeChange and AfterChange unless it is unchanged.
                    Checked = GetPropertyValueBoolValue() ;
                }
            }
        }

        /// <summary>
        /// Raises the BeforeChange event
        /// </summary>
        private void OnBeforeChange(object oldValue, object newValue)
        {
            if (null != m_beforeChangeHandler)
                m_beforeChangeHandler(this, new ValueChangeEventArgs(oldValue, newValue));
        }

        /// <summary>
        /// Raises the AfterChange event
        /// </summary>
        private void OnAfterChange(object oldValue, object newValue)
        {
            if (null != m_afterChangeHandler)
                m_afterChangeHandler(this, new ValueChangeEventArgs(oldValue, newValue));
        }

        #region IPropertyProviderTypeDescriptorContext Members

        IECPropertyValue IPropertyProviderTypeDescriptorContext.PropertValue
        {
            get { return m_ecPropertyValue; }
        }

        #endregion
    }
}
