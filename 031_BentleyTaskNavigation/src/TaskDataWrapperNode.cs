using System;
using System.Collections.Generic;
using System.Drawing;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// A node of a task tree as the task dialogs show it: wraps a data tree node and its BaseUIExtender
    /// instance; Create picks the subclass by the instance's UIType.
    /// </summary>
    internal abstract class TaskDataWrapperNode
        {
        #region Private Fields

        /// <summary>The levels populated when a caller asks for depth 0.</summary>
        private const int DefaultPopulationDepth = 2;

        private readonly ECXDataTreeNode m_dataNode;
        private readonly IECInstance m_nodeInstance;
        private readonly List<TaskDataWrapperNode> m_children = new List<TaskDataWrapperNode>();
        private TaskDataWrapperNode m_parent;
        private int m_populatedDepth;
        private bool? m_isFromMainTasks;

        #endregion

        #region Constructors

        protected TaskDataWrapperNode(ECXDataTreeNode dataNode, IECInstance nodeInstance)
            {
            m_dataNode = dataNode;
            m_nodeInstance = nodeInstance;
            }

        #endregion

        #region Properties

        public ECXDataTreeNode DataNode { get { return m_dataNode; } }

        public IECInstance NodeInstance { get { return m_nodeInstance; } }

        public TaskDataWrapperNode Parent
            {
            get { return m_parent; }
            set { m_parent = value; }
            }

        public List<TaskDataWrapperNode> Children { get { return m_children; } }

        /// <summary>True when the node comes from the main task tree (its path then starts with two backslashes).</summary>
        public bool IsFromMainTasks
            {
            get { return m_isFromMainTasks ?? (null != m_dataNode && null != m_dataNode.ParentTree && m_dataNode.ParentTree == TemplateExtensionManager.MainTaskDataTree); }
            set { m_isFromMainTasks = value; }
            }

        /// <summary>The node's path in its tree without the tree's leading backslashes: the key its saved layout mode is kept under.</summary>
        public string VerbosePath { get { return RawPath; } }

        /// <summary>The node's path; the subclasses add the tree's leading backslashes.</summary>
        public virtual string Path { get { return RawPath; } }

        /// <summary>The node's path in its data tree, without leading backslashes.</summary>
        public virtual string RawPath { get { return null == m_dataNode ? null : m_dataNode.FullPath; } }

        public virtual string DisplayText { get { return null == m_dataNode ? null : m_dataNode.Name; } }

        /// <summary>How deep the node sits below the root of its tree (a root node is 1).</summary>
        public virtual int Depth
            {
            get
                {
                int depth = 0;
                for (ECXDataTreeNode node = m_dataNode; null != node; node = node.Parent)
                    ++depth;
                return depth;
                }
            }

        public virtual bool IsValidAsDialogRoot
            {
            get
                {
                if (!ContainsRawChildren)
                    return false;
                foreach (ECXDataTreeNode node in m_dataNode.Nodes)
                    {
                    if (!node.AllowChildren)
                        return true;
                    }
                return false;
                }
            }

        public abstract TaskItemToolType ToolType { get; }
        public abstract bool CanContainChildItems { get; }
        public abstract bool ContainsRawChildren { get; }
        public abstract bool ContainsOnlyLeafNodes { get; }
        public abstract bool ShouldHideIcon { get; }
        public abstract DimensionUse DimensionUsage { get; }
        internal abstract IECPropertyValue ShowHideCriteriaPropertyValue { get; }
        public abstract String CustomToolTipText { get; }
        public abstract bool IsWorkflow { get; }
        public abstract bool CanBeContentRoot { get; }
        public abstract TaskLayoutMode DefaultLayoutMode { get; }
        public abstract string ResourceTaskId { get; }
        public abstract int ResourceType { get; }
        public abstract int ResourceId { get; }
        public abstract string HelpID { get; }

        #endregion

        #region Methods

        /// <summary>The wrapper for a data node by its UIType; null for separators, references leading nowhere and unknown types.</summary>
        public static TaskDataWrapperNode Create(ECXDataTreeNode dataNode)
            {
            if (null == dataNode)
                return null;
            IECInstance instance = dataNode.GetECInstanceByClassName(BaseUIExtender.BaseClassName);
            switch (ECInstanceHelper.GetInstanceStringValue(instance, "UIType", null))
                {
                case "ToolContainer":
                    return new ToolContainer(dataNode, instance);
                case "NamedTool":
                    return new NamedTool(dataNode, instance);
                case "ApplicationToolRef":
                    return new ApplicationToolReference(dataNode, instance);
                case "NamedToolRef":
                    {
                    string toolPath = ECInstanceHelper.GetInstanceStringValue(instance, "NamedToolRef.ToolPath", null);
                    ECXDataTreeNode tool = String.IsNullOrEmpty(toolPath) ? null : TemplateExtensionManager.ToolBoxDataTree.FindNodeByPath(toolPath.TrimStart('\\'), null);
                    return null == tool || tool == dataNode ? null : Create(tool);
                    }
                case "TaskRef":
                case "MainTaskRef":
                    {
                    ECXDataTreeNode task = ToolBoxManager.GetEffectiveTaskContainerNode(dataNode, null);
                    return null == task || task == dataNode ? null : Create(task);
                    }
                default:
                    return null;
                }
            }

        /// <summary>A display text as a menu item shows it: an ampersand stays an ampersand.</summary>
        public static string GetMenuDiplayText(string displayText)
            {
            return null == displayText ? null : displayText.Replace("&", "&&");
            }

        /// <summary>
        /// Wraps the valid nodes of the raw collection into children of parent; the children whose node type is
        /// in drillTypes are populated in turn, depth - 1 levels further (0 means the default depth).
        /// </summary>
        public static void PopulateTaskDataNodes(ECXDataTreeNodeCollection rawNodes, List<TaskDataWrapperNode> children,
                                                 TaskDataWrapperNode parent, NodeType drillTypes, int depth)
            {
            if (0 == depth)
                depth = DefaultPopulationDepth;
            children.Clear();
            if (null == rawNodes)
                return;
            List<HiddenToolData> hiddenTools = null == parent || null == parent.Path ? null : ToolBoxManager.LoadHiddenToolList(parent.Path, @"MGDSHOOK");
            foreach (ECXDataTreeNode rawNode in rawNodes)
                {
                TaskDataWrapperNode child = Create(rawNode);
                if (null == child || !child.IsValidForPopulation(hiddenTools))
                    continue;
                child.Parent = parent;
                children.Add(child);
                if (depth > 1 && 0 != (drillTypes & child.NodeKind))
                    child.PopulateChildTaskDataNodes(drillTypes, depth - 1);
                }
            }

        public void PopulateChildTaskDataNodes(int depth)
            {
            PopulateChildTaskDataNodes(NodeType.ToolContainer, depth);
            }

        /// <summary>Populates the children from the data node unless they are populated that deep already.</summary>
        public void PopulateChildTaskDataNodes(NodeType drillTypes, int depth)
            {
            if (0 == depth)
                depth = DefaultPopulationDepth;
            if (null == m_dataNode || !CanContainChildItems || m_populatedDepth >= depth)
                return;
            PopulateTaskDataNodes(m_dataNode.Nodes, m_children, this, drillTypes, depth);
            m_populatedDepth = depth;
            }

        /// <summary>This node or the node below it whose path is the given one (case ignored); null when none is.</summary>
        public TaskDataWrapperNode FindChildByPath(string path)
            {
            if (String.IsNullOrEmpty(path))
                return null;
            if (String.Equals(Path, path, StringComparison.OrdinalIgnoreCase))
                return this;
            PopulateChildTaskDataNodes(1);
            foreach (TaskDataWrapperNode child in m_children)
                {
                string childPath = child.Path;
                if (null == childPath || !path.StartsWith(childPath, StringComparison.OrdinalIgnoreCase))
                    continue;
                TaskDataWrapperNode found = child.FindChildByPath(path);
                if (null != found)
                    return found;
                }
            return null;
            }

        public bool RepresentsDataTreeNode(ECXDataTreeNode dataNode)
            {
            if (null == dataNode || null == m_dataNode)
                return false;
            return dataNode == m_dataNode || (dataNode.ParentTree == m_dataNode.ParentTree && dataNode.FullPath == m_dataNode.FullPath);
            }

        public override bool Equals(object obj)
            {
            TaskDataWrapperNode other = obj as TaskDataWrapperNode;
            if (null == other || other.GetType() != GetType())
                return false;
            if (null == m_dataNode)
                return null == other.m_dataNode;
            return other.RepresentsDataTreeNode(m_dataNode);
            }

        public override int GetHashCode()
            {
            return null == m_dataNode ? 0 : m_dataNode.FullPath.GetHashCode();
            }

        public Bitmap GetIcon(Size iconSize)
            {
            return GetIconInternal(iconSize);
            }

        protected abstract Bitmap GetIconInternal(Size iconSize);

        /// <summary>The bitmap of an Icon struct value: the host icon its Name names; null when it names none.</summary>
        protected static Bitmap GetIconFromIconPropertyValue(IECValueContainer icon, Size iconSize)
            {
            IECPropertyValue name = null == icon ? null : icon.GetPropertyValue("Name");
            if (null == name || name.IsNull || String.IsNullOrEmpty(name.StringValue))
                return null;
            return TaskToolBoxApp.GetIconBitmapByName(name.StringValue, iconSize);
            }

        /// <summary>The host icon a RscIcon struct value names (its owner's resource of that type and id); null when it names none.</summary>
        protected static Bentley.MicroStation.WinForms.Icon GetResourceBasedIcon(IECValueContainer rscIcon, Size iconSize)
            {
            IECPropertyValue id = null == rscIcon ? null : rscIcon.GetPropertyValue("RscId");
            if (null == id || id.IsNull)
                return null;
            IECPropertyValue owner = rscIcon.GetPropertyValue("Owner");
            return new Bentley.MicroStation.WinForms.Icon(Bentley.MicroStation.IconType.Icon, id.IntValue, null == owner || owner.IsNull ? null : owner.StringValue,
                                                          Bentley.MicroStation.IconStyle.Default, Bentley.MicroStation.ColorIndex.Default, Bentley.MicroStation.ColorIndex.Default, ref iconSize);
            }

        /// <summary>The icon as a bitmap (its icon form first, else its bitmap); the icon is disposed. Null for no icon.</summary>
        protected static Bitmap BitmapFromNativeIcon(Bentley.MicroStation.WinForms.Icon icon, bool allowResize)
            {
            if (null == icon)
                return null;
            using (icon)
                {
                System.Drawing.Icon systemIcon = icon.GetIcon();
                return null != systemIcon ? systemIcon.ToBitmap() : icon.GetBitmap();
                }
            }

        /// <summary>True when the hidden-tool entry names this node's resource.</summary>
        protected bool MatchesHiddenToolData(HiddenToolData hiddenTool)
            {
            return null != hiddenTool && hiddenTool.Matches(ResourceTaskId, ResourceType, ResourceId);
            }

        /// <summary>True when the node is shown: its dimension fits the active model and its show/hide criteria hold.</summary>
        public virtual bool IsValidForPopulation(List<HiddenToolData> hiddenTools)
            {
            if (DimensionUse.Use2dOnly == DimensionUsage && ModelReference.Active.Is3D
                || DimensionUse.Use3dOnly == DimensionUsage && !ModelReference.Active.Is3D)
                return false;
            return ToolBoxManager.IsCriteriaTrue(ShowHideCriteriaPropertyValue, null == m_dataNode ? IntPtr.Zero : m_dataNode.DgnFilePtr, true);
            }

        /// <summary>The node's kind, as PopulateTaskDataNodes filters the nodes it drills into.</summary>
        private NodeType NodeKind
            {
            get
                {
                if (this is ToolContainer)
                    return NodeType.ToolContainer;
                if (this is NamedTool)
                    return NodeType.NamedTool;
                if (this is ApplicationToolReference)
                    return NodeType.ApplicationToolReference;
                return NodeType.Unknown;
                }
            }

        public abstract void Activate();
        public abstract bool MatchesCommand(uint commandNumber, string taskId, string unparsedCommandData);
        public abstract void UpdateCommandData(uint commandNumber, string taskId, string unparsedCommandData);
        public abstract void EnsureFirstChildIsPopulated();

        #endregion
        }
    }
