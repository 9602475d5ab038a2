using System;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.WinForms.Controls;


namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// Type editor for transparency based properties on an instance
    /// </summary>
    [TypeEditor(typeof(object), typeof(ECPropertyUITypeMapping<TransparencyEditor>))]
    public class TransparencyEditor : ECPropertyUITypeEditor
        {
        /// <summary>
        /// Determines if the editor supports the painting of values.
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information</paramref> 
        /// <param name="propertyValue"></param>
        /// <param name="propertyDescriptor"></param>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Nothing is drawn beside the value text.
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
            // A null or missing value starts at 0. The original value is kept so that Escape can
            // restore it unclamped.
            double rtnValue = (null == propertyValue || propertyValue.IsNull ? 0 : propertyValue.DoubleValue);
            double initialValue = rtnValue;

            // The starting value is clamped to 0–100 for the panel. For example, 130 is shown as
            // 100 and -5 is shown as 0.
            if (rtnValue < 0)
                rtnValue = 0;
            else if (rtnValue > 100)
                rtnValue = 100;

            // MVV-1366, don't present UI when value is in an array
            if (null != propertyValue && null != propertyValue.Instance)
                {
                // Attempt to get an WindowsFormsEditorService so we can
                // display a UI in drop-down fashion.
                System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                // Without the editor service, the clamped value is returned with no UI.
                if (edSvc != null)
                    {
                    // Create our drop-down control panel, passing in the current
                    // transparency value.
                    using (TransparencyDropDownPanel editorPanel = new TransparencyDropDownPanel ())
                        {
                        editorPanel.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                        // The value is truncated toward zero for the integer panel. For example,
                        // 42.7 is shown as 42.
                        editorPanel.SelectedValue = (int)rtnValue;

                        // Hook into our control panel's events so that when the
                        // panel closes we can save the resulting value.
                        editorPanel.ItemSelected += delegate (System.Object sender, System.EventArgs args)
                            {
                            // Picking an item commits it and closes the drop-down. The three
                            // commit handlers all write the same captured local variable.
                            rtnValue = editorPanel.SelectedValue;
                            edSvc.CloseDropDown();
                            };

                        editorPanel.SelectedValueChanged += delegate (System.Object sender, System.EventArgs args)
                            {
                            // The value is tracked live, so closing the drop-down by any other
                            // means keeps the last value shown.
                            rtnValue = editorPanel.SelectedValue;
                            };

                        editorPanel.EnterPressed += delegate (System.Object sender, System.EventArgs args)
                            {
                            rtnValue = editorPanel.SelectedValue;
                            edSvc.CloseDropDown();
                            };

                        editorPanel.EscapePressed += delegate (System.Object sender, System.EventArgs args)
                            {
                            // Escape restores the original value, even if it was outside 0–100.
                            rtnValue = initialValue;
                            edSvc.CloseDropDown();
                            };

                        // This call blocks until one of the handlers above calls CloseDropDown, or
                        // the drop-down is dismissed.
                        edSvc.DropDownControl(editorPanel);
                        }
                    }
                }

            // The value comes back as a double even though the panel works in integers.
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
