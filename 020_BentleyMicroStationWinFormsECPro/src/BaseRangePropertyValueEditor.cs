using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    /// <summary>
    /// This is a base class that encapsulates the UI that is popped up with a select value and scroll bar.
    /// </summary>
    /// <remarks>
    /// Apps using this class will need to add references for the following assemblies:
    /// Bentley.ECObjects.2.0
    /// Bentley.MicroStation.WinForms.ECPropertyPane
    /// Bentley.UI.Controls.WinForms
    /// System
    /// System.Windows.Forms
    /// </remarks>
    public abstract class BaseRangePropertyValueEditor : ECPropertyUITypeEditor
	{
        private string m_AccessString;
        private int m_Min;
        private int m_Max;
        private int m_SmallInc;
        private int m_LargeInc;
        private int m_MinScroll;
        private int m_MaxScroll;
        /// <summary>
        /// Property for the Min value.
        /// </summary>
        public int Min
        {
            get { return m_Min; }
            set { m_Min = value; }
        }

        /// <summary>
        /// Property fo the Max value.
        /// </summary>
        public int Max
        {
            get { return m_Max; }
            set { m_Max = value; }
        }

        /// <summary>
        /// Property for the min scroll value.
        /// </summary>
        public int MinScroll
        {
            get { return m_MinScroll; }
            set { m_MinScroll = value; }
        }

        /// <summary>
        /// Property for the max scroll value.
        /// </summary>
        public int MaxScroll
        {
            get { return m_MaxScroll; }
            set { m_MaxScroll = value; }
        }

        /// <summary>
        /// Property for the small scroll value.
        /// </summary>
        public int SmallInc
        {
            get { return m_SmallInc; }
            set { m_SmallInc = value; }
        }

        /// <summary>
        /// Property for the large scroll value.
        /// </summary>
        public int LargeInc
        {
            get { return m_LargeInc; }
            set { m_LargeInc = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="accessString">Access string for location of the actual IECPropertyValue in the class structure being edited</param>
        /// <param name="min">The minimum property value associated with the Select Value.</param>
        /// <param name="max">The maximum property value associated with the Select Value.</param>
        /// <param name="smallInc">The small increment value for the Select Value.</param>
        /// <param name="largeInc">The large increment value for the Select Value.</param>
        public BaseRangePropertyValueEditor(string accessString, int min, int max, int smallInc, int largeInc)
        {
            // The scroll range starts equal to the value range, and either can be changed
            // afterwards through its property.
            m_AccessString = accessString;
            m_MinScroll = min;
            m_MaxScroll = max;
            m_SmallInc = smallInc;
            m_LargeInc = largeInc;
            m_Min = min;
            m_Max = max;
        }

        /// <summary>
        /// Designers can override this method to specify whether an ECPropertyUITypeEditor supports painting value representations. By default, the base class always returns false so that the paint method is not called.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <param name="propertyValue">The property value that the type converter is applied to</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property</param>
        /// <returns>true if painting is supported and false if not</returns>
        public override Boolean GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return false;
        }

        /// <summary>
        /// This method does not do anything. It is called only for hosts that support painting. Override method to have it support painting.
        /// </summary>
        /// <param name="args">A PaintValueEventArgs</param>
        /// <param name="propertyValue">The property value that the type converter is applied to</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property</param>
        public override void PaintValue(System.Drawing.Design.PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {

        }

        /// <summary>
        /// Writes the integer to every covered instance, through the access string when one is set.
        /// The before and after change events bracket the whole batch.
        /// </summary>
        private void ApplyNewValue(ECEnumerablePropertyDescriptor propertyDescriptor, int valueToSet)
        {
            Bentley.ECObjects.UI.ECPropertyPane.CallMultiInstanceBeforeChangeEvent(propertyDescriptor);
            foreach (Bentley.ECObjects.Instance.IECPropertyValue propVal in propertyDescriptor)
            {
                IECPropertyValue instancePropVal = propVal;
                if (null != m_AccessString && m_AccessString.Length > 0)
                {
                    IECValueContainer instance = propVal as IECValueContainer;
                    if (null != instance)
                    {
                        instancePropVal = instance.GetPropertyValue(m_AccessString);
                    }
                }
                if (null != instancePropVal)
                {
                    instancePropVal.IntValue = valueToSet;
                }
            }
            Bentley.ECObjects.UI.ECPropertyPane.CallMultiInstanceAfterChangeEvent(propertyDescriptor);
        }
        /// <summary>
        /// This method displays a dropdown control with a text box and a scroll bar asking for a value selection.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <param name="provider">IServiceProvider this editor can use to obtain services</param>
        /// <param name="value">Initial value of the object being edited.</param> 
        /// <param name="propertyValue">The property value that the type converter is applied to.</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property.</param>
        /// <returns>The new value of the edited object.</returns>   
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            if (propertyValue.Instance != null)
            {
                System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

                if (edSvc != null)
                {
                    IECPropertyValue pv = propertyValue;
                    // If the access string does not resolve, reading falls back to the top-level
                    // value.
                    if (null != m_AccessString && m_AccessString.Length > 0)
                    {
                        IECValueContainer instance = propertyValue as IECValueContainer;
                        if (null != instance)
                        {
                            pv = instance.GetPropertyValue(m_AccessString) ?? propertyValue;
                        }
                    }
                    // The stored value is clamped to Min..Max before being shown. For example,
                    // with a range of 0..255, a stored 300 opens as 255.
                    int initialValue = pv.IntValue;
                    if (initialValue < this.Min)
                        initialValue = this.Min;
                    else if (initialValue > this.Max)
                        initialValue = this.Max;

                    BaseRangePropertyValueControl rpvc = new BaseRangePropertyValueControl(initialValue, this, edSvc);
                    edSvc.DropDownControl(rpvc);

                    // The value is written even when unchanged, so closing the drop-down without
                    // editing still stores the clamped initial value.
                    ApplyNewValue(propertyDescriptor, rpvc.Value);
                    return rpvc.Value;
                }
            }

            return null;
        }

        private void UpdatePropertyValue(IECPropertyValue valueProperty, int newValue)
        {
            if (null != valueProperty)
            {
                valueProperty.StringValue = newValue.ToString();
            }
        }

        /// <summary>
        /// This method returns the PropertyUITypeEditorEditStyle.DropDown value as the edit style that the method supports.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <returns>The PropertyUITypeEditorEditStyle value that indicates the style of editor that EditValue method uses.</returns>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }
        /// <summary>
        /// This class builds the UI for the RangePropertyValue class which is displayed in the dropdown. 
        /// It consists of a text box with the property value and a scroll bar with the range of the range property value.
        /// </summary>
        public class BaseRangePropertyValueControl : System.Windows.Forms.UserControl
        {
            private int m_InitialValue;
            private int m_CurrentValue;
            private BaseRangePropertyValueEditor m_ParentEditor;
            private System.Windows.Forms.Design.IWindowsFormsEditorService m_edSvc;

            // baseline variables - stuff for processing the changed events and whether we already
            // are in the middle of a changed event - stops cyclic recursion

            private bool m_synchronizing;
            private Control m_synchronizeSourceControl;

            private System.Windows.Forms.TextBox ValueTextBox;
            private HScrollBar ValueScrollBar;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="currentValue">The current value to initialize this control and it as it exists now.</param>
            /// <param name="parentEditor">Reference of the parent editor to this control so it can reference the parents properties.</param>
            /// <param name="edSvc">WindowsFormsEditorService being used.</param>
            public BaseRangePropertyValueControl(int currentValue, BaseRangePropertyValueEditor parentEditor, System.Windows.Forms.Design.IWindowsFormsEditorService edSvc)
            {
                m_ParentEditor = parentEditor;
                m_edSvc = edSvc;
                m_CurrentValue = currentValue;
                m_InitialValue = currentValue;
                m_synchronizing = false;
                m_synchronizeSourceControl = null;

                InitializeComponent();

                ValueTextBox.Text = m_CurrentValue.ToString();
                ValueScrollBar.Minimum = parentEditor.MinScroll;
                ValueScrollBar.LargeChange = parentEditor.LargeInc;
                ValueScrollBar.SmallChange = parentEditor.SmallInc;
                // A WinForms scroll bar can reach only Maximum - LargeChange + 1. Adding LargeInc
                // - 1 lets the thumb reach MaxScroll. For example, MaxScroll 100 with LargeInc 10
                // sets Maximum to 109.
                ValueScrollBar.Maximum = parentEditor.MaxScroll + parentEditor.LargeInc - 1;

                // This suppresses ValueChanged while the scroll bar is first placed, so the
                // initial value is not copied back over the text.
                m_synchronizing = true;
                SetScrollBarValue(m_CurrentValue);
                m_synchronizing = false;
            }
            private void InitializeComponent()
            {
                this.ValueTextBox = new System.Windows.Forms.TextBox();
                this.ValueScrollBar = new System.Windows.Forms.HScrollBar();
                this.SuspendLayout();

                this.ValueTextBox.Location = new System.Drawing.Point(8, 6);
                this.ValueTextBox.Name = "ValueTextBox";
                this.ValueTextBox.Size = new System.Drawing.Size(72, 20);
                this.ValueTextBox.TabIndex = 1;
                this.ValueTextBox.Text = "textBox1";
                this.ValueTextBox.TextChanged += new System.EventHandler(this.ValueTextBox_TextChanged);

                this.ValueScrollBar.Location = new System.Drawing.Point(96, 8);
                this.ValueScrollBar.Name = "ValueScrollBar";
                this.ValueScrollBar.Size = new System.Drawing.Size(200, 16);
                this.ValueScrollBar.TabIndex = 2;
                this.ValueScrollBar.ValueChanged += new System.EventHandler(this.ValueScrollBar_ValueChanged);

                this.BackColor = SystemColors.Control;
                this.Controls.Add(this.ValueScrollBar);
                this.Controls.Add(this.ValueTextBox);
                this.Size = new System.Drawing.Size(306, 32);
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Property for accessing the Value of this control
            /// </summary>
            public int Value
            {
                get { return m_CurrentValue; }
                set { m_CurrentValue = value; }
            }

            /// <summary>
            /// Clamps to the scroll range, because the Value setter throws outside Minimum..Maximum
            /// and the text may hold a value beyond MaxScroll.
            /// </summary>
            private void SetScrollBarValue(int value)
            {
                if (value < m_ParentEditor.MinScroll)
                {
                    ValueScrollBar.Value = m_ParentEditor.MinScroll;
                }
                else if (value > m_ParentEditor.MaxScroll)
                {
                    ValueScrollBar.Value = m_ParentEditor.MaxScroll;
                }
                else
                {
                    ValueScrollBar.Value = value;
                }
            }
            /// <summary>
            /// Copies m_CurrentValue into whichever control did not cause the change. The source is
            /// recorded so that the echoed change event returns early, which prevents a loop.
            /// </summary>
            private void SynchronizeValue(Control changeSourceControl)
            {
                m_synchronizeSourceControl = changeSourceControl;
                m_synchronizing = true;
                if (changeSourceControl != ValueTextBox)
                {
                    ValueTextBox.Text = m_CurrentValue.ToString();
                }
                if (changeSourceControl != ValueScrollBar)
                {
                    SetScrollBarValue(m_CurrentValue);
                }
                m_synchronizeSourceControl = null;
                m_synchronizing = false;
            }

            private void ValueScrollBar_ValueChanged(Object sender, System.EventArgs e)
            {
                if (ValueScrollBar == m_synchronizeSourceControl)
                    return;

                int newValue = ValueScrollBar.Value;
                if (!m_synchronizing)
                {
                    m_CurrentValue = newValue;
                    SynchronizeValue(ValueScrollBar);
                }
            }

            private void ValueTextBox_TextChanged(Object sender, System.EventArgs e)
            {
                if (ValueTextBox == m_synchronizeSourceControl)
                    return;

                // Text that does not parse, such as empty, "-" or "1e3", keeps the current value
                // rather than resetting it to 0.
                int newValue = 0;
                try
                {
                    newValue = int.Parse(ValueTextBox.Text);
                    // In-range text is clamped. For example, typing 999 with a maximum of 255
                    // stores 255 and rewrites the box to show 255.
                    if (newValue < m_ParentEditor.Min)
                        newValue = m_ParentEditor.Min;
                    else if (newValue > m_ParentEditor.Max)
                        newValue = m_ParentEditor.Max;
                }
                catch
                {
                    newValue = m_CurrentValue;
                }
                finally
                {
                    if (newValue != m_CurrentValue)
                    {
                        if (!m_synchronizing)
                        {
                            // After clamping this test never passes; the clamped value is always
                            // stored.
                            if (newValue < m_ParentEditor.Min || newValue > m_ParentEditor.Max)
                            {
                                ValueTextBox.Text = m_CurrentValue.ToString();
                            }
                            else
                            {
                                m_CurrentValue = newValue;
                            }
                            SynchronizeValue(ValueTextBox);
                        }
                    }
                }
            }
        }
    }
}
