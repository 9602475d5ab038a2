using Bentley.ECObjects.Instance;
using System.Drawing;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// This class is the only method for us to generate generic<Task> Tags in
    /// our output XML.  The key to this is overriding the Path property to return the
    /// bare root path, and RawPath to return an empty string.
    /// 
    /// The result is that adding this makes sure that <Task> is always the outermost
    /// tag in the Task Navigation config XML.
    /// </summary>
    internal class AllTasksDataWrapperNode : ToolContainer 
        {
        #region Public Overrides

        /// <summary>
        /// Path should always be the root - do not include ourselves in it, we should only include ourselves
        /// when we query things that are following - UpdateConfig/PopulateChildTaskDataNodes/etc.
        /// </summary>
        public override string Path
            {
            // A bare root path keeps this node out of child paths while it still passes the
            // ToolContainer prefix logic.
            get { return @"\"; }
            }

        /// <remarks>
        /// Overriden for similar reasons as TaskDataWrapperNode.Path.
        /// </remarks>
        public override string RawPath
            {
            get { return string.Empty; }
            }
            
        public override string DisplayText
            {
            get 
                {
                // Task XML requires the DisplayString with the root task to always be all tasks
                return TaskToolBoxApp.GetLocalizedString("AllTask");
                }
            }

        public override bool IsWorkflow
            {
            get 
                {
                // A bit redundant given the DisplayText - but we always return true to force that tasks show up as Tasks
                return true;
                }
            }
            
        public override int Depth
            {
            get
                {
                // Depth 0 makes the node render as a task in both roles.
                return 0; // Since this can be a root of a Main Task, or it can be
                          // manually activated as a ToolBox, using "0" makes sure
                          // that when it is shown, it is shown as a Task not an ItemType
                }
            }
            
        public override bool IsValidAsDialogRoot
            {
            get
                {
                return true; // We want to push when we dock all tasks, not just when we are pinned
                }
            }

        public override bool ContainsRawChildren
            {
            get 
                {
                // Forced to true so children are checked even when nothing has been populated yet;
                // CanBeContentRoot is overridden for the same reason.
                return true; // It's possible that we were loaded/requested for docking only, so force check of child nodes
                }
            }
            
        public override bool CanBeContentRoot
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
                // Never hide this.  This prevents the GetIcon from returning null.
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

        #endregion
        #region Constructors
        
        /// <summary>
        /// There is no data node or instance, so every base member that reads DataNode or
        /// NodeInstance without an override here would fail on null.
        /// </summary>
        public AllTasksDataWrapperNode()
            : base(null, null)
            {
            }
            
        #endregion
        #region Public Overrides

        protected override Bitmap GetIconInternal(Size iconSize)
            {
            // Uses a fixed named bitmap, so the empty-size check and the ShowIcon check in
            // ToolContainer are skipped.
            return TaskToolBoxApp.GetIconBitmapByName("Task", iconSize);
            }
            
        #endregion
        }   // AllTasksDataWrapperNode
}   // namespace Bentley.TaskNavigation
