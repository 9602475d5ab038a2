/*
 * Shows design links as rows in an ECObjects property pane and writes the user's edits back to the
 * links. GetProperties asks GetPropertiesClass for one lazily built LightweightClass per kind of
 * object (link tree, link folder, or leaf by the kind of its link) and wraps the source object in
 * an instance of it. Every string property shares m_string, so reads and writes reach
 * GetStringDelegate and SetStringDelegate, which switch on the DgnLinkPropertySelector stored with
 * the property and reach the link through the Get…FromObject helpers. DgnLinkReadOnlyDelegate
 * decides editability for every class. The nested editors and converters feed the pane browse
 * dialogs and drop-down lists, several of them by walking a link set built around the link's file.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Design;
using Bentley.ECObjects;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Lightweight;
using Bentley.DesignLinks;
using System.IO;
using System.Security;
using Bentley.Internal.MicroStation;
using System.Collections;
using Bentley.Properties;
using System.Security.Policy;
using LinkElementWrapper = Bentley.Properties.MstnElementPropertyEnabler.LinkElementWrapper;

namespace Bentley.DesignLinksApp
    {
    [Bentley.Properties.InstanceOnLoad]
    public partial class DgnLinkPropertyEnabler : BaseObjectPropertyEnabler
        {
        /// <summary>
        /// Built once on the first read of Schema and reused after that.
        /// </summary>
        private IECSchema m_schema;
        /// <summary>
        /// Each class field below stays null until its matching property getter first runs, then
        /// caches that class for all later lookups.
        /// </summary>
        private LightweightClass m_linkFolderPropertiesClass;
        private LightweightClass m_fileLinkPropertiesClass;
        private LightweightClass m_folderLinkPropertiesClass;
        private LightweightClass m_modelLinkPropertiesClass;
        private LightweightClass m_referenceLinkPropertiesClass;
        private LightweightClass m_viewLinkPropertiesClass;
        private LightweightClass m_drawingLinkPropertiesClass;
        private LightweightClass m_urlLinkPropertiesClass;
        private LightweightClass m_wordHeadingLinkPropertiesClass;
        private LightweightClass m_wordBookmarkLinkPropertiesClass;
        private LightweightClass m_excelSheetLinkPropertiesClass;
        private LightweightClass m_pdfBookmarkLinkPropertiesClass;
        private LightweightClass m_linkTreePropertiesClass;
        private LightweightClass m_linkLinkSetPropertiesClass;
        private LightweightClass m_configVarLinkPropertiesClass;
        /// <summary>
        /// Carries GetIntDelegate and SetIntDelegate, the accessors for integer properties.
        /// </summary>
        private LightweightInt32Type m_int;
        /// <summary>
        /// Every string property in every class is created on this one type, so the accessor
        /// delegates learn which value is wanted only from the selector passed as propertyData.
        /// </summary>
        private LightweightStringType m_string;
        /// <summary>
        /// The extended types are created in the constructor. The Add…Properties helpers attach
        /// them to properties, so they must exist before any class getter runs.
        /// </summary>
        private IECInstance m_modelNameType;
        private IECInstance m_fileBrowserType;
        private IECInstance m_folderBrowserType;
        private IECInstance m_namedViewType;
        private IECInstance m_logicalNameType;
        private IECInstance m_configVarFilterType;
        private IECInstance m_addressBrowserType;
        private IECInstance m_pdfBookmarkType;
        private IECInstance m_excelSheetType;
        private IECInstance m_wordHeadingType;
        private IECInstance m_wordBookmarkType;
        private IECInstance m_drawingType;

        /// <summary>
        /// Creates a new instance of the DgnLinkPropertyEnabler class.
        /// </summary>
        public DgnLinkPropertyEnabler()
           : base("DgnLinkPropertyEnabler", DesignLinksApp.GetResourceString("Design Link Properties"))
            {
            // The accessor delegates are bound here, once, and are shared by every property later
            // built on these types.
            m_int = new LightweightInt32Type(GetIntDelegate, SetIntDelegate);
            m_string = new LightweightStringType(GetStringDelegate, SetStringDelegate);

            // Special types
            m_modelNameType = ECPropertyPane.CreateExtendedType("DgnLinks_ModelName");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_modelNameType, typeof(ModelNameTypeConverter));
            m_fileBrowserType = ECPropertyPane.CreateExtendedType("DgnFileBrowser");
            // The file and folder types use UI editors rather than converters, so their properties
            // get a dialog button instead of a drop-down list.
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(m_fileBrowserType, typeof(DgnFileBrowser));
            m_folderBrowserType = ECPropertyPane.CreateExtendedType("DgnFolderBrowser");
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(m_folderBrowserType, typeof(DgnFolderBrowser));
            m_namedViewType = ECPropertyPane.CreateExtendedType("NamedView");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_namedViewType, typeof(NamedViewTypeConverter));
            m_logicalNameType = ECPropertyPane.CreateExtendedType("LogicalName");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_logicalNameType, typeof(LogicalNameTypeConverter));
            m_configVarFilterType = ECPropertyPane.CreateExtendedType("ConfigVarFilter");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_configVarFilterType, typeof(ConfigVarFilterTypeConverter));
            m_addressBrowserType = ECPropertyPane.CreateExtendedType("AddressBrowser");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_addressBrowserType, typeof(AddressBrowserTypeConverter));
            m_pdfBookmarkType = ECPropertyPane.CreateExtendedType("PdfBookmark");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_pdfBookmarkType, typeof(PdfBookMarkTypeConverter));
            m_excelSheetType = ECPropertyPane.CreateExtendedType("ExcelSheet");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_excelSheetType, typeof(ExcelSheetTypeConverter));
            m_wordHeadingType = ECPropertyPane.CreateExtendedType("WordHeading");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_wordHeadingType, typeof(WordHeadingTypeConverter));
            m_wordBookmarkType = ECPropertyPane.CreateExtendedType("WordBookmark");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_wordBookmarkType, typeof(WordBookmarkTypeConverter));
            m_drawingType = ECPropertyPane.CreateExtendedType("Drawings");
            ECPropertyPane.SetExtendedTypeTypeConverter(m_drawingType, typeof(DrawingTypeConverter));

            // Registration comes last, after every extended type field has been set, because the
            // manager can reach the class getters through this enabler once it is added.
            PropertyManager.Instance.AddObjectPropertyEnabler(this);
            // A context menu provider is registered with the same manager instance, next to the
            // enabler.
            PropertyManager.Instance.AddContextMenuProvider(new AnnotationLinkMenuProvider());
            }

        /// <summary>
        /// Reports true to make a property read-only. The checks run in this order: no tree, a tag
        /// tree, a temporary tree whose command context forbids modification, the ModelName
        /// property of a link whose file is a PDF, and an element wrapper whose model is read-only
        /// or neither active nor a self-attachment to the active model. An object that passes all
        /// of these is editable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool DgnLinkReadOnlyDelegate(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            // instanceData is the source object that GetProperties wrapped. The leaf and folder
            // classes admit only tree nodes and LinkElementWrapper objects.
            var linkNode = GetLinkTreeNodeFromObject(instanceData);
            var tree = linkNode.GetTree();
            if (null == tree)
                return true;

            // A tag tree can never be edited through the pane.
            if (tree.GetTypeKey() == LinkTreeKey.LT_Tag)
                return true;

            // A temporary tree is editable only when tree modification is allowed in the current
            // command context. Any other tree type skips this check.
            if (LinkTreeKey.LT_Temporary == tree.GetTypeKey())
                {
                CommandAllowedContext allowedContext = new CommandAllowedContext(null);
                if (!allowedContext.IsTreeModifyAllowed())
                    return true;
                }

            IFileDescriptor descrIn = GetFileDescriptorFromObject(instanceData);
            // ModelName is the only property whose type also carries this delegate (see
            // AddModelDescrProperties). A null propertyData or any other selector skips the
            // file-format test.
            if (null != descrIn && null != propertyData && (DgnLinkPropertySelector)propertyData == DgnLinkPropertySelector.ModelName)
                {
                // The moniker is needed only for the file name, so it is disposed straight away.
                MSDocumentMoniker docMoniker = descrIn.CreateMonikerObject();
                string strFileName = docMoniker.GetFileName();
                docMoniker.Dispose();
                
                //Model name is read-only for pdf files.
                DgnFileObject.FileFormat thisFileFormat = DgnFileObject.GetFormat(strFileName);
                
                // Example: when the descriptor's file name has the PDF format, ModelName is
                // read-only, while the link's other properties still go on to the model checks
                // below.
                if (DgnFileObject.FileFormat.PDF == thisFileFormat)
                    return true;                
                }

            // A plain tree node that is not an element wrapper has no model to check, so it is
            // editable here.
            LinkElementWrapper lew = instanceData as LinkElementWrapper;
            if (null == lew)
                return false;

            IntPtr modelRef = IntPtr.Zero;

            // A zero handle means the wrapper has no model reference, and the model checks are
            // skipped.
            modelRef = lew.ModelRef;
            if (IntPtr.Zero != modelRef)
                {
                ModelReference mdlRef = ModelReference.FromHandle(modelRef);
                // A link stored in a read-only model cannot be changed.
                if (mdlRef.IsReadOnly)
                    return true;

                // The element must sit in the active model, or in a self-attachment of it, to be
                // editable.
                if (!mdlRef.IsActive && !mdlRef.IsSelfAttachmentToActive)
                    return true;
                }

            return false;
            }

        #region BaseObjectPropertyEnabler override
        /// <summary>
        /// Initializes properties for the DesignLinks ECClasses.
        /// </summary>
        public override IECSchema Schema
            {
            get
                {
                if (null == m_schema)
                    {
                    m_schema = new ECSchema("DesignLinkSchema", 1, 0, "dgnl");

                    // The schema is created once and then cached. It holds every class that
                    // GetPropertiesClass can return, so each instance GetProperties creates
                    // belongs to a class of this schema.
                    m_schema = new ECSchema("DgnLinkSchema", 1, 0, "dgnlink");

                    // Reading each class property here forces that class to be built on first
                    // schema access.
                    m_schema.AddClass(LinkFolderPropertiesClass);
                    m_schema.AddClass(FileLinkPropertiesClass);
                    m_schema.AddClass(FolderLinkPropertiesClass);
                    m_schema.AddClass(ModelLinkPropertiesClass);
                    m_schema.AddClass(ReferenceLinkPropertiesClass);
                    m_schema.AddClass(ViewLinkPropertiesClass);
                    m_schema.AddClass(URLLinkPropertiesClass);
                    m_schema.AddClass(WordHeadingLinkPropertiesClass);
                    m_schema.AddClass(WordBookmarkLinkPropertiesClass);
                    m_schema.AddClass(ExcelSheetLinkPropertiesClass);
                    m_schema.AddClass(PDFBookmarkLinkPropertiesClass);
                    m_schema.AddClass(LinkLinkSetPropertiesClass);
                    m_schema.AddClass(ConfigVarLinkPropertiesClass);
                    m_schema.AddClass(LinkTreePropertiesClass);
                    m_schema.AddClass(DrawingLinkPropertiesClass);
                    }
                return m_schema;
                }
            }

        /// <summary>
        /// The tree class receives the read-only delegate but no properties, so a whole link tree
        /// yields an instance without rows.
        /// </summary>
        private LightweightClass LinkTreePropertiesClass
            {
            get
                {
                if (null == m_linkTreePropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    m_linkTreePropertiesClass = new LightweightClass("LinkTreeProperties");
                    m_linkTreePropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_linkTreePropertiesClass;
                }
            }

        private void AddTreeProperties(LightweightClass lwClass, IECInstance category)
            {

            }

        /// <summary>
        /// Adds the name of the linked link set, and a FullPath property bound to the OwnerFileName
        /// selector. Under this name it shows the file that owns the node's tree, not a target
        /// path.
        /// </summary>
        private void AddLinkTreeSpecProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;

            lp = LightweightPropertyHelper.CreateStringProperty("LinksetName", DesignLinksApp.GetResourceString("LinksetName"), m_string, DgnLinkPropertySelector.LinksetName, 899, category, false);
            lwClass.Add(lp);
            lp = LightweightPropertyHelper.CreateStringProperty("FullPath", DesignLinksApp.GetResourceString("FullPath"), m_string, DgnLinkPropertySelector.OwnerFileName, 800, category, false);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Builds the class for a link that points at another link set: type, link name, linkset
        /// path, linkset name and owner file, in that order. The field is stored before the
        /// delegate is set; both happen before the getter returns.
        /// </summary>
        private LightweightClass LinkLinkSetPropertiesClass
            {
            get
                {
                if (null != m_linkLinkSetPropertiesClass)
                    return m_linkLinkSetPropertiesClass;

                IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                LightweightClass lwClass = new LightweightClass("LinkLinksetProperties");
                AddLinkLinksetProperties(lwClass, catAtt);
                m_linkLinkSetPropertiesClass = lwClass;
                m_linkLinkSetPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                return m_linkLinkSetPropertiesClass;
                }
            }

        /// <summary>
        /// The class shares the node and leaf rows with the other leaf classes and adds the linkset
        /// rows on top.
        /// </summary>
        private void AddLinkLinksetProperties(LightweightClass lwClass, IECInstance category)
            {
            AddNodeProperties(lwClass, category);
            AddLeafProperties(lwClass, category);
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("LinksetPath", DesignLinksApp.GetResourceString("LinksetPath"), m_string, DgnLinkPropertySelector.LinksetPath, 700, category, false);
            lwClass.Add(lp);
            AddLinkTreeSpecProperties(lwClass, category);
            }

        /// <summary>
        /// Builds the class for configuration-variable links and caches it on first use.
        /// </summary>
        private LightweightClass ConfigVarLinkPropertiesClass
            {
            get
                {
                if (null != m_configVarLinkPropertiesClass)
                    return m_configVarLinkPropertiesClass;

                IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                LightweightClass lwClass = new LightweightClass("ConfigurationVariableLinkProperties");
                AddConfigVarLinkProperties(lwClass, catAtt);
                m_configVarLinkPropertiesClass = lwClass;
                m_configVarLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                return m_configVarLinkPropertiesClass;
                }
            }

        /// <summary>
        /// LinkType is added here directly instead of through AddNodeProperties, so this class
        /// still has the same first two rows as the other leaf classes.
        /// </summary>
        private void AddConfigVarLinkProperties(LightweightClass lwClass, IECInstance category)
            {
            AddLeafProperties(lwClass, category);
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("LinkType", DesignLinksApp.GetResourceString("LinkType"), m_string, DgnLinkPropertySelector.LinkType, 1000, category, true);
            lwClass.Add(lp);
            lp = LightweightPropertyHelper.CreateStringProperty("CfgVarName", DesignLinksApp.GetResourceString("CfgVarName"), m_string, DgnLinkPropertySelector.CfgVarName, 800, category, false);
            lwClass.Add(lp);
            lp = LightweightPropertyHelper.CreateStringProperty("CfgVarFilter", DesignLinksApp.GetResourceString("CfgVarFilter"), m_string, DgnLinkPropertySelector.CfgVarFilter, 600, category, false);
            // The filter row offers the fixed list from ConfigVarFilterTypeConverter.
            ECPropertyPane.SetExtendedType(lp, m_configVarFilterType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// LinkType shows the type key of the link, or of the link set for a folder.
        /// SetStringDelegate has no LinkType case, so a write to it changes nothing.
        /// </summary>
        private void AddNodeProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("LinkType", DesignLinksApp.GetResourceString("LinkType"), m_string, DgnLinkPropertySelector.LinkType, 1000, category, true);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Binds the NodeName selector under the folder label. AddLeafProperties binds the same
        /// selector under the link label, and a class uses only one of the two.
        /// </summary>
        private void AddFolderProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("NodeName", DesignLinksApp.GetResourceString("FolderName"), m_string, DgnLinkPropertySelector.NodeName, 900, category, false);
            lwClass.Add(lp);
            }

        /// <summary>
        /// The name row for leaf classes. Edits go through SetStringDelegate's NodeName case.
        /// </summary>
        private void AddLeafProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("NodeName", DesignLinksApp.GetResourceString("LinkName"), m_string, DgnLinkPropertySelector.NodeName, 900, category, false);
            lwClass.Add(lp);
            }
        /// <summary>
        /// FileName opens the file browser dialog. FullPath reads the same descriptor path as
        /// FileName, and both selectors share one write path in SetStringDelegate.
        /// </summary>
        private void AddFileDescrProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("FileName", DesignLinksApp.GetResourceString("FileName"), m_string, DgnLinkPropertySelector.FileName, 800, category, false);
            ECPropertyPane.SetExtendedType(lp, m_fileBrowserType);
            lwClass.Add(lp);
            lp = LightweightPropertyHelper.CreateStringProperty("FullPath", DesignLinksApp.GetResourceString("FullPath"), m_string, DgnLinkPropertySelector.FullPath, 799, category, true);
            lwClass.Add(lp);
            }

        /// <summary>
        /// A link folder, which is a branch with a link set, shows only its type and its name.
        /// </summary>
        private LightweightClass LinkFolderPropertiesClass
            {
            get
                {
                if (null == m_linkFolderPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("LinkFolderProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddFolderProperties(lwClass, catAtt);
                    m_linkFolderPropertiesClass = lwClass;
                    m_linkFolderPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_linkFolderPropertiesClass;
                }
            }
        /// <summary>
        /// Builds the fallback class for any link that none of the more specific tests in
        /// GetPropertiesClass matched.
        /// </summary>
        private LightweightClass FileLinkPropertiesClass
            {
            get
                {
                if (null == m_fileLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("FileLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    m_fileLinkPropertiesClass = lwClass;
                    m_fileLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_fileLinkPropertiesClass;
                }
            }
        /// <summary>
        /// FolderName opens the folder browser dialog, and its value is written through the folder
        /// link's moniker string.
        /// </summary>
        private void AddFolderDescrProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("FolderName", DesignLinksApp.GetResourceString("FolderName"), m_string, DgnLinkPropertySelector.FolderName, 800, category, false);
            ECPropertyPane.SetExtendedType(lp, m_folderBrowserType);
            lwClass.Add(lp);
            lp = LightweightPropertyHelper.CreateStringProperty("FullPath", DesignLinksApp.GetResourceString("FullPath"), m_string, DgnLinkPropertySelector.FullPath, 799, category, true);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Builds the class for folder links: type, link name, folder and full path.
        /// </summary>
        private LightweightClass FolderLinkPropertiesClass
            {
            get
                {
                if (null == m_folderLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("FolderLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFolderDescrProperties(lwClass, catAtt);
                    m_folderLinkPropertiesClass = lwClass;
                    m_folderLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_folderLinkPropertiesClass;
                }
            }


        /// <summary>
        /// A model link has the file rows plus a model name row.
        /// </summary>
        private LightweightClass ModelLinkPropertiesClass
            {
            get
                {
                if (null == m_modelLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("ModelLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddModelDescrProperties(lwClass, catAtt);
                    m_modelLinkPropertiesClass = lwClass;
                    m_modelLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_modelLinkPropertiesClass;
                }
            }

        /// <summary>
        /// The read-only delegate is also set on this property's own primitive type, so it runs
        /// with the ModelName selector as propertyData and can apply the PDF check. The cast
        /// requires the created property's type to be a LightweightPrimitiveType.
        /// </summary>
        private void AddModelDescrProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("ModelName", DesignLinksApp.GetResourceString("ModelName"), m_string, DgnLinkPropertySelector.ModelName, 700, category, false);
            ((LightweightPrimitiveType)lp.Type).IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
            ECPropertyPane.SetExtendedType(lp, m_modelNameType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Chosen for region links whose target type is REFERENCE. Its extra row is the reference's
        /// logical name.
        /// </summary>
        private LightweightClass ReferenceLinkPropertiesClass
            {
            get
                {
                if (null == m_referenceLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("ReferenceLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddModelDescrProperties(lwClass, catAtt);
                    AddReferenceProperties(lwClass, catAtt);
                    m_referenceLinkPropertiesClass = lwClass;
                    m_referenceLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_referenceLinkPropertiesClass;
                }
            }

        /// <summary>
        /// ReferenceName, ViewName and DrawingName all read and write the region target name. Only
        /// the class chosen by the region's target type decides which of them appears.
        /// </summary>
        private void AddReferenceProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("ReferenceName", DesignLinksApp.GetResourceString("LogicalName"), m_string, DgnLinkPropertySelector.ReferenceName, 600, category, false);
            ECPropertyPane.SetExtendedType(lp, m_logicalNameType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// The view name row uses the named-view converter.
        /// </summary>
        private void AddViewProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("ViewName", DesignLinksApp.GetResourceString("ViewName"), m_string, DgnLinkPropertySelector.ViewName, 600, category, false);
            ECPropertyPane.SetExtendedType(lp, m_namedViewType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// The drawing name row uses DrawingTypeConverter.
        /// </summary>
        private void AddDrawingProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("DrawingName", DesignLinksApp.GetResourceString("DrawingName"), m_string, DgnLinkPropertySelector.DrawingName, 600, category, false);
            ECPropertyPane.SetExtendedType(lp, m_drawingType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Chosen for region links whose target type is neither REFERENCE nor DRAWING.
        /// </summary>
        private LightweightClass ViewLinkPropertiesClass
            {
            get
                {
                if (null == m_viewLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("ViewLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddModelDescrProperties(lwClass, catAtt);
                    AddViewProperties(lwClass, catAtt);
                    m_viewLinkPropertiesClass = lwClass;
                    m_viewLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_viewLinkPropertiesClass;
                }
            }

        /// <summary>
        /// Chosen for region links whose target type is DRAWING.
        /// </summary>
        private LightweightClass DrawingLinkPropertiesClass
            {
            get
                {
                if (null == m_drawingLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("DrawingLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddModelDescrProperties(lwClass, catAtt);
                    AddDrawingProperties(lwClass, catAtt);
                    m_drawingLinkPropertiesClass = lwClass;
                    m_drawingLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_drawingLinkPropertiesClass;
                }
            }
        /// <summary>
        /// URL links have no file rows, only an address with the recent-address drop-down.
        /// </summary>
        private LightweightClass URLLinkPropertiesClass
            {
            get
                {
                if (null == m_urlLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("URLLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddURLProperties(lwClass, catAtt);
                    m_urlLinkPropertiesClass = lwClass;
                    m_urlLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_urlLinkPropertiesClass;
                }
            }

        /// <summary>
        /// The address list comes from AddressBrowserTypeConverter, which reads recently viewed
        /// URIs.
        /// </summary>
        private void AddURLProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("Address", DesignLinksApp.GetResourceString("Address"), m_string, DgnLinkPropertySelector.URLLinkAddress, 600, category, false);
            ECPropertyPane.SetExtendedType(lp, m_addressBrowserType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Adds the heading style row and then the heading text row. The heading text row uses the
        /// drop-down filled by WordHeadingTypeConverter.
        /// </summary>
        private void AddWordHeadingProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("WordRegionStyle", DesignLinksApp.GetResourceString("WordStyleName"), m_string, DgnLinkPropertySelector.WordHeadingStyle, 600, category, true);
            lwClass.Add(lp);
            lp = LightweightPropertyHelper.CreateStringProperty("WordRegionName", DesignLinksApp.GetResourceString("WordRegionName"), m_string, DgnLinkPropertySelector.WordHeadingText, 599, category, false);
            ECPropertyPane.SetExtendedType(lp, m_wordHeadingType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Chosen for word region links whose target type is Heading.
        /// </summary>
        private LightweightClass WordHeadingLinkPropertiesClass
            {
            get
                {
                if (null == m_wordHeadingLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("WordHeadingLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddWordHeadingProperties(lwClass, catAtt);
                    m_wordHeadingLinkPropertiesClass = lwClass;
                    m_wordHeadingLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_wordHeadingLinkPropertiesClass;
                }
            }

        /// <summary>
        /// The bookmark name is read and written through the same target name as a heading.
        /// </summary>
        private void AddWordBookmarkProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("WordBookmarkName", DesignLinksApp.GetResourceString("WordBookmarkName"), m_string, DgnLinkPropertySelector.WordBookmarkName, 600, category, false);
            ECPropertyPane.SetExtendedType(lp, m_wordBookmarkType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Chosen for word region links whose target type is anything other than Heading.
        /// </summary>
        private LightweightClass WordBookmarkLinkPropertiesClass
            {
            get
                {
                if (null == m_wordBookmarkLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("WordBookmarkLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddWordBookmarkProperties(lwClass, catAtt);
                    m_wordBookmarkLinkPropertiesClass = lwClass;
                    m_wordBookmarkLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_wordBookmarkLinkPropertiesClass;
                }
            }

        /// <summary>
        /// The sheet list comes from ExcelSheetTypeConverter walking the link's file.
        /// </summary>
        private void AddExcelSheetProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("ExcelSheetName", DesignLinksApp.GetResourceString("ExcelSheetName"), m_string, DgnLinkPropertySelector.ExcelSheetLinkName, 600, category, false);
            ECPropertyPane.SetExtendedType(lp, m_excelSheetType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Builds the class for sheet links: type, name, file rows and the sheet name.
        /// </summary>
        private LightweightClass ExcelSheetLinkPropertiesClass
            {
            get
                {
                if (null == m_excelSheetLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("ExcelSheetLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddExcelSheetProperties(lwClass, catAtt);
                    m_excelSheetLinkPropertiesClass = lwClass;
                    m_excelSheetLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_excelSheetLinkPropertiesClass;
                }
            }

        /// <summary>
        /// The bookmark list comes from PdfBookMarkTypeConverter.
        /// </summary>
        private void AddPDFBookmarkProperties(LightweightClass lwClass, IECInstance category)
            {
            LightweightProperty lp;
            lp = LightweightPropertyHelper.CreateStringProperty("PDFBookmarkName", DesignLinksApp.GetResourceString("PDFBookmarkName"), m_string, DgnLinkPropertySelector.PDFBookmarkLinkName, 600, category, false);
            ECPropertyPane.SetExtendedType(lp, m_pdfBookmarkType);
            lwClass.Add(lp);
            }

        /// <summary>
        /// Builds the class for PDF region links, whose target is always written as a bookmark.
        /// </summary>
        private LightweightClass PDFBookmarkLinkPropertiesClass
            {
            get
                {
                if (null == m_pdfBookmarkLinkPropertiesClass)
                    {
                    IECInstance catAtt = ECPropertyPane.CreateStandardCategoryAttribute(ECPropertyPane.PropertyCategory.General);
                    LightweightClass lwClass = new LightweightClass("PDFBookmarkLinkProperties");
                    AddNodeProperties(lwClass, catAtt);
                    AddLeafProperties(lwClass, catAtt);
                    AddFileDescrProperties(lwClass, catAtt);
                    AddPDFBookmarkProperties(lwClass, catAtt);
                    m_pdfBookmarkLinkPropertiesClass = lwClass;
                    m_pdfBookmarkLinkPropertiesClass.IsReadOnlyDelegate = DgnLinkReadOnlyDelegate;
                    }
                return m_pdfBookmarkLinkPropertiesClass;
                }
            }

        /// <summary>
        /// Sets valueOut to null and reports SourceObjectNotSupported whatever the class name,
        /// access string or source object.
        /// </summary>
        public virtual PropertyStatus EvaluateProperty(ref object valueOut, string classNameIn, string accessStringIn, Object sourceObjIn)
            {
            valueOut = null;
            return PropertyStatus.SourceObjectNotSupported;
            }

        /// <summary>
        /// Adds one instance of the class that fits the object: a link tree, a folder of a tree, or a leaf by the
        /// kind of its link (a node, or the wrapper of a link on an element).
        /// </summary>
        public override PropertyStatus GetProperties(ECInstanceList propertyListOut, object sourceObjectIn)
            {
            LightweightClass lwClass = GetPropertiesClass(sourceObjectIn);
            if (null == lwClass)
                return PropertyStatus.SourceObjectNotSupported;

            // The same source object is what the accessor delegates later receive as instanceData.
            propertyListOut.Add(lwClass.CreateInstance(sourceObjectIn));
            return PropertyStatus.Success;
            }

        /// <summary>
        /// Picks the class by testing in order, and the first match wins. The order is: a link
        /// tree, then anything other than a node or wrapper (null), a branch with a link set, a
        /// region link by its target type, a word region link, and then the other link interfaces.
        /// A link that implements several interfaces takes the earliest class. Example: a wrapper
        /// whose node is a leaf holding a region link with target DRAWING has no link set, so it
        /// reaches the region test and gets DrawingLinkPropertiesClass. A leaf with no link gets
        /// null.
        /// </summary>
        private LightweightClass GetPropertiesClass(object objectIn)
            {
            if (null != GetLinkTreeFromObject(objectIn))
                return LinkTreePropertiesClass;
            // Objects of any other type produce null, and GetProperties then reports
            // SourceObjectNotSupported.
            if (!(objectIn is ILinkTreeNode) && !(objectIn is LinkElementWrapper))
                return null;
            // This runs before any link test, so a folder never reaches the leaf classes.
            if (null != GetLinkSetFromObject(objectIn))
                return LinkFolderPropertiesClass;

            ILink link = GetLinkFromObject(objectIn);
            IRegionLink region = link as IRegionLink;
            IWordRegionLink word = link as IWordRegionLink;
            // REFERENCE and DRAWING get their own classes, and every other region target type
            // falls to the view class.
            if (null != region)
                return RegionType.REFERENCE == region.GetTargetType() ? ReferenceLinkPropertiesClass
                    : RegionType.DRAWING == region.GetTargetType() ? DrawingLinkPropertiesClass : ViewLinkPropertiesClass;
            // Heading gets the heading class, and every other word region type gets the bookmark
            // class.
            if (null != word)
                return WordRegionType.Heading == word.GetTargetType() ? WordHeadingLinkPropertiesClass : WordBookmarkLinkPropertiesClass;
            if (link is ILinkLinkSet)
                return LinkLinkSetPropertiesClass;
            if (link is IConfigurationVariableLink)
                return ConfigVarLinkPropertiesClass;
            if (link is IURLLink)
                return URLLinkPropertiesClass;
            if (link is IExcelSheetLink)
                return ExcelSheetLinkPropertiesClass;
            if (link is IPDFRegionLink)
                return PDFBookmarkLinkPropertiesClass;
            // IModelLink and IFolderLink come after the more specific kinds, so a link that is
            // also one of those keeps its more specific class.
            if (link is IModelLink)
                return ModelLinkPropertiesClass;
            if (link is IFolderLink)
                return FolderLinkPropertiesClass;
            // Any remaining non-null link is shown as a plain file link.
            return null != link ? FileLinkPropertiesClass : null;
            }
        #endregion BaseObjectPropertyEnabler override


        /// <summary>
        /// Returns null for anything that is not a link tree.
        /// </summary>
        protected ILinkTree GetLinkTreeFromObject(object objectIn)
            {
            return objectIn as ILinkTree;
            }

        /// <summary>
        /// Returns the tree's spec, or null when the object is not a tree.
        /// </summary>
        protected ILinkTreeSpec GetLinkTreeSpecFromObject(object objectIn)
            {
            ILinkTreeSpec linkTreeSpecOut = null;
            ILinkTree linkTree = GetLinkTreeFromObject(objectIn);
            if (null != linkTree)
                linkTreeSpecOut =  linkTree.GetTreeSpec();
            return linkTreeSpecOut;
            }

        /// <summary>
        /// Callers must pass a tree node or a LinkElementWrapper. For any other object the as-cast
        /// yields null, and reading LinkNode from it throws.
        /// </summary>
        protected ILinkTreeNode GetLinkTreeNodeFromObject(object objectIn)
            {
            ILinkTreeNode linkTreeNodeOut = objectIn as ILinkTreeNode;
            if (null != linkTreeNodeOut)
                return linkTreeNodeOut;

            //For a pair link, objectIn will be LinkElementWrapper
            return (objectIn as LinkElementWrapper).LinkNode;
            }
        /// <summary>
        /// Accepts a leaf directly or the node inside an element wrapper. Anything else, including
        /// a wrapper around a branch, gives null. It is static because the static helpers below
        /// call it.
        /// </summary>
        protected static ILinkTreeLeaf GetLinkTreeLeafFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = objectIn as ILinkTreeLeaf;
            if (null != leaf)
                return leaf;

            LinkElementWrapper lew = objectIn as LinkElementWrapper;
            if (null != lew)
                return lew.LinkNode as ILinkTreeLeaf;
            return null;
            }

        /// <summary>
        /// Mirrors the leaf helper for branches, again unwrapping LinkElementWrapper.
        /// </summary>
        protected ILinkTreeBranch GetLinkTreeBranchFromObject(object objectIn)
            {
            ILinkTreeBranch branch = objectIn as ILinkTreeBranch;
            if (null != branch)
                return branch;

            LinkElementWrapper lew = objectIn as LinkElementWrapper;
            if (null != lew)
                return lew.LinkNode as ILinkTreeBranch;
            return null;
            }
        /// <summary>
        /// Static so that LinkDropDownHelper can call it through the class name. Returns null when
        /// the object has no leaf or its link is not a file descriptor.
        /// </summary>
        protected static IFileDescriptor GetFileDescriptorFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IFileDescriptor;
            }
 
        /// <summary>
        /// Like the helpers that follow, it casts the leaf's link to one interface, so it returns
        /// null both when there is no leaf and when the link is some other kind.
        /// </summary>
        protected IFolderDescriptor GetFolderDescriptorFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IFolderDescriptor;
            }

        protected IModelDescriptor GetModelDescriptorFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IModelDescriptor;
            }

        /// <summary>
        /// Returns the leaf's link whatever its kind. GetPropertiesClass and the LinkType getter
        /// use it before testing the link's type.
        /// </summary>
        protected ILink GetLinkFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null != leaf)
                return leaf.GetLink();
            else
                return null;
            }

        /// <summary>
        /// A non-null result marks the object as a link folder in GetPropertiesClass.
        /// </summary>
        protected ILinkSet GetLinkSetFromObject(object objectIn)
            {
            ILinkTreeBranch branch = GetLinkTreeBranchFromObject(objectIn);
            if (null == branch)
                return null;

            return branch.GetLinkSet();
            }

        /// <summary>
        /// Used when writing FileName or FullPath. It takes precedence over the model link in
        /// SetStringDelegate.
        /// </summary>
        protected IFileLink GetFileLinkFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IFileLink;
            }
        /// <summary>
        /// Used by both the FolderName getter and the FolderName setter.
        /// </summary>
        protected IFolderLink GetFolderLinkFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IFolderLink;
            }
        /// <summary>
        /// Model links supply the model name before region links do, in both the getter and the
        /// setter.
        /// </summary>
        protected IModelLink GetModelLinkFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IModelLink;
            }

        /// <summary>
        /// Feeds the region target name and model name cases and both integer accessors.
        /// </summary>
        protected IRegionLink GetRegionLinkFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IRegionLink;
            }

        /// <summary>
        /// Used only by the URL address getter and setter.
        /// </summary>
        protected IURLLink GetURLLinkFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IURLLink;
            }

        /// <summary>
        /// Used only by the CfgVarName getter and setter.
        /// </summary>
        protected IConfigurationVariableLink GetCfgVarLinkFromObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IConfigurationVariableLink;
            }
        /// <summary>
        /// Serves both heading and bookmark links, since both are word region links that differ
        /// only in target type.
        /// </summary>
        protected IWordRegionLink GetWordRegionLinkObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IWordRegionLink;
            }
        /// <summary>
        /// Used only by the sheet name getter and setter.
        /// </summary>
        protected IExcelSheetLink GetExcelSheetLinkObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IExcelSheetLink;
            }
        /// <summary>
        /// Static, like GetLinkTreeLeafFromObject, which it calls.
        /// </summary>
        protected static IPDFRegionLink GetPDFBookmarkLinkObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IPDFRegionLink;
            }
        /// <summary>
        /// Gives the same result as GetFolderLinkFromObject for the same object.
        /// </summary>
        protected IFolderLink GetFolderLinkObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as IFolderLink;
            }

        /// <summary>
        /// Serves the LinksetName and LinksetPath cases.
        /// </summary>
        protected ILinkLinkSet GetLinkLinkSetObject(object objectIn)
            {
            ILinkTreeLeaf leaf = GetLinkTreeLeafFromObject(objectIn);
            if (null == leaf)
                return null;

            return leaf.GetLink() as ILinkLinkSet;
            }

        #region Int Property Accessors
        /// <summary>
        /// Only RegionLinkTargetType has a value here, and every other selector reads as 0. That
        /// case expects the object to hold a region link, because a null region link would be
        /// dereferenced.
        /// </summary>
        private int GetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
            {
            switch ((DgnLinkPropertySelector)propertyDataIn) {
                case DgnLinkPropertySelector.RegionLinkTargetType:
                    IRegionDescriptor descrIn = GetRegionLinkFromObject(instanceDataIn);
                    return (int)descrIn.GetTargetType();
                default:
                    return 0;
                }

            }

        private void SetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, int valueIn)
            {
            // The region target type is the only integer property; the target keeps its name.
            if (DgnLinkPropertySelector.RegionLinkTargetType != (DgnLinkPropertySelector)propertyDataIn)
                return;
            // valueIn is taken as a RegionType number, the same form GetIntDelegate returns.
            // Objects without a region link are left unchanged.
            IRegionLink regionLink = GetRegionLinkFromObject(instanceDataIn);
            if (null != regionLink)
                regionLink.SetTarget((RegionType)valueIn, regionLink.GetTargetName());
            }
            #endregion

        #region String Property Accessors
        /// <summary>
        /// The node, file descriptor and region link are resolved once before the switch, and the
        /// cases that need other link kinds fetch their own. Every case returns null when the
        /// object lacks what it reads, and any selector without a case, such as a style or filter
        /// row, reads as null through default.
        /// </summary>
        private string GetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
            {
            ILinkTreeNode node = GetLinkTreeNodeFromObject(instanceDataIn);
            IFileDescriptor file = GetFileDescriptorFromObject(instanceDataIn);
            IRegionLink regionLink = GetRegionLinkFromObject(instanceDataIn);
            switch ((DgnLinkPropertySelector)propertyDataIn)
                {
                case DgnLinkPropertySelector.LinkType:
                    {
                    ILink link = GetLinkFromObject(instanceDataIn);
                    // The link set is looked up only when there is no link, so a leaf shows its
                    // link's type key and a folder shows its set's.
                    ILinkSet set = null != link ? null : GetLinkSetFromObject(instanceDataIn);
                    return null != link ? link.GetTypeKey() : (null != set ? set.GetTypeKey() : null);
                    }
                case DgnLinkPropertySelector.NodeName:
                    return null == node ? null : node.GetName();
                case DgnLinkPropertySelector.FileName:
                    // Returns only the last path component. Example: a path of D:\proj\plan.dgn
                    // gives plan.dgn.
                    return null == file ? null : Path.GetFileName(file.GetPath());
                case DgnLinkPropertySelector.FullPath:
                    return null == file ? null : file.GetPath();
                // A folder link shows its own moniker string. For other links this is the
                // directory of the file path, for example D:\proj for D:\proj\plan.dgn.
                case DgnLinkPropertySelector.FolderName:
                    {
                    IFolderLink folderLink = GetFolderLinkFromObject(instanceDataIn);
                    if (null != folderLink)
                        return folderLink.GetMonikerString();
                    return null == file || null == file.GetPath() ? null : Path.GetDirectoryName(file.GetPath());
                    }
                // Reads the file that owns the tree holding this node, whatever kind of link the
                // node has.
                case DgnLinkPropertySelector.OwnerFileName:
                    {
                    ILinkTree tree = null == node ? null : node.GetTree();
                    return null == tree ? null : tree.GetOwningFile();
                    }
                // A model link's name is tried first. Region links, such as views and references,
                // answer when there is no model link.
                case DgnLinkPropertySelector.ModelName:
                    {
                    IModelLink modelLink = GetModelLinkFromObject(instanceDataIn);
                    if (null != modelLink)
                        return modelLink.GetModelName();
                    return null == regionLink ? null : regionLink.GetModelName();
                    }
                // All three target selectors read the same region target name.
                case DgnLinkPropertySelector.ReferenceName:
                case DgnLinkPropertySelector.ViewName:
                case DgnLinkPropertySelector.DrawingName:
                    return null == regionLink ? null : regionLink.GetTargetName();
                case DgnLinkPropertySelector.URLLinkAddress:
                    {
                    IURLLink urlLink = GetURLLinkFromObject(instanceDataIn);
                    return null == urlLink ? null : urlLink.GetAddress();
                    }
                // Heading text and bookmark name both read the word link's target name, whatever
                // its target type.
                case DgnLinkPropertySelector.WordHeadingText:
                case DgnLinkPropertySelector.WordBookmarkName:
                    {
                    IWordRegionLink wordLink = GetWordRegionLinkObject(instanceDataIn);
                    return null == wordLink ? null : wordLink.GetTargetName();
                    }
                case DgnLinkPropertySelector.ExcelSheetLinkName:
                    {
                    IExcelSheetLink sheetLink = GetExcelSheetLinkObject(instanceDataIn);
                    return null == sheetLink ? null : sheetLink.GetSheetName();
                    }
                // Returns the PDF region link's target name, which SetStringDelegate always writes
                // as a bookmark.
                case DgnLinkPropertySelector.PDFBookmarkLinkName:
                    {
                    IPDFRegionLink pdfLink = GetPDFBookmarkLinkObject(instanceDataIn);
                    return null == pdfLink ? null : pdfLink.GetTargetName();
                    }
                // LinksetName and LinksetPath both read from the link that points at another link
                // set.
                case DgnLinkPropertySelector.LinksetName:
                    {
                    ILinkLinkSet linkLinkSet = GetLinkLinkSetObject(instanceDataIn);
                    return null == linkLinkSet ? null : linkLinkSet.LinkSetName;
                    }
                case DgnLinkPropertySelector.LinksetPath:
                    {
                    ILinkLinkSet linkLinkSet = GetLinkLinkSetObject(instanceDataIn);
                    return null == linkLinkSet ? null : linkLinkSet.LinkSetPath;
                    }
                // Returns the variable name of a configuration-variable link.
                case DgnLinkPropertySelector.CfgVarName:
                    {
                    IConfigurationVariableLink cfgVarLink = GetCfgVarLinkFromObject(instanceDataIn);
                    return null == cfgVarLink ? null : cfgVarLink.Name;
                    }
                default:
                    return null;
                }
            }

        /// <summary>
        /// Writes an edited string back through the link object that matches the selector.
        /// Selectors without a case, such as LinkType and OwnerFileName, are ignored, as are
        /// objects that lack the needed link kind. Apart from NodeName, a null valueIn is passed on
        /// to the link unchanged.
        /// </summary>
        private void SetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, string valueIn)
            {
            switch ((DgnLinkPropertySelector)propertyDataIn)
                {
                // A null name is ignored, and a rename goes through the application's SetLinkName
                // instead of being set on the node.
                case DgnLinkPropertySelector.NodeName:
                    {
                    ILinkTreeNode node = GetLinkTreeNodeFromObject(instanceDataIn);
                    if (null != node && null != valueIn)
                        DesignLinksApp.Get().SetLinkName(node, valueIn);
                    break;
                    }
                // The FullPath and FileName rows share this case, so a bare name typed into either
                // one is resolved the same way.
                case DgnLinkPropertySelector.FullPath:
                case DgnLinkPropertySelector.FileName:
                    {
                    IFileLink fileLink = GetFileLinkFromObject(instanceDataIn);
                    IModelLink modelLink = GetModelLinkFromObject(instanceDataIn);
                    // FileName shows the file's name only: a bare name stays in the folder of the link's file.
                    IFileDescriptor file = GetFileDescriptorFromObject(instanceDataIn);
                    // Example: with a current path of D:\proj\plan.dgn and the value site.dgn, the
                    // value equals its own file name and becomes D:\proj\site.dgn. A value of
                    // E:\x\site.dgn differs from its file name, so it is stored as typed. With no
                    // current path the bare name is kept.
                    if (null != valueIn && valueIn == Path.GetFileName(valueIn) && null != file && null != file.GetPath())
                        valueIn = Path.Combine(Path.GetDirectoryName(file.GetPath()), valueIn);
                    // A file link takes precedence over a model link, and both receive the whole
                    // moniker string.
                    if (null != fileLink)
                        fileLink.SetMonikerString(valueIn);
                    else if (null != modelLink)
                        modelLink.SetMonikerString(valueIn);
                    break;
                    }
                // Only folder links accept this row. The string, often a path from
                // DgnFolderBrowser, replaces the folder link's moniker string.
                case DgnLinkPropertySelector.FolderName:
                    {
                    IFolderLink folderLink = GetFolderLinkFromObject(instanceDataIn);
                    if (null != folderLink)
                        folderLink.SetMonikerString(valueIn);
                    break;
                    }
                // Mirrors the getter: the model link is written first, otherwise the region link.
                case DgnLinkPropertySelector.ModelName:
                    {
                    IModelLink modelLink = GetModelLinkFromObject(instanceDataIn);
                    IRegionLink regionLink = GetRegionLinkFromObject(instanceDataIn);
                    if (null != modelLink)
                        modelLink.SetModelName(valueIn);
                    else if (null != regionLink)
                        regionLink.SetModelName(valueIn);
                    break;
                    }
                // Keeps the current target type and changes only the target name, so a reference
                // stays a reference.
                case DgnLinkPropertySelector.ReferenceName:
                case DgnLinkPropertySelector.ViewName:
                case DgnLinkPropertySelector.DrawingName:
                    {
                    IRegionLink regionLink = GetRegionLinkFromObject(instanceDataIn);
                    if (null != regionLink)
                        regionLink.SetTarget(regionLink.GetTargetType(), valueIn);
                    break;
                    }
                case DgnLinkPropertySelector.URLLinkAddress:
                    {
                    IURLLink urlLink = GetURLLinkFromObject(instanceDataIn);
                    if (null != urlLink)
                        urlLink.SetAddress(valueIn);
                    break;
                    }
                // Keeps the word link's current target type and passes 0 as the third argument.
                case DgnLinkPropertySelector.WordHeadingText:
                case DgnLinkPropertySelector.WordBookmarkName:
                    {
                    IWordRegionLink wordLink = GetWordRegionLinkObject(instanceDataIn);
                    if (null != wordLink)
                        wordLink.SetTarget(wordLink.GetTargetType(), valueIn, 0);
                    break;
                    }
                case DgnLinkPropertySelector.ExcelSheetLinkName:
                    {
                    IExcelSheetLink sheetLink = GetExcelSheetLinkObject(instanceDataIn);
                    if (null != sheetLink)
                        sheetLink.SetSheetName(valueIn);
                    break;
                    }
                // The target type is always BOOKMARK, whatever region type the link had before.
                case DgnLinkPropertySelector.PDFBookmarkLinkName:
                    {
                    IPDFRegionLink pdfLink = GetPDFBookmarkLinkObject(instanceDataIn);
                    if (null != pdfLink)
                        pdfLink.SetTarget(PDFRegionType.BOOKMARK, valueIn, 0);
                    break;
                    }
                // Sets the name of the linked link set directly on the link.
                case DgnLinkPropertySelector.LinksetName:
                    {
                    ILinkLinkSet linkLinkSet = GetLinkLinkSetObject(instanceDataIn);
                    if (null != linkLinkSet)
                        linkLinkSet.LinkSetName = valueIn;
                    break;
                    }
                // Sets the path of the linked link set directly on the link.
                case DgnLinkPropertySelector.LinksetPath:
                    {
                    ILinkLinkSet linkLinkSet = GetLinkLinkSetObject(instanceDataIn);
                    if (null != linkLinkSet)
                        linkLinkSet.LinkSetPath = valueIn;
                    break;
                    }
                // Sets the variable name directly on the configuration-variable link.
                case DgnLinkPropertySelector.CfgVarName:
                    {
                    IConfigurationVariableLink cfgVarLink = GetCfgVarLinkFromObject(instanceDataIn);
                    if (null != cfgVarLink)
                        cfgVarLink.Name = valueIn;
                    break;
                    }
                }
            }
        #endregion



        /// <summary>
        /// A modal editor for FileName that lets the user pick a document and returns its moniker
        /// string as the new value. SetStringDelegate then stores that string on the link.
        /// </summary>
        public class DgnFileBrowser : ECPropertyUITypeEditor
        {


            private void fileBrowser_FileOk(object sender, CancelEventArgs e)
            { }


            /// <summary>
            /// Reports that the value is not painted, whatever the context.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
                return false;

            }

            /// <summary>
            /// A read-only value is returned unchanged. Without an instance the result is null, and
            /// with one the dialog result decides.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
                if (propertyValue.IsReadOnly) return value;
                if (propertyValue.Instance != null)
                {
                    // The dialog starts in the folder of the active model's file. The file object
                    // is disposed once that folder is known.
                    DgnFileObject dgnFileObject = new DgnFileObject(ModelReference.Active);
                    string currentDirectory = Path.GetDirectoryName(dgnFileObject.Filename);
                    dgnFileObject.Dispose();

                    MSDocumentOpenDialogParams openDlgParam = new MSDocumentOpenDialogParams();

                    openDlgParam.SetDialogId(-133);
                    openDlgParam.SetDialogTitle(DesignLinksApp.GetResourceString("OpenDgnFile"));
                    openDlgParam.SetDefaultDir(currentDirectory);
                    // Opened as an open dialog, with CAD file filters included before the document
                    // filters set in the next calls.
                    openDlgParam.SetOpenCreate(FileListAttr.OpenDialog);
                    openDlgParam.SetPreIncludeCADFileOpenFilters(true);
                    openDlgParam.SetFilterInfoString("*.doc;*.docx,MicroSoft Word Files [*.doc;*.docx],*.xls;*.xlsx,MicroSoft Excel Files [*.xls;*.xlsx],*.pdf,Portable Document Format Files[*.pdf]");

                    MSDocumentManager msDocumentManager = MSDocumentManager.GetInstance();
                    // The dialog allows several selections of existing files, opened for writing.
                    MSDocumentList msDocumentList = msDocumentManager.OpenDocumentListEditDialog(openDlgParam, null, FileListAttr.UseThumbnails | FileListAttr.Existing | FileListAttr.MultipleSelect, null, currentDirectory, MSDocumentOpenMode.Write);
                    openDlgParam.Dispose();
                    // With no document list returned, the property keeps its old value.
                    if (msDocumentList == null) return value;
                    var MSDocumentMonikerList = msDocumentManager.MonikerListFromDocumentList(msDocumentList);
                    // Only the first selected entry is used. Its moniker string is a full path,
                    // which the FileName setter keeps as typed because it differs from its own
                    // file name.
                    var MSDocumentMoniker = MSDocumentMonikerList.GetEntry(0);
                    var filePath = MSDocumentMoniker.GetMonikerString();
                    // The moniker, the moniker list and the document list are all disposed once
                    // the string has been copied out.
                    MSDocumentMoniker.Dispose();
                    MSDocumentMonikerList.Dispose();
                    msDocumentList.Dispose();
                    return filePath;
                }

                // Reached only when the property value has no instance.
                String str = null;

                return str;
            }

            /// <summary>
            /// Fills the bounds with gray and draws a small blue circle at a fixed offset inside
            /// them.
            /// </summary>
            public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
                if (propertyValue.Instance != null)
                {
                    var g = args.Graphics;
                    var bounds = args.Bounds;
                    g.FillRectangle(new SolidBrush(Color.Gray), bounds);
                    var p = new Pen(Color.Blue);
                    g.DrawArc(p, 3, 3, 6, 6, 0, 360);
                }
            }

            /// <summary>
            /// Read-only properties get no edit button. Otherwise the pane opens EditValue modally.
            /// </summary>
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                if (null != context && null != context.PropertyDescriptor && context.PropertyDescriptor.IsReadOnly)
                    return UITypeEditorEditStyle.None;
                return UITypeEditorEditStyle.Modal;
            }
        }

    /// <summary>
    /// A modal editor for FolderName that returns the chosen folder's moniker string.
    /// </summary>
    public class DgnFolderBrowser : ECPropertyUITypeEditor
        {

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            // Reports that the value is not painted, whatever the context.
            return false;
        }

        /// <summary>
        /// Read-only values come back unchanged, and a value without an instance gives null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (propertyValue.IsReadOnly)
                return value;
            if(propertyValue.Instance != null)
            {
                MSDocumentOpenDialogParams openDlgParam = new MSDocumentOpenDialogParams();
                openDlgParam.SetOpenCreate(FileListAttr.DirectoryOpen);
                // Opens a directory dialog in write mode.
                var MSFolderMoniker = MSDocumentManager.GetInstance().OpenFolderDialog(openDlgParam, FileListAttr.DirectoryOpen, null, MSDocumentOpenMode.Write);
                openDlgParam.Dispose();
                // With no folder chosen, the old value is kept.
                if (MSFolderMoniker == null) return value;
                var FolderAbsolutePath = MSFolderMoniker.GetMonikerString();
                MSFolderMoniker.Dispose();
                // The moniker is disposed after its string is copied, and the string reaches the
                // FolderName setter.
                return FolderAbsolutePath;
            }
            return null;
        }

        /// <summary>
        /// Paints the same gray box and blue circle as DgnFileBrowser.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (propertyValue.Instance != null)
                {
                Graphics g = args.Graphics;
                Rectangle bounds = args.Bounds;
                g.FillRectangle(new SolidBrush(Color.Gray), bounds);
                Pen p = new Pen(Color.Blue);
                g.DrawArc(p, 3, 3, 6, 6, 0, 360);
                }
            }

        /// <summary>
        /// Always modal. Read-only values are screened in EditValue instead.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
            return UITypeEditorEditStyle.Modal;
            }
        }
    
        /// <summary>
        /// Passes true to the base list converter and overrides nothing.
        /// </summary>
        public class ModelNameTypeConverter : ECSimpleStringListTypeConverter
        {
            public ModelNameTypeConverter()
                : base(true)
            { }
        }

    /// <summary>
    /// Passes true to the base list converter and overrides nothing.
    /// </summary>
    public class NamedViewTypeConverter : ECSimpleStringListTypeConverter
        {
        public NamedViewTypeConverter()
            : base(true)
            { }
        }

    /// <summary>
    /// Passes true to the base list converter and overrides nothing.
    /// </summary>
    public class LogicalNameTypeConverter : ECSimpleStringListTypeConverter
        {
        public LogicalNameTypeConverter()
            : base(true)
            { }
        }
    /// <summary>
    /// Passes true to the base list converter and overrides no list method.
    /// </summary>
    public class DrawingTypeConverter : ECSimpleStringListTypeConverter
        {
        ArrayList m_list;
        public DrawingTypeConverter()
            : base(true)
            {
            m_list = new ArrayList();
            }
        }
    public class ConfigVarFilterTypeConverter : ECSimpleStringListTypeConverter
        {
        /// <summary>
        /// Builds a new list of nine localized filter strings on every call, in this fixed order. A
        /// key missing from the resources adds null.
        /// </summary>
        protected override ICollection GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            System.Resources.ResourceManager resources = DesignLinksApp.ResourceManager;
            ArrayList list = new ArrayList();
            list.Add(resources.GetString("CONFIGFILTERSTRING_ModelDesign"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_ModelSheet"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_ModelDrawing"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_ViewPlan"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_ViewBasic"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_ViewElevation"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_ViewSection"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_ViewDetail"));
            list.Add(resources.GetString("CONFIGFILTERSTRING_DrawingTitle"));
            return list;
            }
        }


    public class AddressBrowserTypeConverter : ECSimpleStringListTypeConverter
        {
        protected override ICollection GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Returns the recently viewed URIs stored under the URL key.
            return ManageCache.GetRecentViewedURI("URL");
            }
        }


    /// <summary>
    /// Fills a drop-down by walking a link set built around the edited link's file. Each subclass
    /// decides in AddLinkTargetToList which links add which name.
    /// </summary>
    public abstract class LinkDropDownHelper : ECSimpleStringListTypeConverter
        {
        protected abstract void AddLinkTargetToList( ILink link );
        /// <summary>
        /// One list per converter, cleared and refilled on each request and returned as is.
        /// </summary>
        protected ArrayList m_list;


        public LinkDropDownHelper() : base(true)
            {
            m_list = new ArrayList();
            }

        /// <summary>
        /// Creates a fresh link set holding one file link to the edited link's file, named by its
        /// path. The edited object must hold a file-descriptor link, because dgnFile is used
        /// without a null check. The moniker is disposed once the file link exists.
        /// </summary>
        public ILinkTreeBranch GetRootBranch(IECPropertyValue propVal)
            {
            IFileDescriptor dgnFile = DgnLinkPropertyEnabler.GetFileDescriptorFromObject( propVal.Instance.ReferenceObject );
            MSDocumentMoniker rootSetMoniker = dgnFile.CreateMonikerObject();
            ILinkTreeBranch rootSet = DesignLinks.DesignLinks.GetManager().CreateLinkSet("LinkFolder");
            DesignLinks.DesignLinks.CreateFileLinkFromMonikerWithName(rootSet, rootSetMoniker, dgnFile.GetPath());
            rootSetMoniker.Dispose();
            return rootSet;
            }

        /// <summary>
        /// Walks the tree depth-first, skipping null children. Branches are descended into, and
        /// every leaf's link is offered to AddLinkTargetToList. If that link provides bookmarks,
        /// its bookmark tree is loaded and walked too. Example: the root set's file link to a PDF
        /// adds nothing itself, but the leaves of its bookmark tree add their target names.
        /// </summary>
        public void RecurseLinkBranch(ILinkTreeBranch branch)
            {
            int max = branch.GetChildCount();
            for (int i = 0; i < max; i++ )
                {
                ILinkTreeNode node = branch.GetChild(i);
                if (null == node)
                    continue;
                ILinkTreeBranch b = node as ILinkTreeBranch;
                if (null != b)
                    {
                    RecurseLinkBranch(b);
                    }
                else
                    {
                    ILinkTreeLeaf leaf = node as ILinkTreeLeaf;
                    if (null != leaf)
                        {
                        ILink link = leaf.GetLink();
                        AddLinkTargetToList(link);
                        IBookmarkProvider bp = link as IBookmarkProvider;
                        if (null != bp)
                            {
                            // Some other models may have namedviews or named counterparts of what we want displayed
                            ILinkTree bookmarks = bp.LoadBookmarkTree(false);
                            if (null != bookmarks)
                                RecurseLinkBranch(bookmarks.GetRoot());
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// The list is cleared first, so names from an earlier request are not repeated.
        /// </summary>
        protected override ICollection GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            m_list.Clear();
            RecurseLinkBranch(GetRootBranch(propVal));
            return m_list;
            }
        }

    /// <summary>
    /// Adds the target name of each PDF region descriptor found in the walk.
    /// </summary>
    public class PdfBookMarkTypeConverter : LinkDropDownHelper
        {
        protected override void AddLinkTargetToList(ILink link)
            {
            IPDFRegionDescriptor targetDescr = link as IPDFRegionDescriptor;
            if (null != targetDescr)
                m_list.Add(targetDescr.GetTargetName());
            }
        }

    /// <summary>
    /// Adds the sheet name of each sheet descriptor found in the walk.
    /// </summary>
    public class ExcelSheetTypeConverter : LinkDropDownHelper
        {
        protected override void AddLinkTargetToList(ILink link)
            {
            IExcelSheetDescriptor targetDescr = link as IExcelSheetDescriptor;
            if (null != targetDescr)
                m_list.Add(targetDescr.GetSheetName());
            }
        }

    /// <summary>
    /// Adds only word region descriptors whose target type is Heading.
    /// </summary>
    public class WordHeadingTypeConverter : LinkDropDownHelper
        {
        protected override void AddLinkTargetToList(ILink link)
            {
            IWordRegionDescriptor targetDescr = link as IWordRegionDescriptor;
            if (null != targetDescr && targetDescr.GetTargetType() == WordRegionType.Heading)
                m_list.Add(targetDescr.GetTargetName());
            }
        }

    /// <summary>
    /// Adds only word region descriptors whose target type is Bookmark.
    /// </summary>
    public class WordBookmarkTypeConverter : LinkDropDownHelper
        {
        protected override void AddLinkTargetToList(ILink link)
            {
            IWordRegionDescriptor targetDescr = link as IWordRegionDescriptor;
            if (null != targetDescr && targetDescr.GetTargetType() == WordRegionType.Bookmark)
                m_list.Add(targetDescr.GetTargetName());
            }
        }
        }
    }
