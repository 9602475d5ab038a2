using System;

namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Handler for exiting design file
    /// </summary>
    public delegate void ExitDesignFileEventHandler (object sender, EventArgs args);
}
