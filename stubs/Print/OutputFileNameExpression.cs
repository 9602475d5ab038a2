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
                default:
                    return string.Empty;
            }
        }
    }
}
