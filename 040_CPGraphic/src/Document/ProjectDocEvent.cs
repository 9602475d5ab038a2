using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler for ProjectDocEvent
    /// </summary>
    /// <param name="o"></param>
    /// <param name="e"></param>
    public delegate void ProjectDocEvent(Object o, ProjectDocEventArg e);
}
