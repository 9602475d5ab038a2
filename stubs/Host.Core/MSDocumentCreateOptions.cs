// Stand-in for the host program: what a document created through the host's save dialog is for.
namespace Bentley.Internal.MicroStation
{
    public enum MSDocumentCreateOptions
    {
        Default = 0,
        ReferenceFile = 1,
        ALLOW_SWITCH_TO_NEW_DOCUMENT = 2,
        Modal = 3,
        UseParentFolderIfPossible = 4,
        CREATE_EMPTY_FILE = 5,
    }
}
