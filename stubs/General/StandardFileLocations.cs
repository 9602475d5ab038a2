// Stand-in for the framework's general library: the standard folders where applications keep their files.
using System;
using System.IO;

namespace Bentley.General.Switchboard
{
    public static class StandardFileLocations
    {
        /// <summary>The user's temporary folder.</summary>
        public static string LocalUserTemporaryPath
        {
            get { return Path.GetTempPath (); }
        }

        /// <summary>The user's local application data folder for the program (created when missing).</summary>
        public static string LocalUserApplicationDataPath
        {
            get { return ProgramFolder (Environment.SpecialFolder.LocalApplicationData); }
        }

        /// <summary>The machine-wide application data folder for the program (created when missing).</summary>
        public static string CommonApplicationDataPath
        {
            get { return ProgramFolder (Environment.SpecialFolder.CommonApplicationData); }
        }

        /// <summary>The program's folder in that special folder (created when missing).</summary>
        private static string ProgramFolder (Environment.SpecialFolder folder)
        {
            string path = Path.Combine (Environment.GetFolderPath (folder), "HostProgram");
            Directory.CreateDirectory (path);
            return path;
        }
    }
}
