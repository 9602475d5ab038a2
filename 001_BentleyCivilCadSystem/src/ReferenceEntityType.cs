namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Identifies the type of entity that the locate is pointing at.
    /// </summary>
    public enum ReferenceEntityType
    {
        /// <summary>
        /// Locate did not reference a particular
        /// </summary>
        None = 0,

        /// <summary>
        /// Locate points to Point only
        /// </summary>
        Point = 1,

        /// <summary>
        /// Locate points to an element only
        /// </summary>
        Element = 2,

        /// <summary>
        /// Locate points to both.
        /// </summary>
        PointAndElement = 3
    }
}
