// Stand-in for the print API: the base of the named expressions a print set evaluates (names, output files).
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class BaseExpression
    {
        public string Expression { get; set; }
    }
}
