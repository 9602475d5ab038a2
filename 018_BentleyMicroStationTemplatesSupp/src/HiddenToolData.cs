using System;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// A tool the user hid in a tool box: the task id, resource type and resource id of its command.
    /// </summary>
    public class HiddenToolData
    {
        public HiddenToolData(String taskId, int resourceType, int resourceId)
        {
            TaskId = taskId;
            ResourceType = resourceType;
            ResourceId = resourceId;
        }

        public String TaskId { get; private set; }

        public int ResourceType { get; private set; }

        public int ResourceId { get; private set; }

        public bool Matches(String taskId, int resourceType, int resourceId)
        {
            return String.Equals(TaskId, taskId, StringComparison.OrdinalIgnoreCase) && ResourceType == resourceType && ResourceId == resourceId;
        }
    }
}
