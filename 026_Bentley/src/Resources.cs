/*
 * Builds one resource manager over the Bentley.source.Resource resources of the executing assembly
 * and shares it for localized string lookups.
 */
using System.Reflection;
using System.Resources;

namespace Bentley
{
	class Resources
	{        
        private static ResourceManager s_localizedStrings;

        static Resources()
        {
            s_localizedStrings = new ResourceManager("Bentley.source.Resource", Assembly.GetExecutingAssembly());
        }

        public static ResourceManager LocalizedStrings
        {
            get
            {
                return s_localizedStrings;
            }
        }
    }
}
