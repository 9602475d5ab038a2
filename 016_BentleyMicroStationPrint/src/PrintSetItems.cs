/*
 * Holds the ordered children of a print set folder and raises insert and remove callbacks around
 * changes. The owning Folder subscribes to these callbacks. On insert it sets the item's parent.
 * On remove it clears a child folder's items, recursively, or closes a print definition. Most
 * changes mark the owning folder modified. Folder also copies a whole subtree, with fresh handlers
 * bound to the copy. It counts print definitions for the PrintDefCount and PrintDefCountR
 * properties, reporting 0 when any of them is an IQueryPrintDefinition. Deriving from
 * MarshalByRefObject lets the collection be used by reference across application domains.
 */
using System;
using System.Collections.Generic;


namespace Bentley.MicroStation.Print
    {
    internal sealed class PrintSetItems : MarshalByRefObject, IPrintSetItems
        {
        public delegate void OnInsertItemDelegate (PrintSetItems list, IPrintSetItem item);
        public delegate void OnRemoveItemDelegate (PrintSetItems list, IPrintSetItem item);

        #region Data
        /// <summary>
        /// Backing list; its order is the order that enumeration, indexing and sorting expose.
        /// </summary>
        private List<IPrintSetItem> m_items;
        /// <summary>
        /// Owning folder, marked modified after changes. Insert reads m_folder.PrintSet without a
        /// null check, so any list that receives inserts needs a folder.
        /// </summary>
        private Folder m_folder;
        #endregion

        #region Public Events
        public event OnInsertItemDelegate OnInsertItem;
        public event OnRemoveItemDelegate OnRemoveItem;
        #endregion

        #region Public Constructors
        public PrintSetItems (Folder folder)
            {
            m_items = new List<IPrintSetItem>();
            m_folder = folder;
            }

        public PrintSetItems (PrintSetItems source, Folder newFolder, bool generateUniqueKey)
            {
            m_items = new List<IPrintSetItem>(source.m_items.Count);
            m_folder = newFolder;

            // The copied handlers still target the source folder's methods; Folder.Copy removes
            // them and attaches the copy's own.
            this.OnInsertItem = source.OnInsertItem;
            this.OnRemoveItem = source.OnRemoveItem;

            foreach (IPrintSetItem item in source.m_items)
                {
                //Make a copy and add it to the collection.
                PrintSetItem newItem = (PrintSetItem)item.Copy (generateUniqueKey);
                // Children are added straight to m_items, bypassing Insert and OnInsertItem, so
                // the parent link is set here instead.
                newItem.SetParentFolder (newFolder);
                m_items.Add (newItem);
                }
            }
        #endregion

        #region Public Members
        public void Add (IPrintSetItem item)
            {
            // Appending goes through Insert, so the print set check, the event and the modified
            // flag all apply.
            Insert (Count, item);
            }

        public void AddRange (IEnumerable<IPrintSetItem> collection)
            {
            // Each item goes through Insert. If one belongs to another print set, the exception
            // leaves the earlier items already added.
            foreach (IPrintSetItem i in collection)
                Insert (Count, i);
            }

        public void Clear ()
            {
            int iCount = Count;
            // Walking backwards keeps unvisited indices valid as items leave. Each Remove fires
            // OnRemoveItem, so child folders are emptied recursively and print definitions are
            // closed.
            for (int i = iCount - 1; i >= 0; i--)
                Remove (this[i]);

            m_items.Clear();    // unnecessary since Remove has already removed all
            if (m_folder != null)
                m_folder.IsModified = true;
            }

        public bool Contains (IPrintSetItem item)
            {
            return m_items.Contains (item);
            }

        public void CopyTo (IPrintSetItem[] array, int arrayIndex)
            {
            m_items.CopyTo (array, arrayIndex);
            }

        public int Count
            {
            get { return m_items.Count; }
            }

        public IEnumerator<IPrintSetItem> GetEnumerator ()
            {
            return m_items.GetEnumerator();
            }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
            {
            return m_items.GetEnumerator();
            }

        public int IndexOf (IPrintSetItem item)
            {
            return m_items.IndexOf (item);
            }

        public void Insert (int index, IPrintSetItem item)
            {
            // A null item is ignored without an exception.
            if (item == null)
                return;

            // An item must belong to the same print set as this folder; otherwise an
            // ApplicationException goes through the throwing policy.
            if (item.PrintSet != m_folder.PrintSet)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new System.ApplicationException());

            //Insert new item into collection.
            m_items.Insert (index, item);

            if (OnInsertItem != null)
                {
                // Handler exceptions are swallowed, so the item stays inserted even if the handler
                // fails.
                try
                    {
                    OnInsertItem (this, item);
                    }
                catch
                    {
                    }
                }

            if (m_folder != null)
                m_folder.IsModified = true;
            }

        public void InsertRange (int index, IEnumerable<IPrintSetItem> collection)
            {
            // The index advances, so the collection keeps its own order. Inserting [A, B] at 2
            // puts A at 2 and B at 3.
            foreach (IPrintSetItem i in collection)
                Insert (index++, i);
            }

        public bool IsReadOnly
            {
            get { return false; }
            }

        public IPrintSetItem this[int index]
            {
            get
                {
                return m_items[index];
                }
            set
                {
                // The setter replaces the entry directly: no events fire, and the folder is not
                // marked modified. Replace relies on this.
                m_items[index] = value;
                }
            }

        public bool Remove (IPrintSetItem item)
            {
            return Remove (item, true);
            }

        public bool Remove (IPrintSetItem item, bool invokeEvent)
            {
            // The callback runs before the item leaves the list, and it runs even if the item is
            // not present. Moves pass false so the moved item is not cleared or closed.
            if (invokeEvent && OnRemoveItem != null)
                {
                try
                    {
                    OnRemoveItem (this, item);
                    }
                catch
                    {
                    }
                }

            //Since we're done messing about with the item that is about to be removed, mark the folder modified.
            if (m_folder != null)
                m_folder.IsModified = true;

            //Return result of actual List.Remove() call.
            return m_items.Remove (item);
            }

        public int RemoveAll (Predicate<IPrintSetItem> match)
            {
            int removed = 0;

            // Scanning backwards lets items be removed during the loop. Only removals that succeed
            // are counted.
            for (int i = Count - 1; i >= 0; i--)
                {
                IPrintSetItem item = this[i];
                if (match (item))
                    {
                    if (Remove (item))
                        removed++;
                    }
                }

            return removed;
            }

        public void RemoveAt (int index)
            {
            // Goes through Remove, so OnRemoveItem fires for the removed item.
            Remove (this[index]);
            }

        public void Reverse ()
            {
            m_items.Reverse();

            if (m_folder != null)
                m_folder.IsModified = true;
            }

        public void Reverse (int index, int count)
            {
            m_items.Reverse (index, count);

            if (m_folder != null)
                m_folder.IsModified = true;
            }

        public void Sort (IComparer<IPrintSetItem> comparer)
            {
            m_items.Sort (comparer);

            if (m_folder != null)
                m_folder.IsModified = true;
            }
        #endregion

        #region Public Internal Members
        /// <summary>
        /// Swaps oldItem's slot for newItem, doing nothing if they are the same or oldItem is
        /// absent. newItem goes in without OnInsertItem, so its parent folder is not set here.
        /// </summary>
        public void Replace (IPrintSetItem oldItem, IPrintSetItem newItem)
            {
            //Do nothing if the old and new items are the same.
            if (oldItem == newItem)
                return;

            //Find the old item in the collection and replace it with the new one.
            int index = m_items.IndexOf (oldItem);
            if (index < 0)
                return;
            else
                this[index] = newItem;

            //Invoke the OnRemoveItem delegate with the old item since it's no longer in the collection.
            //Overloading the OnRemoveItem delegate may not always be 100 percent appropriate.
            try
                {
                // The old item gets the removal cleanup: a folder is cleared, a print definition
                // closed. The empty catch also covers the case where no handler is attached.
                OnRemoveItem (this, oldItem);
                }
            catch
                {
                }


            if (m_folder != null)
                m_folder.IsModified = true;
            }
        #endregion
        }

    #region class Folder
    /// <summary>
    /// Generic folder that exists within a PrintSet
    /// </summary>
    internal class Folder : PrintSetItem, IFolder
        {
        #region Data
        /// <summary>
        /// Replaced wholesale by Copy and by SetItems.
        /// </summary>
        protected PrintSetItems m_items;
        #endregion

        #region Constructors
        //----------------------------------------------------------------------
        //! Initializes the folder name and its item collection.
        //----------------------------------------------------------------------
        public Folder (IInternalPrintSet printSet, string folderName) :
            base (printSet)
            {
            m_itemType = PrintSetItemType.Folder;
            m_name = folderName;
            m_items = new PrintSetItems (this);
            // Inserts reparent items to this folder; removals clean up child folders and print
            // definitions.
            m_items.OnInsertItem += new PrintSetItems.OnInsertItemDelegate (OnInsertItemHandler);
            m_items.OnRemoveItem += new PrintSetItems.OnRemoveItemDelegate (OnRemoveItemHandler);
            }

        public override IPrintSetItem Copy (bool generateUniqueKey)
            {
            //Copy my properties.
            Folder copiedFolder = (Folder)base.Copy (generateUniqueKey);
            // Propagates a null from the base copy.
            if (copiedFolder == null)
                return null;

            //Make a copy of the PrintSetItems.
            copiedFolder.m_items = new PrintSetItems (m_items, copiedFolder, generateUniqueKey);
            // Swaps the handlers inherited from the source list for ones bound to the copied
            // folder, so later inserts reparent to the copy.
            copiedFolder.m_items.OnInsertItem -= new PrintSetItems.OnInsertItemDelegate (OnInsertItemHandler);
            copiedFolder.m_items.OnRemoveItem -= new PrintSetItems.OnRemoveItemDelegate (OnRemoveItemHandler);
            copiedFolder.m_items.OnInsertItem += new PrintSetItems.OnInsertItemDelegate (copiedFolder.OnInsertItemHandler);
            copiedFolder.m_items.OnRemoveItem += new PrintSetItems.OnRemoveItemDelegate (copiedFolder.OnRemoveItemHandler);

            return copiedFolder;
            }
        #endregion
        override public IInternalPrintSet InternalPrintSet
            {
            get { return base.InternalPrintSet; }
            // Setting the print set recurses: each child folder's setter passes it on to its own
            // children.
            set
                {
                //Set the pointer to my PrintSet.
                m_printSet = value;

                //Tell my children that this is their new PrintSet. 
                foreach (IPrintSetItem item in m_items)
                    ((PrintSetItem)item).InternalPrintSet = m_printSet;
                }
            }

        #region IFolder Members

        public IPrintSetItems Items
            {
            get { return m_items; }
            }

        public void SetItems (IPrintSetItems value)
            {
            // value must be a PrintSetItems or the cast throws. No handlers are attached here.
            m_items = (PrintSetItems)value;
            }
        #endregion

        #region Public Members

        /// <summary>
        /// Counts direct print definitions and, when recursing, adds each subfolder's count. A
        /// folder with 2 definitions and a subfolder holding 3 gives 2 without recursion and 5 with
        /// it.
        /// </summary>
        public int GetPrintDefinitionCount (bool recurseFolders)
            {
            int Count = 0;

            foreach (IPrintSetItem item in m_items)
                {
                if (item is PrintDefinition)
                    Count++;
                else if (recurseFolders && item is Folder)
                    {
                    Folder pFld = (Folder)item;
                    Count += pFld.GetPrintDefinitionCount (recurseFolders);
                    }
                }

            return Count;
            }

        public IList<IPrintDefinition> GetPrintDefinitionList (IList<IPrintDefinition> seedList, bool recurseFolders)
            {
            IPrintSetItem item;

            IList<IPrintDefinition> list;

            // Appending into a caller's list lets the recursive calls collect into one list, which
            // is also the list returned.
            if (seedList == null)
                list = new List<IPrintDefinition>();
            else
                list = seedList;

            foreach (IPrintSetItem printSetItem in m_items)
                {
                item = printSetItem;
                if (item is PrintDefinition)
                    list.Add (((IPrintDefinition)item));
                else if (recurseFolders && item is Folder)
                    {
                    Folder pFld = (Folder)item;
                    pFld.GetPrintDefinitionList (list, recurseFolders);
                    }
                }

            return list;
            }

        //----------------------------------------------------------------------
        //! Moves an item to another position within this folder.
        //----------------------------------------------------------------------
        public void MoveWithinFolder (int sourceIndex, int destinationInsertIndex)
            {
            // Obtain the source item
            IPrintSetItem item = m_items[sourceIndex];
            // Removing without the event keeps the item open and its children intact. The insert
            // then fires OnInsertItem again. The destination index applies after removal: moving
            // index 0 to 2 in [A, B, C] gives [B, C, A].
            if (item == null)
                return;

            // Remove it from its current location
            m_items.Remove (item, false);

            // Insert it in its new location
            m_items.Insert (destinationInsertIndex, item);
            }

        /// <summary>
        /// Inserting first sets the parent to this folder and checks the print set. The source
        /// removal skips the event, so the moved item is neither cleared nor closed.
        /// </summary>
        public void MoveFromFolder (IFolder sourceFolder, int destinationInsertIndex, IPrintSetItem item)
            {
            // Insert it in its new location
            m_items.Insert (destinationInsertIndex, item);
            //Remove it from its current location
            ((PrintSetItems)sourceFolder.Items).Remove (item, false);
            }

        #endregion

        #region Private Members

        private void OnInsertItemHandler (PrintSetItems list, IPrintSetItem itemIn)
            {
            IInternalPrintSetItem p = (IInternalPrintSetItem)itemIn;
            // Called after every Insert, so each inserted item's parent is this folder.
            p.SetParentFolder (this);
            }
        private void OnRemoveItemHandler (PrintSetItems list, IPrintSetItem item)
            {
            // Clearing a child folder fires its own handlers, so the whole subtree is cleaned up.
            if (item.ItemType == PrintSetItemType.Folder)
                {
                //Clear the items on this folder first, in case it has some.
                ((IFolder)item).Items.Clear();
                }
            else if (item.ItemType == PrintSetItemType.PrintDefinition)
                {
                //Close the print definition.
                ((IPrintDefinition)item).Close();
                }
            }

        private bool IsTotalPageCountValid (bool recurse)
            {
            // Returns false as soon as any collected definition is an IQueryPrintDefinition; with
            // recurse, subfolders are checked too.
            foreach (IPrintDefinition oPrintDef in GetPrintDefinitionList (null, recurse))
                {
                if (oPrintDef is IQueryPrintDefinition)
                    {
                    return false;
                    }
                }

            return true;
            }
        #endregion

        #region Private Members Overrides

        public override object GetPropertyValue (string accessString)
            {
            // Base properties take precedence; only a null from the base falls through to the
            // folder counts.
            object value = base.GetPropertyValue (accessString);
            if (value != null)
                return value;

            if (accessString == "PrintDefCount")
                {
                // PrintDefCount covers direct children only and reports 0 when any of them is a
                // query definition.
                if (!IsTotalPageCountValid (false))
                    return 0;

                return GetPrintDefinitionCount (false);
                }

            if (accessString == "PrintDefCountR")
                {
                // PrintDefCountR applies the same rule to the whole subtree.
                if (!IsTotalPageCountValid (true))
                    return 0;

                return GetPrintDefinitionCount (true);
                }
            return null;
            }
        #endregion
        }


    #endregion


    }
