// Stand-in for the print API: the expression that names a print definition.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PrintDefNameExpression : BaseExpression
    {
    }
}
