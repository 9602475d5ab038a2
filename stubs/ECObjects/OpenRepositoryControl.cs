// Stand-in for the EC framework's UI: the control that opens a repository connection in a session.
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;

namespace Bentley.EC.Controls
{
    public class OpenRepositoryControl
    {
        public ECSession Session { get; set; }

        public RepositoryConnection Connection { get; private set; }

        /// <summary>Opens the repository through the connection service; the flags (prompt, remember) ask nothing here.</summary>
        public RepositoryConnection Open (string providerId, bool prompt, string location, ConnectionInfo connectionInfo, bool remember)
        {
            Connection = RepositoryConnectionServiceFactory.GetService ().Open (Session, providerId, location, connectionInfo, null);
            return Connection;
        }
    }
}
