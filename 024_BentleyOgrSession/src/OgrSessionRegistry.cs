/*
 * Keeps one lazily created registry, derived from SessionRegistry; its private constructor means
 * Instance is the only way to reach it, and it starts with an empty connection dictionary.
 */
using System.Collections.Generic;
using Bentley.ECSystem.Repository;
using Bentley.Platform;

namespace Bentley.OgrSession
    {
    public class OgrSessionRegistry : SessionRegistry
        {
        static private OgrSessionRegistry _instance;
        private OgrSessionRegistry ( )
            {
            m_openConnections = new  Dictionary<RepositoryConnection, RepositoryConnection> ( );
            }

        static public OgrSessionRegistry Instance
            {
            get
                {
                // Built on the first read of Instance; every later read returns that same object.
                if (_instance == null)
                    {
                    _instance = new OgrSessionRegistry ();
                    }

                return _instance;
                }
            }
        }
    }
