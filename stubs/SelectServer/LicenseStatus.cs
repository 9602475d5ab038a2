// Stand-in for the licensing client library: the states a licence request ends in.
namespace Bentley.SelectServer.Client
{
    public enum LicenseStatus
    {
        ON = 0,
        ERROR = 1,
        DONGLE_CRIPPLED = 2,
        DONGLE_INVALID = 3,
        DISABLED = 4,
        TRIALING = 5,
    }
}
