using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// Holds the template data trees (tasks, main tasks, tool boxes, element templates) and the extenders that
    /// read them, runs the activate-tool-by-path command and gives the library's localized strings.
    /// The trees are read from the data file the configuration variable DataFileConfigVar names.
    /// </summary>
    public class TemplateExtensionManager
    {
        /// <summary>Configuration variable naming the task, tool box and element template data file.</summary>
        public const String DataFileConfigVar = "MS_TEMPLATEDATA";

        /// <summary>Command number of "activate the tool at this path"; the unparsed text is the path.</summary>
        public static readonly int ActivateToolByPathCmdNum = 0x5D4E0001;

        private static readonly TemplateExtensionManager s_instance;
        private static readonly ResourceManager s_strings = new ResourceManager("Bentley.MicroStation.Templates.Support.TemplateSupportStrings", typeof(TemplateExtensionManager).Assembly);
        private static readonly MessageCenter s_messageCenter = new MessageCenter();
        private static readonly BaseUIExtender s_uiExtender = new BaseUIExtender();
        private static BaseElementParamsExtender s_elementParamsExtender;
        private static Dictionary<String, ECXDataTree> s_trees;

        private ECXDataTreeNodeCollection m_mergedTaskTreeNodeCollection;

        /// <summary>Raised before and after a tool activated by path runs.</summary>
        public event ToolActivatedEventHandler OnActivateTool;

        static TemplateExtensionManager()
        {
            s_instance = new TemplateExtensionManager();
            Session.Instance.AddCommandHandler(ActivateToolByPathCmdNum, path => s_instance.ActivateToolByPath(path));
        }

        public static TemplateExtensionManager Instance
        {
            get { return s_instance; }
        }

        public static BaseUIExtender UIExtender
        {
            get { return s_uiExtender; }
        }

        public static BaseElementParamsExtender ElementParamsExtender
        {
            get { return s_elementParamsExtender ?? (s_elementParamsExtender = new BaseElementParamsExtender()); }
        }

        #region trees
        public static ECXDataTree TaskDataTree
        {
            get { return GetTree("Tasks"); }
        }

        public static ECXDataTree MainTaskDataTree
        {
            get { return GetTree("MainTasks"); }
        }

        public static ECXDataTree ToolBoxDataTree
        {
            get { return GetTree("ToolBoxes"); }
        }

        public static ECXDataTree ElementTemplateDataTree
        {
            get { return GetTree("ElementTemplates"); }
        }

        private static ECXDataTree GetTree(String name)
        {
            if (null == s_trees)
                s_trees = LoadTrees(MdlConfigVar.GetExpandedConfigVar(DataFileConfigVar));
            ECXDataTree tree;
            if (!s_trees.TryGetValue(name, out tree))
                s_trees[name] = tree = new ECXDataTree(name);
            return tree;
        }

        /// <summary>
        /// Reads the data file: a root element holding Tree elements (attribute name: Tasks, MainTasks, ToolBoxes or
        /// ElementTemplates), each holding File elements in the form <see cref="ECXDataTree.LoadFile"/> reads.
        /// A file that is not named or not there gives empty trees.
        /// </summary>
        private static Dictionary<String, ECXDataTree> LoadTrees(String fileName)
        {
            Dictionary<String, ECXDataTree> trees = new Dictionary<String, ECXDataTree>(StringComparer.OrdinalIgnoreCase);
            if (String.IsNullOrEmpty(fileName))
                return trees;
            if (!Path.IsPathRooted(fileName))
                fileName = Path.Combine(Path.GetDirectoryName(typeof(TemplateExtensionManager).Assembly.Location), fileName);
            if (!File.Exists(fileName))
            {
                s_messageCenter.ShowErrorMessage(String.Format(CultureInfo.CurrentCulture, GetLocalizedString("DataFileNotFound"), fileName), null, false);
                return trees;
            }
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            foreach (XmlNode treeNode in document.DocumentElement.ChildNodes)
            {
                XmlElement treeElement = treeNode as XmlElement;
                if (null == treeElement || "Tree" != treeElement.LocalName)
                    continue;
                String name = treeElement.GetAttribute("name");
                IECSchema schema = "ElementTemplates" == name ? ElementParamsExtender.Schema : s_uiExtender.Schema;
                ECXDataTree tree = new ECXDataTree(name);
                foreach (XmlNode fileNode in treeElement.ChildNodes)
                {
                    if (fileNode is XmlElement && "File" == fileNode.LocalName)
                        tree.LoadFile((XmlElement)fileNode, schema);
                }
                trees[name] = tree;
            }
            return trees;
        }

        /// <summary>Drops the trees read, so the next use reads the data file again.</summary>
        public static void ReloadTrees()
        {
            s_trees = null;
            s_instance.m_mergedTaskTreeNodeCollection = null;
        }

        /// <summary>The template instances of every element template of every file.</summary>
        internal static List<IECInstance> GetAllElementTemplateInstances()
        {
            List<IECInstance> instances = new List<IECInstance>();
            Stack<ECXDataTreeNode> nodes = new Stack<ECXDataTreeNode>();
            foreach (DgnFileEntry file in ElementTemplateDataTree.Files)
                file.Nodes.ForEach(nodes.Push);
            while (nodes.Count > 0)
            {
                ECXDataTreeNode node = nodes.Pop();
                IECInstance instance = node.GetECInstanceByClassName(BaseElementParamsExtender.ElementParamsClassName);
                if (null != instance)
                    instances.Add(instance);
                node.Nodes.ForEach(nodes.Push);
            }
            return instances;
        }

        /// <summary>
        /// The root task nodes of every file of the task tree, the active file first; a task of a name already
        /// taken is left out. Set null to have it gathered again.
        /// </summary>
        public ECXDataTreeNodeCollection MergedTaskTreeNodeCollection
        {
            get
            {
                if (null == m_mergedTaskTreeNodeCollection)
                {
                    ECXDataTreeNodeCollection merged = new ECXDataTreeNodeCollection(null);
                    foreach (DgnFileEntry file in TaskDataTree.Files)
                        foreach (ECXDataTreeNode node in file.Nodes)
                            if (null == merged[node.Name])
                                merged.AddMerged(node);
                    m_mergedTaskTreeNodeCollection = merged;
                }
                return m_mergedTaskTreeNodeCollection;
            }
            set { m_mergedTaskTreeNodeCollection = value; }
        }
        #endregion

        #region tools
        /// <summary>
        /// Runs the tool at the path (in the tool boxes, else the tasks): a named tool's keyin, the command of an
        /// application tool, or the tool a tool reference points at. OnActivateTool is raised before and after.
        /// </summary>
        public bool ActivateToolByPath(String toolPath)
        {
            String path = (toolPath ?? "").TrimStart('\\');
            ECXDataTreeNode node = ToolBoxDataTree.FindNodeByPath(path, null) ?? TaskDataTree.FindNodeByPath(path, null);
            IECInstance instance = null == node ? null : node.GetECInstanceByClassName(BaseUIExtender.BaseClassName);
            String uiType = null == instance ? null : StringValue(instance, "UIType");
            if ("NamedToolRef" == uiType)
                return ActivateToolByPath(StringValue(instance, "NamedToolRef.ToolPath"));
            String keyin = "NamedTool" == uiType ? StringValue(instance, "NamedTool.ProcessingData.Keyin") : null;
            if (null == keyin && "ApplicationToolRef" != uiType)
            {
                s_messageCenter.ShowErrorMessage(String.Format(CultureInfo.CurrentCulture, GetLocalizedString("ToolNotFound"), toolPath), null, false);
                return false;
            }
            String activatedPath = ToolBoxManager.GetToolPathString(node);
            if (null != OnActivateTool)
                OnActivateTool(activatedPath, ToolActivationType.ToolActivationType_StartCommandProcessing);
            bool ran;
            if (null != keyin)
            {
                ran = HostSession.ProcessKeyin(keyin);
            }
            else
            {
                String displayText, taskId, unparsed;
                bool pushButton;
                uint commandNumber = GetIconData(instance, out displayText, out taskId, out unparsed, out pushButton);
                ran = Session.Instance.EnqueueCmd((int)commandNumber, taskId, unparsed, true);
            }
            if (null != OnActivateTool)
                OnActivateTool(activatedPath, ToolActivationType.ToolActivationType_EndCommandProcessing);
            return ran;
        }

        private static String StringValue(IECInstance instance, String accessString)
        {
            IECPropertyValue value = instance.GetPropertyValue(accessString);
            return null == value || value.IsNull || 0 == value.StringValue.Length ? null : value.StringValue;
        }

        /// <summary>
        /// The command of an application tool node: its number (the icon's resource id), task id (the icon's owner),
        /// unparsed text, label and whether it acts as a push button; 0 when the instance is no application tool.
        /// </summary>
        public static uint GetIconData(IECInstance instance, out String displayText, out String taskId, out String unparsedCommandData, out bool treatAsPushButton)
        {
            displayText = taskId = unparsedCommandData = null;
            treatAsPushButton = false;
            IECPropertyValue rscId;
            if (null == instance || null == (rscId = instance.GetPropertyValue("ApplicationToolRef.RscIcon.RscId")) || rscId.IsNull)
                return 0;
            displayText = StringValue(instance, "ApplicationToolRef.Label");
            taskId = StringValue(instance, "ApplicationToolRef.RscIcon.Owner");
            unparsedCommandData = StringValue(instance, "ApplicationToolRef.Unparsed");
            IECPropertyValue pushButton = instance.GetPropertyValue("ApplicationToolRef.PushButton");
            treatAsPushButton = null != pushButton && true.Equals(pushButton.NativeValue);
            return (uint)rscId.IntValue;
        }

        /// <summary>
        /// The express-menu form of <see cref="GetIconData(IECInstance, out string, out string, out string, out bool)"/>:
        /// name becomes the tool's label when it has one, expressMenu its task id, expressTool its unparsed text;
        /// showExpressMenu tells whether a task id was found.
        /// </summary>
        public static uint GetIconMenuData(IECInstance instance, ref String name, ref String expressMenu, ref String expressTool, ref bool showExpressMenu)
        {
            String displayText, taskId, unparsed;
            bool pushButton;
            uint commandNumber = GetIconData(instance, out displayText, out taskId, out unparsed, out pushButton);
            if (0 == commandNumber)
                return 0;
            name = displayText ?? name;
            expressMenu = taskId;
            expressTool = unparsed;
            showExpressMenu = null != taskId;
            return commandNumber;
        }

        /// <summary>The label of an application tool; defaultName when it has none.</summary>
        public static String GetLabelFromApplication(IECInstance instance, String defaultName)
        {
            return (null == instance ? null : StringValue(instance, "ApplicationToolRef.Label")) ?? defaultName;
        }

        /// <summary>True while the host reads keyins.</summary>
        public static bool IsCommandWindowOpen()
        {
            return HostSession.IsStarted;
        }
        #endregion

        /// <summary>The library's text for the key; the key itself when there is none.</summary>
        public static String GetLocalizedString(String key)
        {
            return s_strings.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}
