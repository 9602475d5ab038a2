using System.Windows.Forms;
using Microsoft.Win32;

using Bentley.MicroStation;

namespace Bentley.WmsClient
{
    /// <summary>
    /// The LoginManager class manages login credentials for urls and proxies. Use the 
    /// singleton Instance to access it.
    /// </summary>
    /// <!--==========================================================================================--> 
    public partial class LoginManager
    {
        /// <summary>
        /// The lazy singleton is not synchronized between threads.
        /// </summary>
        private static LoginManager m_instance = null;
        /// <summary>
        /// Set after the first proxy login succeeds, so later requests open the retry dialog
        /// instead of retrying silently.
        /// </summary>
        bool m_retrievedProxy;

        //------------------------------------------------------------------------------------------------
        // LoginManager
        //------------------------------------------------------------------------------------------------
        public LoginManager()
        {
        }

        //------------------------------------------------------------------------------------------------
        // EditLogin
        //------------------------------------------------------------------------------------------------
        public bool EditLogin(string url, bool retry)
        {
            // GetLoginFromRM is called with prompting allowed; true means credentials were
            // obtained.
            return null != GetLoginFromRM(url, true, retry);
        }

        //------------------------------------------------------------------------------------------------
        // Find
        //------------------------------------------------------------------------------------------------
        public Login Find(string primaryUrl, string secondaryUrl)
        {
            Login l;

            l = GetLoginFromRM(primaryUrl, false, false);
            // The secondary url is tried only when the primary gives nothing, and only silently.
            if (null == l && null != secondaryUrl) // failed - try secondary
            {
                l = GetLoginFromRM(secondaryUrl, false, false);
                // UsingSecondary tells callers the credentials belong to the secondary url.
                if (null != l)
                    l.UsingSecondary = true;
            }

            return l;
        }

        //------------------------------------------------------------------------------------------------
        // GetProxyLoginFromRasterManager
        //------------------------------------------------------------------------------------------------
        public Login GetProxyLoginFromRasterManager(bool firstTry)
        {
            // If first attempt silent is successful
            if (firstTry)
            {
                // Silent attempt first; the dialog is shown only if it fails or firstTry is false.
                Login l = GetProxyLoginFromRM(false, false);
                if (null != l)
                {
                    m_retrievedProxy = true;
                    return l;
                }
            }

            // otherwise attempt with retry dlg
            Login ll = GetProxyLoginFromRM(true, m_retrievedProxy);
            if (null != ll)
                m_retrievedProxy = true;

            return ll;
        }

        //------------------------------------------------------------------------------------------------
        // Instance
        //------------------------------------------------------------------------------------------------
        public static LoginManager Instance
        {
            get
            {
                if (null == m_instance)
                    m_instance = new LoginManager();
                return m_instance;
            }
        }

        /// <summary>
        /// Logins given in this session, by URL; the proxy's under the empty key.
        /// </summary>
        private System.Collections.Hashtable m_logins = new System.Collections.Hashtable();

        /// <summary>
        /// The login kept for the url; when there is none, or retry says it was refused, and prompt is set, the user
        /// is asked for one and it is kept. Null when there is none and the user gives none.
        /// </summary>
        private Login GetLoginFromRM(string url, bool prompt, bool retry)
        {
            if (null == url)
                return null;
            Login login = m_logins[url] as Login;
            if ((null != login && !retry) || !prompt)
                return login;

            using (WmsNewServerForm form = new WmsNewServerForm((null != login) ? login.UserName : null, (null != login) ? login.Password : null))
            {
                if (DialogResult.OK != form.ShowDialog())
                    return null;
                login = new Login(url, form.UserName, form.Password);
            }
            m_logins[url] = login;
            return login;
        }

        private Login GetProxyLoginFromRM(bool prompt, bool retry)
        {
            return GetLoginFromRM(string.Empty, prompt, retry);
        }

        //##########################################################################################
        // CLASS Login
        //##########################################################################################
        /// <summary>
        /// A class that represents login credentials for a specific URL.
        /// </summary>
        /// <!--==========================================================================================--> 
        public class Login
        {
            string m_url;
            string m_userName;
            string m_password;

            /// <summary>
            /// Public and writable so Find can mark a login found through the secondary url.
            /// </summary>
            public bool UsingSecondary;

            //------------------------------------------------------------------------------------------------
            // Login
            //------------------------------------------------------------------------------------------------
            public Login(string url, string userName, string password)
            {
                m_url = url;
                m_userName = userName;
                // The password is held as plain text for the life of the object.
                m_password = password;
                UsingSecondary = false;
            }

            /// <summary>
            /// Gets the url associated with the login credentials.
            /// </summary>
            public string Url { get { return m_url; } }

            /// <summary>
            /// Gets the user name for the url.
            /// </summary>
            public string UserName { get { return m_userName; } }

            /// <summary>
            /// Gets the password for the url.
            /// </summary>
            public string Password { get { return m_password; } }
        }
    }   // LoginManager

}
