using Bentley.Internal.MicroStation;
using Bentley.MicroStation.PublishDgn;

namespace Bentley.PointCloud.Tests
{
    /// <summary>Loads the add-ins as the host's config lists them: the publishing add-in before the point cloud one.</summary>
    internal static class Host
    {
        private static readonly object s_lock = new object ();

        internal static void Load ()
        {
            lock (s_lock)
            {
                if (null == PublishDgnAddIn.Instance)
                    HostSession.LoadAddIn (typeof (PublishDgnAddIn).Assembly.Location);
                if (!HostSession.IsAddInLoaded ("POINTCLOUDADDIN"))
                    HostSession.LoadAddIn (typeof (PointCloudApp).Assembly.Location);
            }
        }
    }
}
