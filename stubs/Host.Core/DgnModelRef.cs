// Stand-in for the host program: the native model reference, opaque to managed code. A DgnModelRef* is the handle
// of a ModelReference (ModelReference.FromHandle finds it).
namespace Bentley.Ustn
{
    public struct DgnModelRef
    {
        /// <summary>The model's element cache; its pointer is the model's handle too.</summary>
        public unsafe Bentley.DgnCache* GetCache1_8 ()
        {
            fixed (DgnModelRef* self = &this)
                return (Bentley.DgnCache*) self;
        }

        /// <summary>The model's element info; its file pointer is the model's handle too.</summary>
        public unsafe DgnModelRefInfo ei
        {
            get
            {
                fixed (DgnModelRef* self = &this)
                    return new DgnModelRefInfo { dgnFile = (Bentley.DgnFile*) self };
            }
        }
    }
}
