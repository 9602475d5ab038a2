// Stand-in for the host program's WinForms icons: the names of the icons a resource file or design file holds. The
// host's icon resources are not here: a file that does not exist holds none; an existing file lists one name a line.
using System.Collections.Specialized;
using System.IO;

namespace Bentley.MicroStation.WinForms
{
    public static class IconHelper
    {
        public static StringCollection GetAvailableIconNamesFromRscFile (string fileName)
        {
            return ReadNames (fileName);
        }

        public static StringCollection GetAvailableIconNamesFromDgnFile (string fileName)
        {
            return ReadNames (fileName);
        }

        private static StringCollection ReadNames (string fileName)
        {
            StringCollection names = new StringCollection ();
            if (!string.IsNullOrEmpty (fileName) && File.Exists (fileName))
            {
                foreach (string line in File.ReadAllLines (fileName))
                {
                    if (line.Trim ().Length > 0)
                        names.Add (line.Trim ());
                }
            }
            return names;
        }
    }
}
