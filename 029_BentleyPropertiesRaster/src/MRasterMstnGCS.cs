using Bentley.Ustn.Raster;
using Bentley.GeoCoordinates;
using System.Runtime.InteropServices;
using System;

namespace Bentley.Properties.Raster
{
    /// <summary>
    /// Represents the CoordSys info for a raster file.
    /// </summary>
    public partial class MRasterMstnGCS : IDisposable
    {
        private unsafe RasterMstnGCS* m_pRasterMstnGCS;
        private bool m_disposed;

        private unsafe void Cleanup()
        {
            CleanupNative();
            m_disposed = true;
        }

        /// <summary>
        /// Sets the Raster's GCS.
        /// </summary>
        public unsafe int SetTo(HIERaster* rasterP)
        {
            // The native call's result code is returned unchanged.
            return global::Module1.GetRasterMstnGCSFromHandle(m_pRasterMstnGCS, rasterP);
        }

        /// <summary>
        /// Returns raster GCS setting.
        /// </summary>
        public unsafe MstnGCS* GetMstnGCSP()
        {
            // Hands out a copy, unlike GetMstnGCSCP, which returns the coordinate system held by
            // this record.
            return global::Module1.GetMstnGCSCopy(m_pRasterMstnGCS);
        }

        /// <summary>
        /// Returns raster GCS setting.
        /// </summary>
        public unsafe MstnGCS* GetMstnGCSCP()
        {
            return global::Module1.GetMstnGCS(m_pRasterMstnGCS);
        }

        #region IDisposable

        /// <summary>
        /// Releases the object's resources.
        /// </summary>
        /// <param name="disposing">if true, dispose entire object(including unmanaged code)</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if(disposing) {
                Cleanup();
                return;
            }
            // When disposing is false, only the native record is released and the disposed flag is
            // left unchanged.
            CleanupNative();
        }

        public void Dispose()
        {
            Dispose(true);
            // Native cleanup has already run, so finalization is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
