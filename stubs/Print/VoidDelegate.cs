// Stand-in for the print API: delegate VoidDelegate.
using System;

namespace Bentley.Print
{
    public delegate void VoidDelegate();
}
