using System.Runtime.InteropServices;

namespace Bentley.Ustn.Relationship
{
    /// <summary>
    /// One value of a native locator: three components and the flags telling which of them were changed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LocatorValue
    {
        public double x;
        public double y;
        public double z;
        public int flags;
    }

    /// <summary>
    /// The native placement of a parametric element: its origin, its rotation angles (radians), its scale and the
    /// kind of its base coordinate system (1 world, 2 auxiliary, 3 element).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Locator
    {
        public LocatorValue m_origin;
        public LocatorValue m_angle;
        public LocatorValue m_scale;
        public int m_baseCS;
    }

    /// <summary>
    /// This structure holds a native dictionary of global variables.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct GlobalVariableDictionary
    {
    }

    /// <summary>
    /// This structure holds a native vector of named variables: begin, end and capacity pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct VariableVector
    {
    }

    /// <summary>
    /// This structure holds the native wrapper of a parametric-modeling element.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct APModelingWrapper
    {
    }

    /// <summary>
    /// This structure holds a native feature history node.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct HistoryNode
    {
    }

    /// <summary>
    /// This structure holds the native dimensions (data items) of a feature.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct DimensionsEx
    {
    }
}

namespace Bentley.Ustn.Element
{
    /// <summary>
    /// This structure holds a native persistent path to an element.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct PersistentElementPath
    {
    }
}
