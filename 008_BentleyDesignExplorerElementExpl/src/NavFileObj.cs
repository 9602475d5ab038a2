/*
 * Backs a design-file node in a navigator tree. The file is either handed in already loaded or
 * named and then loaded lazily, on first read of the DgnFileObject property. GetChildren reads the
 * native file pointer and then runs one Fill method per group: dimension styles, text styles, tag
 * sets, saved views, shared cells, levels and models. Each Fill method adds its group only when
 * the node's provider implements the matching hints interface and asks for it. It records which
 * node parents that group in a field that the public ...ParentNode properties expose. The image
 * and property lookups read the held file object directly and do not trigger a load.
 */
using static Module1;
namespace Bentley.DesignExplorer.ElementExplorer {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    using Bentley.UI.Controls.WinForms;
    using System;
    using System.Collections.Generic;
    using MicroStation;
    using Ustn = Bentley.Ustn;
    using UI = Bentley.UI;
    using Bentley.ECObjects.Instance;
    using Bentley.Properties;
    using Bentley.Internal.MicroStation;
    
    public partial class NavFileObj : IChildHandler , IGetNameHandler , IDisplayImageHandler , IActionGenerator , IPropertyGenerator {
        public static string FILEOBJ_OPEN_FILE_ACTION = "FileObjOpenFile";
        public static string FILEOBJ_CLOSE_FILE_ACTION = "FileObjCloseFile";
        
        // Sort priority
        static uint NAVFILE_SHARED_CELL_NODE_SORT_PRIORITY = 20000;
        /// <summary>
        /// Each group kind has its own priority, from 20000 for shared cells up to 80000 for
        /// models. The value goes to SetSortPriority on a group node, or to the header's
        /// FillChildren when the group is flattened into the file node.
        /// </summary>
        static uint NAVFILE_TAG_SET_NODE_SORT_PRIORITY = 30000;
        static uint NAVFILE_TEXT_STYLE_NODE_SORT_PRIORITY = 40000;
        static uint NAVFILE_DIM_STYLE_NODE_SORT_PRIORITY = 50000;
        static uint NAVFILE_LEVEL_NODE_SORT_PRIORITY = 60000;
        static uint NAVFILE_SAVED_VIEW_NODE_SORT_PRIORITY = 70000;
        static uint NAVFILE_MODEL_NODE_SORT_PRIORITY = 80000;

        /// <summary>
        /// Stays null until a constructor supplies it or InitFileObj loads it. GetImageIndex and
        /// GetPropertyList read this field rather than the property, so they return -1 or null
        /// until something has read DgnFileObject.
        /// </summary>
        DgnFileObject       m_dgnFileObject;
        /// <summary>
        /// Used both for the lazy load and for IsMasterFile.
        /// </summary>
        string              m_fileName;

        /// <summary>
        /// The Fill methods decide from the provider's hints, not from these flags. Of the four,
        /// only m_showProjects is read here, by GetChildren.
        /// </summary>
        bool                m_showProjects;
        bool                m_showSharedCellDefinitions;
        bool                m_showTagSetDefinitions;
        bool                m_showTextStyles;

        /// <summary>
        /// Each holds either the group node created for that kind or, when the group is flattened,
        /// the node passed to GetChildren. Each stays null until the matching Fill method adds the
        /// group. A later GetChildren that skips a group does not reset its field.
        /// </summary>
        NavigatorNode       m_levelParentNode;
        NavigatorNode       m_modelParentNode;
        NavigatorNode       m_savedViewParentNode;
        NavigatorNode       m_sharedCellParentNode;
        NavigatorNode       m_tagSetParentNode;
        NavigatorNode       m_textStyleParentNode;
        NavigatorNode       m_dimStyleParentNode;
        
        /// <summary>
        /// Defers loading: the file is opened by InitFileObj the first time DgnFileObject is read.
        /// </summary>
        public NavFileObj (string fileNameIn) {
            m_dgnFileObject = null;
            m_fileName = fileNameIn;
        }

        /// <summary>
        /// A null argument is accepted and leaves both the file object and the name null.
        /// </summary>
        public NavFileObj (DgnFileObject dgnFileObjectIn) {
            m_fileName = null;
            m_dgnFileObject = dgnFileObjectIn;

            if (null != dgnFileObjectIn) {
                m_fileName = dgnFileObjectIn.Filename;
            }
        }

        /// <summary>
        /// Loads only while the field is null, so a load that returns null is retried on the next
        /// access.
        /// </summary>
        void InitFileObj () {
            if (null == m_dgnFileObject) {
                m_dgnFileObject = DgnFileObject.LoadFile (m_fileName, 1, false);
            }
        }

        /// <summary>
        /// Adds one shared-cell group node under the file node, with an empty header. Its children
        /// are dropped on collapse and rebuilt, sorted, on each expand. Like every Fill method
        /// here, it returns 0 whether or not a node was added.
        /// </summary>
        unsafe int FillSharedCellDefs (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn) {
            ISharedCellDefHints     sharedCellHints;
            NavigatorNode           sharedCellParentNode;
            
            sharedCellHints = nodeIn.Provider as ISharedCellDefHints;

            if (null != sharedCellHints && sharedCellHints.ShowSharedCellDefs) {
                sharedCellParentNode = new NavigatorNode (nodeIn.Provider, new NavSharedCellHeader (null));
                sharedCellParentNode.UnfillChildrenOnCollapse = true;
                sharedCellParentNode.SortChildrenOfNode = true;
                sharedCellParentNode.SortChildrenOnExpand = true;
                sharedCellParentNode.SetSortPriority (NAVFILE_SHARED_CELL_NODE_SORT_PRIORITY);

                childNodeArrayOut.Add (sharedCellParentNode);
                m_sharedCellParentNode = sharedCellParentNode;
            }

            return 0;
        }

        /// <summary>
        /// Same pattern as FillSharedCellDefs, gated by ITagSetDefHints.ShowTagSetDefs.
        /// </summary>
        unsafe int FillTagSetDefs (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn) {
            ITagSetDefHints     tagSetHints;
            NavigatorNode       tagSetParentNode;
            
            tagSetHints = nodeIn.Provider as ITagSetDefHints;

            if (null != tagSetHints && tagSetHints.ShowTagSetDefs) {
                tagSetParentNode = new NavigatorNode (nodeIn.Provider, new NavTagHeader (null));
                tagSetParentNode.SortChildrenOfNode = true;
                tagSetParentNode.SortChildrenOnExpand = true;
                tagSetParentNode.UnfillChildrenOnCollapse = true;
                tagSetParentNode.SetSortPriority (NAVFILE_TAG_SET_NODE_SORT_PRIORITY);

                childNodeArrayOut.Add (tagSetParentNode);
                m_tagSetParentNode = tagSetParentNode;
            }

            return 0;
        }

        /// <summary>
        /// Same pattern as FillSharedCellDefs, gated by ITextStyleHints.ShowTextStyles.
        /// </summary>
        unsafe int FillTextStyles (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn) {
            ITextStyleHints     textStyleHints;
            NavigatorNode       textStyleParentNode;
            
            textStyleHints = nodeIn.Provider as ITextStyleHints;

            if (null != textStyleHints && textStyleHints.ShowTextStyles) {
                textStyleParentNode = new NavigatorNode (nodeIn.Provider, new NavTextStyleHeader (null));
                textStyleParentNode.UnfillChildrenOnCollapse = true;
                textStyleParentNode.SortChildrenOfNode = true;
                textStyleParentNode.SortChildrenOnExpand = true;
                textStyleParentNode.SetSortPriority (NAVFILE_TEXT_STYLE_NODE_SORT_PRIORITY);

                childNodeArrayOut.Add (textStyleParentNode);
                m_textStyleParentNode = textStyleParentNode;
            }

            return 0;
        }
        
        /// <summary>
        /// Same pattern as FillSharedCellDefs, gated by IDimStyleHints.ShowDimStyles.
        /// </summary>
        unsafe int FillDimStyles (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn) {
            IDimStyleHints      dimStyleHints;
            NavigatorNode       dimStyleParentNode;
            
            dimStyleHints = nodeIn.Provider as IDimStyleHints;

            if (null != dimStyleHints && dimStyleHints.ShowDimStyles) {
                dimStyleParentNode = new NavigatorNode (nodeIn.Provider, new NavDimStyleHeader (null));
                dimStyleParentNode.UnfillChildrenOnCollapse = true;
                dimStyleParentNode.SortChildrenOfNode = true;
                dimStyleParentNode.SortChildrenOnExpand = true;
                dimStyleParentNode.SetSortPriority (NAVFILE_DIM_STYLE_NODE_SORT_PRIORITY);

                childNodeArrayOut.Add (dimStyleParentNode);
                m_dimStyleParentNode = dimStyleParentNode;
            }

            return 0;
        }

        /// <summary>
        /// Unlike the style groups, the level header is built on the file's default model ref. The
        /// hints can either group levels under one header node or list them directly under the file
        /// node.
        /// </summary>
        unsafe int FillLevels (List<NavigatorNode> childNodeArrayOut, Ustn.DgnModelRef* modelRefIn, NavigatorNode nodeIn) {
            IFileLevelHints     fileLevelHints;
            NavLevelHeader      navLevelHeader;
            NavigatorNode       levelParentNode;
            
            fileLevelHints = nodeIn.Provider as IFileLevelHints;

            if (null != fileLevelHints && fileLevelHints.ShowFileLevels) {
                navLevelHeader = new NavLevelHeader (modelRefIn);
                // Passes the provider's used-levels-only preference through to the header, which
                // builds the level children.
                navLevelHeader.ShowUsedLevelsOnly = fileLevelHints.ShowUsedFileLevelsOnly;

                if (fileLevelHints.OrganizeFileLevelsByHeader) {
                    levelParentNode = new NavigatorNode (nodeIn.Provider, navLevelHeader);
                    levelParentNode.SortChildrenOfNode = true;
                    levelParentNode.SortChildrenOnExpand = true;
                    // Unlike the style groups, this node does not set UnfillChildrenOnCollapse, so
                    // its children are not dropped on collapse.
                    levelParentNode.SetSortPriority (NAVFILE_LEVEL_NODE_SORT_PRIORITY);

                    childNodeArrayOut.Add (levelParentNode);
                    m_levelParentNode = levelParentNode;
                }
                else {
                    // Flat layout: the header writes its level nodes straight into the output
                    // list, with nodeIn as their parent. Code that looks up levels through
                    // LevelParentNode then finds them directly under the file node.
                    navLevelHeader.FillChildren (childNodeArrayOut, nodeIn, NAVFILE_LEVEL_NODE_SORT_PRIORITY);
                    m_levelParentNode = nodeIn;
                }
            }

            return 0;
        }

        /// <summary>
        /// Builds the model header from m_dgnFileObject. By the time GetChildren calls this, the
        /// DgnFile read has already run InitFileObj.
        /// </summary>
        int FillModels (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn) {
            IModelHints         modelHints;
            NavModelHeader      navModelHeader;
            NavigatorNode       modelParentNode;
            
            modelHints = nodeIn.Provider as IModelHints;

            if (null != modelHints && modelHints.ShowModels) {
                navModelHeader = new NavModelHeader (m_dgnFileObject);

                if (modelHints.OrganizeModelsByHeader) {
                    modelParentNode = new NavigatorNode (nodeIn.Provider, navModelHeader);
                    modelParentNode.SortChildrenOfNode = true;
                    modelParentNode.SortChildrenOnExpand = true;
                    modelParentNode.SetSortPriority (NAVFILE_MODEL_NODE_SORT_PRIORITY);

                    childNodeArrayOut.Add (modelParentNode);
                    m_modelParentNode = modelParentNode;
                }
                else {
                    // Flat layout: model nodes go straight under the file node, and
                    // ModelParentNode points at that file node.
                    navModelHeader.FillChildren (childNodeArrayOut, nodeIn, NAVFILE_MODEL_NODE_SORT_PRIORITY);
                    m_modelParentNode = nodeIn;
                }
            }

            return 0;
        }
        
        /// <summary>
        /// Saved views are always read from the whole file; FillAllFromFile is set in both
        /// branches.
        /// </summary>
        unsafe int FillSavedViews (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn) {
            ISavedViewHints     savedViewHints;
            NavSavedViewHeader  navSavedViewHeader;
            NavigatorNode       savedViewParentNode;

            savedViewHints = nodeIn.Provider as ISavedViewHints;

            if (null != savedViewHints && savedViewHints.ShowSavedViews) {
                navSavedViewHeader = new NavSavedViewHeader (null);

                if (savedViewHints.OrganizeSavedViewsByHeader) {
                    navSavedViewHeader.FillAllFromFile = true;

                    savedViewParentNode = new NavigatorNode (nodeIn.Provider, navSavedViewHeader);
                    savedViewParentNode.SortChildrenOfNode = true;
                    savedViewParentNode.SortChildrenOnExpand = true;
                    savedViewParentNode.SetSortPriority (NAVFILE_SAVED_VIEW_NODE_SORT_PRIORITY);

                    childNodeArrayOut.Add (savedViewParentNode);
                    m_savedViewParentNode = savedViewParentNode;
                }
                else {
                    navSavedViewHeader.FillAllFromFile = true;
                    // The flat branch reads saved views through the active model ref, not this
                    // file's default model ref.
                    navSavedViewHeader.FillChildren (childNodeArrayOut, Module1.mdlModelRef_getActive(), nodeIn, NAVFILE_SAVED_VIEW_NODE_SORT_PRIORITY);
                    m_savedViewParentNode = nodeIn;    
                }
            }

            return 0;
        }

        /// <summary>
        /// The getter loads on demand. The setter replaces the object without changing m_fileName,
        /// which IsMasterFile and later loads still use.
        /// </summary>
        public DgnFileObject DgnFileObject {
            get {
                this.InitFileObj();
                return m_dgnFileObject;
            }
            set {
                m_dgnFileObject = value;
            }
        }

        /// <summary>
        /// Returns null when no file object can be had. Otherwise it reinterprets the object's
        /// IntPtr handle as a native DgnFile pointer.
        /// </summary>
        public unsafe DgnFile* DgnFile {
            get {
                DgnFileObject       fileObj;
                IntPtr              dgnFileIntPtr;
                
                fileObj = this.DgnFileObject;
                if (null == fileObj) {
                    return null;
                }

                dgnFileIntPtr = fileObj.DgnFileIntPtr;
                return (DgnFile *) dgnFileIntPtr.ToPointer();
            }
        }

        /// <summary>
        /// Checks by stored file name through a static call, so it needs no loaded file object.
        /// </summary>
        public bool IsMasterFile { 
            get { return DgnFileObject.CheckIfMasterFile (m_fileName); } 
        }
        
        public bool ShowProjects  { get { return m_showProjects;  } set { m_showProjects = value; }  }
        public bool ShowSharedCellDefinitions  { get { return m_showSharedCellDefinitions;  } set { m_showSharedCellDefinitions = value; }  }
        public bool ShowTagSetDefinitions  { get { return m_showTagSetDefinitions;  } set { m_showTagSetDefinitions = value; }  }
        public bool ShowTextStyles  { get { return m_showTextStyles;  } set { m_showTextStyles = value; }  }
        
        public NavigatorNode LevelParentNode  { get { return m_levelParentNode;  } set { m_levelParentNode = value; }  }
        public NavigatorNode ModelParentNode  { get { return m_modelParentNode;  } set { m_modelParentNode = value; }  }
        public NavigatorNode SavedViewParentNode  { get { return m_savedViewParentNode;  } set { m_savedViewParentNode = value; }  }
        public NavigatorNode SharedCellParentNode  { get { return m_sharedCellParentNode;  } set { m_sharedCellParentNode = value; }  }
        public NavigatorNode TagSetParentNode  { get { return m_tagSetParentNode;  } set { m_tagSetParentNode = value; }  }
        public NavigatorNode TextStyleParentNode  { get { return m_textStyleParentNode;  } set { m_textStyleParentNode = value; }  }
        public NavigatorNode DimensionStyleParentNode  { get { return m_dimStyleParentNode;  } set { m_dimStyleParentNode = value; }  }
        
        /// <summary>
        /// Always true, so the node offers expansion even when GetChildren later returns null or an
        /// empty list.
        /// </summary>
        public virtual bool CanHaveChildren (NavigatorNode nodeIn) {
            return true;
        }
        
        /// <summary>
        /// Returns null when the file cannot be obtained. The children type argument is not
        /// consulted. Nodes are appended in call order (projects, then dimension styles through
        /// models), and the sort priorities order the sortable group nodes. The default model ref
        /// is used only by FillLevels.
        /// </summary>
        public virtual unsafe List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn) {
            List<NavigatorNode>     childNodeArray;
            DgnFile *               pDgnFile;
            Ustn.DgnModelRef *      defaultModelRef;

            pDgnFile = DgnFile;
            if (null == pDgnFile) {
                return null;
            }

            defaultModelRef = GetDefaultModelRefOfDgnFile (pDgnFile);

            childNodeArray = new List<NavigatorNode>();

            if (m_showProjects) {
                AddProjectTree (childNodeArray, nodeIn);
            }

            FillDimStyles (childNodeArray, nodeIn);
            FillTextStyles (childNodeArray, nodeIn);
            FillTagSetDefs (childNodeArray, nodeIn);
            FillSavedViews (childNodeArray, nodeIn);
            FillSharedCellDefs (childNodeArray, nodeIn);
            FillLevels (childNodeArray, defaultModelRef, nodeIn);
            FillModels (childNodeArray, nodeIn);

            return childNodeArray;            
        }

        /// <summary>
        /// Picks an icon name from the file format and falls back to "File". For example, both DWG
        /// and DWG_R13_14 map to "DWGFile". Returns -1 without loading when no file object is held.
        /// </summary>
        public virtual int GetImageIndex (NavigatorNode nodeIn, ImageType imageTypeIn) {
            DgnFileObject           fileObj;
            DgnFileObject.FileFormat fileFormat;
            string                  iconName;
            
            fileObj = m_dgnFileObject;
            if (null == fileObj) {
                return -1;
            }

            fileFormat = fileObj.Format;
            iconName = "File";

            switch (fileFormat) { 
                case DgnFileObject.FileFormat.DGN_V7:
                    iconName = "V7File";
                    break;

                case DgnFileObject.FileFormat.DGN_V8: 
                    iconName = "V8File";
                    break; 

                case DgnFileObject.FileFormat.DWG: 
                case DgnFileObject.FileFormat.DWG_R13_14:
                    iconName = "DWGFile"; 
                    break; 
            }

            // Resolves the name against the tree's named image list, in the context of the element
            // explorer.
            return DesignExplorer.Get().GetImageIndexFromName (nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), iconName);
        }

        /// <summary>
        /// Returns null when no file object is held yet. Otherwise the property manager supplies
        /// the file object's properties.
        /// </summary>
        public virtual ECInstanceList GetPropertyList (NavigatorNode nodeIn) {
            DgnFileObject       fileObj;

            fileObj = m_dgnFileObject;
            if (null == fileObj) {
                return null;
            }

            return PropertyManager.Instance.GetObjectProperties (fileObj);
        }

        /// <summary>
        /// Returning false keeps this node's property list from taking in its children's
        /// properties.
        /// </summary>
        public virtual bool PassesThruChildrenProperties (NavigatorNode nodeIn) {
            return false;
        }
    }
}
