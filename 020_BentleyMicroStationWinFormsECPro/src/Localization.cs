/*
 * Looks up display strings in this assembly's LocalizableStrings resources. The ResourceManager is
 * created on the first request and reused afterwards.
 */
using System.Text;
using System.Resources;
using System.Reflection;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// Common code for dealing with localized strings
    /// </summary>
    internal class Localization
        {
        private Localization()
            {
            }

        private static string GetLocalizedString(ResourceManager resourceManager, string key)
            {
            string str;

            // A missing key yields a visible marker instead of null, so callers can always format
            // the result; for example, key Foo gives XX-Foo-XX.
            if (null == (str = resourceManager.GetString(key)))
                return string.Format("XX-{0}-XX", key);

            return str;
            }

        // Fetches localized strings
        private static ResourceManager s_stringResourceManager = null;

        internal static string GetLocalizedString(string key)
            {
            if (null == s_stringResourceManager)
                {
                Assembly assembly = Assembly.GetAssembly(typeof(Localization));
                s_stringResourceManager = new ResourceManager("LocalizableStrings", assembly);
                }

            return GetLocalizedString(s_stringResourceManager, key);
            }
        }
    }
