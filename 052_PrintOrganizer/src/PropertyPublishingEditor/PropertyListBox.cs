using System;
using System.Collections.Generic;

using System.Windows.Forms;

using PrintOrganizer.PropertyPublishingEditor;

namespace PrintOrganizer.PropertyPublishingEditor
    {
    /// <summary>
    /// Class used to hold both the string to be shown as well as the list of underlying items.
    /// </summary>
    internal sealed class PropertyListBoxItem
        {
        private string m_name;
        private List<ClassProperty> m_properties;

        public PropertyListBoxItem()
            {
            m_name = "PropertyListBoxItem";
            m_properties = new List<ClassProperty>();
            }

        public PropertyListBoxItem(string name)
            {
            m_name = name;
            m_properties = new List<ClassProperty>();
            }

        /// <summary>
        /// The list is stored as given, not copied.
        /// </summary>
        public PropertyListBoxItem(string name, List<ClassProperty> properties)
            {
            m_name = name;
            m_properties = properties;
            }

        /// <summary>
        /// The CheckedListBox shows this text for the item.
        /// </summary>
        public override string ToString()
            {
            return m_name;
            }

        /// <summary>
        /// Gets the name of this instance
        /// </summary>
        public string Name
            {
            get { return m_name; }
            }

        /// <summary>
        /// Gets the list of associated ClassProperty items
        /// </summary>
        public List<ClassProperty> Properties
            {
            get { return m_properties; }
            }

        }

    /// <summary>
    /// This class encapsulates CheckedListBox and CheckedListBox related methods
    /// and event handlers.
    /// </summary>
    internal sealed class PropertyListBox
        {
        /// <summary>
        /// Holds the most recently constructed instance. GetInstance returns null until one exists.
        /// </summary>
        private static PropertyListBox s_this;
        private System.Windows.Forms.CheckedListBox m_listBox;

        private PublishingForm m_parentForm;
        private bool m_ignoreNotifications;

        // Indicates whether we are in multi-select edit mode
        private bool m_inMultiEditMode;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="winformsCheckedListBox"></param>
        /// <param name="parentForm"></param>
        public PropertyListBox(System.Windows.Forms.CheckedListBox winformsCheckedListBox, PublishingForm parentForm)
            {
            s_this = this;
            m_listBox = winformsCheckedListBox;
            m_parentForm = parentForm;
            m_inMultiEditMode = false;
            m_ignoreNotifications = false;
            }

        public void Initialize()
            {
            }

        /// <summary>
        /// Set the focus to the underlying list box control.
        /// </summary>
        public void Focus()
            {
            m_listBox.Focus();
            }

        #region Event Handlers

        public void MenuItemClickedEventHandler(System.Object sender, System.EventArgs e)
            {
            
            }

        public void OpenDocumentEventHandler(System.Object sender, System.EventArgs e)
            {

            }

        public void NewDocumentEventHandler(System.Object sender, System.EventArgs e)
            {
            
            }
        #endregion

        /// <summary>
        /// Returns the most recently constructed instance of this class, held in
        /// the s_this variable.
        /// </summary>
        /// <returns></returns>
        public static PropertyListBox GetInstance()
            {
            return s_this;
            }

        /// <summary>
        /// Gets the CheckedListBox winformsCheckedListBox referenced by this class
        /// </summary>
        public CheckedListBox ListBox
            {
            get { return m_listBox; }
            }

        /// <summary>
        /// Used to determine whether code changes in this class or a derived class
        /// are resulting in changes to the state of the underlying CheckedListBox (i.e.
        /// the winformsCheckedListBox variable encapsulated in this class).  We mainly
        /// need this when changes to the winformsCheckedListBox are initiated by this
        /// class and we don't want the CheckedListBox event handler (e.g. check change)
        /// for this class to be called as a consequence.
        /// </summary>
        public bool IgnoreNotifications
            {
            get { return m_ignoreNotifications; }
            set { m_ignoreNotifications = value; }
            }

        /// <summary>
        /// Check All stays enabled in multi-edit mode, where boxes may be indeterminate. Otherwise
        /// it is disabled once every item is checked, including when the list is empty.
        /// </summary>
        public bool OnUpdateCheckAll()
            {
            if (m_inMultiEditMode)
                return true;

            if (m_listBox.CheckedItems.Count == m_listBox.Items.Count)
                return false;

            return true;
            }

        public bool OnUpdateClearAll()
            {
            if (m_inMultiEditMode)
                return true;

            // Clear All is disabled when nothing is checked.
            if (m_listBox.CheckedItems.Count <= 0)
                return false;

            return true;
            }

        /// <summary>
        /// Currently, this method is identical to OnUpdateItemMoveUp()
        /// </summary>
        /// <returns></returns>
        public bool OnUpdateItemMoveToTop()
            {
            return OnUpdateItemMoveUp();
            }

        public bool OnUpdateItemMoveUp()
            {
            // Reordering is disabled in multi-edit mode and when nothing is selected.
            if (m_inMultiEditMode)
                return false;

            if (m_listBox.SelectedItems.Count > 0)
                {
                // If the selected item is the first item in the CheckedListBox,
                // Enable = false Else, Enable = true
                if (m_listBox.SelectedIndex != 0)
                    return true;
                else
                    return false;
                }

            return false;
            }

        public bool OnUpdateItemMoveDown()
            {
            if (m_inMultiEditMode)
                return false;

            if (m_listBox.SelectedItems.Count > 0)
                {
                // If the selected item is the last item in the ListView,
                // return false; Else, enable = true

                if (m_listBox.SelectedIndex != (m_listBox.Items.Count - 1))
                    return true;
                else
                    return false;
                }

            return false;
            }

        /// <summary>
        /// Currently, this method is identical to OnUpdateItemMoveDown
        /// </summary>
        /// <returns></returns>
        public bool OnUpdateItemMoveToBottom()
            {
            return OnUpdateItemMoveDown();
            }

        /// <summary>
        /// Populates the underlying list box with the supplied list contents.
        /// </summary>
        /// <param name="classes"></param>
        public void PopulateList(List<SchemaClass> classes)
            {      
            // While notifications are ignored the list is left untouched, so a repopulate during
            // the add or check-all loops does nothing.
            if (m_ignoreNotifications)
                return;

            m_listBox.BeginUpdate();

            // The list is cleared even for null or empty classes. m_inMultiEditMode is then left
            // unchanged.
            DeleteContents();

            if (classes != null && classes.Count > 0)
                {
                List<PropertyListBoxItem> itemList = CreateItemList(classes);

                AddItemsToList(itemList);

                // With more than one class, each row stands for one property shared by several
                // classes.
                if (classes.Count > 1)
                    m_inMultiEditMode = true;
                else
                    m_inMultiEditMode = false;
                }

            m_listBox.EndUpdate();

            // The toolbar is updated after EndUpdate so its states reflect the new contents.
            m_parentForm.UpdateToolbarItems();
            }

        /// <summary>
        /// Keeps a property of the first class only if every other class has one with the same
        /// name, ignoring case under the current culture. For classes A {Name, Size} and B {name,
        /// Color}, one item results, holding A.Name then B.name. Items follow the order of the
        /// first class.
        /// </summary>
        public List<PropertyListBoxItem> CreateItemList(List<SchemaClass> classes)
            {
            List<PropertyListBoxItem> commonPropertyList = new List<PropertyListBoxItem>();

            if (classes == null || classes.Count <= 0)
                {
                return commonPropertyList;
                }

            List<ClassProperty> propertyList = classes[0].Properties;

            foreach (ClassProperty property in propertyList)
                {
                // Starts at 1 to count the first class.
                int commonPropertyCount = 1;
                List<ClassProperty> commonProperties = new List<ClassProperty>();

                // Loop through rest of the classes and see which properties are in common
                for (int classCtr = 1; classCtr < classes.Count; classCtr++)
                    {
                    List<ClassProperty> propertyList2 = classes[classCtr].Properties;

                    foreach (ClassProperty property2 in propertyList2)
                        {
                        if (string.Compare(property.Name, property2.Name, true) == 0)
                            {
                            // Increment match counter and add the common
                            // property to list;
                            commonPropertyCount++;
                            commonProperties.Add(property2);
                            // Only the first match in each class is taken.
                            break;
                            }
                        }
                    }

                // If we have a match for the property listed in the
                // first list with all the rest of the lists, add it to the
                // common list, else, discard the property
                if (commonPropertyCount == classes.Count)
                    {
                    // The first class's property goes first, so Properties follows the order of
                    // the classes.
                    commonProperties.Insert(0, property);

                    // The display label is used unless it is null or empty.
                    string name = !String.IsNullOrEmpty(property.DisplayLabel) ?
                        property.DisplayLabel : property.Name;

                    PropertyListBoxItem anItem = new PropertyListBoxItem(name,
                        commonProperties);

                    commonPropertyList.Add(anItem);

                    }
                }

            return commonPropertyList;
            }

        /// <summary>
        /// Add a collection of items to a list, preselecting the items selected
        /// in the collection
        /// </summary>
        /// <param name="itemList"></param>
        private void AddItemsToList(List<PropertyListBoxItem> itemList)
            {
            if (itemList == null || itemList.Count == 0)
                return;
            
            // Adding an item with a check state raises ItemCheck. The flag stops ItemCheckEvent
            // from writing that state back into the properties.
            m_ignoreNotifications = true;

            foreach (PropertyListBoxItem anItem in itemList)
                {
                // Rows with no properties are skipped.
                if (anItem.Properties.Count > 0)
                    {
                    CheckState cs = CheckState.Checked;

                    if (anItem.Properties.Count > 1)
                        {
                        // A row spanning several classes shows Indeterminate whatever their
                        // IsSelected values are.
                        cs = CheckState.Indeterminate;
                        }
                    else
                        {
                        cs = (anItem.Properties[0].IsSelected ? CheckState.Checked : CheckState.Unchecked);
                        }

                    m_listBox.Items.Add(anItem, cs);
                    }
                }

            m_ignoreNotifications = false;
            }

        /// <summary>
        /// Removes all items from the underlying CheckedListBox.
        /// </summary>
        public void DeleteContents()
            {
            m_listBox.Items.Clear();
            }

        /// <summary>
        /// Select all checkboxes in the CheckedListBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CheckAllButtonEvent(System.Object sender, System.EventArgs e)
            {
            // Check state and properties are set here directly, so ItemCheckEvent must not run as
            // well. In multi-edit mode only the boxes change; the properties are not updated and
            // the parent is not notified.
            m_ignoreNotifications = true;

            for (int i = 0; i < m_listBox.Items.Count; i++)
                { 
                m_listBox.SetItemChecked(i, true);

                if (!m_inMultiEditMode)
                    {
                    PropertyListBoxItem anItem = (PropertyListBoxItem)m_listBox.Items[i];

                    foreach (ClassProperty classProperty in anItem.Properties)
                        {
                        classProperty.IsSelected = true;
                        }

                    m_parentForm.ClassListView.OnListBoxItemCheckChanged(anItem);
                    }
                }

            m_ignoreNotifications = false;
            }

        /// <summary>
        /// Unselect all check boxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClearAllButtonEvent(System.Object sender, System.EventArgs e)
            {
            // Same pattern as CheckAllButtonEvent, clearing instead of setting.
            m_ignoreNotifications = true;

            for (int i = 0; i < m_listBox.Items.Count; i++)
                {
                m_listBox.SetItemChecked(i, false);
                
                if (!m_inMultiEditMode)
                    {
                    PropertyListBoxItem anItem = (PropertyListBoxItem)m_listBox.Items[i];

                    foreach (ClassProperty classProperty in anItem.Properties)
                        {
                        classProperty.IsSelected = false;
                        }

                    m_parentForm.ClassListView.OnListBoxItemCheckChanged(anItem);
                    }
                }

            m_ignoreNotifications = false;
            }

        /// <summary>
        /// Set the selected state of the corresponding item in the underlying item list.  Also,
        /// notify its parent class of the change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ItemCheckEvent(System.Object sender, System.Windows.Forms.ItemCheckEventArgs e)
            {
            // If currently setting the item check state via the
            // AddItemsToList() method, do not process the item check event
            if (m_ignoreNotifications)
                return;

            // ItemCheck fires before the state changes, so the new state comes from e.NewValue,
            // not from the list.
            PropertyListBoxItem anItem = (PropertyListBoxItem)m_listBox.Items[e.Index];

            foreach (ClassProperty classProperty in anItem.Properties)
                {
                // Only Checked counts as selected; Indeterminate clears the properties. In
                // multi-edit mode one click sets the property in every class the row spans.
                classProperty.IsSelected = (e.NewValue == CheckState.Checked) ? true : false;
                }

            m_parentForm.ClassListView.OnListBoxItemCheckChanged(anItem);
            }
        }
    }
