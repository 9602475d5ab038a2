// Stand-in for the host program: how a document is fetched before it is read.
using System;

namespace Bentley.Internal.MicroStation
{
    [Flags]
    public enum MSDocumentFetchOptions
    {
        Default = 0,
        OriginalFile = 0x1,
        CheckOut = 0x2,
        ReferenceFile = 0x4,
        ActiveFile = 0x8,
        CopyFetchEvenIfIUse = 0x10,
        CopyFetchEvenIfOthersUse = 0x20,
        CopyFetchOnlyIfDocIsNotModified = 0x40,
        IgnoreFileTransferCancel = 0x80,
        NoTransitionForDependentFiles = 0x100,
        StartCard = 0x200,
        Properties = 0x400,
        DoNotSignalDocumentChanged = 0x800,
        DoNotPromptForDependency = 0x1000,
        FetchStatusAlways = 0x2000,
        FetchState = 0x4000,
        FORCE_FETCH = 0x8000,
    }
}
