// Stand-in for the print API: the expression that names a print definition.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PrintDefNameExpression : BaseExpression
    {
        public StandardPrintDefNameExpression StandardExpression { get; set; }

        /// <summary>The expression text of a standard print definition name: the source document's name and the model's.</summary>
        public static string GetStandardExpression(StandardPrintDefNameExpression standardExpression)
        {
            switch (standardExpression)
            {
                case StandardPrintDefNameExpression.DocumentAndModel:
                    return "PrintDefinition.SourceFile & \"-\" & PrintDefinition.MasterModelName";
                default:
                    return string.Empty;
            }
        }
    }
}
