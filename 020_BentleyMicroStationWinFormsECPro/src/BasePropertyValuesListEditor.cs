using System;
using System.ComponentModel;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    /// <summary>
    /// Base class encapsulates process of editing using listbox.
    /// </summary>
    /// <remarks>
    /// Apps using this class will need to add references for the following assemblies:
    /// Bentley.ECObjects.2.0
    /// Bentley.MicroStation.WinForms.ECPropertyPane
    /// Bentley.UI.Controls.WinForms
    /// System
    /// System.Windows.Forms
    /// </remarks>
    public abstract class BasePropertyValuesListEditor : ECPropertyUITypeEditor
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService m_edSvc;
        private IECPropertyValue m_PropertyValue;
        /// <summary>
        /// When this is non-empty, both reading and writing go through this sub-property of each
        /// property value instead of the value itself. When it is null or empty, the value is used
        /// directly.
        /// </summary>
        private string m_AccessString;

        /// <summary>
        /// PropertyUITypeEditor derived classes can override this method to populate a list for display in the editor.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <param name="value">Initial value of the object being edited.</param> 
        /// <param name="propertyValue">The property value that the type converter is applied to</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property</param>
        /// <param name="provider">IServiceProvider this editor can use to obtain services.</param>
        /// <param name="pListBox">UI listbox being used for editing.</param>
        /// 
        protected abstract void LoadPropertyList(System.ComponentModel.ITypeDescriptorContext context, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor, System.IServiceProvider provider, System.Windows.Forms.ListBox pListBox);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="accessString">Access string for location of the actual IECPropertyValue in the class structure being edited</param>
        public BasePropertyValuesListEditor(string accessString)
        {
            m_AccessString = accessString;
        }

        /// <summary>
        /// Designers can override this method to specify whether an PropertyUITypeEditor supports painting value representations. By default the
        /// base class always returns false so that the paint method is not called.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <param name="propertyValue">The property value that the type converter is applied to</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property</param>
        /// <returns>true if painting is supported and false if not</returns>
        /// 
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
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
            return;
        }

        /// <summary>
        /// This helper method finds the selected list item in the list.
        /// </summary>
        /// <param name="propertyValue">IECPropertyValue being edited</param>
        /// <param name="propertyValueListBox">ECInstanceListBox to work with</param>
        /// <returns>The selected ECPropertiesListBoxItem resulting from the search.</returns>
        private object FindSelectedListItem(IECPropertyValue propertyValue, Bentley.UI.Controls.WinForms.ImageListBox propertyValueListBox)
        {
            if (null == propertyValue || null == propertyValueListBox)
                return null;


            string stringValue = string.Empty;
            if (null != m_AccessString && m_AccessString.Length > 0)
            {
                IECValueContainer instance = propertyValue as IECValueContainer;
                if (null != instance)
                {
                    IECPropertyValue propVal = instance.GetPropertyValue(m_AccessString);
                    if (null != propVal)
                    {
                        // When the access string does not resolve, stringValue stays empty, so
                        // only an item whose value text is empty can match.
                        stringValue = propVal.StringValue;
                    }
                }
            }
            else
            {
                stringValue = propertyValue.StringValue;
            }
            foreach (object obj in propertyValueListBox.Items)
            {
                // Exact type checks are used here, so a subclass of these member types falls
                // through to the ToString comparison.
                if (obj.GetType() == typeof(Bentley.ECObjects.UI.ECStandardValueMember))
                {
                    Bentley.ECObjects.UI.ECStandardValueMember standardValue = obj as Bentley.ECObjects.UI.ECStandardValueMember;
                    int i;
                    // Because we use ECStandardValueMember which means we are passing around
                    // numerical values we have to compare them as ints or otherwise strange
                    // conversion errors will occur.  BUT! For future readers of this code if
                    // we were actually using string values from the standard values we could
                    // have a string like this: "000000FF" and "00000FF" and numerically these
                    // values are the SAME INT! But they are different strings so we want to 
                    // compare them as strings for this case. 
                    if (!Int32.TryParse(stringValue, out i) || i != standardValue.Value)
                    {
                        continue;
                    }
                }
                else if (obj.GetType() == typeof(StandardStringPairMember))
                {
                    StandardStringPairMember stringPair = obj as StandardStringPairMember;
                    // This is an ordinal, case-sensitive match on the internal value, never on the
                    // display text.
                    if (string.Compare(stringPair.ValueString, stringValue) != 0)
                    {
                        continue;
                    }
                }
                else
                {
                    string objItem = obj.ToString();
                    if (string.Compare(objItem, stringValue) != 0)
                    {
                        continue;
                    }
                }
                return obj;
            }

            return null;
        }

        /// <summary>
        /// This helper method updates the UI property value to match what was selected in the list
        /// </summary>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property being edited</param>
        /// <param name="oSelected">Selected item as an object</param>
        private string UpdateToMatchSelectedListItem(ECEnumerablePropertyDescriptor propertyDescriptor, object oSelected)
        {
            if (null == oSelected)
            {
                // When nothing is selected, no write happens and no change events fire, and null
                // is returned so that the caller keeps the value it passed in.
                return null;
            }

            string newValue;
            if (oSelected.GetType() == typeof(Bentley.ECObjects.UI.ECStandardValueMember))
            {
                Bentley.ECObjects.UI.ECStandardValueMember standardValue = oSelected as Bentley.ECObjects.UI.ECStandardValueMember;
                // A standard value member is stored as its integer written as text.
                newValue = standardValue.Value.ToString();
            }
            else if (oSelected.GetType() == typeof(StandardStringPairMember))
            {
                StandardStringPairMember stringValue = oSelected as StandardStringPairMember;
                newValue = stringValue.ValueString;
            }
            else
            {
                newValue = oSelected.ToString();
            }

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
                    instancePropVal.StringValue = newValue;
                }
            }
            Bentley.ECObjects.UI.ECPropertyPane.CallMultiInstanceAfterChangeEvent(propertyDescriptor);

            return newValue;
        }

        /// <summary>
        /// This method wraps a ListBox and displays it as a dropdown list used for editing.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <param name="provider">IServiceProvider this editor can use to obtain services.</param>
        /// <param name="propertyValue">The property value that the type converter is applied to.</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property being edited.</param>
        /// <param name="value">Initial value of the object being edited.</param>
        /// <returns>The new value of the object. If the value of the object has not changed this should return the same object it was passed.</returns>
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            // The Instance check reads propertyValue without a null check, so a null propertyValue
            // throws here.
            if (null == propertyValue.Instance)
            {
                return null;
            }

            System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

            if (null != edSvc)
            {
                Bentley.UI.Controls.WinForms.ImageListBox listBox = new Bentley.UI.Controls.WinForms.ImageListBox();
                // A single click closes the drop-down, so whatever item is selected at that moment
                // becomes the value.
                listBox.Click += new System.EventHandler(this.OnClickInList);
                m_edSvc = edSvc;
                m_PropertyValue = propertyValue;
                LoadPropertyList(context, value, propertyValue, propertyDescriptor, provider, listBox);
                // Rows at the font height, plus one spare row, capped at 400 pixels. For example,
                // 5 items at a height of 13 gives 78, and 40 items gives 400.
                int height = (listBox.Items.Count + 1) * listBox.Font.Height;
                if (height > 400)
                {
                    listBox.Height = 400;
                }
                else
                {
                    listBox.Height = height;
                }

                // Selection is set after LoadPropertyList, because the lookup searches the items
                // that method added.
                listBox.SelectedItem = FindSelectedListItem(propertyValue, listBox);

                edSvc.DropDownControl(listBox);

                // Writes happen even if the user closes without changing anything. In that case
                // the preselected item is written again; when nothing matched, nothing is written
                // and the value passed in is returned.
                return UpdateToMatchSelectedListItem(propertyDescriptor, listBox.SelectedItem) ?? value;
            }
            return null;
        }

        /// <summary>
        /// This method returns the UITypeEditorEditStyle.DropDown value as the edit style that the method supports.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <returns>The UITypeEditorEditStyle value that indicates the style of editor that <see cref="EditValue"/> method uses.</returns>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }

        private void OnClickInList(object sender, System.EventArgs e)
        {
            m_edSvc.CloseDropDown();
        }

    }
}
