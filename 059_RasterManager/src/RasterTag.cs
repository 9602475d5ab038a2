/*
 * Exposes a read-only index and MRasterAttachItem and also holds a native RasterAttachAgenda
 * pointer, which is why the class is marked unsafe. Its Dispose(bool) does no work, so Dispose
 * only suppresses finalization.
 */
using System;

using Bentley.Ustn;
using Bentley.RasterManager;
using Bentley.Ustn.Raster;

public unsafe partial class RasterTag : IDisposable
    {
    uint m_index;
    RasterAttachAgenda* m_pRasterAttachAgenda;
    Bentley.RasterManager.MRasterAttachItem m_item;

    public uint Index
        {
        get
            {
            return m_index;
            }
        }

    public Bentley.RasterManager.MRasterAttachItem Item
        {
        get
            {
            return m_item;
            }
        }

    protected virtual void Dispose (bool disposing)
        {
        if (!disposing) return ;
        }

    public void Dispose ()
        {
        Dispose (true);
        GC.SuppressFinalize (this);
        }
    }
