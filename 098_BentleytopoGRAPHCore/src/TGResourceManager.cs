using System;
using System.Resources;
using System.Reflection;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// ResourceManager Class - This class is implemented as a singleton.
    /// </summary>
    internal class TGResourceManager
    {
        //
        // ResourceManager Private members
        //
        private static TGResourceManager m_instance = null;
        /// <summary>
        /// Resources are looked up in the assembly running this code, under the root name given to
        /// the constructor.
        /// </summary>
        private System.Resources.ResourceManager m_resourceManager;

        internal TGResourceManager(string resxRootName)
        {
            m_resourceManager = new System.Resources.ResourceManager(resxRootName,Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Created lazily on first use without a lock, so concurrent first calls may each build an
        /// instance; only the last one assigned is kept.
        /// </summary>
        internal static TGResourceManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new TGResourceManager("TG.MicroStation.Core.Resources");
                }
                return m_instance;
            }
        }

        /// <summary>Gets the specified string value for the specified resource name.</summary>
        /// <param name="key">The key nameof the value to get.</param>
        /// <returns>The localized string value.</returns>
        internal string GetString(String key)
        {
            // Returns null when the key is not found, so callers should expect a missing string.
            return m_resourceManager.GetString(key);
        }
    }
}
