namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Describes the type of frame in the Vertical plane
    /// </summary>
    public enum VerticalFrameType
    {
        /// <summary>Name of the structure</summary>
        Name = 1,

        /// <summary>Longitudinal structure stationing</summary>
        Progressive = 2,

        /// <summary>Terrain elevation at this point</summary>
        TerrainElevation = 3,

        /// <summary>Grade elevation at this point</summary>
        GradeElevation = 4,

        /// <summary>Horizontal curve grapical view</summary>
        Alignment = 5,

        /// <summary>Horizontal bearing between two consecutive structures</summary>
        Horizontal = 6,

        /// <summary>Vertical slope between two consecutive structures</summary>
        Vertical = 7,

        /// <summary>Superelevation difference in the border of the pavements</summary>
        SuperElevation = 8,

        /// <summary>Progressive in kilometres </summary>
        Kilometers = 9,

        /// <summary>Difference in the vertical observations</summary>
        DeltaH = 10
    }
}
