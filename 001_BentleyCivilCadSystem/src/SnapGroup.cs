namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Enumerated constants used by the AccuSnap interface to define Snap Groups.
    /// </summary>
    public enum SnapGroup
    {
            /// <summary>
            /// Corresponds to the group denotes the Ordinary Snaps.
            /// </summary>
            OrdinarySnaps = 0x0001,
            /// <summary>
            /// Corresponds to the group denotes the Constraint Snaps.
            /// </summary>
            ConstraintSnaps = 0x0002,
            /// <summary>
            /// Corresponds to the group denotes the Point Constraint Snaps.
            /// </summary>
            PointConstraintSnaps = 0x0004,
            /// <summary>
            /// Corresponds to the group denotes the Intersection snaps.
            /// </summary>
            IntersectionSnaps = 0x0008,
            /// <summary>
            /// Corresponds to the group denotes the Tangent snaps.
            /// </summary>
            TangentSnaps = 0x0010
    }
}
