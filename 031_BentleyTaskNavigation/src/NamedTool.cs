/*
 * Wraps a tree node for a named tool, a leaf item that is started through its tool path rather
 * than its own command number. Activation queues the shared activate-tool-by-path command with
 * task id "USTN" and the node's path string, and MatchesCommand recognises that same combination.
 * Tool type, dimension, show/hide criteria, tooltip, path hash and help id are read from
 * NamedTool.* properties or from the data node on first access and then cached. Values outside the
 * enum ranges fall back to defaults. The resource id for the icon is the node's path hash
 * converted to int.
 */
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.Templates.Support;
using System;
using System.Drawing;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Templates;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Leaf node: it holds no children and gets its command from its path in the tree.
    /// </summary>
    internal class NamedTool : TaskDataWrapperNode
        {
        /// <summary>
        /// The NamedTool.ToolDisplay value that makes ShouldHideIcon return true.
        /// </summary>
        private const int TOOL_DISPLAY_MODE_Hide = 2;

        #region Private Fields

        private String    m_activatableToolPath = null;
        private TaskItemToolType? m_toolType = null;
        private DimensionUse? m_dimensionUsage = null;
        private bool m_hasTriedHideCriteriaPropertyValue = false;
        private IECPropertyValue m_hideCriteriaPropertyValue = null;
        private String    m_customToolTipText = null;
        /// <summary>
        /// Nullable so that a hash of 0 can be cached and told apart from "not loaded".
        /// </summary>
        private long? m_pathHash = null;
        private bool m_hasTriedHelpID = false;
        private string m_helpID = null;
        #endregion

        #region Protected Properties
        
        /// <summary>
        /// The path string is built from the data node once. Activate and MatchesCommand both
        /// depend on it, so they stay consistent with each other.
        /// </summary>
        protected virtual String ActivatableToolPath
            {
            get 
                {
                if (null == m_activatableToolPath)
                    {
                    m_activatableToolPath = ToolBoxManager.GetToolPathString(DataNode);
                    }

                return m_activatableToolPath;
                
                }
            }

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
        /// The stored integer is accepted only if it names a TaskItemToolType member. For example,
        /// a stored 99 falls back to StandardToggle. The result is cached after the first read.
        /// </summary>
        public override TaskItemToolType ToolType
            {
            get
                {
                if (!m_toolType.HasValue)
                    {
                    int value = NodeInstance.GetInstanceIntValue("NamedTool.ToolType", 0);
                    if (Enum.IsDefined(typeof(TaskItemToolType), value))
                        {
                        m_toolType = (TaskItemToolType)value;
                        }
                    else
                        {
                        m_toolType = TaskItemToolType.StandardToggle;
                        }
                    }

                return m_toolType.Value;
                }
            }
            
        public override bool CanContainChildItems
            {
            get
                {
                return false;
                }
            }
            
        public override bool ContainsRawChildren
            {
            get
                {
                return false;
                }
            }
            
        public override bool ContainsOnlyLeafNodes
            {
            get
                {
                return true;
                }
            }
            
        /// <summary>
        /// Not cached, so the property is read again on every call. The icon is hidden only when
        /// ToolDisplay is present, non-null and equal to the hide mode.
        /// </summary>
        public override bool ShouldHideIcon
            {
            get
                {
                IECPropertyValue toolDisplay = NodeInstance.GetPropertyValue("NamedTool.ToolDisplay");
                return (null != toolDisplay && !toolDisplay.IsNull && TOOL_DISPLAY_MODE_Hide == toolDisplay.IntValue);
                }
            }
            
        /// <summary>
        /// A missing or undefined NamedTool.Dimension value becomes DimensionIndependent, so only a
        /// valid 2D-only or 3D-only setting can make IsValidForPopulation exclude the tool.
        /// </summary>
        public override DimensionUse DimensionUsage
            {
            get
                {
                if (!m_dimensionUsage.HasValue)
                    {
                    int dimensionValue = NodeInstance.GetInstanceIntValue("NamedTool.Dimension", (int)DimensionUse.DimensionIndependent);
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
                    m_hideCriteriaPropertyValue = NodeInstance.GetPropertyValue("NamedTool.ShowHideCriteria");
                    
                    m_hasTriedHideCriteriaPropertyValue = true;
                    }
                return m_hideCriteriaPropertyValue;
                }
            }
            
        /// <summary>
        /// Uses the instance's balloon text. When it is missing, an empty string is cached so the
        /// lookup runs once and callers never get null.
        /// </summary>
        public override string CustomToolTipText
            {
            get 
                {
                if (null == m_customToolTipText)
                    {
                    m_customToolTipText = NodeInstance.GetInstanceStringValue("NamedTool.ProcessingData.BalloonText", null);
                    
                    if (null == m_customToolTipText)
                        {
                        m_customToolTipText = String.Empty;
                        }
                    }
                
                return m_customToolTipText;
                }
            }

        public override bool IsWorkflow
            {
            get
                {
                return false;
                }
            }
            
        public override bool CanBeContentRoot
            {
            get
                {
                return false;
                }
            }
            
        public override TaskLayoutMode DefaultLayoutMode
            {
            get
                {
                return TaskNavigationConstants.DefaultTaskLayoutMode;
                }
            }

        /// <summary>
        /// This fixed owner, together with the fixed ResourceType and the path-hash ResourceId,
        /// identifies this tool's resource.
        /// </summary>
        public override string ResourceTaskId
            {
            get { return @"MGDSHOOK"; }
            }

        public override int ResourceType
            {
            get { return 1766026596; }
            }

        /// <summary>
        /// In an unchecked context, the cast keeps only the low 32 bits of the 64-bit path hash, so
        /// different paths can map to the same id.
        /// </summary>
        public override int ResourceId
            {
            get { return (int)PathHash; }
            }

        /// <summary>
        /// The help id is read once from NamedTool.HelpID. Null is a valid cached answer, which is
        /// why a separate flag records the attempt.
        /// </summary>
        public override string HelpID
            {
            get
                {
                if (!m_hasTriedHelpID)
                    {
                    m_helpID = NodeInstance.GetInstanceStringValue("NamedTool.HelpID", null);
                    m_hasTriedHelpID = true;
                    }

                return m_helpID;
                }
            }
        #endregion
        #region Constructors
        
        /// <summary>
        /// Clears every cache so each value is loaded from the instance on first access.
        /// </summary>
        public NamedTool(ECXDataTreeNode dataNode, IECInstance nodeInstance)
            : base(dataNode, nodeInstance)
            {
            // Make sure these get initialized on first access.  Virtuals or not.
            m_activatableToolPath = null;
            m_toolType = null;
            m_dimensionUsage = null;
            m_hasTriedHideCriteriaPropertyValue = false;
            m_hideCriteriaPropertyValue = null;
            m_customToolTipText = null;
            m_pathHash = null;
            m_hasTriedHelpID = false;
            m_helpID = null;
            }
        #endregion
        
        #region TaskDataWrapperNode Overrides

        /// <summary>
        /// Returns null for an empty size or a missing NamedTool.Icon container. Otherwise the icon
        /// property is converted at the requested size.
        /// </summary>
        protected override Bitmap GetIconInternal(Size iconSize)
            {
            if (Size.Empty == iconSize)
                {
                return null;
                }
                
            IECValueContainer icon = NodeInstance.GetPropertyValue("NamedTool.Icon") as IECValueContainer;
            if (null == icon)
                {
                return null;
                }
                
            return GetIconFromIconPropertyValue(icon, iconSize);
            }
        
        /// <summary>
        /// Every named tool queues the same command number and task id and differs only by its path
        /// string.
        /// </summary>
        public override void Activate()
            {
            Session.Instance.EnqueueCmd(TemplateExtensionManager.ActivateToolByPathCmdNum, "USTN", ActivatableToolPath, true);
            }
            
        /// <summary>
        /// A null unparsedCommandData works as a wildcard and matches any named tool. Otherwise the
        /// path must be equal; C# string == compares values.
        /// </summary>
        public override bool MatchesCommand(uint commandNumber, string taskId, string unparsedCommandData)
              {                
            return TemplateExtensionManager.ActivateToolByPathCmdNum == commandNumber 
                    && "USTN" == taskId 
                    && (null == unparsedCommandData || ActivatableToolPath == unparsedCommandData);             
              }
        
        /// <summary>
        /// Intentionally empty: the command is always derived from the tool path, so there is
        /// nothing to update.
        /// </summary>
        public override void UpdateCommandData(uint commandNumber, string taskId, string unparsedCommandData)
              {        
            // NA
            }
        
        public override void EnsureFirstChildIsPopulated()
            {
            // We are a leaf node - no children
            }
        #endregion
        }
    }
