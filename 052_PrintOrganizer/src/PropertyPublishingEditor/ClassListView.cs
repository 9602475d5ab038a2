using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrintOrganizer.PropertyPublishingEditor
{
    /// <summary>
    /// This lists the selected classes to be published
    /// </summary>
    internal sealed class ClassListView
    {
        /// <summary>
        /// Holds the most recently constructed instance, so GetInstance returns whichever
        /// ClassListView was built last, or null before any.
        /// </summary>
        private static ClassListView s_this;

        private ListView m_listView;
        private PublishingForm m_parentForm;

        // this is used to indicate that programmatic updates of the ListView should not be handled in ItemCheck or ItemChecked
        private bool m_ignoreNotifications;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClassListView(ListView winformsListView, PublishingForm parentForm)
        {
            s_this = this;
            m_listView = winformsListView;
            m_parentForm = parentForm;
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Initializes event handlers etc.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Set focus to the ListView
        /// </summary>
        public void Focus()
        {
            m_listView.Focus();
        }

        /// <summary>
        /// Handle the MenuItemClicked event.
        /// </summary>
        public void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the OpenDocumentEvent.
        /// </summary>
        public void OpenDocumentEventHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the opening of new document.
        /// </summary>
        public void NewDocumentEventHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gets a reference to this instance of the class
        /// </summary>
        public static ClassListView GetInstance()
        {
            return s_this;
        }

        public ListView ListView { get { return m_listView; } } 

        /// <summary>
        /// Gets and sets whether to honor notifications from the control being monitored.
        /// </summary>
        public bool IgnoreNotifications
        {
            get { return m_ignoreNotifications; }
            set { m_ignoreNotifications = value; }
        }

        /// <summary>
        /// Populates the list view with the class data
        /// </summary>
        public void Populate()
        {
            PublishingDocument doc = m_parentForm.GetDocument();
            if (doc == null)
                return;

            // BeginUpdate suspends repainting until EndUpdate, so clearing and refilling the list
            // draws only once.
            m_listView.BeginUpdate();
            DeleteContents();

            // Adding checked items raises ItemChecked; without this flag each added item would
            // reset its class's property selections.
            IgnoreNotifications = true;

            List<SchemaClass> list = new List<SchemaClass>();
            
            // add current content
            foreach (SchemaClass schemaClass in doc.Classes)
                list.Add(schemaClass);	    		

            AddItemsToList(list);

            m_listView.EndUpdate();

            // Notifications resume only after EndUpdate, so the rebuild itself never reaches the
            // item handlers.
            IgnoreNotifications = false;

            // The list was just rebuilt with no selected items, so the property box ends up empty
            // until the user selects a class.
            PopulateListBox();
            m_parentForm.UpdateToolbarItems();
        }

        /// <summary>
        /// Populates the properties listbox with the matching properties
        /// </summary>
        public void PopulateListBox()
        {
            m_parentForm.PropertyListBox.PopulateList(GetSelectedClasses());
        }
        
        /// <summary>
        /// Returns all the selected classes
        /// </summary>
        /// <returns></returns>
        private List<SchemaClass> GetSelectedClasses()
        {
            List<SchemaClass> list = new List<SchemaClass>();

            // With no selection the result is an empty list, never null, so PopulateList always
            // receives a list.
            if (m_listView.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in m_listView.SelectedItems)
                    list.Add((SchemaClass)item.Tag);
            }

            return list;
        }

        /// <summary>
        /// Adds the classes to the list view control.
        /// </summary>
        /// <param name="classList">IN - A list containing the classes to add to the list control</param>
        private void AddItemsToList(List<SchemaClass> classList)
        {
            if (classList == null || classList.Count == 0)
                return;

            List<ListViewItem> itemsToAddList = new List<ListViewItem>();

            foreach (SchemaClass tpInfo in classList)
            {
                int imageIndex = 0;
                // A class with an empty display label falls back to its name;
                // OnListBoxItemCheckChanged looks items up by this same text, so both places must
                // compute it the same way.
                string labelDisplayed = !string.IsNullOrEmpty(tpInfo.DisplayLabel) ? tpInfo.DisplayLabel : tpInfo.Name;

                ListViewItem item = new ListViewItem(labelDisplayed, imageIndex);
                item.Tag = tpInfo;
                // A class shows as checked when at least one of its properties is selected, not
                // only when all of them are.
                item.Checked = tpInfo.IsSelected;

                itemsToAddList.Add(item);
            }
            
            // AddRange inserts everything in one call instead of one insertion per class.
            if (itemsToAddList.Count > 0)
                m_listView.Items.AddRange(itemsToAddList.ToArray());
        }

        /// <summary>
        /// Deletes list contents
        /// </summary>
        public void DeleteContents()
        {
            m_listView.Items.Clear();
        }

        /// <summary>
        /// Updates toolbar commands
        /// </summary>
        public bool OnUpdateCheckAll()
        {
            // Check All is enabled only while some item is still unchecked; an empty list gives 0
            // == 0 and disables it.
            if (m_listView.CheckedItems.Count == m_listView.Items.Count)
                return false;

            return true;
        }

        /// <summary>
        /// Updates toolbar commands
        /// </summary>
        public bool OnUpdateClearAll()
        {
            if (m_listView.CheckedItems.Count > 0)
                return true;

            return false;
        }

        public void ItemSelectionChangedEvent(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (m_ignoreNotifications)
                return;

            PopulateListBox();
        }
       
        public void AfterSelectAll()
        {
            PopulateListBox();
        }

        /// <summary>
        /// Check all button on the right
        /// </summary>
        public void CheckAllButtonEvent(object sender, EventArgs e)
        {
            // The flag stops ItemCheckedEvent from refreshing the property box once per item; it
            // is refreshed once at the end.
            m_ignoreNotifications = true;
            foreach (ListViewItem item in m_listView.Items)
            {
                item.Checked = true;
                SchemaClass schemaClass = (SchemaClass)item.Tag;
                schemaClass.SelectAllProperties(true);
            }

            m_ignoreNotifications = false;
            PopulateListBox();
        }

        /// <summary>
        /// Clears all classes and their properties
        /// </summary>
        public void ClearAllButtonEvent(object sender, EventArgs e)
        {
            // Same pattern as Check All: per-item notifications are suppressed and the property
            // box is refreshed once afterwards.
            m_ignoreNotifications = true;
            foreach (ListViewItem item in m_listView.Items)
            {
                item.Checked = false;
                SchemaClass schemaClass = (SchemaClass)item.Tag;
                schemaClass.SelectAllProperties(false);
            }

            m_ignoreNotifications = false;
            PopulateListBox();
        }

        /// <summary>
        /// ItemCheck event handler
        /// </summary>
        public void ItemCheckEvent(object sender, ItemCheckEventArgs e)
        {
        }

        /// <summary>
        /// ItemChecked event handler
        /// </summary>
        public void ItemCheckedEvent(object sender, ItemCheckedEventArgs e)
        {
            // Programmatic check changes made while the flag is set must not push selections back
            // into the properties.
            if (m_ignoreNotifications)
                return;

            // mark all properties for the given class
            SchemaClass schemaClass = (SchemaClass)e.Item.Tag;
            // Checking a class selects all of its properties, and unchecking clears them all, so a
            // partial selection is lost.
            schemaClass.SelectAllProperties(e.Item.Checked);

            PopulateListBox();
        }

        /// <summary>
        /// Handles OnListBoxItemCheckChanged event from PropertyListBox.  Synchronizes all the
        /// members of a particular class.  This is very similar to ItemCheckedEvent, but the checkmark
        /// is generated by a different control
        /// </summary>
        /// <param name="listBoxItem">Item from the PropertyListBox</param>
        public void OnListBoxItemCheckChanged(PropertyListBoxItem listBoxItem)
        {
            if (listBoxItem == null)
                return;

            // Only the check mark is synced to the model here; the flag keeps ItemCheckedEvent
            // from overwriting the property selections just made.
            m_ignoreNotifications = true;
            foreach (ClassProperty property in listBoxItem.Properties)
            {
                SchemaClass schemaClass = property.SchemaClass;

                string labelDisplayed = !string.IsNullOrEmpty(schemaClass.DisplayLabel) ? schemaClass.DisplayLabel : schemaClass.Name;
                // Matches by visible text, so when two classes share a label only the first
                // matching item is updated.
                ListViewItem item = null;
                foreach (ListViewItem candidate in m_listView.Items)
                {
                    if (string.Equals(candidate.Text, labelDisplayed, StringComparison.Ordinal))
                    {
                        item = candidate;
                        break;
                    }
                }
                if (item != null)
                    item.Checked = schemaClass.IsSelected;
            }

            m_ignoreNotifications = false;
        }

        private delegate void PopulatListBoxDelegate();
    }
}
