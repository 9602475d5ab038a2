namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Enumerated constants denoting a particular snap type.
    /// </summary>
    public enum SnapType
    {
           /// <summary>
            /// Indica6tes the snap type is none.
            /// </summary>
            None               = 0,
            /// <summary>
            /// Indicates the current preferred snap.
            /// </summary>
            First              = 2,
            /// <summary>
            /// Indicates nearest snap.
            /// </summary>
            Nearest            = 4,
            /// <summary>
            /// Indicates nearest keypoint snap.
            /// </summary>
            NearestKeyPoint    = 8,
            /// <summary>
            /// Indicates midpoint snap.
            /// </summary>
            MidPoint           = 16,
            /// <summary>
            /// Indicates center snap.
            /// </summary>
            Center             = 32,
            /// <summary>
            /// Indicates origin snap.
            /// </summary>
            Origin             = 64,
            /// <summary>
            /// Indicates bisector snap.
            /// </summary>
            Bisector           = 128,
            /// <summary>
            /// Indicates the snap type is intersection.
            /// </summary>
            Intersection       = 256,
            /// <summary>
            /// Indicates tangency snap.
            /// </summary>
            Tangency           = 512,
            /// <summary>
            /// Indicates tangent point snap.
            /// </summary>
            TangentPoint       = 1024,
            /// <summary>
            /// Indicates perpendicular snap.
            /// </summary>
            Perpendicular      = 2048,
            /// <summary>
            /// Indicates perpendicular point snap.
            /// </summary>
            PerpendicularPoint = 4096,
            /// <summary>
            /// Indicates parallel snap.
            /// </summary>
            Parallel           = 8192,
            /// <summary>
            /// Indicates point through snap.
            /// </summary>
            PointThrough       = 16384,
            /// <summary>
            /// Indicates point on element snap.
            /// </summary>
            PointOn            = 32768
    }
}
