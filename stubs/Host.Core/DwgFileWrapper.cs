// Stand-in for the host program's drawing-file loader: the master file of the session whatever its format, and a
// drawing file (.dwg/.dxf) that is the master file.
namespace Bentley.Internal.RealDwg
{
    public static class DwgFileWrapper
    {
        public static Bentley.Internal.MicroStation.DgnFileObject GetMasterFile ()
        {
            return Bentley.Internal.MicroStation.DgnFileObject.GetMasterFile ();
        }

        /// <summary>The master file when the name is that of a drawing file open as the master; null otherwise.</summary>
        public static Bentley.Internal.MicroStation.DgnFileObject LoadMasterDwgFile (string fileName)
        {
            string extension = System.IO.Path.GetExtension (fileName ?? "").ToLowerInvariant ();
            if (".dwg" != extension && ".dxf" != extension)
                return null;
            return Bentley.Internal.MicroStation.DgnFileObject.CheckIfMasterFile (fileName) ? GetMasterFile () : null;
        }
    }
}
