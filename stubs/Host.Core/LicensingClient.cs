// Stand-in for the host program's licensing client: it publishes the licence state in the process environment for
// add-ins to read. No licence can be had here, so whatever the environment held, it publishes a refusal: status
// Error, 0 days until disabled, no product id in use, a standard licence type, and this machine's name.
using System;

namespace Bentley.Internal.MicroStation
{
    public static class LicensingClient
    {
        public static void Publish ()
        {
            Environment.SetEnvironmentVariable ("TG_LICENSE_STATUS", "Error");
            Environment.SetEnvironmentVariable ("DAYS_UNTIL_DISABLED", "0");
            Environment.SetEnvironmentVariable ("PRODUCT_ID_IN_USE", null);
            Environment.SetEnvironmentVariable ("TG_LICENSE_TYPE", null);
            Environment.SetEnvironmentVariable ("TG_HOSTANAME", Environment.MachineName);
        }
    }
}
