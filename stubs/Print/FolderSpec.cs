// Stand-in for the print API: a folder specification, named as a file specification is (Ufs, Hfs, moniker).
using System;
using System.Collections.Generic;

namespace Bentley.Print
{
    [Serializable]
    public class FolderSpec : FileSpec
    {
        public FolderSpec()
        {
        }

        public FolderSpec(string path) : base(path)
        {
        }

        public FolderSpec(string path, bool isHostName) : base(path, isHostName)
        {
        }

        public FolderSpec(FolderSpec other) : base(other)
        {
        }
    }
}
