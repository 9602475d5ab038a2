namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Describes whether a click is to sets the XY, Z, or just picks that
    /// reference.
    /// </summary>
    public enum ReferenceKind
    {
        /// <summary>
        /// Should not be set.  Indicates an uninitialized value
        /// </summary>
        None = 0,

        /// <summary>
        /// Means that this click is to remember the X,Y
        /// </summary>
        Primary = 1,

        /// <summary>
        /// Means that this click is remember the Z value.
        /// </summary>
        Secondary = 2,

        /// <summary>
        /// Means that this click is remember the point entirely.   THis has
        /// had less use than expected.
        /// </summary>
        Z = 3
    }
}
