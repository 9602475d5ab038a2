using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.WinForms.ECPropertyPane;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// Edits one entry of a template setting array with the pane editor of its Value member, and writes the
    /// value picked back into the member.
    /// </summary>
    public abstract class CriteriaStructEditor : ECPropertyUITypeEditor
    {
        private readonly ECPropertyUITypeEditor m_valueEditor;

        protected CriteriaStructEditor(ECPropertyUITypeEditor valueEditor)
        {
            m_valueEditor = valueEditor;
        }

        private static IECPropertyValue GetValueMember(IECPropertyValue propertyValue)
        {
            IECValueContainer container = propertyValue as IECValueContainer;
            return null == container ? null : container.GetPropertyValue("Value");
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECPropertyValue member = GetValueMember(propertyValue);
            return null != member && m_valueEditor.GetPaintValueSupported(context, member, propertyDescriptor);
        }

        public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECPropertyValue member = GetValueMember(propertyValue);
            if (null != member)
                m_valueEditor.PaintValue(args, member, propertyDescriptor);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECPropertyValue member = GetValueMember(propertyValue);
            if (null == member)
                return value;
            object picked = m_valueEditor.EditValue(context, provider, member.NativeValue, member, new ECEnumerablePropertyDescriptor(member.AccessString, member));
            if (null != picked)
                member.NativeValue = picked;
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return m_valueEditor.GetEditStyle(context);
        }
    }
}
