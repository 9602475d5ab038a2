// Stand-in for the host program: the native calls on open design files that managed code makes directly. Files of the
// stand-in are kept in memory with no unsaved state apart from the host's own save keyins.
namespace Bentley.MicroStation.Native
{
    public static unsafe class NativeCalls
    {
        /// <summary>Nonzero when the file has changes not yet saved; the stand-in keeps none apart from the host's save.</summary>
        public static int DgnFileObj_hasPendingChanges (Bentley.DgnFile* file)
        {
            return 0;
        }

        /// <summary>Saves the file; 0 on success, nonzero when there is no file.</summary>
        public static int File_save (Bentley.DgnFile* file, DgnSaveReasons reason, long time)
        {
            return null == file ? 32768 : 0;
        }

        public static long OSTime_getCurrentMillis ()
        {
            return (long)(System.DateTime.UtcNow - new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;
        }

        /// <summary>Gives back a file opened for the caller; the stand-in holds no extra reference.</summary>
        public static void DgnFileObj_releaseFile (Bentley.DgnFile* file)
        {
        }
    }
}
