// Stand-in for the print API: interface IFolder.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IFolder
    {
    }
}
