// Stand-in for the print API: the expression that names a print definition's output file.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class OutputFileNameExpression : BaseExpression
    {
        public StandardOutputFileNameExpression StandardExpression { get; set; }

        /// <summary>The expression text of a standard output file name: the definition's name (its document's and model's).</summary>
        public static string GetStandardExpression(StandardOutputFileNameExpression standardExpression)
        {
            switch (standardExpression)
            {
                case StandardOutputFileNameExpression.DocumentAndModelEnvironment:
                    return "PrintDefinition.Name";
                case StandardOutputFileNameExpression.DesignName:
                    return "System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile)";
                case StandardOutputFileNameExpression.DesignName_Colon_ModelName:
                    return "System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile) & \"-\" & PrintDefinition.MasterModelName";
                case StandardOutputFileNameExpression.ModelName:
                    return "PrintDefinition.MasterModelName";
                case StandardOutputFileNameExpression.SheetName:
                    return "PrintDefinition.SheetName";
                case StandardOutputFileNameExpression.PrintCounter_Colon_DesignName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile)";
                case StandardOutputFileNameExpression.PrintCounter_Colon_DesignName_Colon_ModelName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile) & \"-\" & PrintDefinition.MasterModelName";
                case StandardOutputFileNameExpression.PrintCounter_Colon_ModelName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintDefinition.MasterModelName";
                case StandardOutputFileNameExpression.PrintCounter_Colon_SheetName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintDefinition.SheetName";
                case StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintSet.Name";
                case StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_DesignName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintSet.Name & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile)";
                case StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_DesignName_Colon_ModelName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintSet.Name & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile) & \"-\" & PrintDefinition.MasterModelName";
                case StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_ModelName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintSet.Name & \"-\" & PrintDefinition.MasterModelName";
                case StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_SheetName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintSet.Name & \"-\" & PrintDefinition.SheetName";
                case StandardOutputFileNameExpression.PrintDefinitionName:
                    return "PrintDefinition.Name";
                case StandardOutputFileNameExpression.Sequence_Colon_DesignName:
                    return "PrintDefinition.Sequence & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile)";
                case StandardOutputFileNameExpression.Sequence_Colon_DesignName_Colon_ModelName:
                    return "PrintDefinition.Sequence & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile) & \"-\" & PrintDefinition.MasterModelName";
                case StandardOutputFileNameExpression.Sequence_Colon_PrintSetName:
                    return "PrintDefinition.Sequence & \"-\" & PrintSet.Name";
                case StandardOutputFileNameExpression.WorkspaceName:
                    return "PrintDefinition.UserWorkspace";
                case StandardOutputFileNameExpression.ProjectName:
                    return "PrintDefinition.ProjectWorkspace";
                default:
                    return string.Empty;
            }
        }
    }
}
