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
        OPENATTR_NONE = Default,
        OPENATTR_CREATEABLE = Create,
        OPENATTR_SINGLEDIR = 0x4000,
        OPENATTR_ALLOWCONFIG = 0x8000,
        OPENATTR_USEPREVDIR = 0x10000,
        OPENATTR_RECURSIVE = 0x20000,
        OPENATTR_READONLY_OK = 0x40000,
        OPENATTR_ALLOWCELLCONFIG = 0x80000,
        OPENATTR_KEEP_ACTIVE = 0x100000,
    }
}
