// Stand-in for the design-links framework: where the project trees a session lists are kept (spellings of
// every version the parts use).
namespace Bentley.DesignLinks
{
    public enum ProjectLocation
    {
        eActiveFile = 0,
        eMasterFile = 1,
        eLibrary = 2,
        SelectedFile = eActiveFile,
        MasterFile = eMasterFile,
        LIBRARY = eLibrary,
    }
}
