/*
 * Lets an ECObjects property that holds a color as an int be edited through the drop-down
 * ColorEditor. Values arrive as ARGB integers, are turned into System.Drawing.Color for editing
 * and painting, and are returned as integers.
 */
using System;
using System.Drawing.Design;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
namespace Bentley.topoGRAPH.Support
{
public class TGColorTypeEditor : ECPropertyUITypeEditor
    {
      readonly ColorEditor m_editor;
      public TGColorTypeEditor()
          {
          m_editor = new ColorEditor();
          }
      public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
          {
          return UITypeEditorEditStyle.DropDown;
          }
      public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
          {
          if (propertyValue == null) { throw new ArgumentNullException("propertyValue"); }
          // The stored int is read as ARGB. For example, -65536 becomes opaque red, and ToArgb
          // below turns it back into -65536.
          System.Drawing.Color color = System.Drawing.Color.FromArgb(propertyValue.IntValue);
          object newValue = this.m_editor.EditValue(context, provider, color);
          // If the editor returns anything other than a Color, the original color is returned
          // unchanged.
          if (newValue is System.Drawing.Color) { color = (System.Drawing.Color)newValue; }
          return color.ToArgb();
          }
      public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
          {
          return m_editor.GetPaintValueSupported(context);
          }
      public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
          {
          // The swatch is drawn from the property's int, not from args.Value.
          this.m_editor.PaintValue(new PaintValueEventArgs(args.Context, System.Drawing.Color.FromArgb(propertyValue.IntValue), args.Graphics, args.Bounds));
          }
    }
}
