using System.Collections.Generic;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// The default-file ids of the host dialogs that the library's own dialogs replace in integrated mode.
    /// </summary>
    public class IntegratedDefIdCollection : List<int>
    {
    }
}
