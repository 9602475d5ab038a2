/*
 * Reads localised strings from the assembly's LocalizableStrings resources, creating the resource
 * manager on first use. When a lookup yields null or an empty string, it returns the key itself.
 */
using System.Text;
using System.Resources;
using System.Reflection;

namespace Bentley.Properties.APProperties
{
    /// <summary>
    /// Optimised string handling for localisable strings
    /// </summary>
    class LocalizableStrings
        {
        // Resource manager:
        public static ResourceManager s_resourceManager = null;
        public static ResourceManager GetResourceManager ()
            {
            if (null == s_resourceManager)
                {
                Assembly assembly = Assembly.GetAssembly (typeof (LocalizableStrings));
                s_resourceManager = new ResourceManager ("LocalizableStrings", assembly);
                }

            return s_resourceManager;
            }

        public static string Get (string s)
            {
            return Get (GetResourceManager (), s);
            }

        public static string Get (ResourceManager s, string t)
            {
            // A null key returns null without touching the resource manager.
            if (null == t) return null;
            string u = null;

            if (null != s) u = s.GetString (t);

            if (null != u && u.Length > 0) return u;

            // For example, Get("Scale") with no matching resource returns "Scale".
            return t;
            }
        }
}
