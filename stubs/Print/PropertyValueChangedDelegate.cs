// Stand-in for the print API: delegate PropertyValueChangedDelegate.
using System;

namespace Bentley.MicroStation.Print
{
    public delegate void PropertyValueChangedDelegate(object source, string propertyName);
}
