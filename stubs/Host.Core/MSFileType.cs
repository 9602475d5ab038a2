// Stand-in for the host program: kinds of design file.
namespace Bentley.Ustn
{
    public enum MSFileType
    {
        DgnFileType_V8 = 0,
        DgnFileType_DWG = 1,
        DgnFileType_ECDb = 2,
    }
}
