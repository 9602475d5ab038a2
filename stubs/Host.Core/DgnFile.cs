// Stand-in for the host program: the native design file, opaque to managed code (only pointers to it are passed).
namespace Bentley
{
    public struct DgnFile
    {
        public int FileId;

        /// <summary>The file (DgnFile*) of a model: its handle, as the model's file pointer is.</summary>
        public static unsafe DgnFile* GetFileOfModel (Bentley.Ustn.DgnModelRef* modelRef)
        {
            return (DgnFile*) modelRef;
        }

        /// <summary>0 when the file of that model can be written, 1 when it is read-only.</summary>
        public static unsafe int GetFileAccess (DgnFile* dgnFile)
        {
            Bentley.Internal.MicroStation.ModelReference model = Bentley.Internal.MicroStation.ModelReference.FromHandle ((System.IntPtr) dgnFile);
            return (null != model && model.IsReadOnly) ? 1 : 0;
        }

        /// <summary>The file's buffer; its pointer is the file's handle (the model's), not read through.</summary>
        public unsafe Bentley.Ustn.DgnFileBuffer* GetFileBuffer ()
        {
            fixed (DgnFile* self = &this)
                return (Bentley.Ustn.DgnFileBuffer*) self;
        }
    }
}
