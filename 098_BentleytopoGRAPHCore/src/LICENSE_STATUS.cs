namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The states the host's licensing client publishes in TG_LICENSE_STATUS.
    /// </summary>
    public enum LICENSE_STATUS
    {
        LICENSE_STATUS_Ok = 0,
        LICENSE_STATUS_Offline = 1,
        LICENSE_STATUS_Trial = 2,
        LICENSE_STATUS_Expired = 3,
        LICENSE_STATUS_Crippled = 4,
        LICENSE_STATUS_Error = 5,
    }
}
