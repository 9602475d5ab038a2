// Stand-in for the print API: the base of the named expressions a print set evaluates (names, output files).
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class BaseExpression
    {
        public string Expression { get; set; }
        public ExpressionType ExpressionType { get; set; }
        /// <summary>The name of the named expression the text was taken from (ExpressionType.Named).</summary>
        public string ExpressionName { get; set; }
    }
}
