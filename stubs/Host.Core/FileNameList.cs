// Stand-in for the host program: a list of files named by a configuration variable (paths separated by ';').
using System.Collections.Generic;
using System.IO;
using Bentley.Internal.MicroStation.Interop;

namespace Bentley.Internal.MicroStation
{
    public class FileNameList : List<FileName>
    {
        /// <summary>Fills the list from the variable's paths; with existingOnly, files that are not there are left out.</summary>
        public void LoadUsingCfgVariable (string configVariable, bool existingOnly)
        {
            string list = MdlConfigVar.GetExpandedConfigVar (configVariable);
            if (string.IsNullOrEmpty (list))
                return;
            foreach (string entry in list.Split (';'))
            {
                string path = entry.Trim ();
                if (path.Length > 0 && (!existingOnly || File.Exists (path)))
                    Add (new FileName (path));
            }
        }
    }
}
