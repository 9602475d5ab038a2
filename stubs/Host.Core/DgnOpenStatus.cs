// Stand-in for the host program: the result of opening a design file.
namespace Bentley.Ustn
{
    public enum DgnOpenStatus
    {
        Success = 0,
        FileNotFound = 1,
        BadFile = 2,
    }
}
