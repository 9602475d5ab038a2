using System.Linq;
using Bentley.ECAttach.Common;
using Xunit;

namespace ECAttachCommon.Tests
{
    public class ECAttachConfigTests
    {
        [Fact]
        public void TheConfigRegistersTheOgrPluginForShapefilesAndItsProvidersAreCreated ()
        {
            ECAttachConfig.RegisteredPlugin plugin = ECAttachConfig.Instance.RegisteredPlugins.Single ();
            Assert.Equal ("Bentley.OgrECPlugin", plugin.PluginName);
            ECAttachConfig.ServicedFileType type = plugin.ServicedTypes.Single ();
            Assert.Equal ("*.shp", type.FileOpenFilemask);
            Assert.Equal (100, type.DgnFileIORegistrationNumber);

            Assert.IsType<Bentley.OgrECPlugin.OgrPersistenceProvider> (ECAttachConfig.ProviderFactory.CreateProvider (plugin.AssemblyName, plugin.PersistenceProviderClassName));
            Assert.IsType<Bentley.OgrECPlugin.OgrRepositoryConnectionProvider> (ECAttachConfig.ProviderFactory.CreateProvider (plugin.AssemblyName, plugin.ConnectionProviderClassName));
            Assert.Null (ECAttachConfig.ProviderFactory.CreateProvider (plugin.AssemblyName, "Bentley.OgrECPlugin.NoSuchProvider"));
        }
    }
}
