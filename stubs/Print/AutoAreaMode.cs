// Stand-in for the print API: the enum AutoAreaMode; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum AutoAreaMode
    {
        DoNotIncludeOrRemove = 0,
        ElementRange = 1,
        FindPlotCell = 2,
        FindPlotCells = 3,
        FitAllReferences = 4,
        FitAuto = 5,
        FitElementView = 6,
        FitFence = 7,
        FitWorkDrawing = 8,
        FitWorkSheet = 9,
        GroupAllShapes = 10,
        IncludeWithActiveModel = 11,
        IncludeWithActiveModelAndRemove = 12,
        IncludeWithViewsIndependently = 13,
        IncludeWithViewsIndependentlyAndRemove = 14,
        IncludeWithViewsOnly = 15,
        IncludeWithViewsOnlyAndRemove = 16,
        NamedView = 17,
        SavedView = 18,
        SingleShape = 19,
    }
}
