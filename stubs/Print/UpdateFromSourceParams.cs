// Stand-in for the print API: class UpdateFromSourceParams.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class UpdateFromSourceParams
    {
    }
}
