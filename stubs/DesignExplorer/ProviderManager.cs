// Stand-in for the design-explorer framework: the providers a design-explorer dialog shows, in the order added.
using System.Collections.Generic;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public class ProviderManager
    {
        private readonly List<IProvider> m_providers = new List<IProvider> ();

        public void AddProvider (IProvider provider)
        {
            if (!m_providers.Contains (provider))
                m_providers.Add (provider);
        }

        public int GetProviderCount ()
        {
            return m_providers.Count;
        }

        public IProvider GetProvider (int index)
        {
            return m_providers[index];
        }
    }
}
