// Stand-in for the EC object framework: the image service; it asks the image provider ([ECExtension]) whose plug-in id
// the connection's repository names.
using Bentley.EC.Persistence;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;

namespace Bentley.EC.Presentation.Image
{
    public class ImageService
    {
        /// <summary>As below with no extended parameters; null without a connection.</summary>
        public ECImage GetImage (RepositoryConnection connection, ImageKey imageKey)
        {
            return null == connection ? null : GetImage (connection, imageKey, null);
        }

        /// <summary>The provider's image for the key; null when no provider serves the repository or it has no image.</summary>
        public ECImage GetImage (RepositoryConnection connection, ImageKey imageKey, IExtendedParameters extendedParameters)
        {
            string pluginId = connection.RepositoryIdentifier.ECPluginId;
            ECSession session = connection.Session ?? SessionManager.CreateSession ();
            BaseImageProvider provider = PersistenceService.FindExtension<BaseImageProvider> (p => p.GetECPluginIdentifier (session).Id == pluginId);
            return null == provider ? null : provider.GetImage (connection, imageKey, extendedParameters);
        }
    }
}
