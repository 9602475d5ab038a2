// Stand-in for the host program: a file name of a file list.
namespace Bentley.Internal.MicroStation
{
    public class FileName
    {
        public FileName (string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
    }
}
