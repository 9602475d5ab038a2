// Stand-in for the host program's C API: how a document is fetched.
namespace Bentley.Internal.MicroStation
{
    public enum MSDocumentFetchMode
    {
        Auto = 0,
        Open = 1,
        Edit = 2,
        CopyOnly = 3,
        // Part 017's document refuses mode 4 before looking at it, yet serves reference fetches: ReferenceFile is not 4.
        ReferenceFile = 11,
        RefreshForAttach = 5,
        RefreshOnSave = 6,
        UpdateRefFiles = 7,
        OpenEx = 8,
        ReferenceAccessIfPossibleOther = 9,
        CHECKOUT = 10,
        MSDOCFETCH_READONLY = CopyOnly,
        MSDOCFETCH_WRITE = Edit,
    }
}
