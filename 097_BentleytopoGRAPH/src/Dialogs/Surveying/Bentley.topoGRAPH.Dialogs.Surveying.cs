namespace Bentley.topoGRAPH.Dialogs.Surveying {
    /// <summary>
    /// None of these enums has a neutral member, so 0 is the first choice, e.g. an unset traverse
    /// is Open.
    /// </summary>
    public enum CoordinateSystem {
        Topographical = 0,
        UTM = 1,
        Geographic = 2,
    }
    public enum MethodOfAdjustment {
        Conventional = 0,
        LeastSquare = 1,
    }
    /// <summary>
    /// Compass is the conventional method's distribution of the linear error (same value as
    /// MethodOfAdjustment.Conventional).
    /// </summary>
    public enum LinearSubtensionMethod {
        Compass = 0,
    }
    public enum Phase {
        Local = 0,
        Planar = 1,
    }
    public enum Traverse_Type {
        Open = 0,
        Closed = 1,
    }
}
