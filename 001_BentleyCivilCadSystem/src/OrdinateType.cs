namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Choice of ordinate, for tentative points and data points.
    /// </summary>
    public enum OrdinateType
    {
        /// <summary>
        /// No ordinate specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// The X (Easting) component, in the project postion coordinate system, of an entered point.
        /// </summary>
        X,

        /// <summary>
        /// The Y (Northing) component, in the project postion coordinate system, of an entered point.
        /// </summary>
        Y,

        /// <summary>
        /// The distance component, in the project postion coordinate system, of an entered point from an anchor point.
        /// </summary>
        Distance,

        /// <summary>
        /// The direction component, in the project postion coordinate system, of an entered point from an anchor point.
        /// </summary>
        Direction,

        /// <summary>
        /// The station component of an entered point.
        /// </summary>
        Station,

        /// <summary>
        /// The offset from a linear element component of an entered point.
        /// </summary>
        Offset,

        /// <summary>
        /// The delta X (Easting) component, in the project postion coordinate system, of an entered point.
        /// </summary>
        dX,

        /// <summary>
        /// The delta Y (Northing) component, in the project postion coordinate system, of an entered point.
        /// </summary>
        dY,

        /// <summary>
        /// The delta station component of an entered point.
        /// </summary>
        dStation,

        /// <summary>
        /// The delta offset from a linear element component of an entered point.
        /// </summary>
        dOffset,

        /// <summary>
        /// The Z elevation component, in the project postion coordinate system, of an entered point.
        /// </summary>
        Z,

        /// <summary>
        /// The delta Z (elevation) component, in the project postion coordinate system, of an entered point.
        /// </summary>
        dZ,

        /// <summary>
        /// The distance of a vertex of a linear element component of an entered point.
        /// </summary>
        ProfileOffset,

        /// <summary>
        /// The slope of a profile component of an entered point.
        /// </summary>
        Slope
    }
}
