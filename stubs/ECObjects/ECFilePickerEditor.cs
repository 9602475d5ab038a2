// Stand-in for the EC property pane: the editor of a file name property, a file dialog set up from the property's
// file picker info (ECPropertyPane.SetFilePickerInfo); subclasses may narrow the filter list.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public class ECFilePickerEditor : UITypeEditor
    {
        public class FilePickerInfo
        {
            public string Title;
            public string[] Filters;
            public int DefaultFilterIndex;
            public string DefaultDirectory;
            public bool SaveFile;
        }

        /// <summary>Sets the dialog's filter ("Text|*.txt|All|*.*") and the index of the one chosen first.</summary>
        public virtual void GetFilterList (IECPropertyValue propertyValue, ref string concatenatedFilterList, ref int defaultFilterIndex)
        {
        }

        public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IECPropertyValue propertyValue = null;
            ECEnumerablePropertyDescriptor descriptor = context?.PropertyDescriptor as ECEnumerablePropertyDescriptor;
            if (null != descriptor)
                foreach (IECPropertyValue first in descriptor)
                {
                    propertyValue = first;
                    break;
                }
            object info;
            FilePickerInfo pickerInfo = (null != propertyValue && null != propertyValue.Property && propertyValue.Property.Attributes.TryGetValue ("FilePickerInfo", out info) ? info as FilePickerInfo : null) ?? new FilePickerInfo ();
            string filter = null == pickerInfo.Filters ? string.Empty : string.Join ("|", pickerInfo.Filters);
            int filterIndex = pickerInfo.DefaultFilterIndex;
            GetFilterList (propertyValue, ref filter, ref filterIndex);
            using (FileDialog dialog = pickerInfo.SaveFile ? new SaveFileDialog() : new OpenFileDialog ())
            {
                dialog.Title = pickerInfo.Title;
                if (filter.IndexOf ('|') > 0)
                    dialog.Filter = filter;
                dialog.FilterIndex = filterIndex + 1;
                dialog.InitialDirectory = pickerInfo.DefaultDirectory;
                dialog.FileName = value as string;
                return DialogResult.OK == dialog.ShowDialog () ? dialog.FileName : value;
            }
        }
    }
}
