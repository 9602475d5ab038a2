using System;
using System.Runtime.InteropServices;

namespace Bentley.RasterManager
    {
    public partial class PasswordManager
        {
        private int m_supressDialogs = 1;

        /// <summary>Nonzero (the default) lets a protected raster's login dialogs open; zero keeps them shut (batch work).</summary>
        public int SupressDialogs
            {
            get { return m_supressDialogs; }
            set { m_supressDialogs = value; }
            }

        /// <summary>Whether the raster engine lets opening a protected file ask for its password.</summary>
        [DllImport ("ustation.dll")]
        private static extern int RasterOpenCommon_GetEnablePasswordDialog ();
        }
    }
