using System;
using Bentley.DTM;

namespace Bentley.DTM.Element
{
    internal partial class EDTM
    {
        /// <summary>The working copy this DTM wraps; released with it.</summary>
        internal Bentley.Civil.DTM.DTM m_copy;

        /// <summary>
        /// Wraps the native DTM for the element whose DTMDataRef is given: its Commit writes a copy of it back to the
        /// element.
        /// </summary>
        internal unsafe EDTM (IBcDTM* dtm, DTMDataRef* @ref) : base (dtm)
        {
            m_ref = @ref;
            unsafeNative.bcdtmObject_setSaveFunction (dtm, Save);
        }

        /// <summary>0: the element now holds a copy of the DTM; 1: the element is gone.</summary>
        private unsafe int Save (IntPtr handle)
        {
            DTMDataRefData data = NativeMethods.GetData (m_ref);
            if (null == data || null == Bentley.Internal.MicroStation.Elements.Element.FromElementId (data.ElementId))
                return 1;
            Bentley.Civil.DTM.DTM old = data.Dtm;
            data.Dtm = Bentley.Civil.DTM.DTM.FromHandle (handle).Clone ();
            old.Dispose ();
            DTMElementHandler.SetLocatePoints (Bentley.Internal.MicroStation.Elements.Element.FromElementId (data.ElementId), data.Dtm);
            return 0;
        }

        private unsafe void Finalizer ()
        {
            privateDispose ();
            GC.SuppressFinalize (this);
        }

        private unsafe void privateDispose ()
        {
            m_ref = null;
            if (null != m_copy)
                m_copy.Dispose ();
            m_copy = null;
        }
    }
}
