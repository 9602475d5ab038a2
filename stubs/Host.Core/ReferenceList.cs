// Stand-in for the host program: its C API for .rsc resource files and font reference counts (stubs/native/ustation.c).
// Status 0 is success.
using System.Runtime.InteropServices;
using Bentley.Ustn.Text;

namespace InteropTextHandling
{
    public static unsafe class ReferenceList
    {
        [DllImport ("ustation.dll")]
        public static extern int mdlResource_openFile (uint* fileHandle, string path, int readWrite);

        [DllImport ("ustation.dll")]
        public static extern int mdlResource_closeFile (uint fileHandle);

        /// <summary>A copy of the resource, freed with mdlResource_free; null when the file holds none.</summary>
        [DllImport ("ustation.dll")]
        public static extern void* mdlResource_load (uint fileHandle, uint type, uint id);

        [DllImport ("ustation.dll")]
        public static extern void mdlResource_free (void* data);

        /// <summary>Adds the resource, or replaces the one of that type and id, and writes the file.</summary>
        [DllImport ("ustation.dll")]
        public static extern int mdlResource_add (uint fileHandle, uint type, uint id, void* data, uint size);

        [DllImport ("ustation.dll")]
        public static extern int mdlResource_delete (uint fileHandle, uint type, uint id);

        /// <summary>The id of the index'th resource of a type, in file order; an error past the last one.</summary>
        [DllImport ("ustation.dll")]
        public static extern int mdlResource_idByIndex (uint fileHandle, uint type, int index, uint* id);

        [DllImport ("ustation.dll")]
        public static extern void font_Inc (Font* font);
    }
}
