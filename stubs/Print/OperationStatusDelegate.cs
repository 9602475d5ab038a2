// Stand-in for the print API: delegate OperationStatusDelegate.
using System;

namespace Bentley.MicroStation.Print
{
    public delegate void OperationStatusDelegate(OperationStatus status);
}
