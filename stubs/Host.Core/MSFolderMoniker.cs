// Stand-in for the host program: a folder moniker; the stand-in's folders are plain local folders named by their path.
using System;

namespace Bentley.Internal.MicroStation
{
    public class MSFolderMoniker : MSBaseMoniker, IDisposable
    {
        public MSFolderMoniker () : base (null)
        {
        }

        public MSFolderMoniker (string folderName) : base (folderName)
        {
        }

        /// <summary>The folder's path.</summary>
        public string GetFolderName ()
        {
            return GetMonikerString ();
        }

        public void Dispose ()
        {
        }
    }
}
