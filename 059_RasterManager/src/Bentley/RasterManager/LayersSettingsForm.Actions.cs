using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Raster;

namespace Bentley.RasterManager
{
public partial class LayersSettingsForm
    {
    unsafe HIERaster* m_rasterP;

    /// <summary>The layer display of the raster: its layers listed with their display flags, written back on OK or Apply.</summary>
    public unsafe LayersSettingsForm (HIERaster* rasterP)
        {
        m_rasterP = rasterP;
        RasterElement raster = RasterElement.FromRasterP (rasterP);
        m_rasterLayersP = (RasterLayers*) Marshal.AllocHGlobal (sizeof (RasterLayers));
        m_rasterLayersP->handle = null == rasterP ? 0 : rasterP->handle;
        m_rasterLayersP->count = null == raster ? 0 : (uint) Math.Min (raster.Layers.Count, 256);
        for (int i = 0; i < m_rasterLayersP->count; i++)
            m_rasterLayersP->displayed[i] = (byte) (raster.Layers[i].Displayed ? 1 : 0);
        // A map server's layers show title, name, style and opacity; a document's only their name.
        m_nbColumns = (null != raster && "WMS" == raster.LayersFormat) ? 5u : 1u;

        bool success = false;
        try
            {
            InitializeComponent ();
            InitializeListView ();
            PopulateListView ();

            this.AbsolutePosition   = true;
            this.AllowTransparency  = false;
            this.Modal              = true;
            this.AttachAsTopLevelForm (RasterManager.Get(), true, Name);
            success = true;
            }
        finally
            {
            if (!success)
                this.Dispose (true);
            }
        }

    private static unsafe RasterElement RasterOf (RasterLayers* rasterLayersP)
        {
        return RasterElement.FromElementId (rasterLayersP->handle) as RasterElement;
        }

    private static unsafe uint RasterLayersGetNumLayers (RasterLayers* rasterLayersP)
        {
        return rasterLayersP->count;
        }

    /// <summary>The document layers of the raster; null when it has none.</summary>
    private static unsafe object RasterLayersGetLayersInfoPDF (RasterLayers* rasterLayersP)
        {
        RasterElement raster = RasterOf (rasterLayersP);
        return null != raster && "PDF" == raster.LayersFormat ? raster.Layers : null;
        }

    /// <summary>The map-server layers of the raster; null when it has none.</summary>
    private static unsafe object RasterLayersGetLayersInfoWMS (RasterLayers* rasterLayersP)
        {
        RasterElement raster = RasterOf (rasterLayersP);
        return null != raster && "WMS" == raster.LayersFormat ? raster.Layers : null;
        }

    private static unsafe bool RasterLayersIsDisplayed (RasterLayers* rasterLayersP, uint layer)
        {
        return layer < rasterLayersP->count && 0 != rasterLayersP->displayed[layer];
        }

    private static unsafe void RasterLayersSetDisplay (RasterLayers* rasterLayersP, uint layer, bool display)
        {
        if (layer < rasterLayersP->count)
            rasterLayersP->displayed[layer] = (byte) (display ? 1 : 0);
        }

    private unsafe void AddLayerInfoPDF (uint layer)
        {
        ListViewItem item = new ListViewItem (RasterOf (m_rasterLayersP).Layers[(int) layer].Name);
        item.Checked = RasterLayersIsDisplayed (m_rasterLayersP, layer);
        m_listView.Items.Add (item);
        }

    private unsafe void AddLayerInfoWMS (uint layer)
        {
        RasterLayer info = RasterOf (m_rasterLayersP).Layers[(int) layer];
        ListViewItem item = new ListViewItem (new string[] { info.Title, info.Name, info.StyleTitle, info.StyleName,
                                                             RasterManager.GetLocalizedString (info.Opaque ? "Yes" : "No") });
        item.Checked = RasterLayersIsDisplayed (m_rasterLayersP, layer);
        m_listView.Items.Add (item);
        }

    /// <summary>Gives the raster the display flags chosen here, when any changed.</summary>
    private unsafe void OkButtonClick (Object sender, EventArgs e)
        {
        if (!m_isModified)
            return;
        RasterElement raster = RasterOf (m_rasterLayersP);
        if (null != raster)
            for (int i = 0; i < m_rasterLayersP->count && i < raster.Layers.Count; i++)
                raster.Layers[i].Displayed = 0 != m_rasterLayersP->displayed[i];
        m_isModified = false;
        }

    private unsafe void ReleaseResources ()
        {
        if (null != components)
            components.Dispose ();
        if (null != m_rasterLayersP)
            Marshal.FreeHGlobal ((IntPtr) m_rasterLayersP);
        m_rasterLayersP = null;
        }
    }
}
