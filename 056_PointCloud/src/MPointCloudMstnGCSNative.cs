using Bentley.GeoCoordinates;
using Bentley.Ustn.PointCloud;

/// <summary>The native accessors of a point cloud's coordinate system: the host GCS it holds.</summary>
internal static unsafe class MPointCloudMstnGCSNative
{
    internal static MstnGCS* GetMstnGCSP(PointCloudMstnGCS* pointCloudGcs)
    {
        return null == pointCloudGcs ? null : pointCloudGcs->Gcs;
    }

    internal static MstnGCS* GetMstnGCSCP(PointCloudMstnGCS* pointCloudGcs)
    {
        return GetMstnGCSP(pointCloudGcs);
    }
}
