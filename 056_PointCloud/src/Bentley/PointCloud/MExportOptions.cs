/*
 * Keeps the PointCloudExportOptionsExt pointer given at construction and returns it unchanged from
 * Get; the class neither copies nor frees the options.
 */
using Bentley.Ustn.PointCloud;

namespace Bentley.PointCloud
{
    // Wraps an unmanaged export options pointer
    public class MExportOptions
    {
        public unsafe MExportOptions(PointCloudExportOptionsExt* pOpt)
        {
            m_pOptions = pOpt;
        }
        #region DataRetreivalMethods
        public unsafe PointCloudExportOptionsExt* Get()
        {
            return m_pOptions;
        }
        #endregion
        #region DataMembers
        private unsafe PointCloudExportOptionsExt* m_pOptions;
        #endregion
    }
}
