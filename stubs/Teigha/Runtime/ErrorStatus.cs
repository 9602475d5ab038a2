// Stand-in for the DWG library: the error codes its wrappers raise (the ones part 096 names, and OK).
namespace Teigha.Runtime
{
    public enum ErrorStatus
    {
        OK = 0,
        NotImplementedYet = 4,
        InvalidInput = 5,
        NullObjectId = 11,
        WrongObjectType = 13
    }
}
