/*
 * Records, in process-wide static lists, problems met while working with WMS servers: coordinate
 * systems a server could not handle, points that failed to reproject, and points checked by a
 * round trip. SrsTrackedErrors indexes unsupported coordinate systems by name, together with the
 * servers that reported them. ServerTrackedErrors indexes by capabilities URL, holding that
 * server's unsupported names and its reprojection and round-trip records. Both registries create
 * entries through a lookup that adds an entry when none matches, and every add checks for
 * duplicates by a linear scan, so repeated reports of the same problem leave one record. ProxyInfo
 * holds proxy credentials and hands out proxy settings from a fixed sequence of sources.
 */
using System;

namespace Bentley.WmsClient
{
    class SrsTrackedErrors
    {
        /// <summary>
        /// Created on first access through Table and never cleared, so entries last for the whole
        /// process.
        /// </summary>
        private static System.Collections.ArrayList s_srsNames;

        private System.Collections.ArrayList m_servers;
        private string m_srsName;
        private bool m_supported;
        private bool m_referencedFromBB;

        /// <summary>
        /// Private, so entries come only from GetSrs. Registering in Table here is what keeps each
        /// name in the table once. A new entry starts as supported with no servers.
        /// </summary>
        SrsTrackedErrors (string srsName)
        {
            m_servers = new System.Collections.ArrayList ();
            m_supported = true;
            m_srsName = srsName;
            Table.Add (this);
        }


        static System.Collections.ArrayList Table
        {
            get
            {
                if (null == s_srsNames)
                {
                    s_srsNames = new System.Collections.ArrayList ();
                }
                return s_srsNames;
            }
        }

        /// <summary>
        /// Comparison is exact and case-sensitive, so the same server written with different case
        /// or an extra trailing slash is stored twice.
        /// </summary>
        private void AddServer (string capabilitiesURL)
        {
            foreach (string s in m_servers)
            {
                if (s.Equals (capabilitiesURL))
                    return;
            }

            m_servers.Add (capabilitiesURL);
        }

        internal string SrsName 
        {
            get
            {
                return m_srsName;
            }
            set
            {
                m_srsName = value;
            }
        }

        internal bool Supported 
        {
            get 
            {
                return m_supported;
            }
            set
            {
                m_supported = value;
            }
        }

        internal bool ReferencedFromBoundingBox
        {
            get 
            {
                return m_referencedFromBB;
            }
            set
            {
                m_referencedFromBB = value;
            }
        }

        /// <summary>
        /// Linear search with case-sensitive string equality. When nothing matches, the constructor
        /// both creates and registers the entry, so the result is always an entry that is in Table.
        /// </summary>
        internal static SrsTrackedErrors GetSrs (string srsName)
        {
            foreach (SrsTrackedErrors e in Table)
            {
                if (e.m_srsName.Equals (srsName))
                    return e;
            }

            return new SrsTrackedErrors (srsName);
        }

        /// <summary>
        /// Marks the name unsupported and records the reporting server. The bounding-box flag is
        /// only ever raised here, never lowered: one call with true keeps ReferencedFromBoundingBox
        /// true whatever later calls pass.
        /// </summary>
        internal static void AddUnsupportedSrs (string srsName, string capabilitiesURL, bool referenceFromBoundingBox)
        {
            SrsTrackedErrors entry = GetSrs (srsName);
            entry.m_supported = false;

            if (referenceFromBoundingBox)
                entry.m_referencedFromBB = true;

            entry.AddServer (capabilitiesURL);
        }

        /// <summary>
        /// Returns the live table, not a copy, so later additions appear in it and any change the
        /// caller makes affects every user.
        /// </summary>
        internal static System.Collections.ArrayList GetAllSrsEntries ()
        {
            return Table;
        }

        internal System.Collections.ArrayList GetAllServers ()
        {
            return m_servers;
        }
    }

    /// <summary>
    /// One failed reprojection of a single point from SourceCS to TargetCS, for the server at Url.
    /// </summary>
    class ReprojectError
    {
        internal string Url;
        internal string SourceCS;
        internal string TargetCS;

        internal double X;
        internal double Y;

        /// <summary>
        /// Exact field-by-field equality, used by ServerTrackedErrors to drop duplicates. Doubles
        /// are compared with ==, so points that differ only in the last bit count as distinct, and
        /// a NaN coordinate never matches, not even a copy of itself. Url, SourceCS and TargetCS
        /// must be non-null for the comparison to run.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            ReprojectError other = obj as ReprojectError;
            if (other == null)
                return false;

            return (X == other.X && Y == other.Y && Url.Equals(other.Url) && SourceCS.Equals(other.SourceCS) && TargetCS.Equals(other.TargetCS));
        }
    }

    /// <summary>
    /// Holds the three coordinate pairs of one round trip between SourceCS and TargetCS for the
    /// server at Url. Equality compares all nine fields exactly, under the same double and null
    /// rules as ReprojectError.
    /// </summary>
    class RoundTripError
    {
        internal string Url;
        internal string SourceCS;
        internal string TargetCS;

        internal double InitialX;
        internal double InitialY;
        internal double IntermediateX;
        internal double IntermediateY;
        internal double FinalX;
        internal double FinalY;

        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            RoundTripError other = obj as RoundTripError;
            if (other == null)
                return false;

            return (InitialX == other.InitialX && InitialY == other.InitialY && IntermediateX == other.IntermediateX && IntermediateY == other.IntermediateY && FinalX == other.FinalX && FinalY == other.FinalY && Url.Equals(other.Url) && SourceCS.Equals(other.SourceCS) && TargetCS.Equals(other.TargetCS));
        }
    }

    class ServerTrackedErrors
    {
        /// <summary>
        /// Per-server registry keyed by capabilities URL. Like the SRS table it is created lazily
        /// and never cleared.
        /// </summary>
        static System.Collections.ArrayList s_servers;

        private System.Collections.ArrayList m_srsNames;
        private System.Collections.ArrayList m_roundTripErrors;
        private System.Collections.ArrayList m_reprojectErrors;

        private string m_capabilitiesUrl;

        /// <summary>
        /// Builds the record with this server's URL, then discards it if an equal record is already
        /// in the list. Each distinct combination of point and coordinate systems is therefore kept
        /// once.
        /// </summary>
        void _addReprojectError(string sourceCS, string targetCS, double x, double y)
        {
            ReprojectError entry = new ReprojectError();
            entry.Url = m_capabilitiesUrl;
            entry.SourceCS = sourceCS;
            entry.TargetCS = targetCS;
            entry.X = x;
            entry.Y = y;

            foreach (ReprojectError e in m_reprojectErrors)
            {
                if (entry.Equals(e))
                    return;
            }

            m_reprojectErrors.Add(entry);
        }

        /// <summary>
        /// Same add-if-absent pattern as _addReprojectError, matching on all six coordinates and
        /// both coordinate systems.
        /// </summary>
        void _addRoundTripError(string sourceCoordinateSystem, string targetCoordinateSystem, double initialX, double initialY, double intermediateX, double intermediateY, double finalX, double finalY)
        {
            RoundTripError entry = new RoundTripError();
            entry.Url = m_capabilitiesUrl;
            entry.SourceCS = sourceCoordinateSystem;
            entry.TargetCS = targetCoordinateSystem;
            entry.InitialX = initialX;
            entry.InitialY = initialY;
            entry.IntermediateX = intermediateX;
            entry.IntermediateY = intermediateY;
            entry.FinalX = finalX;
            entry.FinalY = finalY;

            foreach (RoundTripError e in m_roundTripErrors)
            {
                if (entry.Equals(e))
                    return;
            }

            m_roundTripErrors.Add(entry);
        }

        ServerTrackedErrors(string capabilitiesUrl)
        {
            m_srsNames = new System.Collections.ArrayList();
            m_roundTripErrors = new System.Collections.ArrayList();
            m_reprojectErrors = new System.Collections.ArrayList();

            m_capabilitiesUrl = capabilitiesUrl;

            Table.Add(this);
        }


        static System.Collections.ArrayList Table
        {
            get
            {
                if (null == s_servers)
                {
                    s_servers = new System.Collections.ArrayList();
                }
                return s_servers;
            }
        }


        /// <summary>
        /// Returns the entry whose URL matches exactly, or creates and registers a new one, so
        /// callers never get null.
        /// </summary>
        static ServerTrackedErrors GetServer(string capabilitiesURL)
        {

            foreach (ServerTrackedErrors e in Table)
            {
                if (e.m_capabilitiesUrl.Equals(capabilitiesURL))
                    return e;
            }

            return new ServerTrackedErrors(capabilitiesURL);
        }

        /// <summary>
        /// The setter changes the lookup key in place. GetServer then finds the entry only under
        /// the new URL, while records already stored keep the old URL in their Url field.
        /// </summary>
        internal string CapabilitiesUrl 
        {
            get
            {
                return m_capabilitiesUrl;
            }
            set
            {
                m_capabilitiesUrl = value;
            }
        }


        /// <summary>
        /// Adds the name to this server's list unless it is already there. Unlike
        /// SrsTrackedErrors.AddUnsupportedSrs, it keeps no bounding-box flag and does not touch the
        /// per-SRS table.
        /// </summary>
        internal static void AddUnsupportedSrs (string srsName, string capabilitiesURL)
        {
            ServerTrackedErrors server = GetServer (capabilitiesURL);
            foreach (string s in server.m_srsNames)
            {
                if (s.Equals (srsName))
                    return;
            }

            server.m_srsNames.Add (srsName);
        }

        internal static void AddReprojectError (string url, string sourceCS, string targetCS, double x, double y)
        {
            GetServer (url)._addReprojectError (sourceCS, targetCS, x, y);
        }

        internal static void AddRoundTripError(string capabilitiesURL, string sourceCoordinateSystem, string targetCoordinateSystem, double initialX, double initialY, double intermediateX, double intermediateY, double finalX, double finalY)
        {
            GetServer(capabilitiesURL)._addRoundTripError(sourceCoordinateSystem, targetCoordinateSystem, initialX, initialY, intermediateX, intermediateY, finalX, finalY);
        }

        internal System.Collections.ArrayList GetAllSrsEntries ()
        {
            return m_srsNames;
        }

        internal System.Collections.ArrayList GetReprojectErrors ()
        {
            return m_reprojectErrors;
        }

        internal System.Collections.ArrayList GetRoundTripErrors ()
        {
            return m_roundTripErrors;
        }

        /// <summary>
        /// Live list of every server entry, not a copy.
        /// </summary>
        internal static System.Collections.ArrayList GetAllServers ()
        {
            return Table;
        }
    }

    partial class ProxyInfo
    {
        internal bool NeedsAuthentication;

        private string m_proxy;
        private string m_userName;
        private string m_domain;
        private string m_password;

        internal string Proxy
        {
            get
            {
                return m_proxy;
            }
            set
            {
                m_proxy = value;
            }
        }

        internal string UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                m_userName = value;
            }
        }

        internal string Domain
        {
            get
            {
                return m_domain;
            }
            set
            {
                m_domain = value;
            }
        }

        internal string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
            }
        }

        /// <summary>
        /// The proxy the licensing client was set up with. The licensing client here refuses every request, so
        /// there is none.
        /// </summary>
        static ProxyInfo GetPIfromLicenseServer()
        {
            return null;
        }

        /// <summary>
        /// Together these flags make GetPI a sequence: the first call goes to
        /// GetPIfromLicenseServer and later calls go to LoginManager. s_returnedRMProxyInfo records
        /// whether any of those calls has produced a login yet. Neither flag is ever reset.
        /// </summary>
        static bool s_fromLicenseServer = false;
        static bool s_returnedRMProxyInfo = false;

        /// <summary>
        /// The first call in the process returns whatever GetPIfromLicenseServer gives, which is
        /// null; only later calls reach LoginManager. The argument passed there is true until a
        /// login has been returned once, and false afterwards.
        /// </summary>
        internal static ProxyInfo GetPI()
        {
            if (!s_fromLicenseServer)
            {
                s_fromLicenseServer = true;

                return GetPIfromLicenseServer();
            }

            ProxyInfo pi = new ProxyInfo();
            LoginManager.Login login = LoginManager.Instance.GetProxyLoginFromRasterManager(!s_returnedRMProxyInfo);
            if (null == login)
                return null;

            s_returnedRMProxyInfo = true;

            pi.NeedsAuthentication = true;
            pi.UserName = login.UserName;
            pi.Password = login.Password;

            // The user name is split at its first backslash: DOM\abc gives Domain DOM and UserName
            // abc, and A\B\C gives Domain A and UserName B\C. Without a backslash, Domain stays
            // null.
            int i = login.UserName.IndexOf('\\');
            if (i >= 0)
            {
                pi.UserName = login.UserName.Substring(i + 1);
                pi.Domain = login.UserName.Substring(0, i);
            }

            return pi;
        }
    }
}
