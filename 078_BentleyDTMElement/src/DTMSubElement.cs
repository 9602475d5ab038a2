/*
 * Base for sub-elements of a DTM element: each holds a native identifier it owns and a reference
 * to the owning DTMElement, which GetElement returns. Every release path deletes the identifier
 * and then clears the field, so repeated disposal does not delete it twice.
 */
using System;

namespace Bentley.DTM.Element
{
public partial class DTMSubElement : IDisposable
	{
	/// <summary>
	/// Owned native identifier; null once released.
	/// </summary>
	protected unsafe DTMSubElementId* m_id;
	protected DTMElement m_dtmElement;

	private unsafe void Finalizer()
        {
        GC.SuppressFinalize(this);
        if (null != m_id)
            {
            NativeMethods.Delete(m_id); m_id = null;
            }
        }

    private unsafe void privateDispose()
        {
        if (null != m_id)
            {
            NativeMethods.Delete(m_id); m_id = null;
            }
        }

    public DTMElement GetElement()
        {
        return m_dtmElement;
        }

    protected virtual unsafe void Dispose(bool disposing)
        {
        if (disposing)
            {
            GC.SuppressFinalize(this);
            if (null != m_id)
                {
                NativeMethods.Delete(m_id); m_id = null;
                }
            }
        else
            {
            privateDispose();
            }
        }

    public void Dispose()
        {
        Dispose(true);
        GC.SuppressFinalize(this);
        }
	}

public class DTMRegionElement : DTMSubElement
    {
    public void GetMaterialInfo(ref string materialName, ref string paletteName)
        {
        }
    }
}
