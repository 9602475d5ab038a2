/*
 * Keeps the known servers in a Hashtable keyed by each server's normalized GetCapabilities URL.
 * Lookup, adding and removal all pass the URL through WmsRequestBuilder.GetNormalizedURL first. A
 * static AllServers instance is created on first read and may be replaced, and Clone gives a
 * second set sharing the same Server objects. InitEditorState and CommitEditorState copy each
 * server's favorite flag into its editor copy and back, marking the set changed when a committed
 * flag differs.
 */
using System;
using System.Collections;
using System.ComponentModel;


namespace Bentley.WmsClient
{
    /// <summary>
    /// Class ServerSet.
    /// </summary>
    public class ServerSet
    {

        /// <summary>
        /// Raised by AddServer, Remove and CommitEditorState; it is cleared only by assigning
        /// Changed.
        /// </summary>
        private bool m_changed;
        private string m_path;
        private Hashtable m_servers;

        private Hashtable HTable
        {
            get
            {
                return m_servers;
            }
        }
        static private ServerSet s_allServers;

        internal ServerSet()
        {

            m_servers = new Hashtable();
        }
        private ServerSet(ServerSet source)
        {
            // Hashtable.Clone copies only the table, so both sets hold the same Server instances;
            // m_changed starts false in the copy.
            m_servers = (source.m_servers.Clone() as Hashtable);
            m_path = source.m_path;
        }
        internal bool Changed
        {
            get
            {
                return m_changed;
            }
            set
            {
                m_changed = value;
            }
        }
        internal Server FindFirstMatchingServer(string serverSpecifier)
        {
            foreach (var value in m_servers.Values)
            {
                Server s = value as Server;
                // Both title and URL are tested, and the table's enumeration order, not insertion
                // order, decides which match comes first.
                if (s.MatchesSpecifier(serverSpecifier, true,  true))
                {
                    return s;
                }
            }
            return null;
        }

        /// <summary>
        /// Get All Servers as an array of Servers
        /// </summary>
        /// <returns></returns>
        internal Server[] GetAllServersArray(bool sorted)
        {
            Server[] ret;
            
            ICollection collection;
            int idxlist;
            collection = this.Values;
            ret = new Server[collection.Count];
            idxlist = 0;
            foreach (var val in collection)
            {
                ret[idxlist++] = val as Server;
            }
            if (sorted)
            {
                // Sorted through Server.CompareTo, by capabilities URL ignoring case.
                Array.Sort(ret);
            }
            return ret;

        }

        static internal ServerSet AllServers
        {
            get
            {
                // Created empty on first read if nothing was assigned.
                if (s_allServers == null)
                {
                    s_allServers = new ServerSet();
                }
                return s_allServers;
            }
            set
            {
                s_allServers = value;
            }
        }

        internal ServerSet Clone()
        {
            return new ServerSet(this);
        }

        /// <summary>
        /// Control Panel need to set a temporary Editor "Favorite" state inside a map server
        /// hence this is necessary.
        /// </summary>
        internal void CommitEditorState()
        {
            foreach (var svrObj in this.Values)
            {
                Server pserver;
                pserver = svrObj as Server;
                // Only servers whose edited flag differs are written back, so the set is marked
                // changed only for real edits.
                if (pserver.EditorFavorite != pserver.Favorite)
                {
                    pserver.Favorite = pserver.EditorFavorite;
                    this.m_changed = true; // this should take effect next time we add or remove a server
                }
            }
        }
        /// <summary>
        /// Control Panel need to read a temporary Editor "Favorite" state inside a map server
        /// hence this is necessary.
        /// </summary>
        internal void InitEditorState()
        {
            foreach (var svrObj in this.Values)
            {
                Server pserver = svrObj as Server;
                pserver.EditorFavorite = pserver.Favorite;
            }
        }
        internal Server GetServer(string getCapabilities, string getCapabilitiesVersion)
        {
            // Find-or-create; the version is used only when a new server has to be created.
            Server server = FindServer(getCapabilities, getCapabilitiesVersion);
            if (null != server)
            {
                return server;
            }
            return AddServer(getCapabilities, getCapabilitiesVersion);
        }
        internal void Remove(Server server)
        {
            m_changed = true;
            // The key is derived the same way as in AddServer, so the stored entry for this
            // server's URL is the one removed.
            string nkey = WmsRequestBuilder.GetNormalizedURL(server.GetCapabilitiesRequestURL);
            m_servers.Remove(nkey);
        }
        internal Server FindServer(string getCapabilities, string getCapabilitiesVersion)
        {
            getCapabilities = WmsRequestBuilder.GetNormalizedURL(getCapabilities);
            // Lookup is by normalized URL alone; the version argument plays no part.
            object val = m_servers[getCapabilities];
            if (null != val)
            {
                return val as Server;
            }
            return null;
        }
        internal Server AddServer(string getCapabilities, string getCapabilitiesVersion)
        {
            m_changed = true;
            getCapabilities = WmsRequestBuilder.GetNormalizedURL(getCapabilities);
            Server server = new Server(getCapabilities, getCapabilitiesVersion);
            // Hashtable.Add throws if the key already exists, so GetServer is the call to use when
            // a server may already be present.
            m_servers.Add(getCapabilities, server);
            return server;
        }
        internal ICollection Values
        {
            get
            {
                return m_servers.Values;
            }
        }
        internal string Path
        {
            get
            {
                return m_path;
            }
            set
            {
                m_path = value;
            }
        }
    }
}
