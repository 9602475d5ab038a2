// Stand-in for the print API: the expression that names a print definition.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PrintDefNameExpression : BaseExpression
    {
        public StandardPrintDefNameExpression StandardExpression { get; set; }

        /// <summary>The expression text of a standard print definition name: the design's name (its file's, without folder and extension) and the model's.</summary>
        public static string GetStandardExpression(StandardPrintDefNameExpression standardExpression)
        {
            switch (standardExpression)
            {
                case StandardPrintDefNameExpression.DocumentAndModel:
                    return "System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile) & \"-\" & PrintDefinition.MasterModelName";
                case StandardPrintDefNameExpression.DesignName:
                    return "System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile)";
                case StandardPrintDefNameExpression.DesignName_Colon_ModelName:
                    return "System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile) & \"-\" & PrintDefinition.MasterModelName";
                case StandardPrintDefNameExpression.ModelName:
                    return "PrintDefinition.MasterModelName";
                case StandardPrintDefNameExpression.SheetName:
                    return "PrintDefinition.SheetName";
                case StandardPrintDefNameExpression.PrintCounter_Colon_DesignName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile)";
                case StandardPrintDefNameExpression.PrintCounter_Colon_DesignName_Colon_ModelName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile) & \"-\" & PrintDefinition.MasterModelName";
                case StandardPrintDefNameExpression.PrintCounter_Colon_ModelName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintDefinition.MasterModelName";
                case StandardPrintDefNameExpression.PrintCounter_Colon_SheetName:
                    return "PrintDefinition.SetPrintDefNumber & \"-\" & PrintDefinition.SheetName";
                case StandardPrintDefNameExpression.WorkspaceName:
                    return "PrintDefinition.UserWorkspace";
                case StandardPrintDefNameExpression.ProjectName:
                    return "PrintDefinition.ProjectWorkspace";
                default:
                    return string.Empty;
            }
        }
    }
}
