using System.Linq;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.XML;

namespace Bentley.MicroStation.Print
    {
    //==============================================================================
    //! Holds an ECModel that corresponds to a PrintSet.
    //! Keeps an ECModel and ECInstances in sync with a PrintSet and 
    //! PrintSetItems.
    //==============================================================================
    internal sealed class PrintSetECModel
        {
        private PrintSet m_printSet;
        private ECModel m_model;
        private IECInstance m_printSetInstance;

        //----------------------------------------------------------------------
        //! Create an ECModel that corresponds to a PrintSet instance 
        //! and all of the level print instances that belong to it.
        //! <param name="printSet">The PrintSet instance from
        //! The ECModel contains ECInstances that
        //! correspond to the PrintSet
        //! </param>
        //----------------------------------------------------------------------
        public void InitializeFromPrintSet(PrintSet printSet)
            {
            m_printSet = printSet;
            m_model = new ECModel();
            // Starts at the root with no parent; the PrintSet case passes its own instance as the
            // relationship source for its children.
            AddPrintSetItemToECModel(printSet, null, 0);
            // Looked up only after the walk above, because that walk creates the PrintSet
            // instance.
            m_printSetInstance = FindPrintSetInstance();
            }

        //----------------------------------------------------------------------
        //! Create a Print Set from an ECModel.
        //! <param name="model">
        //! Holds the ECInstances that belong to a particular PrintSet.
        //! </param>
        //----------------------------------------------------------------------
        public void InitializeFromECModel(IECModel model, PrintSet printSet)
            {
            m_printSet = printSet;
            // m_model holds null when the given model is not an ECModel.
            m_model = model as ECModel;
            m_printSetInstance = FindPrintSetInstance();
            }

        //----------------------------------------------------------------------
        //! Returns the ECModel that contains all ECInstances corresponding
        //! to IPrintSetItem objects of the PrintSet.
        //----------------------------------------------------------------------
        public IECModel Model
            {
            get { return m_model; }
            }

        //----------------------------------------------------------------------
        //! Returns the PrintSet instance from within an ECModel
        //----------------------------------------------------------------------
        public IECInstance PrintSetInstance
            {
            get { return m_printSetInstance; }
            }

        //----------------------------------------------------------------------
        //! Add a PrintSetItem to the ECModel.
        //! <param name="item">PrintSet Item to be added to the ECModel.</param>
        //! <param name="parentFolderInstance">Used to add a relationship instance
        //! that corresponds to a Folder that contains the item.</param>
        //! <param name="sortOrder">Used to set relationship sortOrder.</param>
        //----------------------------------------------------------------------
        private void AddPrintSetItemToECModel(IPrintSetItem item, IECInstance parentFolderInstance, int sortOrder)
            {
            IECInstance instance = null;

            // sortOrder is passed by value, so a child list is numbered from the sortOrder its
            // parent received, not from zero. A folder added with 2 that holds three items gives
            // them 2, 3 and 4; siblings still follow list order.
            switch (item.ItemType)
                {
                case PrintSetItemType.PrintSet:
                    {
                    IPrintSet printSet = (IPrintSet)item;
                    instance = m_printSet.Schema.PrintSetClass.CreateInstance(printSet);
                    // ReferenceObject links the instance back to the live item, and the instance
                    // id is the item key in string form.
                    instance.ReferenceObject = item;
                    instance.InstanceId = item.Key.ToString();
                    m_model.AddInstance(instance);

                    //--------------------------------------------------------
                    // Parent folders to each of the new ECInstances
                    //--------------------------------------------------------
                    parentFolderInstance = instance;

                    //--------------------------------------------------------
                    // Process the PrintSet's child items, folders or leaves
                    //--------------------------------------------------------
                    foreach (IPrintSetItem i in printSet.Items)
                        {
                        AddPrintSetItemToECModel(i, instance, sortOrder);
                        sortOrder++;
                        }
                   }
                   break;
                
                case PrintSetItemType.Folder:
                    {
                    IFolder folder = (IFolder)item;
                    instance = m_printSet.Schema.FolderClass.CreateInstance(folder);
                    instance.ReferenceObject = item;
                    instance.InstanceId = item.Key.ToString();
                    m_model.AddInstance(instance);

                    //--------------------------------------------------------
                    // Add a relationship to parent the folder instance.
                    // It belongs to some PrintSet
                    //--------------------------------------------------------
                    AddRelationshipECInstance(parentFolderInstance, instance, sortOrder);

                    //--------------------------------------------------------
                    // Process the item's child items, folders or leaves
                    //--------------------------------------------------------
                    foreach (IPrintSetItem i in folder.Items)
                        {
                        AddPrintSetItemToECModel(i, instance, sortOrder);
                        sortOrder++;
                        }
                    }
                    break;

                case PrintSetItemType.PrintDefinition:
                    {
                    //--------------------------------------------------------
                    // Add an ECInstance for a leaf item.
                    //--------------------------------------------------------
                    IPrintDefinition printDef = (IPrintDefinition)item;
                    // Print definitions are created through the schema helper rather than from a
                    // class, unlike the other two cases.
                    instance = m_printSet.Schema.CreatePrintDefinitionECInstance(printDef);
                    instance.ReferenceObject = item;
                    instance.InstanceId = item.Key.ToString();
                    m_model.AddInstance(instance);

                    //--------------------------------------------------------
                    // Add an ECRelationshipInstance 
                    // which associates it with a folder.
                    //--------------------------------------------------------
                    AddRelationshipECInstance(parentFolderInstance, instance, sortOrder);
                    }
                    break;
                    
                // Any other item type adds no instance, and its children are not visited.
                default:
                    break;
                }
            }

        //----------------------------------------------------------------------
        //! Add a relationship ECInstance that relates a folder Instance
        //! with its child folder or print definition.
        //! <param name="folderInstance">      Can't be null.</param>
        //! <param name="printSetItemInstance">Can't be null.  This is the Folder ECInstance
        //!     or PrintDefinition ECInstance that belongs to the parent folderInstance.</param>
        //! <param name="sortOrder">           Value assigned to the relationship instance.</param>
        //----------------------------------------------------------------------
        private void AddRelationshipECInstance (IECInstance folderInstance, IECInstance printSetItemInstance, int sortOrder)
            {
            IECRelationshipClass relClass = m_printSet.Schema.FolderEmbedsItemClass;
            ECRelationshipInstance relInst = (ECRelationshipInstance)relClass.CreateInstance();
            // The relationship id comes from the print set's key generator on each call, not from
            // either endpoint's key.
            relInst.InstanceId = m_printSet.GetNewItemKey().ToString();
            relInst.Source = folderInstance;
            relInst.Target = printSetItemInstance;
            // The FolderEmbedsItem class must define a SortOrder property holding an integer.
            relInst["SortOrder"].IntValue = sortOrder;
            m_model.AddInstance(relInst);
            }

        //----------------------------------------------------------------------
        //! Finds any PrintSet in m_model and returns the PrintSet's 
        //! lightweight ECInstance that corresponds to it.
        //----------------------------------------------------------------------
        private IECInstance FindPrintSetInstance()
            {
            // Returns the first PrintSet-class instance in the model, or null when there is none.
            foreach (IECInstance instance in m_model.GetInstances(m_printSet.Schema.PrintSetClass))
                return instance;

            return null;
            }
        }
    }
