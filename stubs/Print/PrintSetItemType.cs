// Stand-in for the print API: the enum PrintSetItemType; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrintSetItemType
    {
        File = 0,
        Folder = 1,
        PrintDefinition = 2,
        PrintSet = 3,
        Undefined = 4,
    }
}
