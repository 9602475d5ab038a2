// Stand-in for the EC object framework: the base of a plug-in's connection provider ([ECExtension]): it opens and
// closes the connections to the repositories of its plug-in id (RepositoryConnectionService calls it).
using Bentley.EC.Persistence;

namespace Bentley.ECSystem.Repository
{
    public abstract class RepositoryConnectionProvider
    {
        public abstract string ECPluginId { get; }

        /// <summary>Throws when the repository cannot be opened.</summary>
        public abstract void Open (RepositoryConnection connection, IExtendedParameters extendedParameters);

        public abstract void Close (RepositoryConnection connection, IExtendedParameters extendedParameters);
    }
}
