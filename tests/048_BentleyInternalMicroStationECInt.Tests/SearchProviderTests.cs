using System.IO;
using System.Linq;
using Bentley.ExtensionDiscovery;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.ECIntegration;
using Xunit;

namespace ECIntegration.Tests
{
    public class SearchProviderTests
    {
        [Fact]
        public void ExtensionsAreTheConfiguredAssembliesRelativeOnesUnderTheExtensionsFolder ()
        {
            SearchProvider provider = new MicroStationSearchProvider ();
            HostSession.DefineConfigurationVariable ("MSDIR", "/opt/host");
            HostSession.DefineConfigurationVariable ("EC_EXTENSION_ASSEMBLIES", "a.dll;/x/b.dll");

            ExtensionDescriptor[] found = provider.FindExtensions ("ECFramework", "08.11.00.00").ToArray ();
            Assert.Equal (new[] { Path.Combine ("/opt/host", "Assemblies\\ECFramework\\extensions", "a.dll"), "/x/b.dll" }, found.Select (d => d.AssemblyPath).ToArray ());
            Assert.All (found, d => Assert.Equal ("ECFramework", d.Category));

            Assert.Null (provider.FindExtensions ("Other", "08.11.00.00"));
            Assert.Null (provider.FindExtensions ("ECFramework", "08.09.00.00"));
            HostSession.DefineConfigurationVariable ("EC_EXTENSION_ASSEMBLIES", "");
            Assert.Null (provider.FindExtensions ("ECFramework", "08.11.00.00"));
        }

        [Fact]
        public void TheSessionIsCreatedOnceAndKept ()
        {
            Assert.NotNull (ConfigurationInitializer.Session);
            Assert.Same (ConfigurationInitializer.Session, ConfigurationInitializer.Session);
        }
    }
}
