// Stand-in for the host program: how a document is fetched before it is read.
using System;

namespace Bentley.Internal.MicroStation
{
    [Flags]
    public enum MSDocumentFetchOptions
    {
        Default = 0,
        OriginalFile = 0x1,
    }
}
