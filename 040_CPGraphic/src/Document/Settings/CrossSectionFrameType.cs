namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Describes the type of frame in the Cross Sectional drawing
    /// </summary>
    public enum CrossSectionFrameType
    {
        /// <summary>
        /// Frame that displays the elevation terrain drop graph
        /// </summary>
        TerrainElevation = 1,
        /// <summary>
        /// Frame that displays the elevation grade drop graph
        /// </summary>
        GradeElevation = 2,
        /// <summary>
        /// Frame that displays the area graph
        /// </summary>
        Area = 3,
    }
}
