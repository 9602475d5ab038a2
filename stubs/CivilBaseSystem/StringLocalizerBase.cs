// Stand-in for the civil base system: reads a part's localized strings from its embedded string table.
using System.Reflection;

namespace Bentley.Civil.BCSystem.ResourceManager
{
    public class StringLocalizerBase
    {
        private readonly System.Resources.ResourceManager m_resources;

        public StringLocalizerBase (string resourceRoot, Assembly assembly)
        {
            m_resources = new System.Resources.ResourceManager (resourceRoot, assembly);
        }

        /// <summary>The string of that key; the key itself when the table has none.</summary>
        public string GetLocalizedString (string key)
        {
            return m_resources.GetString (key) ?? key;
        }
    }
}
