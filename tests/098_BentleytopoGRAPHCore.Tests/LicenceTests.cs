using System;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Xunit;
using Environment = System.Environment;

namespace TopographCoreTests
{
    /// <summary>The licence gate: what the host's licensing client publishes, read by the proxy, and its refusals.</summary>
    public class LicenceTests
    {
        [Fact]
        public void TheHostPublishesARefusalOverAnyEnvironmentAndTheClientRefusesEveryFeature ()
        {
            Environment.SetEnvironmentVariable ("TG_LICENSE_STATUS", "OK");
            Environment.SetEnvironmentVariable ("DAYS_UNTIL_DISABLED", "300");
            Environment.SetEnvironmentVariable ("PRODUCT_ID_IN_USE", "2296");
            string config = System.IO.Path.GetTempFileName ();
            Assert.True (HostSession.Start (config));
            System.IO.File.Delete (config);
            TestApplication.Load ();

            Assert.Equal ("Error", Environment.GetEnvironmentVariable ("TG_LICENSE_STATUS"));
            Assert.Equal ("LICENSE_STATUS_Error", TGLicensingProxy.TgLicenseStatus);
            Assert.Equal (0, TGLicensingProxy.DaysUntilDisabled);
            Assert.True (TGLicensingProxy.IsTgTrialExpired);
            Assert.False (TGLicensingProxy.IsProjectLicense);
            Assert.False (TGLicensingProxy.IsAcademicLicense);
            Assert.Equal (Environment.MachineName, TGLicensingProxy.Hostname);

            int instanceId;
            Assert.NotEqual (0, TGLicensingProxy.MarkFeature (TGFeatureIds.VOLUME_2DTMS));
            Assert.NotEqual (0, TGLicensingProxy.StartFeature (TGFeatureIds.TEST, out instanceId));
            Assert.Equal (0, instanceId);
            Assert.NotEqual (0, TGLicensingProxy.EndFeature (instanceId));
        }
    }
}
