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
    /// Edits the Value member of a template setting entry by a pick from a drop-down list: the standard
    /// values of an integer setting, else the names the element templates already use for that setting.
    /// </summary>
    public class CriteriaStructListEditor : BasePropertyValuesListEditor
    {
        private readonly StandardValuesTypeConverter m_standardValues;

        public CriteriaStructListEditor() : this(null)
        {
        }

        protected CriteriaStructListEditor(StandardValuesTypeConverter standardValues) : base("Value")
        {
            m_standardValues = standardValues;
        }

        protected override void LoadPropertyList(ITypeDescriptorContext context, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor, IServiceProvider provider, System.Windows.Forms.ListBox pListBox)
        {
            if (null != m_standardValues)
            {
                foreach (ECStandardValueMember member in m_standardValues.GetStandardValues())
                    pListBox.Items.Add(member);
                return;
            }
            string accessString = propertyValue.AccessString ?? "";
            int bracket = accessString.IndexOf('[');
            string arrayName = bracket < 0 ? accessString : accessString.Substring(0, bracket);
            SortedSet<string> names = new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase);
            foreach (IECInstance instance in TemplateExtensionManager.GetAllElementTemplateInstances())
            {
                ECPropertyValue array = instance.GetPropertyValue(arrayName) as ECPropertyValue;
                for (int index = 0; null != array && index < array.Count; index++)
                {
                    IECPropertyValue member = array[index].GetPropertyValue("Value");
                    if (null != member && !String.IsNullOrEmpty(member.StringValue))
                        names.Add(member.StringValue);
                }
            }
            foreach (string name in names)
                pListBox.Items.Add(name);
        }
    }
}
