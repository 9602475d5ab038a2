using Bentley.ECAttach.Common;
using Bentley.Properties;

namespace Bentley.ECAttach.ECFileIO
{
    /// <summary>
    /// Created when the host loads this assembly: loads each configured plug-in's persistence
    /// provider and registers one ECPluginFileIO with the host's file-IO registry for each file
    /// type the plug-in serves.
    /// </summary>
    [InstanceOnLoad]
    public class ECPluginFileIORegistration
    {
        public ECPluginFileIORegistration()
        {
            foreach (ECAttachConfig.RegisteredPlugin registeredPlugin in ECAttachConfig.Instance.RegisteredPlugins)
            {
                ECAttachConfig.ProviderFactory.CreateProvider(registeredPlugin.AssemblyName, registeredPlugin.PersistenceProviderClassName);
                foreach (ECAttachConfig.ServicedFileType servicedType in registeredPlugin.ServicedTypes)
                    Bentley.ManagedDgnFileIO.ManagedDgnFileIO.RegisterFileIO(new ECPluginFileIO(registeredPlugin, servicedType));
            }
        }
    }
}
