// Stand-in for the host program's C API: the state of a document.
namespace Bentley.Internal.MicroStation
{
    public enum MSDocumentState
    {
        DoesNotExist = 0,
        InDMS = 1,
        EC = 2,
        NonEC = 3,
        FetchMode = 4,
        PutMode = 5,
        SourceControlRef = 6,
        FederatedMrfRef = 7,
    }
}
