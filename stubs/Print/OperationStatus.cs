// Stand-in for the print API: the status of a running print operation.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class OperationStatus
    {
        public string StatusText { get; set; }
        public int PercentComplete { get; set; }
    }
}
