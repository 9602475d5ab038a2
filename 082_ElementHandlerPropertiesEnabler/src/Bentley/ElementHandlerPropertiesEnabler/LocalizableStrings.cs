/*
 * Loads and caches a ResourceManager over the "LocalizableStrings" resources of the assembly that
 * holds this class, then looks keys up in it. When no non-empty text is found, the key itself is
 * returned.
 */
using System.Text;
using System.Resources;
using System.Reflection;

namespace Bentley.ElementHandlerPropertiesEnabler
{
    public class LocalizableStrings
    {
        public static ResourceManager s_resourceManager = null;

        public static ResourceManager GetResourceManager()
        {
            if (null == s_resourceManager)
            {
                Assembly executingAssembly = Assembly.GetAssembly(typeof(LocalizableStrings));
                s_resourceManager = new ResourceManager("LocalizableStrings", executingAssembly);
            }
            return s_resourceManager;
        }

        public static string Get(string key)
        {
            return Get(GetResourceManager(), key);
        }

        /// <summary>
        /// Missing and empty values both fall back to the key. With no manager, or when GetString
        /// returns null or "", key "Save" comes back as "Save". Only a null key yields null.
        /// </summary>
        public static string Get(ResourceManager resMgr, string key)
        {
            if (null == key)
            {
                return null;
            }

            string value = null;
            if (null != resMgr)
            {
                value = resMgr.GetString(key);
            }
            if (null != value && value.Length > 0)
            {
                return value;
            }
            return key;
        }
    }
}
