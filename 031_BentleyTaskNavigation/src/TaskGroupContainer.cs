using System.Windows.Forms;
using System.Drawing;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.TaskNavigation
{
    /// <summary>
    /// A group panel container for Task group panels.
    /// </summary>
    internal sealed class TaskGroupContainer : GroupPanelContainer
    {
        /// <summary>
        /// Sets whether all child groups' position mapping emblems should be displayed.
        /// NOTE: Changing the setting is heavy as we need to lay the groups out again.
        /// </summary>
        public bool EnablePositionMappingEmblem
        {
            set
            {
                bool reloadMapping = false;
                // Only groups whose value differs are changed, and the container lays out only if
                // at least one changed.
                foreach (TaskGroup group in GroupPanels)
                {
                    if (value != group.ArePositionMappingEmblemsEnabled)
                    {
                        group.ArePositionMappingEmblemsEnabled = value;
                        reloadMapping = true;
                    }
                }
                
                if(reloadMapping)
                {
                    PerformLayout();
                }
            }
        }

        /// <summary>
        /// Sets whether all child groups' mapping should be displayed as hot.
        /// </summary>
        public bool IsPositionMappingHot
        {
            set
            {
                // Every group is set and repainted even when the value is unchanged.
                foreach (TaskGroup group in GroupPanels)
                {
                    group.IsPositionMappingHot = value;
                }
            }
        }

        /// <summary>
        /// Sets the icon size to use for child task items.
        /// </summary>
        public Size TaskItemIconSize
        {
            set
            {
                // While suspended, the PerformLayout calls each group makes on this container are
                // deferred, so ResumeLayout lays out once.
                SuspendLayout();
                foreach (TaskGroup group in GroupPanels)
                {
                    group.TaskItemIconSize = value;
                }
                ResumeLayout();
            }
        }

        /// <summary>
        /// Overrides to make more flexible for encompasing toolbox layout util component.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                return new Size(0, base.MinimumSize.Height);
            }
            set
            {
                base.MinimumSize = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TaskGroupContainer()
        {
            // One group is open at a time, and the first one opens automatically.
            AllowMultipleOpenGroups = false;
            AutoOpenOptions = GroupAutoOpenOptions.AutoOpenFirstPanel;
            LayoutPreset = GroupLayoutPreset.DefaultLayout;
        }

        /// <summary>
        /// Adds a task group to this group container with its display
        /// state reset.
        /// </summary>
        /// <param name="groupToAdd">Task group to add.</param>
        public void AddTaskGroup(TaskGroup groupToAdd)
        {
            AddTaskGroup(groupToAdd, true);
        }

        /// <summary>
        /// Adds a task group to this group container, optionally resetting
        /// its display state.
        /// </summary>
        /// <param name="groupToAdd">Task group to add.</param>
        /// <param name="resetDisplayState">Whether to reset the group's display state to collapsed.</param>
        public void AddTaskGroup(TaskGroup groupToAdd, bool resetDisplayState)
        {
            // When we add the group, reset its state to collapsed. This is to protect against
            // badly placed calls from WinForms that did not intend to modify this property.
            if (resetDisplayState)
            {
                // The default overload always collapses the group before adding it.
                groupToAdd.DisplayState = GroupDisplayState.CollapsedResting;
            }
            Controls.Add(groupToAdd);
        }

        /// <summary>
        /// Finds the child group with the given task path.
        /// </summary>
        /// <param name="taskPath">Task path.</param>
        /// <returns>Child group with the given path (if found), null otherwise.</returns>
        public TaskGroup FindTaskGroupByTaskPath(string taskPath)
        {
            foreach (TaskGroup group in GroupPanels)
            {
                // Case-sensitive ordinal comparison. A null path matches a group without task
                // data.
                if (taskPath == group.TaskPath)
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the currently open group in this parent container.
        /// </summary>
        /// <returns>The first group that is not collapsed, else null.</returns>
        public TaskGroup GetSelectedTaskGroup()
        {
            // Get the first open target panel.
            foreach (TaskGroup group in GroupPanels)
            {
                // Returns the first non-collapsed group in GroupPanels order.
                if (GroupDisplayState.CollapsedResting != group.DisplayState)
                {
                    return group;
                }
            }
            
            // No groups open.
            return null;
        }

        /// <summary>
        /// Calls the ResetToolTip() on all child task items.
        /// </summary>
        public void ResetToolTips()
        {
            foreach (TaskGroup group in GroupPanels)
            {
                group.ResetToolTips();
            }
        }
    }
}
