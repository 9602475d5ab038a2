// Stand-in for the print API: delegate SelectFileDelegate.
using System;

namespace Bentley.MicroStation.Print
{
    public delegate Bentley.Print.FileSpec SelectFileDelegate(Bentley.Print.FileSpec inputFspec, object appData);
}
