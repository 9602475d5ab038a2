// Stand-in for the host program: the default file ids of its standard folders, as its file pickers take them.
namespace Bentley.Internal.MicroStation
{
    public static class StandardDirectories
    {
        /// <summary>No default file: the picker starts in the working folder.</summary>
        public const int WorkingDirectory = 0;
    }
}
