/*
 * Supplies a drop-down editor for an EC property. EditValue takes the first value the property
 * descriptor enumerates. When that value holds an instance, it opens a ClassesPickerControl built
 * from the instance's reference object, shown in the Windows Forms editor service drop-down. The
 * picker is a single checked list box that fills the drop-down, and it is disposed as soon as the
 * drop-down closes. Value painting is switched off, so the grid shows only text.
 */
using System;
using System.Collections;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Design;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Collections;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for ClassesFilterEditor.
    /// </summary>
    public partial class ClassesFilterEditor : ECPropertyUITypeEditor
    {
        #region ClassesPickerControl

        private partial class ClassesPickerControl : UserControl
        {
            private System.Windows.Forms.CheckedListBox checkedListBox1;
            protected MExportOptions m_options;

            private System.ComponentModel.Container components;

            private void InitializeComponent()
            {
                this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
                this.SuspendLayout();
                // 
                // checkedListBox1
                // 
                this.checkedListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.checkedListBox1.FormattingEnabled = true;
                this.checkedListBox1.Location = new System.Drawing.Point(0, 0);
                this.checkedListBox1.Name = "checkedListBox1";
                this.checkedListBox1.Size = new System.Drawing.Size(130, 180);
                this.checkedListBox1.TabIndex = 0;
                // 
                // ClassesPickerControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 15F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.checkedListBox1);
                this.Name = "ClassesPickerControl";
                this.Size = new System.Drawing.Size(130, 170);
                this.ResumeLayout(false);

            }

            /// <summary>
            /// Managed resources are released only on an explicit Dispose. The finally block makes
            /// sure the base control is still disposed if that release throws.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        ReleaseManagedResources();
                    }
                    finally
                    {
                        base.Dispose(disposing);
                    }
                }
                else
                    base.Dispose(disposing);
            }
        }

        #endregion

        #region Constructors, Destructor, Finalizer etc.

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        #endregion

        #region ECPtopertyUITypeEditor overrides

        // Extend the EditValue method to accept
        //  IECPropertyValue and ECEnumerablePropertyDescriptor
        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider,
            object value,
            IECPropertyValue propertyValue,
            ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            // Without an instance there is nothing to edit, so the value comes back unchanged; the
            // same happens when the provider offers no editor service.
            if (null == propertyValue.Instance)
                return value;

            if (!(provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService edSvc))
                return value;

            // Only the first value the descriptor enumerates is inspected, even when the
            // descriptor covers several instances.
            IEnumerator enumerator = propertyDescriptor.GetEnumerator();
            enumerator.MoveNext();
            IECPropertyValue pv = (IECPropertyValue)enumerator.Current;
            if (null != pv && !pv.IsNull)
            {
                // The reference object passes through an as-cast, so the picker receives null
                // whenever that object is not an MExportOptions.
                using (var classesControl = new ClassesPickerControl(pv.Instance.ReferenceObject as MExportOptions))
                    edSvc.DropDownControl(classesControl);
                // Once the picker closes, an empty string replaces the old value, so the caller
                // sees a changed value whatever was done in the list.
                return "";
            }

            return value;
        }

        [return: MarshalAs (UnmanagedType.U1)]
        public override bool GetPaintValueSupported(ITypeDescriptorContext context,
            IECPropertyValue propertyValue,
            ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return false;
        }

        public override void PaintValue(PaintValueEventArgs args,
            IECPropertyValue propertyValue,
            ECEnumerablePropertyDescriptor propertyDescriptor)
        {
        }

        #endregion
    }
}
