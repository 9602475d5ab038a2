namespace CPGraphic.Document
{
    /// <summary>
    /// Represents the type of coordinate data to be 
    /// </summary>
    public enum TypeOfCoordinateData
    {
        /// <summary>
        /// Unknown Type
        /// </summary>
        Unknown,
        /// <summary>
        /// Traverse Data
        /// </summary>
        TraverseData,
        /// <summary>
        /// Topographic point data
        /// </summary>
        TopographicPointData,
        /// <summary>
        /// UTM Point data
        /// </summary>
        UTMPointData,
        /// <summary>
        /// Radial Shot data
        /// </summary>
        RadialShotData
    }
}
