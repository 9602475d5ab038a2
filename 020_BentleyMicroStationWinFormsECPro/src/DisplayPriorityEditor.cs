using System;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.WinForms.Controls;


namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// Type editor for display priority based properties on an instance
    /// </summary>
    [TypeEditor(typeof(object), typeof(ECPropertyUITypeMapping<DisplayPriorityEditor>))]
    public class DisplayPriorityEditor : ECPropertyUITypeEditor
        {
        /// <summary>
        /// Determines if the editor supports the painting of values.
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information</paramref> 
        /// <param name="propertyValue"></param>
        /// <param name="propertyDescriptor"></param>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // No icon is drawn beside the priority text.
            return false;
            }

        /// <summary>
        /// Paints a representative value to convey to the user what the property value looks like
        /// </summary>
        /// <param name="args"></param>
        /// <param name="propertyValue"></param>
        /// <param name="propertyDescriptor"></param>
        public override void PaintValue(System.Drawing.Design.PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Intentionally empty, to match GetPaintValueSupported returning false.
            return;
            }

        /// <summary>
        /// Displays the UITypeEditors editing interface.
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information.</paramref>
        /// <paramref name="provider">A service provider object through which editing services may be obtained.Additional context information.</paramref>
        /// <paramref name="value">The object to edit</paramref>
        /// <paramref name="propertyDescriptor">The ECProperty being edited</paramref>
        public override System.Object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Null or missing values start at 0. The unclamped original is kept for cancelling.
            int rtnValue = (null == propertyValue || propertyValue.IsNull ? 0 : propertyValue.IntValue);
            int initialValue = rtnValue; // 404132: use the initial value if cancelling

            // Determine the "limit"
            int absoluteLimit = 7864288;

            // We'll use the absolute value as the limit on either side of zero
            int minVal = -absoluteLimit;
            // The same bound applies on both sides of zero, ±7864288. Values beyond it are
            // replaced with ±500, not with the bound itself.
            int maxVal = absoluteLimit;

            if( rtnValue < minVal )
                rtnValue = -500;
            else if( rtnValue > maxVal )
                rtnValue = 500;

            // MVV-1366, don't present UI when value is in an array
            if (null != propertyValue && null != propertyValue.Instance)
                {
                // Attempt to get an WindowsFormsEditorService so we can
                // display a UI in drop-down fashion.
                System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                // Without the editor service, the adjusted value is returned with no UI.
                if (edSvc != null)
                    {
                    // Create our drop-down control panel, passing in the current
                    // display priority value.
                    using (DisplayPriorityDropDownPanel editorPanel = new DisplayPriorityDropDownPanel())
                        {
                        editorPanel.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                        // The panel opens on the value after the out-of-range substitution.
                        editorPanel.SelectedValue = rtnValue;

                        // Hook into our control panel's events so that when the
                        // panel closes we can save the resulting value.
                        editorPanel.ItemSelected += delegate(System.Object sender, System.EventArgs args)
                            {
                            // Picking an item or pressing Enter commits the value and closes. A
                            // value change only records it, so any other close keeps the last
                            // value.
                            rtnValue = editorPanel.SelectedValue;
                            edSvc.CloseDropDown();
                            };

                        editorPanel.SelectedValueChanged += delegate(System.Object sender, System.EventArgs args)
                            {
                            rtnValue = editorPanel.SelectedValue;
                            };

                        editorPanel.EnterPressed += delegate(System.Object sender, System.EventArgs args)
                            {
                            rtnValue = editorPanel.SelectedValue;
                            edSvc.CloseDropDown();
                            };

                        editorPanel.EscapePressed += delegate(System.Object sender, System.EventArgs args)
                            {
                            // Escape restores the original priority, before any out-of-range
                            // substitution.
                            rtnValue = initialValue;
                            edSvc.CloseDropDown();
                            };

                        // This call blocks until a handler closes the drop-down, and then the
                        // panel is disposed.
                        edSvc.DropDownControl(editorPanel);
                        }
                    }
                }
            return rtnValue;
            }

        /// <summary>
        /// Gets the editor style to display
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information</paramref>  
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
            {
            // The display style should always be obtained through a dropdown
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }

        }
    }
