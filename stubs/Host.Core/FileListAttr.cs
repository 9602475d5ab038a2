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
        DESIGN_FILES = 0x10,
        Create2 = 0x20,
        ExtraOptions = 0x40,
        Save = 0x80,
        SeedFile = 0x100,
        FilterDir = 0x200,
        ConfirmOverwrite = 0x400,
        ALLOW_CREATE_FOLDER = 0x800,
        DirectoryOpen = 0x1000,
        MultipleSelect = 0x2000,
    }
}
