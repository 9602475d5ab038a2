using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;


using Bentley.MicroStation.Interfaces;
using Bentley.MicroStation.AddIns;
using Bentley.UI;
using Bentley.MicroStation.Exceptions;
using Bentley.UI;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation.WinForms;
using Bentley.Ustn;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    //========================================================================================
    /// <summary>
    /// Entry class for Element Explorer. On first use it loads the enabler assemblies listed
    /// in the configuration variable MS_ELEMENTEXPLORER_ENABLERS.
    /// </summary>
    //========================================================================================
    public partial class ElementExplorer : IStringLocalizer, IImageHandler
    {
        /// <summary>
        /// The singleton is never reset in this class, so once created every later Get returns the
        /// same instance and the enabler load below runs only on the first call.
        /// </summary>
        private static ElementExplorer s_elementExplorer;
        private System.Resources.ResourceManager m_resourceManager;

        //===========================================================================================
        /// <summary>
        /// Return singleton object of class ElementExplorer 
        /// </summary>
        /// <returns></returns>
        public static ElementExplorer Get()
        {
            if (null == s_elementExplorer)
            {
                // The field is assigned before the enabler assemblies load, so any Get call made
                // while they load returns this instance instead of creating a second one and
                // loading the list again.
                s_elementExplorer = new ElementExplorer();
                // Make sure to put code within this block else it will be called
                // by each plug-in inheriting from this base class
                AddIn.LoadAssemblyListByConfigVar("MS_ELEMENTEXPLORER_ENABLERS", "ELEMENTEXPLORER", typeof(InstanceOnLoadAttribute), false, null);
            }
            return s_elementExplorer;
        }
        
        /// <summary>
        /// Send a command and wait for it to complete
        /// </summary>
        /// <param name="commandNumber">Input</param>
        public static unsafe void SendSynchronousCommand(int commandNumber)
        {
            // The send is bracketed by starting and ending the dispatch loop, with the main loop
            // run in between, so the command is processed before this method returns. The start
            // and end calls must stay paired and in this order.
            Module1.mdlInput_startDispatchLoop();
            Module1.mdlInput_sendCommand(commandNumber, 0, -1, 0, 0);
            Module1.mdlInput_vbaMainLoop();
            Module1.mdlInput_endDispatchLoop();            
        }
        /// <summary>
        /// Send a command
        /// </summary>
        /// <param name="commandNumber">Input</param>
        public static unsafe void SendCommand(int commandNumber)
        {
            // Unlike SendSynchronousCommand, this returns right after sending, without waiting for
            // the command to complete.
            Module1.mdlInput_sendCommand(commandNumber, 0, -1, 0, 0);
        }
        /// <summary>
        /// Send a keyin and wait for it to complete
        /// </summary>
        /// <param name="keyinStringIn">Input</param>
        public static unsafe void SendSynchronousKeyin(sbyte *keyinStringIn)
        {
            // Same bracketing as SendSynchronousCommand: start the dispatch loop, send, run the
            // main loop so the keyin is processed, then end the loop.
            Module1.mdlInput_startDispatchLoop();
            Module1.mdlInput_sendKeyinExtended(keyinStringIn, 0, -1, 0, InputProcessWait.INPUT_WAIT_FOR_KEYIN, 0, 0);
            Module1.mdlInput_vbaMainLoop();
            Module1.mdlInput_endDispatchLoop();
        }
        /// <summary>
        /// Send a keyin
        /// </summary>
        /// <param name="keyinStringIn">Input</param>
        public static unsafe void SendKeyin(sbyte *keyinStringIn)
        {
            // Returns right after sending; use SendSynchronousKeyin when later code depends on the
            // keyin's result.
            Module1.mdlInput_sendKeyinExtended(keyinStringIn, 0, -1, 0, InputProcessWait.INPUT_WAIT_FOR_KEYIN, 0, 0);
        }
        #region DRAG_AND_DROP

        //===========================================================================================
        /// <summary>
        /// Creates element data object from navigator nodes.
        /// </summary>
        /// <param name="navigatorNodesIn"></param>
        /// <returns></returns>
        public static IDataObject CreateElementDataObject(List<NavigatorNode> navigatorNodesIn)
        {
            // The data depends only on this fixed string; the nodes passed in are not read.
            DataObject dos = new DataObject();
            dos.SetData("Element Data Object");
            return dos;
        }
        //===========================================================================================
        /// <summary>
        /// Creates design links data object from navigator nodes.
        /// </summary>
        /// <param name="navigatorNodesIn"></param>
        /// <returns></returns>
        public static IDataObject CreateDgnLinkNodeDataObject(List<NavigatorNode> navigatorNodesIn)
        {
            // All nodes are collected into one link node array so the drag carries a single
            // clipboard string for the whole selection.
            Bentley.DesignLinks.ILinkTreeNodeArray linkNodeArray = Bentley.DesignLinks.DesignLinks.GetManager().CreateLinkNodeArray();

            foreach (NavigatorNode node in navigatorNodesIn)
            {
                Bentley.DesignLinks.ILinkTreeNode linkTreeNode = node.DomainObject as Bentley.DesignLinks.ILinkTreeNode;
                linkNodeArray.Add(linkTreeNode);
            }
            string customClipboardData = linkNodeArray.GetClipboardData();
            DataObject dataObject = new DataObject();
            string dataFormat = DataFormats.UnicodeText;
            // With autoConvert set to false, the data is offered only as Unicode text and not in
            // any other text format.
            dataObject.SetData(dataFormat, false, customClipboardData);
            return dataObject;
        }
        //===========================================================================================
        /// <summary>
        /// Creates design file data object from navigator nodes.
        /// </summary>
        /// <param name="navigatorNodesIn"></param>
        /// <returns></returns>
        public static IDataObject CreateDgnFileDataObject(List<NavigatorNode> navigatorNodesIn)
        {
            return null;
        }
        //===========================================================================================
        /// <summary>
        /// Merges all custom clipboard data from target data object to source data object.
        /// </summary>
        /// <param name="dataObjectOut"></param>
        /// <param name="dataObjectIn"></param>
        private static void MergeClipboardCustomData(IDataObject dataObjectOut, IDataObject dataObjectIn)
        {
            string textFormat = DataFormats.UnicodeText;
            // Data flows from dataObjectIn into dataObjectOut. When dataObjectOut has no custom
            // format data, the plain Unicode text of dataObjectIn is copied over.
            if (!Bentley.Internal.MicroStation.DragDrop.HasCustomFormatData(dataObjectOut))
            {
                dataObjectOut.SetData(textFormat, false, dataObjectIn.GetData(textFormat));
            }
            else
            {
                string formatName = null;
                string clipboardData = null;
                // A nonzero status means no single custom format could be extracted from
                // dataObjectIn, so plain text is copied instead. Zero means formatName and
                // clipboardData were filled and are added as a custom format.
                if (0 != Bentley.Internal.MicroStation.DragDrop.ExtractFromSingleCustomFormatData(ref formatName, ref clipboardData, dataObjectIn))
                {
                    dataObjectOut.SetData(textFormat, false, dataObjectIn.GetData(textFormat));
                }
                else
                {
                    Bentley.Internal.MicroStation.DragDrop.AddCustomFormatDataObject(dataObjectOut, formatName, clipboardData);
                }
            }
        }
        #endregion
        #region REVIEW_MODEL
        //===========================================================================================
        /// <summary>
        /// \internal
        /// Get the model that was reviewed (characterized of the reviewed file or the nested reference file).
        /// If the model belongs to a reviewer file, function returns reviewed model. otherwise returns input modelRef.
        /// </summary>
        /// <param name="dgnModelRef">Input </param>
        /// <returns>DgnModelRef* </returns>
        public static unsafe DgnModelRef* GetReviewedModel(DgnModelRef * dgnModelRef)
        {
            DgnModelRef* returnModelRef;
            DgnFile* dgnFile;

            // Files that are not overlays are returned unchanged. For overlays the reviewed model
            // is resolved, and an isolated model is resolved a second time, starting from the
            // first result.
            dgnFile = Module1.mdlModelRef_getDgnFile(dgnModelRef);

            // Check if diagram file is ReviewFile (graphics file) or a nested diagram file
            if (Convert.ToBoolean(Module1.dgnFileObj_isOverlay(dgnFile)) == false)
            {
                return dgnModelRef;
            }
            else
            {
                // Get the reviewed model.
                returnModelRef = Module1.linkUtil_getReviewedModelFromReviewModel(dgnModelRef);

                // This model is isolated model in reviewed file and has to be displayed in Element Explorer
                if (Module1.mdlModelRef_getModelFlag(dgnModelRef, (int)ModelProperty.ISOLATED) > 0)
                {
                    returnModelRef = Module1.linkUtil_getReviewedModelFromReviewModel(returnModelRef);
                }

                return returnModelRef;
            }
        }
        #endregion
        #region IStringLocalizer and IImageHandler Implementation
        //===========================================================================
        /// <summary>
        /// Hooks up resource manager to default localization string method
        /// </summary>
        /// <param name="resourceStringIn">Original String</param>
        /// <returns>Localized string</returns>
        public virtual string GetLocalizedString(string resourceStringIn)
        {
            // If ResourceManager was never set, null is passed on to DesignExplorer.
            System.Resources.ResourceManager resources = ResourceManager;

            return DesignExplorer.Get().GetLocalizedString(resources, resourceStringIn);
        }
        //===========================================================================================
        /// <summary>
        /// Hooks up resource manager to default addition of named image method
        /// </summary>
        /// <param name="imageListIO">Named image list</param>
        /// <param name="nameIn">Name</param>
        /// <returns>Index of added image</returns>
        public virtual int AddNamedImage(Bentley.UI.Controls.WinForms.NamedImageList imageListIO, string nameIn)
        {
            // -1 is returned for a missing image list, a null or empty name, or when neither an
            // icon nor a bitmap is found.
            if ((null == imageListIO) || (null == nameIn) || (0 >= nameIn.Length))
                return -1;

            // The icon is requested at the size of the list's images so that it matches the other
            // entries.
            Size imageSize = imageListIO.ImageList.ImageSize;

            // try to load icon for name + icon resource type
            Bentley.MicroStation.WinForms.Icon icon = new Bentley.MicroStation.WinForms.Icon(nameIn, IconType.Icon, IconStyle.Default, ColorIndex.Reserved, ref imageSize);
            if (null != icon)
            {
                System.Drawing.Icon resourceIcon = icon.GetIcon();
                // The wrapper is disposed once the icon has been extracted; the extracted icon is
                // what gets added to the list.
                icon.Dispose();

                if (null != resourceIcon)
                    return imageListIO.AddNamedIcon(nameIn, resourceIcon);
            }

            // otherwise try to load it as a bitmap
            Bentley.MicroStation.WinForms.Icon defaultIcon = new Bentley.MicroStation.WinForms.Icon(nameIn, IconStyle.Default);
            if (null != defaultIcon)
            {
                Image image = defaultIcon.GetBitmap();
                defaultIcon.Dispose();

                if (null != image)
                    return imageListIO.AddNamedImage(nameIn, image);
            }

            // couldn't find icon...
            return -1;
        }
        /// <summary>
        /// Gets or sets the Resource described by this instance
        /// </summary>
        public System.Resources.ResourceManager ResourceManager
        {
            get { return m_resourceManager; }
            set { m_resourceManager = value; }
        }
        #endregion
    };

    //===========================================================================
    /// <summary>
    /// Marks a class to be instantiated when the plug-in is loaded. Also known as the singleton pattern
    /// </summary>
    //===========================================================================
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class InstanceOnLoadAttribute : Attribute
    {
    }

    //===========================================================================
    /// <summary>
    /// \internal DgnNavigatorNodeCreatorManager creates and manages navigator node creator for dgn objects.
    /// </summary>
    //===========================================================================
    public partial class DgnNavigatorNodeCreatorManager : AbstractCreatorManager
    {
        /// <summary>
        /// The single instance is created by Create; Get returns null until Create has been called.
        /// </summary>
        static DgnNavigatorNodeCreatorManager s_creatorManager = null;

        //===========================================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        private DgnNavigatorNodeCreatorManager()
        {
        }
        //===========================================================================================
        /// <summary>
        /// Creates an instance of navigator node creator manager for dgn objects.
        /// </summary>
        /// <returns></returns>
        public static DgnNavigatorNodeCreatorManager Create()
        {
            if (null == s_creatorManager)
            {
                s_creatorManager = new DgnNavigatorNodeCreatorManager();
            }
            return s_creatorManager;
        }
        //===========================================================================================
        /// <summary>
        /// Gets instance of navigator node creator manager for dgn objects.
        /// </summary>
        /// <returns></returns>
        public static DgnNavigatorNodeCreatorManager Get()
        {
            return s_creatorManager;
        }
    }
    //===========================================================================
    /// <summary>
    /// DgnNavigatorNodeCreator is the component of the MicroStation object navigator that
    /// is responsible for identifying valid MicroStation domain object for Element Explorer and creating
    /// corresponding navigator node.
    /// </summary>
    //===========================================================================
    public partial class DgnNavigatorNodeCreator :
        IFileNavigatorNodeCreator,
        IModelNavigatorNodeCreator,
        IElementNavigatorNodeCreator
    {
        //===========================================================================
        /// <summary>
        /// Default constructor
        /// </summary>
        public DgnNavigatorNodeCreator()
        {                           
        }
        
        //===========================================================================
        /// <summary>
        /// Creates instance of navigator node for NavFileObj. It is assumed that 'Element Data Object'
        /// which describes MicroStation (dgn) file is derived from Bentley.Internal.MicroStation.DgnFileObject.
        /// This covers .net object for DesignFile, DiagramFile, DataMerge, GeneralSet and other dgn formats.
        /// Returned navigator node are vary in type depending on the dgn file type.
        /// </summary>
        /// <param name="createStatusOut">Status of Node creation</param>
        /// <param name="providerIn">Node Provider associated with current DgnNavigatorNodeCreator</param>
        /// <param name="dgnFileObjectIn">Instance of domain object of Bentley.Internal.MicroStation.DgnFileObject type</param>
        /// <returns>NavigatorNode</returns>
        public unsafe virtual NavigatorNode CreateNavigatorNodeForFile(
            NodeCreateStatus * createStatusOut, 
            INavigatorTreeProvider providerIn, 
            Bentley.Internal.MicroStation.DgnFileObject dgnFileObjectIn)
        {
            // On null input, null is returned and *createStatusOut is left unchanged, so callers
            // must set its initial value. Status is written only on success.
            if (null == dgnFileObjectIn)
                return null;

            NavFileObj navFileObj = new NavFileObj(dgnFileObjectIn);
            NavigatorNode node = new NavigatorNode(providerIn, navFileObj);
            *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
            
            return node;
        }
        //===========================================================================
        /// <summary>
        /// Creates instance of navigator node for dgn model items (nav type NavModelItem).
        /// It is assumed that 'Element Data Object' which describes MicroStation (dgn) file is derived from 
        /// Bentley.Internal.MicroStation.ModelItem.
        /// Returned navigator node are vary in type depending on the dgn file type.
        /// </summary>
        /// <param name="createStatusOut">Status of Node creation</param>
        /// <param name="providerIn">Node Provider associated with current DgnNavigatorNodeCreator</param>
        /// <param name="dgnFileObjectIn">Instance of domain object of Bentley.Internal.MicroStation.DgnFileObject type</param>
        /// <param name="modelItemIn">Instance of domain object of Bentley.Internal.MicroStation.ModelItem type</param>
        /// <returns>NavigatorNode</returns>
        public unsafe virtual NavigatorNode CreateNavigatorNodeForModel(
            NodeCreateStatus * createStatusOut, 
            INavigatorTreeProvider providerIn, 
            Bentley.Internal.MicroStation.DgnFileObject dgnFileObjectIn, 
            Bentley.Internal.MicroStation.ModelItem modelItemIn)
        {
            // Both the file object and the model item are required; if either is null, null is
            // returned and the status is left unchanged.
            if ((null == dgnFileObjectIn) || (null == modelItemIn))
                return null;

            NavModelItem navModelItem = new NavModelItem(dgnFileObjectIn, modelItemIn);
            NavigatorNode node = new NavigatorNode(providerIn, navModelItem);
            if (null != node)
                *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
            return node;
        }
        //===========================================================================
        /// <summary>
        /// Creates instance of navigator node for dgn model item (nav type NavModelItem).
        /// Returned navigator node are vary in type depending on the dgn file type (Root model or Ref model).
        /// </summary>
        /// <param name="createStatusOut">Status of Node creation</param>
        /// <param name="providerIn">Node Provider associated with current DgnNavigatorNodeCreator</param>
        /// <param name="modelHandleIn">Model Handle of type Bentley.Internal.MicroStation.ModelHandle</param>
        /// <returns>NavigatorNode</returns>
        public unsafe virtual NavigatorNode CreateNavigatorNodeForModel(
            NodeCreateStatus * createStatusOut, 
            INavigatorTreeProvider providerIn,
            Bentley.Internal.MicroStation.ModelHandle modelHandleIn)
        {
            if (null == modelHandleIn)
                return null;

            NavigatorNode navigatorNode;
            Bentley.Internal.MicroStation.ModelReference modelRef = modelHandleIn.LightWeightModelReference;
            // Root models become NavRootModel nodes and attachments become NavAttachment nodes.
            // Any other model reference gets no node, and the status is left unchanged.
            if (modelRef.IsRoot)
            {
                navigatorNode = new NavigatorNode(providerIn, 
                    new NavRootModel(modelHandleIn));
            }
            else if (modelRef.IsAttachment)
            {
                navigatorNode = new NavigatorNode(providerIn,
                    new NavAttachment(modelHandleIn));
            }
            else
            {
                return null;
            }

            if (null != navigatorNode)
                *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
            return navigatorNode;
        }

    };

    //===========================================================================
    /// <summary>
    /// DgnFileWrapper class
    /// </summary>
    //===========================================================================
    public class DgnFileWrapper
    {
        private unsafe DgnFile * m_fileObj;
        //===========================================================================
        /// <summary>
        /// constructor
        /// </summary>
        public unsafe DgnFileWrapper(DgnFile* fileObjIn)
        {
            // The pointer is only stored, not copied or owned; the wrapper does not manage the
            // file's lifetime.
            m_fileObj = fileObjIn;
        }
        //===========================================================================
        /// <summary>
        /// default constructor
        /// </summary>
        public unsafe DgnFileWrapper()
        {
            // Wrappers made with this constructor hold a null pointer and are equal to each other.
            m_fileObj = null;
        }
        //===========================================================================
        /// <summary>
        /// Get DgnFile
        /// </summary>
        /// <returns></returns>
        public unsafe DgnFile * Get ()
        {
            return m_fileObj;
        }
        //===========================================================================
        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="objectIn"></param>
        /// <returns></returns>
        public unsafe override bool Equals(Object objectIn)
        {
            DgnFileWrapper testWrapper = (objectIn as DgnFileWrapper);
            if (null == testWrapper)
                return false;
            // Equality is pointer identity: two wrappers are equal only when they wrap the same
            // DgnFile address.
            return (testWrapper.m_fileObj == m_fileObj);
        }
        //===========================================================================
        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns></returns>
        public unsafe override int GetHashCode()
        {
            // The hash comes from the same pointer that Equals compares, so equal wrappers always
            // hash alike.
            int hashValue = (int)m_fileObj;

            return hashValue;
        }
    };

    //===========================================================================
    /// <summary>
    ///  \internal GenericRegistry<ElementType> 
    /// </summary>
    //===========================================================================
    public class GenericRegistry<ElementType>
    {
        // Collection of node and element pairs of nodes including primary and secondary nodes.
        private readonly Dictionary<ElementType, List<NavigatorNode>> m_registry = new Dictionary<ElementType, List<NavigatorNode>>();
        //===========================================================================================
        /// <summary>
        /// Registers pair from navigator node and element value
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <param name="elementValIn"></param>
        public void RegisterNode(NavigatorNode nodeIn, ElementType elementValIn)
        {
            // The list for each key keeps its primary node at index 0; every later node points to
            // it through PrimaryNode. A null node is ignored. For value-type keys such as IntPtr,
            // the null key check can never match.
            if ((null == nodeIn) || (null == elementValIn))
                return;

            List<NavigatorNode> nodeList = null;
            // The first node registered for an element becomes its primary node and gets no
            // PrimaryNode.
            if (false == m_registry.TryGetValue(elementValIn, out nodeList))
            {
                nodeList = new List<NavigatorNode>();
                nodeList.Add(nodeIn);
                m_registry.Add(elementValIn, nodeList);
                return;
            }
            // Registering the same node again for the same element does nothing, so the list never
            // holds duplicates.
            if (nodeList.Contains(nodeIn))
            {
                return;
            }

            bool primaryOccurrenceIsSelected = false; 
            // Selection is read before the new node is added. If the primary is selected, the new
            // secondary node joins the selection unless the tree is ignoring selection state
            // changes.
            if ((nodeList.Count > 0) && nodeList[0].IsSelected)
                primaryOccurrenceIsSelected = true;

            nodeList.Add(nodeIn);
            nodeIn.PrimaryNode = nodeList[0];
            if (primaryOccurrenceIsSelected && !nodeIn.NavigatorTree.IgnoreSelectStateChange)
                nodeIn.NavigatorTree.AddNavigatorNodeToSelection(nodeIn);
        }
        //===========================================================================================
        /// <summary>
        /// Deregisters pair from navigator node and element value
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <param name="elementValIn"></param>
        public void DeregisterNode(NavigatorNode nodeIn, ElementType elementValIn)
        {
            if ((null == elementValIn) || !m_registry.ContainsKey(elementValIn))
                return;

            List<NavigatorNode> nodeList = m_registry[elementValIn];

            // Removing the primary while others remain promotes index 1 to primary and points
            // every later node at it. Example: [A, B, C] minus A gives B.PrimaryNode = null,
            // C.PrimaryNode = B, and a list of [B, C]. This has to happen before Remove, while the
            // indexes still match.
            if ((nodeIn == nodeList[0]) && (1 < nodeList.Count))
            {
                nodeList[1].PrimaryNode = null;
                for (int i=2; i<nodeList.Count ; ++i)
                {
                    nodeList[i].PrimaryNode = nodeList[1];
                }
            }
            
            nodeList.Remove(nodeIn);
            // Empty lists are removed, so a registered key always has at least one node and
            // GetNodes can return null for "no nodes".
            if (0 >= nodeList.Count)
            {
                m_registry.Remove(elementValIn);
            }
        }
        //===========================================================================================
        /// <summary>
        /// Gets the first navigator node for the element
        /// </summary>
        /// <param name="elementValIn"></param>
        /// <returns></returns>
        public NavigatorNode GetNode(ElementType elementValIn)
        {
            // Index 0 is the primary node; GetNodes never returns an empty list, so the index is
            // always valid.
            List<NavigatorNode> nodeList = GetNodes(elementValIn);
            if (null == nodeList)
                return null;
            return nodeList[0];
        }
        //===========================================================================================
        /// <summary>
        /// Gets the list navigator node for given element
        /// </summary>
        /// <param name="elementValIn"></param>
        /// <returns></returns>
        public List<NavigatorNode> GetNodes(ElementType elementValIn)
        {
            if (null == elementValIn)
                return null;

            List<NavigatorNode> nodeList = null;
            if (false == m_registry.TryGetValue(elementValIn, out nodeList))
            {
                return null;
            }
            // Keeps the contract that callers get either null or a non-empty list, never an empty
            // one.
            if (nodeList.Count <= 0)
            {
                return null;
            }

            return nodeList;
        }
    };

    //===========================================================================
    /// <summary>
    /// \internal ElementRefRegistry : GenericRegistry<IntPtr> 
    /// </summary>
    //===========================================================================
    public class ElementRefRegistry : GenericRegistry<IntPtr>
    {
        //===========================================================================================
        /// <summary>
        /// Registers navigator node for the given element
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <param name="elementValIn"></param>
        public unsafe new void RegisterNode(NavigatorNode nodeIn, IElementRef* elementValIn)
        {
            // The element's address is the key, so all nodes registered through the same
            // IElementRef pointer share one entry and one primary node.
            IntPtr key = new IntPtr(elementValIn);
            base.RegisterNode(nodeIn, key);
        }
        //===========================================================================================
        /// <summary>
        /// Deregisters navigator node for the given element
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <param name="elementValIn"></param>
        public unsafe new void DeregisterNode(NavigatorNode nodeIn, IElementRef* elementValIn)
        {
            // The key must be built from the same pointer used at registration, or the lookup
            // finds nothing and the call does nothing.
            IntPtr key = new IntPtr(elementValIn);
            base.DeregisterNode(nodeIn, key);
        }
        //===========================================================================================
        /// <summary>
        /// Retrives a node registered for the given element
        /// </summary>
        /// <param name="elementValIn"></param>
        /// <returns></returns>
        public unsafe new NavigatorNode GetNode(IElementRef* elementValIn)
        {
            // These methods hide the base methods with new rather than overriding them. Calls made
            // through a GenericRegistry<IntPtr> reference go straight to the base methods with an
            // IntPtr key.
            IntPtr key = new IntPtr(elementValIn);
            return base.GetNode(key);
        }
        //===========================================================================================
        /// <summary>
        /// Return a list of node registered for the given element
        /// </summary>
        /// <param name="elementValIn"></param>
        /// <returns></returns>
        public unsafe new List<NavigatorNode> GetNodes(IElementRef* elementValIn)
        {
            IntPtr key = new IntPtr(elementValIn);
            return base.GetNodes(key);
        }
    };
}
