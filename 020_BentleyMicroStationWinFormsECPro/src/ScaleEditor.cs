using System;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;


namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// Type editor for Scale based Scale properties on an instance
    /// </summary>
    [TypeEditor(typeof(object), typeof(ECPropertyUITypeMapping<ScaleEditor>))]
    public class ScaleEditor : ECPropertyUITypeEditor
        {
        /// <summary>
        /// Kept so the list handlers can close the drop-down, because they only receive the list
        /// box. It is set on each EditValue call just before the drop-down opens.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService   m_edSvc; //Reference to WindowsFormsEditorService
        /// <summary>
        /// This is the working copy the list handlers write into, and EditValue returns it. Later
        /// calls reuse it instead of creating a new one.
        /// </summary>
        private Internal.MicroStation.Scale             m_selectedScale;

        /// <summary>
        /// Determines if the editor supports the painting of values.
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information</paramref> 
        /// <param name="propertyValue"></param>
        /// <param name="propertyDescriptor"></param>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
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
        /// Pairs a scale's display name with its value so each list item can carry both in
        /// UserData. A name of "-" marks a separator row rather than a real scale.
        /// </summary>
        internal class ScaleHolder
            {
            string              m_scaleName;
            double              m_scaleValue;

            public ScaleHolder (string name, double scale)
                {
                m_scaleName = name;
                m_scaleValue = scale;
                }
            public string Name
                {
                get { return m_scaleName; }
                }
            public double Value
                { 
                get { return m_scaleValue; }
                }
            }

        /// <summary>
        /// Builds a fresh list on every call, in the order the enumerator yields the scales.
        /// EditValue then inserts the custom entry in front, which shifts these indices.
        /// </summary>
        internal static System.Collections.ArrayList GetScaleArray()
            {
            // For each of the scales available in the complete list of scales, add a "ScaleHolder" showing a custom scale value to the array.
            Internal.MicroStation.ScaleEnumerator scaleEnum = new Internal.MicroStation.ScaleEnumerator();

            // Initialize the ArrayList that will be more suitable for loading into the ListBox: listboxes don't work with arrays.
            System.Collections.ArrayList scaleArray = new System.Collections.ArrayList();

            while (scaleEnum.MoveNext())
                {
                Internal.MicroStation.Scale scale = scaleEnum.Current;
                // Only the name and value are copied, so the list holds no reference to the
                // enumerator's scale objects.
                scaleArray.Add(new ScaleHolder(scale.DisplayName, scale.Value));
                }

            // The enumerator is released only after it has been fully walked. If MoveNext or Add
            // throws, this line is skipped.
            scaleEnum.Dispose();

            return scaleArray;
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
            // Values with no owning instance get no drop-down, and the incoming value is returned
            // unchanged.
            if (null == propertyValue.Instance) // MVV-1366, don't present UI when value is in an array
                return value;

            // Attempt to get an WindowsFormsEditorService so we can display
            // a UI in drop-down fashion.
            System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            // Without the editor service there is nowhere to show the list, so the value is left
            // as it came in.
            if (edSvc == null)
                return value;

            Internal.MicroStation.Scale scale = propertyValue.NativeValue as Internal.MicroStation.Scale;
            if (null != scale)
                {
                string name = scale.DisplayName;
                double scaleValue = scale.Value;

                // The first edit creates the working scale. Later edits overwrite its name and
                // value, so the list handlers always see the scale currently being edited.
                if (null == m_selectedScale)
                    m_selectedScale = new Internal.MicroStation.Scale(name, ref scaleValue);
                else // Don't use Set() as it will adjust the designation to custom based on the name
                    {
                    m_selectedScale.DisplayName = name;
                    m_selectedScale.Value = scaleValue;
                    }
                }
            else
                {
                // A native value that is not a scale returns null rather than the original value.
                return null;
                }

            System.Collections.ArrayList scaleArray = GetScaleArray();

            Bentley.UI.Controls.WinForms.EnterKeyImageListBox scaleList = new Bentley.UI.Controls.WinForms.EnterKeyImageListBox();

            //Determine index of currently selected scale in scaleList
            int listSelectedItemIndex = 0;

            // now check if our scale is already in our list
            bool found = false;
            // The index counts every entry before the match, so it lines up one-to-one with the
            // list items added below. For example, a match on the fourth scale gives index 3.
            foreach (ScaleHolder holder in scaleArray)
                {
                // A match needs both the name and the value to be equal. A known name carrying a
                // changed value therefore falls through to the custom entry.
                if ((holder.Name != "-") && (m_selectedScale.DisplayName == holder.Name)
                    && (m_selectedScale.Value == holder.Value)) // this is the one
                    {
                    found = true;
                    break;
                    }
                ++listSelectedItemIndex;
                }

            // When nothing matches, a "Custom <value>" entry goes at index 0 and a separator at
            // index 1. Every stock scale moves down by two, and the custom entry becomes the
            // selection.
            if (false == found)
                {
                // We're forcing a change to a custom scale
                listSelectedItemIndex = 0; // Now the Custom designator...
                scaleArray.Insert(listSelectedItemIndex = 0, new ScaleHolder(Localization.GetLocalizedString("Custom") + " " + m_selectedScale.Value.ToString(), m_selectedScale.Value));

                // We add a special Separator for the Custom designator...
                scaleArray.Insert (1, new ScaleHolder ("-", -1.0));
                }

            //Populate list
            foreach (ScaleHolder holder in scaleArray)
                {
                // "-" entries become non-selectable separators. The order of the list items still
                // matches the order of scaleArray.
                if (holder.Name == "-")
                    {
                    Bentley.UI.Controls.WinForms.SeparatorListBoxItem separatorItem = new Bentley.UI.Controls.WinForms.SeparatorListBoxItem();

                    scaleList.Items.Add(separatorItem);
                    }
                else
                    {
                    Bentley.UI.Controls.WinForms.ImageListBoxItem newListItem = new Bentley.UI.Controls.WinForms.ImageListBoxItem(holder.Name);
                    ;
                    // The handlers read the chosen scale back from UserData, so every selectable
                    // item must carry its ScaleHolder.
                    newListItem.UserData = holder;
                    newListItem.Indent = false;

                    scaleList.Items.Add(newListItem);
                    }
                }

            // This relies on listSelectedItemIndex indexing Items in the same order as scaleArray.
            // Filtering entries during population would break that.
            scaleList.SelectedItem = scaleList.Items[listSelectedItemIndex];
            scaleList.MouseUp += (this.OnMouseUpInList);
            scaleList.EnterPressed += (this.OnEnterPressedInList);

            // Determine height of the selection list based on the number of items to be included unless it becomes WAY too large...
            int maxScaleListHeight = 15 * scaleList.Items.Count;
            // Each row is given 15 pixels, capped at 200. For example, 10 items give 150 and 20
            // items are capped at 200.
            if (maxScaleListHeight > 200)
                maxScaleListHeight = 200;

            scaleList.Height = maxScaleListHeight;
            
            // Stored before DropDownControl because that call blocks until CloseDropDown. The
            // handlers run during the block and need the service.
            m_edSvc = edSvc;
            edSvc.DropDownControl(scaleList);

            // Whatever the handlers wrote during the drop-down is returned. If the user dismisses
            // the list without choosing, the scale set up above is returned.
            value = m_selectedScale;

            return value;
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

        /// <summary>
        /// Separators are not ImageListBoxItem, so clicking one neither changes the scale nor
        /// closes the list.
        /// </summary>
        private void ProcessSelectedListItem(System.Windows.Forms.ListBox listBox)
            {
            if (null != (listBox.SelectedItem as Bentley.UI.Controls.WinForms.ImageListBoxItem))
                {
                Bentley.UI.Controls.WinForms.ImageListBoxItem newListItem = (Bentley.UI.Controls.WinForms.ImageListBoxItem)listBox.SelectedItem;
                ScaleHolder scale = newListItem.UserData as ScaleHolder;
                if (null != scale)
                    {
                    // The scale is updated in place by name and value, the same way as in
                    // EditValue.
                    m_selectedScale.DisplayName = scale.Name;
                    m_selectedScale.Value = scale.Value;
                    }
                m_edSvc.CloseDropDown();
                }
            }
        /// <summary>
        /// Mouse-up and Enter share one path, so both commit the highlighted item.
        /// </summary>
        private void OnMouseUpInList(object sender, System.Windows.Forms.MouseEventArgs e)
            {
            ProcessSelectedListItem(sender as System.Windows.Forms.ListBox);
            }

        private void OnEnterPressedInList(object sender, System.EventArgs e)
            {
            ProcessSelectedListItem(sender as System.Windows.Forms.ListBox);
            }
        }
    }
