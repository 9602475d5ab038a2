// Stand-in for the print API: how a file specification is looked up.
namespace Bentley.Print
{
    public enum FileGetMode
    {
        None = 0,
        DmsVersionlessQueryBranch = 16,
        OptimalFromDMS = 17,
        BaseInputFile = 18,
        ReadOnly = 1,
        gmReadOnly = 1,
        Read = 1,
        ReadWrite = 2,
        ReadAndWrite = 2,
        Write = 3,
        Update = 4,
        SearchExistOnly = 5,
        SearchPath = 6,
        CheckForDefault = 7,
    }
}
