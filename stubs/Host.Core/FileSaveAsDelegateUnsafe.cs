// Stand-in for the host program: the save-as hook's callback (after the save when postSave is non-zero, with the
// destination file name).
namespace Bentley.Internal.MicroStation
{
    public unsafe delegate void FileSaveAsDelegateUnsafe (int postSave, sbyte* destinationFileName);
}
