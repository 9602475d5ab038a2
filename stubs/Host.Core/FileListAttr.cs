// Stand-in for the host program: options of the host's file dialogs.
using System;

namespace Bentley.Internal.MicroStation
{
    [Flags]
    public enum FileListAttr
    {
        Default = 0,
        OpenDialog = 0x1,
        Create = 0x2,
        UseThumbnails = 0x4,
        Existing = 0x8,
    }
}
