/*
 * Paints the line-weight icon in a property grid cell and edits the weight through a
 * LineWeightDropDownPanel shown in the grid's drop-down. PaintValue maps the stored integer weight
 * to an icon. EditValue preselects the current weight and returns the one picked in the panel.
 */
using System;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using Bentley.MicroStation.WinForms.Controls;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Attributes;

using Bentley.UI.Controls.WinForms;
using Bentley.UI.Attributes;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    public class WeightEditor : ECPropertyUITypeEditor
    {
        #region ECPropertyUITypeEditor overrides

        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            if (null != propertyValue.Instance)
            {
                // A null property value is painted as weight 0.
                int lineWeight = 0;
                if (null != propertyValue && !propertyValue.IsNull)
                    lineWeight = propertyValue.IntValue;
                IconId iid = MSWinFormUtilities.GetIconIdByWeight(lineWeight);
                Bentley.MicroStation.Icon icon = new Bentley.MicroStation.Icon(Bentley.MicroStation.IconType.CompressedResource,
                    iid, null, Bentley.MicroStation.IconStyle.IMAGE_STYLE, Bentley.MicroStation.ColorIndex.Background, Bentley.MicroStation.ColorIndex.LastStandardColor);

                Bitmap bitmap = icon.GetBitmap();

                if (null != bitmap)
                {
                    Graphics g = args.Graphics;

                    // The icon keeps its own height and is stretched across the cell's width. It
                    // is disposed whether or not a bitmap was returned.
                    g.DrawImage(bitmap, new Rectangle(args.Bounds.Location, new Size(args.Bounds.Width, bitmap.Height)));
                }
                icon.Dispose();
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECInstance instance = propertyValue.Instance;

            if (null != instance)
            {
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (null != edSvc)
                {
                    // Display the LineWeightDropDownPanel

                    using (LineWeightDropDownPanel editorPanel = new LineWeightDropDownPanel())
                    {
                        // The panel starts on the current weight, and value is set to that same
                        // weight. Dismissing the drop-down or pressing Escape then returns the
                        // current weight, not the incoming value object.
                        value = editorPanel.SelectedValue = propertyValue.IntValue;
                        editorPanel.Height = 200;
                        // The click and Enter handlers both copy the panel's selection into the
                        // captured value before closing. EditValue returns that value once
                        // DropDownControl comes back.
                        editorPanel.ItemSelected += (object sender, EventArgs args) =>
                        {
                            value = editorPanel.SelectedValue;
                            edSvc.CloseDropDown();
                        };
                        editorPanel.EnterPressed += (object sender, EventArgs args) =>
                        {
                            value = editorPanel.SelectedValue;
                            edSvc.CloseDropDown();
                        };
                        // Escape only closes the drop-down, so the weight preselected above is
                        // what gets returned.
                        editorPanel.EscapePressed += (object sender, EventArgs args) =>
                        {
                            edSvc.CloseDropDown();
                        };
                        edSvc.DropDownControl(editorPanel);
                    }
                }
            }

            // Without an instance or an editor service, the value passed in is returned untouched.
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        #endregion
    }
}
