#region using
using System;
#endregion

namespace Bentley.MicroStation.Templates.Support
    {
    #region delegates
    /// <summary>
    /// An event handler for the task activated event. This event is raised when a task
    /// matching the UI template specifications of a plugin is started.
    /// </summary>
    /// <param name="taskPath"> the name of the task template being activated </param>
    public delegate void TaskActivatedEventHandler(String taskPath);
    #endregion
    }
