// Stand-in for the print API: the expression that names a print definition's output file.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class OutputFileNameExpression : BaseExpression
    {
    }
}
