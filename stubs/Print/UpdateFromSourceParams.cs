// Stand-in for the print API: class UpdateFromSourceParams.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class UpdateFromSourceParams
    {
        /// <summary>Every definition is updated, not only those whose source changed.</summary>
        public bool UpdateAll { get; set; }

    }
}
