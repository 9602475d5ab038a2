// Stand-in for the Telerik reporting library: the sides of its container an item keeps its distance to.
using System;

namespace Telerik.Reporting
{
    [Flags]
    public enum AnchoringStyles
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
        All = Top | Bottom | Left | Right,
    }
}
