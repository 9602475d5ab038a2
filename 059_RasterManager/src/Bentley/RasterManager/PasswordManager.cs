/*
 * Keeps login and password answers per file for the whole process, in one lazily created instance
 * returned by Get. One Retrieve overload handles logins (user name plus open password, asked
 * through LoginForm) and the other handles single open or permission passwords (asked through
 * PasswordForm). Each overload tries a shared entry first, then the per-file cache unless invalid
 * is set, then prompts when DisplayDialog allows, and stores any answer back through Update. In
 * SecureMultiplePassword mode the first answer is shared across files. Switching to
 * SecureNoPassword drops the shared entries but keeps the per-file cache.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Bentley.RasterManager
    {
    public partial class PasswordManager
        {
        /// <summary>
        /// Entries are matched on filename alone, so a fresh entry that holds only a filename
        /// serves as the search key for IndexOf.
        /// </summary>
        class PasswordEntry
            {
            string  m_filename;
            string  m_userName;
            string  m_openPassword;
            string  m_permissionPassword;
        

            public        PasswordEntry ()
                        {
                        }

            [return: MarshalAs (UnmanagedType.U1)]
            public override bool    Equals (Object obj)
                {
                // obj must be a PasswordEntry. The string comparison is ordinal and
                // case-sensitive, so "A.pdf" and "a.pdf" are separate cache entries.
                string filename = ((PasswordEntry)obj).m_filename;

                return(m_filename == filename) ? true : false; 
                }
            public String Filename
                {
                get {return m_filename; }
                set {m_filename = value; }
                }
            public String UserName 
                {
                get {return m_userName; }
                set {m_userName = value; }
                }
            public String OpenPassword
                {
                get {return m_openPassword; }
                set {m_openPassword = value; }
                }
            public String PermissionPassword
                {
                get {return m_permissionPassword; }
                set {m_permissionPassword = value; }
                }
            }
        private static PasswordManager s_singleton = null;
        /// <summary>
        /// Holds at most one PasswordEntry per filename, because both Update overloads replace an
        /// existing match instead of adding a second one.
        /// </summary>
        private ArrayList m_passwordEntries;
        /// <summary>
        /// Shared open or permission password, reused for every file in SecureMultiplePassword
        /// mode.
        /// </summary>
        private PasswordEntry   m_multiplePassword;
        /// <summary>
        /// Shared login. The login Retrieve uses it whenever it is set, without checking the
        /// current state.
        /// </summary>
        private PasswordEntry   m_multipleLogin;
        private SecurityState   m_securityState;

        public static PasswordManager Get ()
            {
            if (s_singleton == null)
                s_singleton = new PasswordManager ();

            return s_singleton;
            }

        /// <summary>
        /// The incoming username and password are kept unless a source replaces them, and the
        /// prompt appears only if either is still null. If the prompt returns a name without a
        /// password, the state switches to SecureNoPassword, or the method returns early if it is
        /// already there. A full answer in SecureMultiplePassword becomes the shared login when
        /// none exists yet. A cancel switches the state to SecureNoPassword. Only a complete pair
        /// is cached.
        /// </summary>
        public void Retrieve (ref string username, ref string password, string filename, [MarshalAs (UnmanagedType.U1)] bool invalid, string title, string dialogtext)
            {
            PasswordEntry   entry = new PasswordEntry();
            entry.Filename = filename;

            if (m_multipleLogin != null)
                {
                password = m_multipleLogin.OpenPassword;
                username = m_multipleLogin.UserName;
                }
            else if (!invalid)
                {
                int     index = m_passwordEntries.IndexOf (entry);

                if (index != -1)
                    {
                    entry = (PasswordEntry)m_passwordEntries[index];
                    password = entry.OpenPassword;
                    username = entry.UserName;
                    }
                }

            if ((null == password) || (null == username))
                {
                if (DisplayDialog)
                    {
                    this.OpenDialog (ref username, ref password, filename, title, dialogtext);

                    // OpenDialog leaves a cached user name in username even when the dialog is
                    // cancelled. Cancelling for a known file therefore lands in the
                    // name-without-password branch rather than the cancel branch.
                    if (null != username)
                        {
                        if (null == password)
                            {
                            if (m_securityState == SecurityState.SecureNoPassword)
                                return;

                            CurrentSecurityState = SecurityState.SecureNoPassword;
                            }
                        else
                            {
                            if ((m_securityState == SecurityState.SecureMultiplePassword) && (null == m_multipleLogin))
                                {
                                PasswordEntry   newEntry = new PasswordEntry ();
                                m_multipleLogin = newEntry;

                                newEntry.Filename = filename;
                                m_multipleLogin.OpenPassword = password;
                                m_multipleLogin.UserName = username;
                                }

                            }
                        }
                    else
                        {
                        // The open action has been cancelled
                        CurrentSecurityState = SecurityState.SecureNoPassword;
                        }
                    }
                }

            string          localPassword;
            string          localUsername;
            if ((null != (localPassword = password)) && (null != (localUsername = username)))
                Update (filename, localUsername, localPassword);
            }

        /// <summary>
        /// passwordtype 0 asks for the open password and any other value for the permission
        /// password; the method returns the answer or null. invalid skips the per-file cache, so a
        /// rejected password is asked for again. The shared entry holds only the type first
        /// prompted for. In SecureMultiplePassword mode, a request for the other type finds null
        /// there, prompts, and caches that answer per file only.
        /// </summary>
        public String Retrieve (String filename, int passwordtype, [MarshalAs (UnmanagedType.U1)] bool invalid)
            {
            String  password = null;
            PasswordEntry   entry = new PasswordEntry();
            entry.Filename = filename;

            // In this overload the shared entry is used only in SecureMultiplePassword mode, and
            // it is used even when invalid is set.
            if (m_securityState == SecurityState.SecureMultiplePassword && null != m_multiplePassword)
                {
                if (passwordtype == 0)
                    password = m_multiplePassword.OpenPassword;
                else
                    password = m_multiplePassword.PermissionPassword;
                }
            else if (!invalid)
                {
                int     index = m_passwordEntries.IndexOf (entry);

                if (index != -1)
                    {
                    entry = (PasswordEntry)m_passwordEntries[index];
                    if (passwordtype == 0)
                        password = entry.OpenPassword;
                    else
                        password = entry.PermissionPassword;
                    }
                }

            if (password == null)
                {
                if (DisplayDialog)
                    {
                    password = this.OpenDialog (filename, passwordtype);
                    if (null == password)
                        {
                        // The open action has been cancelled
                        if (m_securityState != SecurityState.SecureNoPassword)
                            CurrentSecurityState = SecurityState.SecureNoPassword;
                        }
                    else if (m_securityState == SecurityState.SecureMultiplePassword && null == m_multiplePassword)
                        {
                        PasswordEntry   newEntry = new PasswordEntry ();
                        m_multiplePassword = newEntry;

                        newEntry.Filename = filename;
                        if (passwordtype == 0)
                            m_multiplePassword.OpenPassword = password;
                        else
                            m_multiplePassword.PermissionPassword = password;

                        }
                    }

                }

            if (null != password)
                Update (filename, password, passwordtype);

            return password;
            }


        /// <summary>
        /// Seeds the cache directly, using the same replace-or-add rule as a prompted login.
        /// </summary>
        public void Append (String  filename, String username, String password)
            {
            Update (filename, username, password);
            }


        /// <summary>
        /// Setting SecureNoPassword clears both shared entries, so later requests fall back to the
        /// per-file cache or a prompt. Other states keep the shared entries.
        /// </summary>
        public SecurityState CurrentSecurityState
            {
            get
                {
                return m_securityState;
                }
            set
                {
                m_securityState = value;
                if (m_securityState == SecurityState.SecureNoPassword)
                    {
                    m_multiplePassword = null;
                    m_multipleLogin = null;
                    }
                }
            }

        /// <summary>
        /// Private, so Get is the only way to create the instance, which starts with an empty cache
        /// in SecureNoPassword.
        /// </summary>
        PasswordManager ()
            {
            m_passwordEntries = new ArrayList ();
            m_securityState = SecurityState.SecureNoPassword;
            }

        /// <summary>
        /// Pre-fills the login form with the cached user name for this path, if there is one.
        /// username and password change only when the form returns OK, and the form is disposed
        /// afterwards.
        /// </summary>
        void OpenDialog (ref string username, ref string password, string path, string title, String message)
            {
            PasswordEntry   entry = new PasswordEntry();
            entry.Filename = path;

            int index = m_passwordEntries.IndexOf (entry);

            bool    existingUsername = false;
            if (index != -1)
                {
                existingUsername = true;

                PasswordEntry   localEntry = (PasswordEntry)m_passwordEntries[index];
                username = localEntry.UserName;
                }

            LoginForm       loginForm = new LoginForm (title, message, existingUsername);
            if (existingUsername)
                {
                loginForm.Login = username;
                }

            if (System.Windows.Forms.DialogResult.OK == loginForm.ShowDialog ())
                {
                password = loginForm.Password;
                username = loginForm.Login;
                }

            loginForm.Dispose ();
            }

        /// <summary>
        /// In SecureMultiplePassword mode the message is the generic one and knownFile stays false,
        /// so the plain title is used. Otherwise the message is formatted with the path shortened
        /// by CompactPath to 52, and a cached entry for the file selects the "Invalid" title.
        /// Returns null unless the form returns OK.
        /// </summary>
        private String OpenDialog (String filename, int passwordtype)
            {
            String          password = null;

            bool            knownFile = false;
            String          message;
            String          title;

            if (m_securityState == SecurityState.SecureMultiplePassword)
                message = RasterManager.GetLocalizedString ("filesareprotected");
            else
                {
                PasswordEntry   entry = new PasswordEntry();
                entry.Filename = filename;

                knownFile = (-1 != m_passwordEntries.IndexOf (entry));

                message = RasterManager.GetLocalizedString ("fileprotected");
                String          compressedFilename = RasterManager.CompactPath (filename, 52);
                message = String.Format (message, compressedFilename);
                }

            if (knownFile)
                {
                if (passwordtype == 0)
                    title = RasterManager.GetLocalizedString ("Invalid Open Password");
                else
                    title = RasterManager.GetLocalizedString ("Invalid Permission Password");
                }
            else
                {
                if (passwordtype == 0)
                    title = RasterManager.GetLocalizedString ("Open Password");
                else
                    title = RasterManager.GetLocalizedString ("Permission Password");
                }

            PasswordForm        passwordForm = new PasswordForm (title, message, knownFile);
            if (System.Windows.Forms.DialogResult.OK == passwordForm.ShowDialog ())
                password = passwordForm.Password;

            passwordForm.Dispose ();

            return password;
            }

        /// <summary>
        /// Sets only UserName and OpenPassword, so an existing PermissionPassword is kept.
        /// </summary>
        private void Update (String filename, String username, String password)
            {
            PasswordEntry   entry = new PasswordEntry();
            entry.Filename = filename;

            int     index = m_passwordEntries.IndexOf (entry);
            if (index != -1)
                {
                ((PasswordEntry)m_passwordEntries[index]).OpenPassword = password;
                ((PasswordEntry)m_passwordEntries[index]).UserName = username;
                }
            else
                {
                entry.OpenPassword = password;
                entry.UserName = username;
                m_passwordEntries.Add (entry);
                }
            }

        /// <summary>
        /// Writes only the field chosen by passwordtype and leaves the other field of an existing
        /// entry unchanged.
        /// </summary>
        private void Update (String filename, String password, int passwordtype)
            {
            PasswordEntry   passwordEntry = new PasswordEntry ();
            passwordEntry.Filename = filename;

            int index = m_passwordEntries.IndexOf (passwordEntry);
            if (index != -1)
                {
                if (passwordtype == 0)
                    ((PasswordEntry)m_passwordEntries[index]).OpenPassword = password;
                else
                    ((PasswordEntry)m_passwordEntries[index]).PermissionPassword = password;
                }
            else
                {
                if (passwordtype == 0)
                    passwordEntry.OpenPassword = password;
                else
                    passwordEntry.PermissionPassword = password;

                m_passwordEntries.Add (passwordEntry);
                }
            }

        private unsafe bool DisplayDialog 
            { 
            [return: MarshalAs (UnmanagedType.U1)] 
            get 
                { 
                // Prompts are allowed only when SupressDialogs is nonzero and either the state is
                // not SecureNoPassword or RasterOpenCommon_GetEnablePasswordDialog returns
                // nonzero. When this is false, both Retrieve overloads keep whatever the caches
                // gave, possibly null, and leave the state unchanged.
                if (((SupressDialogs) != 0)  && (((m_securityState != SecurityState.SecureNoPassword)) || (0 != RasterOpenCommon_GetEnablePasswordDialog ())))
                    return true; 

                return false;
                } 
            }
        }
    }
