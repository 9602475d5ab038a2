using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Raster;

namespace Bentley.Properties.Raster
{
    public partial class MRasterMstnGCS
    {
        /// <summary>No coordinate system: given to rasters, it removes theirs.</summary>
        public unsafe MRasterMstnGCS ()
        {
            m_pRasterMstnGCS = (RasterMstnGCS*) Marshal.AllocHGlobal (sizeof (RasterMstnGCS));
            m_pRasterMstnGCS->gcs = null;
            m_pRasterMstnGCS->raster = null;
        }

        /// <summary>The coordinate system the raster has.</summary>
        public unsafe MRasterMstnGCS (HIERaster* rasterP) : this ()
        {
            RasterElement raster = RasterElement.FromRasterP (rasterP);
            m_pRasterMstnGCS->raster = rasterP;
            if (null != raster)
                m_pRasterMstnGCS->gcs = (Bentley.GeoCoordinates.MstnGCS*) raster.GCS;
        }

        private string m_name;

        /// <summary>The coordinate system of that key name, as a saved raster is to take it.</summary>
        public MRasterMstnGCS (string name) : this ()
        {
            m_name = name;
        }

        /// <summary>The coordinate system's key name; empty when there is none.</summary>
        public unsafe string GetName ()
        {
            if (null != m_name)
                return m_name;
            RasterElement raster = null == m_pRasterMstnGCS ? null : RasterElement.FromRasterP (m_pRasterMstnGCS->raster);
            return (null == raster || null == m_pRasterMstnGCS->gcs) ? "" : raster.GCSName;
        }

        ~MRasterMstnGCS ()
        {
            Dispose (false);
        }

        private unsafe void CleanupNative ()
        {
            if (null != m_pRasterMstnGCS)
                Marshal.FreeHGlobal ((IntPtr) m_pRasterMstnGCS);
            m_pRasterMstnGCS = null;
        }

        /// <summary>Shows the coordinate system's name and description.</summary>
        public unsafe void DisplayMstnGCSDetail ()
        {
            RasterElement raster = null == m_pRasterMstnGCS ? null : RasterElement.FromRasterP (m_pRasterMstnGCS->raster);
            RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get ();
            string text = (null == raster || null == m_pRasterMstnGCS->gcs) ? app.GetLocalizedString ("NoGCS") : raster.GCSName + Environment.NewLine + raster.GCSDescription;
            MessageBox.Show (text, app.GetLocalizedString ("DetailGCS"));
        }

        /// <summary>
        /// The coordinate system picked in the host's coordinate-system dialog; this one when nothing is picked (the
        /// host stand-in has no such dialog, so nothing is picked).
        /// </summary>
        public MRasterMstnGCS SetMstnGCSFromCoordinateDialog (bool onlyGeotiffSupported, int option)
        {
            return this;
        }
    }
}
