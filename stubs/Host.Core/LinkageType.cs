// Stand-in for the host program: the types of element linkages and XAttribute handlers the property pane names.
namespace Bentley.Internal.MicroStation.Elements
{
    public enum LinkageType
    {
        LnkDivData = 20480,
        ConformationPath = 20481,
        Hatch = 20482,
        SymbologyList = 20483,
        SymbologyGradient = 20484,
        HilitedElements = 20485,
        PathComponent = 20486,
        UniformitySpec = 20487,
        DatabaseLinkage = 20488,
        RAT1 = 20489,
        LNK_ViewMatchInfo = 20490,
        RasterSecondary = 20491,
        RasterPart = 20492,
        RasterSubPart = 20493,
        RasterPartMatch = 20494,
        VAntecedent = 20495,
        RasterSpatialSource = 20496,
        AuxCoordSys = 20497,
        DictionaryEntry = 20498,
        LNKPlaneSnap = 20499,
        GroupHole = 20500,
        CurveThickness = 20501,
        SectionCuts = 20502,
        ACS3D = 20503,
        ClipBoundary = 20504,
        CellSymbology = 20505,
        SymbologyGroup = 20506,
        RscChecksum = 20507,
        ParasolidBRepData = 20508,
        ParasolidBRepDataIgnoreGroup = 20509,
        RasterComposite = 20510,
        LnkStringData = 20511,
    }
}
