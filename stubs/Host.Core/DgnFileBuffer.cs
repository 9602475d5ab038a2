// Stand-in for the host program: a design file's buffer; the pointer to it is the handle of the file's model.
namespace Bentley.Ustn
{
    public struct DgnFileBuffer
    {
        /// <summary>The kind of the active design file, from its extension (.ecdb, .dwg, else V8).</summary>
        public MSFileType FileType
        {
            get
            {
                string extension = System.IO.Path.GetExtension (Bentley.Internal.MicroStation.Session.Instance.GetActiveFileName ()).ToLowerInvariant ();
                if (".ecdb" == extension)
                    return MSFileType.DgnFileType_ECDb;
                if (".dwg" == extension)
                    return MSFileType.DgnFileType_DWG;
                return MSFileType.DgnFileType_V8;
            }
        }
    }
}
