// Stand-in for the host program: the list of files the host's file-list dialog starts with.
namespace Bentley.Internal.MicroStation
{
    public class FileListInfoManaged : MSDocumentList
    {
    }
}
