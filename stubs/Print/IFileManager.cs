// Stand-in for the print API: interface IFileManager (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IFileManager
    {
        bool SearchForHfs(FileSpec fspec, string searchPath);
    }
}
