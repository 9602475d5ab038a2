using System;
using Bentley.Ustn.PointCloud;
using Bentley.GeoCoordinates;

public partial class MPointCloudMstnGCS : IDisposable
{
    #region Consetructors

    //default constructor from the unmanaged object
    public unsafe MPointCloudMstnGCS(PointCloudMstnGCS* pPointCloudMstnGCS)
    {
        // A null pointer leaves the wrapper with no native object.
        if (pPointCloudMstnGCS != null)
        {
            m_pPointCloudMstnGCS = pPointCloudMstnGCS;
        }
    }

    //default constructor
    public MPointCloudMstnGCS()
    {
    }
    #endregion

    #region Destructor
    private void CleanUp()
    {
        ReleaseUnmanaged();
        m_disposed = true;
    }
    #endregion

    public unsafe MstnGCS* GetMstnGCSP()
    {
        return MPointCloudMstnGCSNative.GetMstnGCSP(m_pPointCloudMstnGCS);
    }

    public unsafe MstnGCS* GetMstnGCSCP()
    {
        return MPointCloudMstnGCSNative.GetMstnGCSCP(m_pPointCloudMstnGCS);
    }

    #region IDisposable Members
    /// <summary>
    /// Both paths release the native resource; only the explicit path marks the object disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Free unmanaged resources
            CleanUp();
        }
        else
        {
            ReleaseUnmanaged();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        // Finalization is suppressed because the native resource is already released.
        System.GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// The native coordinate system belongs to its point cloud, which frees it: the wrapper only lets go of it.
    /// </summary>
    private unsafe void ReleaseUnmanaged()
    {
        m_pPointCloudMstnGCS = null;
    }

    #region DataMembers
    private unsafe PointCloudMstnGCS* m_pPointCloudMstnGCS;
    private bool m_disposed;
    private bool m_isSource;
    #endregion
}
