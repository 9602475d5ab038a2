/*
 * Managed DTM wrapper over a native IBcDTM pointer paired with a DTMDataRef. Its Dispose runs its
 * own cleanup first and the base class cleanup in a finally block, so base cleanup still happens
 * if the first step throws.
 */
using System;

namespace Bentley.DTM.Element
{
internal partial class EDTM : Bentley.Civil.DTM.DTM
    {
    private unsafe DTMDataRef* m_ref;

    public static unsafe Bentley.Civil.DTM.DTM FromHandle (IntPtr handle, DTMDataRef* @ref)
        {
        return new EDTM ((IBcDTM*) handle.ToPointer (), @ref);
        }

    protected override void Dispose (bool disposing)
        {
        if (disposing)
            {
            try
                {
                Finalizer ();
                }
            finally
                {
                base.Dispose (true);
                }
            }
        else
            {
            try
                {
                privateDispose ();
                }
            finally
                {
                base.Dispose (false);
                }
            }
        }
    }
}
