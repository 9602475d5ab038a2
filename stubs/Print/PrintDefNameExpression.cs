// Stand-in for the print API: class PrintDefNameExpression.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class PrintDefNameExpression
    {
    }
}
