// Stand-in for the EC framework's UI: the control that opens a repository connection in a session.
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;

namespace Bentley.EC.Controls
{
    public class OpenRepositoryControl
    {
        public ECSession Session { get; set; }

        public RepositoryConnection Connection { get; private set; }

        /// <summary>Whether the working directories are shown (nothing is shown here).</summary>
        public bool DisplayWorkingDirectoryLocations { get; set; }

        /// <summary>Opens the repository the user would pick: the stand-in has no picker, so none is opened.</summary>
        public RepositoryConnection Open (string providerId, bool prompt)
        {
            return null;
        }

        public RepositoryConnection Open (string providerId, bool prompt, string location, ConnectionInfo connectionInfo, bool remember, bool showDialog)
        {
            return Open (providerId, prompt, location, connectionInfo, remember);
        }

        /// <summary>Opens the repository through the connection service; the flags (prompt, remember) ask nothing here.</summary>
        public RepositoryConnection Open (string providerId, bool prompt, string location, ConnectionInfo connectionInfo, bool remember)
        {
            Connection = RepositoryConnectionServiceFactory.GetService ().Open (Session, providerId, location, connectionInfo, null);
            return Connection;
        }
    }
}
