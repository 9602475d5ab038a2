/*
 * Looks up localized strings by key in this assembly's embedded resource table through one shared
 * ResourceManager, and returns marked text instead of null when a key has no entry.
 */
using System.Dynamic;
using System.Globalization;
using System.Reflection;
using System.Resources;

#pragma warning disable 612, 618

namespace Bentley.DGNECPlugin
    {
    public sealed class Resources
        {
        private const string resourceName = "Bentley.DGNECPlugin.Common.Properties.Resources";
        private static ResourceManager s_resourceManager = new ResourceManager (resourceName, Assembly.GetExecutingAssembly ());

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private Resources ()
            {
            }

        public static ResourceManager ResourceManager
            {
            get
                {
                return s_resourceManager;
                }
            }

        public static string GetLocalizedString (string key)
            {
            if (string.IsNullOrEmpty (key))
                {
                return string.Empty;
                }

            string localizedString = string.Empty;
            localizedString = ResourceManager.GetString (key);
            if (null == localizedString)
                {
                // A key with no entry yields the key wrapped in visible markers, so "Title"
                // becomes "XX-<Title>-XX" rather than null.
                return string.Format (CultureInfo.CurrentCulture, "XX-<{0}>-XX", key);
                }

            return localizedString;
            }
        }
    }
