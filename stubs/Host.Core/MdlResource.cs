// Stand-in for the host program: its resource files, here the string lists an add-in ships as embedded .resources
// (entry "StringList{listId}_{index}").
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Bentley.Ustn
{
    public static class MdlResource
    {
        private static readonly Dictionary<uint, ResourceManager> s_openFiles = new Dictionary<uint, ResourceManager> ();
        private static uint s_nextHandle = 1;

        /// <summary>Opens the resources named baseName in the assembly; 0 when the assembly holds none.</summary>
        public static uint OpenFile (Assembly assembly, string baseName)
        {
            if (null == assembly.GetManifestResourceInfo (baseName + ".resources"))
                return 0;
            lock (s_openFiles)
            {
                uint handle = s_nextHandle++;
                s_openFiles[handle] = new ResourceManager (baseName, assembly);
                return handle;
            }
        }

        public static void CloseFile (uint rscHandle)
        {
            lock (s_openFiles)
                s_openFiles.Remove (rscHandle);
        }

        /// <summary>The string at index of the list; null when the file is not open or the list has no such entry.</summary>
        public static string LoadFromStringList (uint rscHandle, int listId, int index)
        {
            ResourceManager file;
            lock (s_openFiles)
                if (!s_openFiles.TryGetValue (rscHandle, out file))
                    return null;
            return file.GetString ("StringList" + listId + "_" + index);
        }
    }
}
