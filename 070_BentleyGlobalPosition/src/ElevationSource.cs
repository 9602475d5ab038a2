namespace Bentley.GlobalPosition
    {
    /// <summary>
    /// Chooses where the elevation of a reading comes from.
    /// </summary>
    internal enum ElevationSource
        {
        FromGPS = 0,            // You will get what you are given
        AlwaysZero = 1,         // Force to 0.0
        Fixed = 2               // Force to a specified elevation
        }
    }
