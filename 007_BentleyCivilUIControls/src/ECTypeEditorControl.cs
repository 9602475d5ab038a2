using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.UI.MultiPropertyGrid;
using Bentley.ECObjects.Schema;
using Bentley.UI.Controls.WinForms;
using Bentley.ECObjects.Lightweight;
using Bentley.EC.Controls;

namespace Bentley.Civil.UI.Controls
    {
    /// <summary>
    /// ECTypeEditorControl
    /// </summary>
    public class ECTypeEditorControl : ECPropertyValueEditorControl
        {
        #region private fields
        /// <summary>
        /// When set, validation always passes and focus can leave with whatever value is in the
        /// editor.
        /// </summary>
        private bool m_skipValidation;
        private bool m_hasStandardValues;
        private bool m_checkedForStandardValues;
        private int m_minWidth = 0;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an empty <see cref="ECTypeEditorControl"/>
        /// </summary>
        public ECTypeEditorControl()
            {
            }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets whether to perform validation.
        /// </summary>
        public bool SkipValidation
            {
            get
                {
                return m_skipValidation;
                }
            set
                {
                m_skipValidation = value;
                }
            }

        /// <summary>
        /// Hidden properties take their descriptor straight from the factory. Others are looked up
        /// through an adapter over a set holding just their instance, and null is returned when no
        /// descriptor matches.
        /// </summary>
        private static PropertyDescriptor GetPropertyDescriptor(IECPropertyValue propertyValue)
            {
            ECInstanceList list = new ECInstanceList();

            if (!ECPropertyPane.IsHidden (propertyValue.Property))
                {
                list.Add(propertyValue.Instance);
                }
            else
                {
                PropertyDescriptor propertyDescriptor = ECPropertyDescriptorFactory.GetPropertyDescriptor (propertyValue);
                return propertyDescriptor;
                }

            ECInstanceListSet setList = new ECInstanceListSet();
            setList.Add(list);

            ECMultiInstancePropertyAdapter adapter = new ECMultiInstancePropertyAdapter(setList, null, null, "TestDialog", null);

            System.Collections.IList typeDescriptorList = adapter.GetTypeDescriptors();
            foreach (ICustomTypeDescriptor custTypeDescr in typeDescriptorList)
                {
                PropertyDescriptor propDescr = FindPropertyDescriptorInTypeDescriptor(custTypeDescr, propertyValue);
                if (null != propDescr)
                    {
                    return propDescr;
                    }
                }

            return null;
            }

        /// <summary>
        /// Two passes: a match on display label and native type among these descriptors is returned
        /// before any search into nested values, so a top-level match always beats a nested one.
        /// </summary>
        private static PropertyDescriptor FindPropertyDescriptorInTypeDescriptor(ICustomTypeDescriptor typeDescriptor, IECPropertyValue propertyValue)
            {
            PropertyDescriptorCollection col = typeDescriptor.GetProperties();

            foreach (PropertyDescriptor descriptor in col)
                {
                Boolean sameType = true;

                // in some cases, property descriptor will be a generic <see cref="ECPropertyDescriptor"/>, but we are checking to make
                // sure the native types match.
                //
                LightweightPrimitiveType descriptorType = propertyValue.Property.Type as LightweightPrimitiveType;

                if (null != descriptorType)
                    {
                    sameType = (descriptorType.NativeCLRType == descriptor.PropertyType);
                    }

                // Matched by the display label against the descriptor's Name, not by the
                // property's name.
                if (propertyValue.Property.DisplayLabel.Equals(descriptor.Name))
                    {
                    if (sameType)
                        {
                        return descriptor;
                        }
                    }
                }

            foreach (PropertyDescriptor descriptor in col)
                {
                // Each descriptor's value is read with the property value as component; only
                // values that are themselves type descriptors are searched, recursively.
                ICustomTypeDescriptor descr = descriptor.GetValue (propertyValue)
                                                        as ICustomTypeDescriptor;
                if (null != descr)
                    {
                    PropertyDescriptor propDescr = FindPropertyDescriptorInTypeDescriptor(descr, propertyValue);
                    if (null != propDescr)
                        {
                        return propDescr;
                        }
                    }
                }
            return null;
            }

        /// <summary>
        /// Constructs a <see cref="ECTypeEditorControl"/> with a <see cref="IECPropertyValue"/>
        /// </summary>
        /// <param name="ecPropertyValue">Property value edited by this control.</param>
        public ECTypeEditorControl(IECPropertyValue ecPropertyValue)
            : base(ecPropertyValue, GetPropertyDescriptor(ecPropertyValue))
            {
            }
        #endregion

        #region overrides
        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="ecPropertyValue">Property value of this control.</param>
        public override void InitializeControl(IECPropertyValue ecPropertyValue)
            {
            // Looks the descriptor up the same way the constructor does.
            PropertyDescriptor descriptor = GetPropertyDescriptor(ecPropertyValue);

            base.InitializeControl(ecPropertyValue, descriptor);
            }
        #endregion

        #region internal methods
        internal ECTypeEditorControl(IECPropertyValue ecPropertyValue, PropertyDescriptor pd)
            : base(ecPropertyValue, pd)
            {
            }

        internal ECTypeEditorControl(IECPropertyValue ecPropertyValue, PropertyDescriptor pd, ECTypeEditorControl existing)
            : base(ecPropertyValue, pd, existing)
            {
            }

        /// <summary>
        /// The Win32 caret position is in client coordinates of the window that owns this thread's
        /// caret, which can be an inner text box rather than this control.
        /// </summary>
        internal Point CaretPos
            {
            get
                {
                NativeMethods.POINT caretPos = new NativeMethods.POINT();
                NativeMethods.GetCaretPos(ref caretPos);
                return new Point(caretPos.x, caretPos.y);
                }
            set
                {
                NativeMethods.SetCaretPos(value.X, value.Y);
                }
            }

        internal void SyncValue()
            {
            IECPropertyValue propertyValue = (this as IPropertyProviderTypeDescriptorContext).PropertValue;
            // Copies the model value into the editor when the two differ. If the editor has focus,
            // its text is selected so that typing replaces it.
            if ((null != propertyValue)
                && (propertyValue.NativeValue != this.Value))
                {
                this.Value = propertyValue.NativeValue;
                if (this.Focused)
                    {
                    this.SelectAllTextBox();
                    }
                }
            }

        /// <summary>
        /// Called when the control should be validating.
        /// </summary>
        /// <param name="e">Event data that allows the validation to be cancelled.</param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
            {
            if (!m_skipValidation)
                {
                base.OnValidating(e);
                }
            else
                {
                e.Cancel = false;
                }
            }
        #endregion

        #region ContextMenu
        // Enables sharing context menu by controls and contained controls
        //

        /// <summary>
        /// Gets or sets the shortcut menu for the control.
        /// </summary>
        public override ContextMenu ContextMenu
            {
            get
                {
                return base.ContextMenu;
                }
            set
                {
                // Child controls get the same menu so a right-click on an inner text box shows it;
                // only children present at the time of setting receive it.
                base.ContextMenu = value;

                foreach (Control control in this.Controls)
                    {
                    control.ContextMenu = value;
                    }
                }
            }
        #endregion

        #region padding values
        /// <summary>
        /// Gets the text value of the control.
        /// </summary>
        /// <param name="value">Control value.</param>
        /// <returns>Text value of the control.</returns>
        public override string GetValueAsText(object value)
            {
            // A null value is shown through the converter's text when the converter can produce a
            // string, instead of through the base text.
            if ((null == value)
                && (null != this.Converter) &&
                (this.Converter.CanConvertTo(this, typeof(string))))
                {
                return ConvertToString(value);
                }
        
            return base.GetValueAsText( value );
            }

        /// <summary>
        /// Gets the display size for this control.
        /// </summary>
        /// <param name="proposedSize">The size given.</param>
        /// <returns>The display size of this control.</returns>
        public override Size GetPreferredSize(Size proposedSize)
            {
            Size preferredSize = base.GetPreferredSize(proposedSize);
            // Width is at least DefaultMinimumSize, which includes m_minWidth; height is left to
            // the base.
            return new Size(Math.Max(this.DefaultMinimumSize.Width,
                             preferredSize.Width),
                             preferredSize.Height);
            }

        /// <summary>
        /// Gets the display size for this control.
        /// </summary>
        /// <param name="proposedSize">The size given.</param>
        /// <param name="g">The Graphics object to draw.</param>
        /// <returns>The display size of this control.</returns>
        public Size GetPreferredSize(Size proposedSize, Graphics g)
            {
            // This is needed; if the preferred size changes, we need/have to resize the control; this affects later measurement of
            // minHandleWidth.
            base.GetPreferredSize(proposedSize);

            // Recomputed from the current text and presets each time this overload runs, replacing
            // the value set at handle creation. DefaultMinimumSize, and through it
            // GetPreferredSize, uses it.
            m_minWidth = CalculateMinWidthOfECTypeEditor(g, this.Font, this.Converter, this.Width, this.StringValue);

            return GetPreferredSize(proposedSize);
            }

        /// <summary>Gets the size of the minimum size of the control.</summary>
        protected override Size DefaultMinimumSize
            {
            get
                {
                Size s = base.DefaultMinimumSize;
                // m_minWidth can only raise the base minimum width, never lower it.
                return new Size(Math.Max(this.m_minWidth, s.Width), s.Height);
                }
            }

        /// <summary>Raises the <see cref="Control.HandleCreated" /> event.</summary>
        /// <param name="e">An <see cref="EventArgs" />  that contains the event data.</param>
        protected override void OnHandleCreated(System.EventArgs e)
            {
            Graphics g = CreateGraphics();
            // The first minimum uses the current Width as its floor, so it never falls below the
            // width the control had when its handle was made.
            m_minWidth = CalculateMinWidthOfECTypeEditor(g, this.Font, this.Converter, this.Width);
            base.OnHandleCreated(e);
            }

        /// <summary>
        /// Calculates the minimum width of the control.
        /// </summary>
        /// <param name="g">The Graphics object to create a graphics from.</param>
        /// <param name="font">The font of the control.</param>
        /// <param name="converter">Type converter to check if standard values support is supported.</param>
        /// <param name="defaultWidth">The default is the width to return if the size of the converter standard values.</param>
        /// <returns>The minimum width of control.</returns>
        public static int CalculateMinWidthOfECTypeEditor(Graphics g, Font font, TypeConverter converter, int defaultWidth)
            {
            double min = 0;

            if (null != converter)
                {
                if (converter.GetStandardValuesSupported())
                    {
                    ICollection collection = converter.GetStandardValues();

                    // Each standard value is measured by its text from the converter.
                    foreach (object item in collection)
                        {
                        string str = converter.ConvertToString(item);
                        SizeF strSize = g.MeasureString(str, font);
                        min = Math.Max(min, strSize.Width);
                        }
                    }
                }

            // The rounded-up preset width plus room for a scroll bar, never below defaultWidth. A
            // widest preset of 80.3 with a 17-pixel bar and a defaultWidth of 150 gives 150.
            return Math.Max(Convert.ToInt32(Math.Ceiling(min)) + SystemInformation.VerticalScrollBarWidth, defaultWidth);
            }

        /// <summary>
        /// Calculates the minimum width of the control.
        /// </summary>
        /// <param name="g">The Graphics object to create a graphics from.</param>
        /// <param name="font">The font of the control.</param>
        /// <param name="converter">Type converter to check if standard values support is supported.</param>
        /// <param name="defaultWidth">The default is the width to return if the size of the converter standard values.</param>
        /// <param name="defaultString">The default string.</param>
        /// <returns>The minimum width of control.</returns>
        public static int CalculateMinWidthOfECTypeEditor(Graphics g, Font font, TypeConverter converter, int defaultWidth,
                    string defaultString)
            {
            // The result is the larger of the widest preset value and the given text, each rounded
            // up with a scroll bar width added. Text of 40.2 and a widest preset of 80.3 with a
            // 17-pixel bar give max(98, 58) = 98.
            double min = 0;

            SizeF strSize = g.MeasureString(defaultString, font);

            min = Math.Max(min, strSize.Width);

            return CalculateMinWidthOfECTypeEditor(g, font, converter, Convert.ToInt32(Math.Ceiling(min)) + SystemInformation.VerticalScrollBarWidth);
            }
        #endregion

        #region Editing Support Methods
        private bool HasStandardValues
            {
            get
                {
                // Worked out on first use and then cached, so a later change of Converter is not
                // seen.
                if (!m_checkedForStandardValues)
                    {
                    m_checkedForStandardValues = true;
                    m_hasStandardValues = (null != this.Converter)
                        && this.Converter.GetStandardValuesSupported(this);
                    }

                return m_hasStandardValues;
                }
            }

        /// <summary>
        /// Perform keydown.
        /// </summary>
        /// <param name="e">System.Windows.Forms.KeyEventArgs</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
            {
            // Up and Down without Alt cycle the preset values and never reach the base handler.
            // With Alt, or when there are no presets, keys go to the base as usual.
            if (!e.Alt && this.HasStandardValues)
                {
                if (((e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Up)))
                    {
                    this.SelectStandardValue(e.KeyCode == Keys.Down);
                    e.Handled = true;
                    return;
                    }
                }
            base.OnKeyDown(e);
            }

        /// <summary>
        /// Returns null when the converter reports no standard values.
        /// </summary>
        private object[] GetStandardValues()
            {
            object[] values = null;

            TypeConverter converter = this.Converter;

            if (converter.GetStandardValuesSupported())
                {
                ICollection collection = converter.GetStandardValues(this);

                values = new object[collection.Count];

                collection.CopyTo(values, 0);
                }
            return values;
            }

        private void ValidateValue(object value)
            {
            // Assigns through Value, with no check beyond what that setter does.
            this.Value = value;
            }

        /// <summary>
        /// Finds the current text among the preset values and moves one step, wrapping at both
        /// ends; Down moves forward. With presets A, B, C: text B and Down gives C, text C and Down
        /// gives A, and text A and Up gives C. Text matching no preset gives C for Down and A for
        /// Up.
        /// </summary>
        private void SelectStandardValue(bool next)
            {
            if (!this.HasStandardValues)
                {
                return;
                }

            object[] values = this.GetStandardValues();

            int index;
            if (next)
                {
                index = values.Length - 1;
                }
            else
                {
                index = 0;
                }

            for (int i = 0; i < values.Length; i++)
                {
                // Each preset is matched by its text from the converter, so enum and other
                // non-string presets match too.
                if (string.Equals(ConvertToString(values[i]), this.Text))
                    {
                    if (next)
                        {
                        if (i == (values.Length - 1))
                            {
                            index = 0;
                            }
                        else
                            {
                            index = i + 1;
                            }
                        }
                    else
                        {
                        if (i == 0)
                            {
                            index = values.Length - 1;
                            }
                        else
                            {
                            index = i - 1;
                            }
                        }
                    break;
                    }
                }

            // Also covers an empty preset list, where index is -1 or 0 and there is nothing to
            // pick.
            if ((index >= 0) && (index < values.Length))
                {
                this.ValidateValue(values[index]);
                this.SelectTextBox();
                }
            }
        #endregion

        internal TypeConverter TypeConverter
            {
            get
                {
                return this.Converter;
                }
            }
        }
    }
