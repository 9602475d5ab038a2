using System;
using System.Collections;
using System.ComponentModel;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.UI.Controls.WinForms;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    /// <summary>
    /// Provides an ECPropertyPane editor that can be used to display a dropdown list of valid levels for a model reference.
    /// </summary>
    public class LevelEditor : ECPropertyUITypeEditor
    {
        /// <summary>
        /// Kept so the list's MouseUp and Enter handlers, which run while DropDownControl blocks,
        /// can close the drop-down that EditValue opened.
        /// </summary>
        System.Windows.Forms.Design.IWindowsFormsEditorService m_edSvc;

        /// <summary>
        /// Holds the chosen level number across the modal drop-down. Int32.MaxValue stands for the
        /// filter entry and Int32.MaxValue - 1 for the separator or "no selection", so neither is
        /// ever written back as a level.
        /// </summary>
        int m_selectedLevel;

        /// <summary>
        /// Designers can override this method to specify whether an ECPropertyUITypeEditor supports painting value representations.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <param name="propertyValue">The property value that the type converter is applied to.</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property</param>
        /// <returns>true if painting is supported and false otherwise</returns>
        public override Boolean GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return false;
        }
        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <param name="args">The PaintValueEventArgs containing the Graphics interface to paint with and a rectangle relative to which to paint.</param>
        /// <param name="propertyValue">The property value that the type converter is applied to.</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property</param>
        public override void PaintValue(System.Drawing.Design.PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            // do nothing
        }
        /// <summary>
        /// Pairs a level's display name with its number so one sorted list can feed both the
        /// drop-down and the name-to-number lookup in LevelTypeConverter.
        /// </summary>
        internal class LevelHolder
        {
            string m_levelName;
            int m_levelId;

            public LevelHolder(String name, int levelId)
            {
                m_levelName = name;
                m_levelId = levelId;
            }

            public String Name
            {
                get { return m_levelName;}
            }
            public int Number
            {
                get { return m_levelId; }
            }
        }
        /// <summary>
        /// Orders LevelHolder entries by name without regard to case. Any item that is not a
        /// LevelHolder sorts before the rest.
        /// </summary>
        private class LevelArraySorter : IComparer
        {
            CaseInsensitiveComparer m_caseInsensitiveComparer;

            public LevelArraySorter()
            {
                m_caseInsensitiveComparer = new CaseInsensitiveComparer();
            }

            public int Compare(Object obj1, Object obj2)
            {
                LevelHolder lvlHolder1 = obj1 as LevelHolder;
                LevelHolder lvlHolder2 = obj2 as LevelHolder;
                // When both arguments are not LevelHolder this still returns -1 rather than 0, so
                // such items are not treated as equal.
                if (null == lvlHolder1)
                    return -1;
                if (null  == lvlHolder2)
                    return 1;

                return m_caseInsensitiveComparer.Compare(lvlHolder1.Name, lvlHolder2.Name);
            }
        }

        /// <summary>
        /// Builds an unsorted list of every level in the model. When useFilter is true, the
        /// enumerator applies the active level filter; the editor passes true, while the converter
        /// passes false so that it can find any level by name.
        /// </summary>
        internal static ArrayList GetLevelArray(ModelReference modelRef, bool useFilter)
        {
            LevelEnumerator enumerator = new LevelEnumerator(modelRef, true, useFilter);
            ArrayList levelList = new ArrayList();

            while (enumerator.MoveNext())
            {
                Level level = enumerator.Current;
                LevelID levelId = level.Number;

                levelList.Add(new LevelHolder(level.DisplayName, (int)levelId));
            }

            // The enumerator is disposed only on the normal path, so an exception thrown during
            // the loop leaves it undisposed.
            enumerator.Dispose();

            return levelList;
        }


        /// <summary>
        /// This method wraps a ListBox and displays it as a dropdown list asking for a level selection.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <param name="provider">IServiceProvider this editor can use to obtain services</param>
        /// <param name="value">Initial value of the object being edited.</param>
        /// <param name="propertyValue">The property value that the type converter is applied to.</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property</param>
        /// <returns>The new value of the edited object.</returns>
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECInstance instance;
            if ((instance = propertyValue.Instance) != null)
            {
                Element element;
                System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

                if (edSvc != null)
                {
                    // Any value that is not an int, null included, starts with no row selected,
                    // because the separator's number matches no selectable item.
                    if (value is int)
                    {
                        m_selectedLevel = (int)value;
                    }
                    else
                    {
                        m_selectedLevel = Int32.MaxValue - 1;
                    }
                    ModelReference modelRef;

                    // Levels come from the model of the instance's element when there is one, and
                    // otherwise from the active model. LevelTypeConverter resolves the model the
                    // same way, so names and numbers stay consistent.
                    if (null != (element = instance.ReferenceObject as Element))
                    {
                        modelRef = element.GetModelReference();
                    }
                    else
                    {
                        modelRef = ModelReference.Active;
                    }

                    ArrayList levelArray = GetLevelArray(modelRef, true);

                    // Sort before inserting the two fixed rows, so that the filter row and the
                    // separator always stay at the top.
                    levelArray.Sort(new LevelArraySorter());
                    // The first row shows the active filter string. Its number, Int32.MaxValue,
                    // marks "recall filter" rather than a level.
                    levelArray.Insert(0, new LevelHolder(modelRef.ActiveLevelFilterString, Int32.MaxValue));
                    levelArray.Insert(1, new LevelHolder("-", Int32.MaxValue-1));

                    EnterKeyImageListBox listBox = new EnterKeyImageListBox();

                    foreach (LevelHolder level in levelArray)
                    {
                        // Rows are matched by the name "-", so a real level named "-" would also
                        // appear as a separator.
                        if ("-" == level.Name)
                        {
                            SeparatorListBoxItem separator = new SeparatorListBoxItem();
                            listBox.Items.Add(separator);
                            continue;
                        }

                        ImageListBoxItem item = new ImageListBoxItem( level.Name );
                        item.UserData = level;
                        item.Indent = false;
                        listBox.Items.Add(item);
                        // This compares against each fixed row's number too, so an incoming value
                        // of Int32.MaxValue selects the filter row.
                        if (m_selectedLevel == level.Number)
                        {
                            listBox.SelectedItem = item;
                        }
                    }

                    listBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpInList);
                    listBox.EnterPressed += new EventHandler(this.OnEnterPressedInList);

                    // About 15 pixels per row, capped at 200. For example, 10 levels plus the 2
                    // fixed rows gives 180, while 20 levels gives 200.
                    int height = 15 * levelArray.Count;
                    if (height > 200) height = 200;
                    listBox.Height = height;

                    m_edSvc = edSvc;
                    // This blocks until a handler calls CloseDropDown or the user dismisses the
                    // drop-down. m_selectedLevel is read only after it returns.
                    edSvc.DropDownControl(listBox);

                    // Only a real level number replaces the value. Choosing the filter row keeps
                    // the old value and runs the filter-recall key-in instead.
                    if (m_selectedLevel != Int32.MaxValue && m_selectedLevel != Int32.MaxValue-1)
                    {
                        value = m_selectedLevel;
                    }
                    else if (m_selectedLevel == Int32.MaxValue)
                    {
                        Bentley.Internal.MicroStation.Session.Instance.Keyin("mdl keyin lvlmangr levelmanager filter recall");
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// This method returns the UITypeEditorEditStyle.DropDown value as the edit style that the method supports.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <returns>The UITypeEditorEditStyle value that indicates the style of editor that EditValue() method uses.</returns>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }

        private void ProcessSelectedListItem(System.Windows.Forms.ListBox listBox)
        {
            ImageListBoxItem selectedItem;
            if (null != (selectedItem = listBox.SelectedItem as ImageListBoxItem))
            {
                LevelHolder level;
                // The filter row still carries a LevelHolder, so selecting it stores
                // Int32.MaxValue. The separator has no UserData, so selecting it leaves
                // m_selectedLevel unchanged.
                if (null != (level = selectedItem.UserData as LevelHolder))
                {
                    System.Diagnostics.Debug.Assert(Int32.MaxValue - 1 != level.Number);    // holder for the separator

                    m_selectedLevel = level.Number;
                }
                // Closing happens only when the selected row is an ImageListBoxItem, so clicking a
                // separator keeps the list open.
                m_edSvc.CloseDropDown();
            }
        }
        private void OnMouseUpInList(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ProcessSelectedListItem(sender as System.Windows.Forms.ListBox);
        }

        private void OnEnterPressedInList(Object sender, System.EventArgs e)
        {
            ProcessSelectedListItem(sender as System.Windows.Forms.ListBox);
        }
    }
}
