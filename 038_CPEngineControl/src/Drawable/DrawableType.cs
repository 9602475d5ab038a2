namespace CPEngineControl.Drawable
{
    /// <summary>
    /// Commands in a drawable collection. The paired values, such as Begin/End and
    /// Continuous/ContinuousEnd, open and close a section.
    /// </summary>
    public enum DrawableType
    {
        Begin,
        End,
        GroupStart,
        GroupEnd,
        SetColor,
        SetThickness,
        SetShowMesh,
        SetTranslationPoint,
        Image,
        Continuous,
        ContinuousEnd,
        Pair,
        PairEnd,
        Pixel,
        PixelEnd,
        Fill,
        FillEnd,
        Point,
        Text,
        VertexArray,
        TriangleArray,
        QuadArray,
        ColorArray,
        Symbol,
        Mark,
        PhotoFrame,
        PhotoFrameEnd,
        PointCloudTranslation,
        AlphaColor,
        /// <summary>
        /// A section marker of a composite object that draws nothing and carries no data.
        /// </summary>
        Separator,
    }
}
