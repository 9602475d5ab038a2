// Stand-in for the host program: the native model reference, opaque to managed code. A DgnModelRef* is the handle
// of a ModelReference (ModelReference.FromHandle finds it).
namespace Bentley.Ustn
{
    public struct DgnModelRef
    {
        /// <summary>The managed model this native reference is the handle of.</summary>
        private unsafe Bentley.Internal.MicroStation.ModelReference Model
        {
            get
            {
                fixed (DgnModelRef* self = &this)
                    return Bentley.Internal.MicroStation.ModelReference.FromHandle ((System.IntPtr) self);
            }
        }

        public bool IsActive ()
        {
            return null != Model && Model == Bentley.Internal.MicroStation.ModelReference.Active;
        }

        /// <summary>A model attached to another is a reference attachment, else a model of the file.</summary>
        public DgnModelRefType GetModelRefType ()
        {
            Bentley.Internal.MicroStation.ModelReference model = Model;
            if (null == model)
                return DgnModelRefType.NonModel;
            return model.IsRoot ? DgnModelRefType.FILE : DgnModelRefType.ReferenceAttachment;
        }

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
