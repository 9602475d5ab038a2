// Stand-in for the print API: delegate OperationCancelledDelegate.
using System;

namespace Bentley.MicroStation.Print
{
    public delegate void OperationCancelledDelegate();
}
