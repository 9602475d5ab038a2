// Stand-in for the EC property pane: the base of editors that edit a property value in the pane.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public abstract class ECPropertyUITypeEditor : UITypeEditor
    {
        public abstract bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor);

        public abstract void PaintValue (PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor);

        /// <summary>An editor that does not edit in place returns the value unchanged.</summary>
        public virtual object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return value;
        }
    }
}
