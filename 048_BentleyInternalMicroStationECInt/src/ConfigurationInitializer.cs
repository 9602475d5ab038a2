/*
 * Lazily creates one shared ECSession and, on first creation, opens each startup repository listed
 * under StartupCredentials/Credential in the EC configuration root. The Session getter does all
 * the work under a lock: it creates the session, builds connection fields from each credential's
 * Field children, and passes them to an OpenRepositoryControl along with the credential's
 * providerID and location. Later calls return the stored session without opening repositories
 * again.
 */
using System.Collections;
using System.Xml;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.EC.Controls;

namespace Bentley.Internal.MicroStation.ECIntegration
{
    /// <summary>
    /// Bootstraps create of an ECSession object, when it isn't available at startup as recommended.
    /// </summary>
    public class ConfigurationInitializer
    {
        /// <summary>
        /// Gets a valid ECSession object based on the initial startup configuration.
        /// </summary>
        public static ECSession Session
        {
            get
            {
                lock (m_padlock)
                {
                    // The null check sits inside the lock, so concurrent first callers create and
                    // initialize only one session.
                    if (null == m_session)
                    {
                        m_session = SessionManager.CreateSession(true);
                        // If CreateSession returns null, m_session stays null and the next get
                        // attempts creation again.
                        if (null != m_session)
                        {
                            // Auto Open the startup repository.
                            XmlNodeList credentialNodeList = Bentley.ECSystem.Configuration.ConfigurationRoot.SelectNodes("./StartupCredentials/Credential");
                            ConnectionInfo connectionInfo = new ConnectionInfo();
                            ArrayList connectionFields = new ArrayList();
                            foreach (XmlNode nodeVar in credentialNodeList)
                            {
                                // A Credential element with no location attribute is skipped
                                // entirely.
                                if( null != nodeVar.Attributes["location"] )
                                {
                                    string repositoryLocation = nodeVar.Attributes["location"].Value;
                                    // The list is shared across credentials, so clearing it keeps
                                    // one credential's fields out of the next.
                                    connectionFields.Clear();
                                    // Load any connection fields
                                    XmlNodeList fieldNodeList = nodeVar.SelectNodes("./Field");
                                    foreach (XmlNode fieldNode in fieldNodeList)
                                    {
                                        // The name attribute is read without a null check, and
                                        // this line is outside the try, so a Field lacking name
                                        // throws out of the getter.
                                        ConnectionFieldInfo fieldInfo = new ConnectionFieldInfo(fieldNode.Attributes["name"].Value, fieldNode.InnerText);
                                        connectionFields.Add(fieldInfo);
                                    }
                                    // One ConnectionInfo instance serves every credential; only
                                    // its Fields array is replaced each iteration.
                                    connectionInfo.Fields = (ConnectionFieldInfo[])connectionFields.ToArray(typeof(ConnectionFieldInfo));
					                    var dlg = new OpenRepositoryControl();
					                    dlg.Session = m_session;
					                    // Any failure while opening, including a missing
					                    // providerID attribute, is swallowed so later credentials
					                    // are still tried and the session is still returned.
					                    try
					                    {
					                        dlg.Open(nodeVar.Attributes["providerID"].Value, false, repositoryLocation, connectionInfo, true);
					                    } catch
					                    {
					                    }
                                }
                            }
                        }
                    }
                    return m_session;
                }
            }
        }

        #region Internal Members

        /// <summary>
        /// Guards creation and initialization of m_session across threads.
        /// </summary>
        private static readonly object m_padlock = new object();
        private static ECSession m_session = null;

        #endregion Internal Members
    }   //ConfigurationInitializer
}
