namespace CPGraphic.Document
{
    /// <summary>
    /// Graph document kind; numbering starts at one, so zero is no member.
    /// </summary>
    public enum GraphDocType
    {
        Base = 1,
        PointsCloud = 2,
        Roads = 3,
        SurveyingFieldBook = 4,
        Topographic = 5,
        UTM = 6,
        Cartesian = 7,
        Geodetic = 8,
        Earthworks = 9,
        Leveling = 10
    }
}
