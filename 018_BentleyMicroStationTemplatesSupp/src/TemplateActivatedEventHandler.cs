#region using
using System;
#endregion

namespace Bentley.MicroStation.Templates.Support
    {
    #region delegates
    /// <summary>
    /// An event handler for the template editor activated event. This event is raised when a template editor
    /// matching the UI template specifications of a plugin is edited.
    /// </summary>
    /// <param name="templatePath"> the name of the template element type being edited </param>
    public delegate void TemplateActivatedEventHandler(String templatePath);
    #endregion
    }
