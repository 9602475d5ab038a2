namespace Bentley.TaskNavigation
    {
    using System;

    /// <summary>
    /// Delegate definition for functions that must be called to notify handlers of TaskItem Populating event.
    /// </summary>
    /// <param name="sender">TaskItem that raised the event.</param>
    /// <param name="args">Event Args of event.</param>
    internal delegate void PopulatingTaskItemChildren(TaskItem sender, PopulatingTaskItemChildrenEventArgs args);
    }
