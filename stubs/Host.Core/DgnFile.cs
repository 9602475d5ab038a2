// Stand-in for the host program: the native design file, opaque to managed code (only pointers to it are passed).
namespace Bentley
{
    public struct DgnFile
    {
        public int FileId;

        /// <summary>The file's buffer; its pointer is the file's handle (the model's), not read through.</summary>
        public unsafe Bentley.Ustn.DgnFileBuffer* GetFileBuffer ()
        {
            fixed (DgnFile* self = &this)
                return (Bentley.Ustn.DgnFileBuffer*) self;
        }
    }
}
