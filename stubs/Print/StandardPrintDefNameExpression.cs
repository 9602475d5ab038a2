// Stand-in for the print API: the standard expressions that name a print definition.
namespace Bentley.MicroStation.Print
{
    public enum StandardPrintDefNameExpression
    {
        None = 0,
        DocumentAndModel = 1,
        DesignName = 2,
        Design = DesignName,
        DesignName_Colon_ModelName = 3,
        DesignModel = DesignName_Colon_ModelName,
        ModelName = 4,
        Model = ModelName,
        SheetName = 5,
        PrintCounter_Colon_DesignName = 6,
        PrintSetDesign = PrintCounter_Colon_DesignName,
        PrintCounter_Colon_DesignName_Colon_ModelName = 7,
        PrintSetDesignModel = PrintCounter_Colon_DesignName_Colon_ModelName,
        PrintCounter_Colon_ModelName = 8,
        PrintSetModel = PrintCounter_Colon_ModelName,
        PrintCounter_Colon_SheetName = 9,
        PrintSetSheetName = PrintCounter_Colon_SheetName,
        DocumentName = 10,
        DocumentNameExtension = 11,
        DocumentPath = 12,
        DocumentPathExtension = 13,
        WorkspaceName = 14,
        WorkspacePath = 15,
        WorkspacePathExtension = 16,
        ProjectName = 17,
    }
}
