using Bentley.Ustn.Raster;

public unsafe partial class RasterTag
    {
    /// <summary>
    /// Tags the agenda's item at index; an index past the agenda's items (a multi-page group's 9999999) has no item.
    /// </summary>
    public RasterTag (RasterAttachAgenda* pRasterAttachAgenda, uint index)
        {
        m_index = index;
        m_pRasterAttachAgenda = pRasterAttachAgenda;
        RasterAttachItem* pItem = pRasterAttachAgenda->GetAttachItemP (index);
        if (null != pItem)
            m_item = new Bentley.RasterManager.MRasterAttachItem (pItem);
        }
    }
