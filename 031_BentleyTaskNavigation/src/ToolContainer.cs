/*
 * Wraps a tree node that groups other task items, such as a task or toolbox; it is also the base
 * of the all-tasks root node. Most answers come from ToolContainer.* properties of the node
 * instance, cached on first read, or from the underlying data node's child nodes. Icon visibility
 * and the icon itself can depend on children, so those paths call PopulateChildTaskDataNodes(0)
 * before they look at Children. EnsureFirstChildIsPopulated is a lighter path: it wraps only
 * enough raw child nodes to place the first visible one at index 0 of Children.
 */
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using System;
using System.Drawing;
using Bentley.MicroStation.Templates.Support;
using Bentley.Internal.MicroStation;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Container node. Derived classes can override Path and the other properties to change how the
    /// container appears.
    /// </summary>
    internal class ToolContainer : TaskDataWrapperNode
        {
        #region Private Fields
        
        private DimensionUse? m_dimensionUsage = null;
        private bool m_hasTriedHideCriteriaPropertyValue = false;
        private IECPropertyValue m_hideCriteriaPropertyValue = null;
        private bool?      m_isWorkflow = null;
        private bool?      m_shouldHideIcon = null;
        private TaskLayoutMode? m_defaultTaskLayoutMode = null;
        private long?      m_pathHash = null;
        private bool m_hasTriedHelpID = false;
        private string m_helpID = null;
        
        #endregion

        #region Protected Properties

        /// <summary>
        /// The path hash is read once from the data node and reused by ResourceId.
        /// </summary>
        protected virtual long PathHash
            {
            get
                {
                if (!m_pathHash.HasValue)
                    {
                    m_pathHash = DataNode.PathHash;
                    }
                return m_pathHash.Value;
                }
            }

        #endregion

        #region TaskDataWrapperNode Property Overrides

        /// <summary>
        /// Adds one backslash before the base path, or two when the container comes from main
        /// tasks. A base path of "A\B" gives "\A\B" or "\\A\B". A null base path is returned as
        /// null. EnsureFirstChildIsPopulated uses this path to load the hidden-tool list.
        /// </summary>
        public override string Path
            {
            get
                {
                string rawPath = base.Path;
                if (null == rawPath)
                    {
                    return null;
                    }
                else if (IsFromMainTasks)
                    {
                    return @"\\" + rawPath;
                    }

                return @"\" + rawPath;
                }
            }

        public override TaskItemToolType ToolType
            {
            get
                {
                return TaskItemToolType.StandardToggle;
                }
            }
            
        public override bool CanContainChildItems
            {
            get
                {
                return DataNode.AllowChildren;
                }
            }
            
        /// <summary>
        /// True only when the data node allows children and reports at least one child node.
        /// </summary>
        public override bool ContainsRawChildren
            {
            get
                {
                return CanContainChildItems && 0 < DataNode.GetNodeCount(false);
                }
            }
            
        /// <summary>
        /// Not cached; it scans the raw child nodes each time. It returns false at the first child
        /// that allows children, and true when there are no child nodes.
        /// </summary>
        public override bool ContainsOnlyLeafNodes
            {
            get
                {
                foreach (ECXDataTreeNode node in DataNode.Nodes)
                    {
                    if (node.AllowChildren)
                        {
                        return false;
                        }
                    }
                    
                return true;
                }
            }
            
        /// <summary>
        /// An explicit ToolContainer.ShowIcon value of 0 hides the icon and any other value shows
        /// it. With no explicit value, the children are populated and the icon is shown if any
        /// child shows one; a container with no children hides it. The result is cached.
        /// </summary>
        public override bool ShouldHideIcon
            {
            get
                {
                if (!m_shouldHideIcon.HasValue)
                    {
                    // Should we hide the icon?
                    IECPropertyValue customCellOverride = NodeInstance.GetPropertyValue("ToolContainer.ShowIcon");
                    if (null != customCellOverride && !customCellOverride.IsNull)
                        {
                        m_shouldHideIcon = 0 == customCellOverride.IntValue;
                        }
                    else
                        {
                        // We have no explicit setting, so we need to do whatever our default behavior is. Adding icon support to toolboxes so
                        // we are only done when none of our children want icons, regardless of whether our head has one.

                        // We need to do this before checking the icons, as we need to know properly whether we need to hide our icon or not.
                        PopulateChildTaskDataNodes(0);
                        
                        // A child that is itself a ToolContainer evaluates its own children in the
                        // same way, so this check can run down through nested containers.
                        foreach (TaskDataWrapperNode child in Children)
                            {
                            if (!child.ShouldHideIcon)
                                {
                                m_shouldHideIcon = false;
                                return m_shouldHideIcon.Value;
                                }
                            }
                        
                        m_shouldHideIcon = true;
                        }
                    }
                
                return m_shouldHideIcon.Value;
                }
            }
                
        /// <summary>
        /// A missing or undefined ToolContainer.Dimension value becomes DimensionIndependent.
        /// </summary>
        public override DimensionUse DimensionUsage
            {
            get
                {
                if (!m_dimensionUsage.HasValue)
                    {
                    int dimensionValue = NodeInstance.GetInstanceIntValue("ToolContainer.Dimension", (int)DimensionUse.DimensionIndependent);
                    if (Enum.IsDefined(typeof(DimensionUse), dimensionValue))
                        {
                        m_dimensionUsage = (DimensionUse)dimensionValue;
                        }
                    else
                        {
                        m_dimensionUsage = DimensionUse.DimensionIndependent;
                        }
                    }

                return m_dimensionUsage.Value;
                }
            }
            
        internal override IECPropertyValue ShowHideCriteriaPropertyValue
            {
            get 
                {
                if (!m_hasTriedHideCriteriaPropertyValue)
                    {
                    m_hideCriteriaPropertyValue = NodeInstance.GetPropertyValue("ToolContainer.ShowHideCriteria");
                    
                    m_hasTriedHideCriteriaPropertyValue = true;
                    }
                return m_hideCriteriaPropertyValue;
                }
            }

        public override String CustomToolTipText
            {
            get 
                {
                // ToolContainer doesn't have any Tool Tip Data
                return null;
                }
            }

        /// <summary>
        /// Any nonzero VerboseTask value counts as a workflow; a missing value reads as 0, which
        /// means not a workflow.
        /// </summary>
        public override bool IsWorkflow
            {
            get
                {
                if (!m_isWorkflow.HasValue)
                    {
                    m_isWorkflow = 0 != NodeInstance.GetInstanceIntValue("ToolContainer.VerboseTask", 0);
                    }

                return m_isWorkflow.Value;
                }
            }
            
        /// <summary>
        /// Needs raw children, and every ancestor must also qualify, checked recursively up the
        /// tree. A container with no parent qualifies if it has raw children.
        /// </summary>
        public override bool CanBeContentRoot
            {
            get
                {
                if (!ContainsRawChildren)
                    {
                    return false;
                    }
                return (null == Parent || Parent.CanBeContentRoot);
                }
            }
            
        /// <summary>
        /// The fallback depends on IsFromMainTasks. A stored value is used only if it names a
        /// TaskLayoutMode member; otherwise the fallback is used. The result is cached.
        /// </summary>
        public override TaskLayoutMode DefaultLayoutMode
            {
            get
                {
                if (!m_defaultTaskLayoutMode.HasValue)
                    {
                    TaskLayoutMode defaultTaskLayoutMode = IsFromMainTasks ? TaskNavigationConstants.DefaultMainTaskLayoutMode : TaskNavigationConstants.DefaultTaskLayoutMode;

                    int value = NodeInstance.GetInstanceIntValue("ToolContainer.TaskLayoutMode", (int)defaultTaskLayoutMode);
                    if (Enum.IsDefined(typeof(TaskLayoutMode), value))
                        {
                        m_defaultTaskLayoutMode = (TaskLayoutMode)value;
                        }
                    else
                        {
                        m_defaultTaskLayoutMode = defaultTaskLayoutMode;
                        }
                    }
                return m_defaultTaskLayoutMode.Value;
                }
            }

        public override string ResourceTaskId
            {
            get { return @"MGDSHOOK"; }
            }

        public override int ResourceType
            {
            get { return 1950510968; }
            }

        /// <summary>
        /// In an unchecked context, the cast keeps only the low 32 bits of the path hash.
        /// </summary>
        public override int ResourceId
            {
            get { return (int)PathHash; }
            }

        /// <summary>
        /// The help id is read once from ToolContainer.HelpID. Null is a valid cached answer.
        /// </summary>
        public override string HelpID
            {
            get
                {
                if (!m_hasTriedHelpID)
                    {
                    m_helpID = NodeInstance.GetInstanceStringValue("ToolContainer.HelpID", null);
                    m_hasTriedHelpID = true;
                    }

                return m_helpID;
                }
            }
        #endregion
        #region Constructors
        
        /// <summary>
        /// All caches start unloaded through the field initializers.
        /// </summary>
        public ToolContainer(ECXDataTreeNode dataNode, IECInstance nodeInstance)
            : base(dataNode, nodeInstance)
            {
            }
        #endregion
        
        #region TaskDataWrapperNode Overrides

        /// <summary>
        /// Checks run in this order: an empty size gives null, a ShowIcon value of false gives
        /// null, then the container's own Icon property is used. Only if that yields no bitmap is
        /// the first populated child's icon used.
        /// </summary>
        protected override Bitmap GetIconInternal(Size iconSize)
            {
            if (Size.Empty == iconSize)
                {
                return null;
                }

            IECInstance containerInst = NodeInstance;
            
            // First - should the icon be hidden?
            if (!containerInst.GetInstanceBoolValue("ToolContainer.ShowIcon", true))
                {
                return null;
                }
                
            // If the NavigationContainer includes an Icon, we use it
            IECValueContainer navContainerIcon = containerInst.GetPropertyValue("ToolContainer.Icon") as IECValueContainer;
            
            if (null != navContainerIcon)                
                {
                Bitmap icon = GetIconFromIconPropertyValue(navContainerIcon, iconSize);
                if (null != icon)
                    {
                    return icon;
                    }
                }
                
            // Otherwise, we use the icon of our first child.
            PopulateChildTaskDataNodes(0);
            // An empty container with no icon of its own has no icon to return.
            if (0 == Children.Count)
                {
                return null;
                }

            // A child container is asked through GetIconInternal directly, so the search can
            // continue down through nested containers to the first leaf icon.
            if (Children[0] is ToolContainer)
                {
                ToolContainer childContainer = Children[0] as ToolContainer;
                return childContainer.GetIconInternal(iconSize);
                }
            
            return Children[0].GetIcon(iconSize);
            }
            
        public override void Activate()
            {
            // Containers have nothing to activate.
            }
            
        public override bool MatchesCommand(uint commandNumber, string taskId, string unparsedCommandData)
            {
            return false;
            }
            
        public override void UpdateCommandData(uint commandNumber, string taskId, string unparsedCommandData)
            {
            // Not Needed
            }
        
        /// <summary>
        /// Makes sure Children[0] is the first raw child node that has a wrapper and passes
        /// IsValidForPopulation, without populating the rest. For example, if node 0 is hidden and
        /// node 1 is valid, node 1's wrapper is inserted at index 0. If the first entry of Children
        /// already equals the chosen wrapper, nothing changes.
        /// </summary>
        public override void EnsureFirstChildIsPopulated()
            {
            if (null == DataNode)
                {
                return;
                }

            if (0 == DataNode.Nodes.Count)
                {
                return; // Early Out - DataNode has no elements
                }
                
            // We want to make sure that the first element is populated regardless of any Hide/Show Elements.  The reason is because we are only doing this
            // to ensure icons/tool tips/path data/etc are filled in, so we don't want them to be hidden.
            TaskDataWrapperNode firstPossibleChild = TaskDataWrapperNode.Create(DataNode.Nodes[0]);
            if (null == firstPossibleChild)
                {
                return; // Early Out - First Child has no Wrapper
                }

            // We want to only add the child if it's the first matching child (based on visibility settings)               
            if (Children.Count > 0 && Children[0].Equals(firstPossibleChild))
                {
                return; // Early Out - Already Done
                }
                
            // Needed, we don't want to query the tools being hidden until we have to else we bog things down terribly
            List<HiddenToolData> hiddenTools = null;
            if (0 < DataNode.Nodes.Count)
                {
                // The hidden-tool list for this container's path is loaded only here, after the
                // early checks, because the query is costly.
                hiddenTools = ToolBoxManager.LoadHiddenToolList(Path, @"MGDSHOOK");
                }
                
            TaskDataWrapperNode firstValidChild = null;
            // The loop stops at the first valid child. The wrapper already made for index 0 is
            // reused instead of being created a second time.
            for (int i = 0; null == firstValidChild && i < DataNode.Nodes.Count; ++i)
                {
                TaskDataWrapperNode possibleChild = (0 == i) ? firstPossibleChild : TaskDataWrapperNode.Create(DataNode.Nodes[i]);
                if (null == possibleChild || !possibleChild.IsValidForPopulation(hiddenTools))
                    {
                    continue;
                    }
                firstValidChild = possibleChild;
                }
                
            if (null == firstValidChild)
                {
                return; // Early Out - We can't find any valid first children
                }
                
            if (Children.Count > 0 && Children[0].Equals(firstValidChild))
                {
                return; // Early Out - Already Done
                }

            // Found the first valid child, add it to our Children collection
            firstValidChild.Parent = this;
            Children.Insert(0, firstValidChild);
            }
        #endregion
        }
    }
