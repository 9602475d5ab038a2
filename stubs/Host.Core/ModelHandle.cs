// Stand-in for the host program: a handle on a model of the open design file (root model or attachment).
using System;

namespace Bentley.Internal.MicroStation
{
    public class ModelHandle : IDisposable
    {
        private readonly ModelReference m_model;

        /// <summary>The handle on the native model reference (DgnModelRef*) the host gave.</summary>
        public ModelHandle (IntPtr dgnModelRef, bool owned)
        {
            m_model = ModelReference.FromHandle (dgnModelRef);
        }

        public ModelHandle (ModelReference model)
        {
            m_model = model;
        }

        /// <summary>The model the handle is on; it stays owned by the design file.</summary>
        public ModelReference LightWeightModelReference
        {
            get { return m_model; }
        }

        /// <summary>The native cache of the model: its handle.</summary>
        public IntPtr DgnCachePtr
        {
            get { return null == m_model ? IntPtr.Zero : m_model.Handle; }
        }

        /// <summary>The design file that holds the model.</summary>
        public DgnFileObject DgnFileObject
        {
            get { return new DgnFileObject (Session.Instance.GetMasterFileName (), m_model); }
        }

        public void Dispose ()
        {
        }
    }
}
