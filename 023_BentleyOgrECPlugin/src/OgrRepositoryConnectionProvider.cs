using System;

using Bentley.EC.Persistence;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Repository;

using Bentley.OgrCommon;
using Bentley.OgrSession;

namespace Bentley.OgrECPlugin
    {
    /// <summary>
    /// Opens and closes the connections to OGR files: each open connection holds one OgrSession on
    /// the file the repository names, kept in the session registry.
    /// </summary>
    [ECExtension]
    public class OgrRepositoryConnectionProvider : RepositoryConnectionProvider
        {
        public static OgrSessionRegistry OGRSessionRegistry = OgrSessionRegistry.Instance;

        //==========================================================================================
        public override string ECPluginId
            {
            get { return Constants.PLUGINID; }
            }
        //==========================================================================================
        public override void Open (RepositoryConnection connection, IExtendedParameters extendedParameters)
            {
            OgrSession.OgrSession ogrSession = new OgrSession.OgrSession (connection, extendedParameters);
            OGRSessionRegistry.Register (ogrSession);
            }
        //==========================================================================================
        public override void Close (RepositoryConnection connection, IExtendedParameters extendedParameters)
            {
            OgrSession.OgrSession ogrSession = OGRSessionRegistry.GetSession (connection);
            if (null == ogrSession)
                {
                throw new Exception (LocalizedStrings.OgrSessionIsNotRegistered);
                }
            OGRSessionRegistry.Unregister (ogrSession);
            ogrSession.Dispose ();
            }
        }
    }
