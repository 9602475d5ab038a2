// Stand-in for the EC framework: walks a repository connection's navigation tree.
namespace Bentley.EC.Presentation.Navigation
{
    public class NavigationService
    {
        /// <summary>The node at the moniker (file or folder) in the connection's repository; null when nothing is there.</summary>
        public NavNode GetNodeByMoniker (Bentley.ECSystem.Repository.RepositoryConnection connection, string moniker)
        {
            return Provider (connection).GetNodeByMoniker (connection, moniker);
        }

        public NavNode GetNodeFromKey (Bentley.ECSystem.Repository.RepositoryConnection connection, Bentley.ECSystem.ECTypedKey key)
        {
            return Provider (connection).GetNodeByMoniker (connection, Provider (connection).GetMoniker (connection, key.InstanceId));
        }

        public string GetMonikerByNode (Bentley.ECSystem.Repository.RepositoryConnection connection, NavNode node)
        {
            return Provider (connection).GetMoniker (connection, node.Key.InstanceId);
        }

        public Bentley.ECSystem.PageableContainer<NavNode> GetChildren (Bentley.ECSystem.Repository.RepositoryConnection connection, NavNode node, int pageSize, Bentley.EC.Persistence.IExtendedParameters extendedParameters)
        {
            return new Bentley.ECSystem.PageableContainer<NavNode> (Provider (connection).GetChildren (connection, node.Key.InstanceId));
        }

        /// <summary>The folder holding the node; null for the repository's root.</summary>
        public NavNode GetParent (Bentley.ECSystem.Repository.RepositoryConnection connection, NavNode node, Bentley.EC.Persistence.IExtendedParameters extendedParameters)
        {
            string id = node.Key.InstanceId;
            if (string.IsNullOrEmpty (id))
                return null;
            int slash = id.LastIndexOf ('/');
            return GetNodeByMoniker (connection, Provider (connection).GetMoniker (connection, slash < 0 ? "" : id.Substring (0, slash)));
        }

        private static Bentley.EC.Persistence.SharePointProvider Provider (Bentley.ECSystem.Repository.RepositoryConnection connection)
        {
            return (Bentley.EC.Persistence.SharePointProvider)Bentley.EC.Persistence.PersistenceService.GetProvider (connection.RepositoryIdentifier.ECPluginId);
        }
    }
}
