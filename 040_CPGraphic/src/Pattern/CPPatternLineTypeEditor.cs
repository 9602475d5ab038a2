/*
 * Provides a property-grid drop-down for choosing a line pattern. EditValue reads the current
 * pattern from the edited property and lists every pattern of that pattern's drawing in a ListBox
 * that shows Name. It preselects the entry whose Guid matches the incoming value and shows the
 * list through the editor service. A selection change closes the drop-down, and the selected
 * pattern is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CPGraphic.Pattern;
using System.Windows.Forms;

namespace CPGraphic.Pattern
{
    public class CPPatternLineTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Kept as a field because the selection handler needs it to close the drop-down.
        /// </summary>
        private IWindowsFormsEditorService _editorService;
        private List<CPPatternLine> patterns;

        public CPPatternLineTypeEditor()
        { 
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // The pattern list is fetched from the edited value's drawing on every edit.
            {
                CPPatternLine pattern = (CPPatternLine)context.PropertyDescriptor.GetValue(context.Instance);

                // A null current pattern gives an empty list, so there is nothing to pick and the
                // incoming value is returned.
                patterns = pattern != null ? pattern.DrawingSettings.PatternCollection.GetPatternList() : new List<CPPatternLine>();
            }

            ListBox listBox = new ListBox();
            listBox.SelectionMode = SelectionMode.One;
            listBox.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);
            listBox.DisplayMember = "Name";
            listBox.ValueMember = "Guid";

            foreach (CPPatternLine pattern in patterns)
            {
                int index = listBox.Items.Add(pattern);

                if (value != null)
                {
                    // Matching by Guid finds the current pattern even when value is a different
                    // instance from the one in the list.
                    if (pattern.Guid == ((CPPatternLine)value).Guid)
                    {
                        listBox.SelectedIndex = index;
                    }
                }
            }

            // DropDownControl blocks until the drop-down is closed, either by the selection
            // handler or by the user dismissing it.
            _editorService.DropDownControl(listBox);

            if (listBox.SelectedItem == null) // no selection, return the passed-in value as is
            {
                return value;
            }

            return listBox.SelectedItem;
        }

        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }
}
