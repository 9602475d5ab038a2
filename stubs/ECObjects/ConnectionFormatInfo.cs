// Stand-in for the EC object framework: the fields a plug-in's connections take and how their location is browsed.
namespace Bentley.ECSystem.Repository
{
    public class ConnectionFormatInfo
    {
        public enum LocationBrowsingType
        {
            none,
            files,
            folders,
        }

        public LocationBrowsingType LocationBrowsing { get; set; }
        public string FileFilter { get; set; }
        public ConnectionFormatFieldInfo[] Fields { get; set; }
    }
}
