// Stand-in for the print API: the enum PrintDefsCreationFromModelMode; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrintDefsCreationFromModelMode
    {
        ActiveModelOnly = 0,
        AllDesignModels = 1,
        AllModels = 2,
        AllModelsDisplayList = 3,
        AllSheetModels = 4,
        CurrentModel = 5,
        DefaultModels = 6,
        DesignModels = 7,
        DrawingModels = 8,
        Expanded = 9,
        Files = 10,
        FromDialog = 11,
        FromLastSelected = 12,
        FromSelected = 13,
        FromSpecifiedModelNames = 14,
        GeneralModels = 15,
        GenerateFromSpecifiedModels = 16,
        ListedModels = 17,
        Models = 18,
        None = 19,
        OneForEach = 20,
        PreferSheetModels = 21,
        SheetModels = 22,
        ViewGroups = 23,
        Views = 24,
    }
}
