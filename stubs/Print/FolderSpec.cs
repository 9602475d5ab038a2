// Stand-in for the print API: class FolderSpec.
using System;
using System.Collections.Generic;

namespace Bentley.Print
{
    public class FolderSpec
    {
    }
}
