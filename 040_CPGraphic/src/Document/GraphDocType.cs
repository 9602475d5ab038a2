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
        Leveling = 10,
        Section,
        GDT_Template,
        RoadWellPositionedSections,
        Drawing,
        GrDrawingFile,
        EwkFile,
        ExternalCoordinates,
        Gr3dFile,
        GrcFile,
        GrdFile,
        Model,
        SelectedPointsCoordinates,
        TgFile,
        Transformation,
        TrueDistance,
        // Construction documents: their stakes may be edited in the stakes grid (EditStakesControl).
        Constructions,
        // A document opened outside any project (the project tree shows it on its own).
        Standalone,
        // A coordinates document of control points (the coordinates editor titles and edits it as such).
        ControlPoints
    }
}
