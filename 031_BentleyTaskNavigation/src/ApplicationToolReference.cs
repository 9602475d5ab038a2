/*
 * Wraps a tree node whose instance points at an application command, so the command can appear as
 * a leaf tool in task navigation. TemplateExtensionManager.GetIconData is called once to get the
 * command number, task id, unparsed command string and display settings, which are cached in a
 * CommandData object. Display text, tool type, help lookup, activation and command matching all
 * read that cached object. The show/hide criteria, tooltip, resource owner, type and id, and help
 * id are also read lazily on first access and kept for the object's lifetime. IsValidForPopulation
 * decides whether the tool is shown by checking dimension, show/hide criteria, a nonzero command
 * number and the hidden-tool list, in that order.
 */
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.Templates.Support;
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Leaf node for a command supplied by an application; every child-related property reports
    /// that it has no children.
    /// </summary>
    internal class ApplicationToolReference : TaskDataWrapperNode
        {
        #region Private Fields

        /// <summary>
        /// A separate flag is needed because null is a valid cached result; without it a missing
        /// ShowHideCriteria property would be looked up again on every call.
        /// </summary>
        private bool m_hasTriedHideCriteriaPropertyValue = false;
        private IECPropertyValue m_hideCriteriaPropertyValue = null;
        /// <summary>
        /// Null means GetIconData has not been called yet; ToolCommandData fills it on first
        /// access.
        /// </summary>
        private CommandData m_toolCommandData = null;
        private string    m_customToolTipText = null;
        private string    m_resourceTaskId = null;
        /// <summary>
        /// Nullable so that a stored value of 0 can be told apart from "not loaded yet".
        /// </summary>
        private int?      m_resourceType = null;
        private int?      m_resourceId = null;
        /// <summary>
        /// Records that a help lookup was attempted, because a null m_helpID can also be the final
        /// answer.
        /// </summary>
        private bool m_hasTriedHelpID = false;
        private string m_helpID = null;
        #endregion
        #region Protected Class
        
        /// <summary>
        /// Cached command for one tool. DisplayText and TreatAsPushButton are fixed at
        /// construction, while the command number, task id and unparsed data can be changed so that
        /// UpdateCommandData can retarget the tool in place.
        /// </summary>
        protected sealed class CommandData
            {
            #region Private Fields
            
            private string m_displayText;
            private uint m_commandNumber;
            private string m_taskId;
            private string m_unparsedCommandData;
            private bool m_treatAsPushButton;
            
            #endregion
            
            #region Public Properties
            
            public string DisplayText
                {
                get
                    {
                    return m_displayText;
                    }
                }
                
            public uint CommandNumber
                {
                get
                    {
                    return m_commandNumber;
                    }
                    
                set
                    {
                    m_commandNumber = value;
                    }
                }
                
            public string TaskId
                {
                get
                    {
                    return m_taskId;
                    }
                    
                set
                    {
                    m_taskId = value;
                    }
                }
                
            public string UnparsedCommandData
                {
                get
                    {
                    return m_unparsedCommandData;
                    }
                    
                set
                    {
                    m_unparsedCommandData = value;
                    }
                }

            public bool TreatAsPushButton
                {
                get
                    {
                    return m_treatAsPushButton;
                    }
                }
            
            #endregion
            
            #region Constructor
            
            public CommandData(string displayText, uint commandNumber, string taskId, string unparsedCommandData, bool treatAsPushButton)
                {
                m_displayText = displayText;
                m_commandNumber = commandNumber;
                m_taskId = taskId;
                m_unparsedCommandData = unparsedCommandData;
                m_treatAsPushButton = treatAsPushButton;
                }
            
            #endregion
            }
            
        #endregion

        #region Protected Properties

        /// <summary>
        /// GetIconData returns the command number and fills the other values through out
        /// parameters. The result is cached after the first call, so later changes to the instance
        /// are not seen here, and UpdateCommandData changes this same object.
        /// </summary>
        protected virtual CommandData ToolCommandData
            {
            get
                {
                if (null == m_toolCommandData)
                    {
                    string displayText = null;
                    uint commandNumber = 0;
                    string taskId = null;
                    string unparsedCommandData = null;
                    bool treatAsPushButton = false;
                    
                    // A command number of 0 is later treated by IsValidForPopulation as "no usable
                    // command", which keeps the tool out of the list.
                    commandNumber = TemplateExtensionManager.GetIconData(NodeInstance, out displayText, out taskId, out unparsedCommandData, out treatAsPushButton);
                    
                    m_toolCommandData = new CommandData(displayText, commandNumber, taskId, unparsedCommandData, treatAsPushButton);
                    }
                    
                return m_toolCommandData;
                }
            }
            
        #endregion

        #region TaskDataWrapperNode Property Overrides
        
        public override string DisplayText
            {
            get
                {
                return ToolCommandData.DisplayText;
                }
            }

        public override TaskItemToolType ToolType
            {
            get
                {
                // The flag comes from the application's icon data; any tool without it is a
                // standard toggle.
                if (ToolCommandData.TreatAsPushButton)
                    {
                    return TaskItemToolType.PushButton;
                    }

                return TaskItemToolType.StandardToggle;
                }
            }
            
        /// <summary>
        /// As a leaf, this tool can hold no child items, has no raw children and counts as
        /// containing only leaf nodes.
        /// </summary>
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
            
        public override bool ShouldHideIcon
            {
            get
                {
                return false;
                }
            }
            
        /// <summary>
        /// Always dimension independent, so the 2D/3D test in IsValidForPopulation never excludes
        /// this tool.
        /// </summary>
        public override DimensionUse DimensionUsage
            {
            get
                {
                return DimensionUse.DimensionIndependent;
                }
            }
            
        internal override IECPropertyValue ShowHideCriteriaPropertyValue
            {
            get 
                {
                if (!m_hasTriedHideCriteriaPropertyValue)
                    {
                    m_hideCriteriaPropertyValue = NodeInstance.GetPropertyValue("ApplicationToolRef.ShowHideCriteria");
                                                      
                    m_hasTriedHideCriteriaPropertyValue = true;
                    }
                return m_hideCriteriaPropertyValue;
                }
            }

        /// <summary>
        /// The label is requested from the application using the node's name. A null result is
        /// stored as an empty string, so the lookup happens once and callers never get null.
        /// </summary>
        public override string CustomToolTipText 
            {
            get 
                {
                if (null == m_customToolTipText)
                    {
                    m_customToolTipText = TemplateExtensionManager.GetLabelFromApplication(NodeInstance, DataNode.Name);    // Use the Description as a default if the label isn't available
                    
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
        /// The owner comes from ApplicationToolRef.RscIcon.Owner and is upper-cased, so "myapp"
        /// becomes "MYAPP". If the property is missing, the owner is "MGDSHOOK". The result is
        /// non-null after the first call, so it is computed only once.
        /// </summary>
        public override string ResourceTaskId
            {
            get
                {
                if (null == m_resourceTaskId)
                    {
                    m_resourceTaskId = NodeInstance.GetInstanceStringValue("ApplicationToolRef.RscIcon.Owner", null);

                    if (null == m_resourceTaskId)
                        {
                        m_resourceTaskId = @"MGDSHOOK";
                        }
                    else
                        {
                        m_resourceTaskId = m_resourceTaskId.ToUpper();
                        }
                    }
                    
                return m_resourceTaskId;
                }
            }

        /// <summary>
        /// If RscIcon.RscType is missing, the value is 0. It is cached after the first read.
        /// </summary>
        public override int ResourceType
            {
            get 
                {
                if (!m_resourceType.HasValue)
                    {
                    m_resourceType = NodeInstance.GetInstanceIntValue("ApplicationToolRef.RscIcon.RscType", 0);
                    }
                
                return m_resourceType.Value;
                }
            }

        /// <summary>
        /// Read once from RscIcon.RscId, with 0 when the property is absent.
        /// </summary>
        public override int ResourceId
            {
            get 
                {
                if (!m_resourceId.HasValue)
                    {
                    m_resourceId = NodeInstance.GetInstanceIntValue("ApplicationToolRef.RscIcon.RscId", 0);
                    }
                
                return m_resourceId.Value;
                }
            }
            
        /// <summary>
        /// A help topic is looked up only when TaskToolBoxApp.LoadHelpForToolBoxes is set, using
        /// the cached command triple. The attempt is marked done whatever the outcome, so the first
        /// answer is kept, including null, even if that setting changes later.
        /// </summary>
        public override string HelpID
            {
            get
                {
                if (!m_hasTriedHelpID)
                    {
                    if (TaskToolBoxApp.LoadHelpForToolBoxes)
                        {
                        string helpTopic = ToolBoxManager.GetHelpTopicForCommandNumber(ToolCommandData.CommandNumber, ToolCommandData.TaskId, ToolCommandData.UnparsedCommandData);
                        if (null != helpTopic)
                            {
                            // Formatting uses the invariant culture, so topic "abc" always becomes
                            // "ustnhelp:abc".
                            m_helpID = String.Format(CultureInfo.InvariantCulture, "ustnhelp:{0}", helpTopic);
                            }
                        }

                    m_hasTriedHelpID = true;
                    }

                return m_helpID;
                }
            }
            
        #endregion
        #region Constructors
        
        /// <summary>
        /// The cache fields are reset to their unloaded state, so each value is read from the
        /// instance on its first access.
        /// </summary>
        public ApplicationToolReference(ECXDataTreeNode dataNode, IECInstance nodeInstance)
            : base(dataNode, nodeInstance)
            {
            m_toolCommandData = null;
            
            m_customToolTipText = null;
            m_resourceTaskId = null;
            m_resourceType = null;
            m_resourceId = null;

            m_hasTriedHelpID = false;
            m_helpID = null;
            
            m_hideCriteriaPropertyValue = null;
            m_hasTriedHideCriteriaPropertyValue = false;
            }
        #endregion

        #region TaskDataWrapperNode Overrides
        
        /// <summary>
        /// Returns false if the tool should not be shown now. The dimension rule is checked against
        /// the active model, the show/hide criteria against the node's DGN file, the command number
        /// must be nonzero, and the tool must not match any hidden-tool entry. A null hiddenTools
        /// list skips the last check.
        /// </summary>
        public override bool IsValidForPopulation(List<HiddenToolData> hiddenTools)
            {
            // First check Dimension
            if (DimensionUse.DimensionIndependent != DimensionUsage)
                {
                // && binds tighter than ||, so there are two complete cases. For example,
                // Use2dOnly with a 3D active model, or Use3dOnly with a 2D model, is rejected.
                if (DimensionUse.Use2dOnly == DimensionUsage && ModelReference.Active.Is3D
                    || DimensionUse.Use3dOnly == DimensionUsage && !(ModelReference.Active.Is3D))
                    {
                    return false;
                    }    
                }
                
            // Next Check Show/Hide
            if (!ToolBoxManager.IsCriteriaTrue(ShowHideCriteriaPropertyValue, DataNode.DgnFilePtr, true))
                {
                return false;
                }

            // A command number of 0 means GetIconData found no command for this instance.
            if (0 == ToolCommandData.CommandNumber)
                {
                return false;
                }

            // Finally compare hidden tools
            if (null != hiddenTools)
                {
                foreach (HiddenToolData hiddenTool in hiddenTools)
                    {
                    if (MatchesHiddenToolData(hiddenTool))
                        {
                        return false;
                        }
                    }
                }
                
            return true;
            }

        /// <summary>
        /// Returns null for an empty size or when the instance has no ApplicationToolRef.RscIcon
        /// container. Otherwise the resource-based native icon is converted to a bitmap, with
        /// resizing allowed.
        /// </summary>
        protected override Bitmap GetIconInternal(Size iconSize)
            {
            if (Size.Empty == iconSize)
                {
                return null;
                }

            IECValueContainer toolInfoIcon = NodeInstance.GetPropertyValue("ApplicationToolRef.RscIcon") as IECValueContainer;
            if (null == toolInfoIcon)
                {
                return null;
                }
                
            // Try and Create the Icon (in 32-bit) either way.  Always pass true to let it resize if needed.
            return BitmapFromNativeIcon(GetResourceBasedIcon(toolInfoIcon, iconSize), true);
            }
            
        /// <summary>
        /// Queues the cached command with the session. After UpdateCommandData has run, this queues
        /// the updated values.
        /// </summary>
        public override void Activate()
            {
            Session.Instance.EnqueueCmd(this.ToolCommandData.CommandNumber, this.ToolCommandData.TaskId, this.ToolCommandData.UnparsedCommandData, true);
            }
            
        /// <summary>
        /// A null unparsedCommandData works as a wildcard. A query of (42, "X", null) matches any
        /// tool whose cached number is 42 and whose task id is "X", whatever its unparsed data.
        /// </summary>
        public override bool MatchesCommand(uint commandNumber, string taskId, string unparsedCommandData)
            {
            // The first 2 give us a good idea if we match, but it could be possible due to the way
            // that taskId is stored that we can end up without a match, so we want the final check
            // to make sure of it.
            return (ToolCommandData.CommandNumber == commandNumber)
                    && (ToolCommandData.TaskId == taskId)
                    && ((null == unparsedCommandData) || (ToolCommandData.UnparsedCommandData == unparsedCommandData));
            }
            
        /// <summary>
        /// Writes into the cached CommandData, so later calls to Activate and MatchesCommand use
        /// the new values. A null unparsedCommandData keeps the old string. A HelpID that was
        /// already cached is not recomputed.
        /// </summary>
        public override void UpdateCommandData(uint commandNumber, string taskId, string unparsedCommandData)
            {
            ToolCommandData.CommandNumber = commandNumber;
            ToolCommandData.TaskId = taskId;
            
            if (null != unparsedCommandData)
                {
                ToolCommandData.UnparsedCommandData = unparsedCommandData;
                }                
            }
        
        public override void EnsureFirstChildIsPopulated()
            {
            // We are a leaf node, no children to populate
            }
        #endregion
        }
    }
