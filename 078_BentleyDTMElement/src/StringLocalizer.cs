using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Bentley.DTM.Element
{
    /// <summary>
    /// Helper class to assist with the use of localized strings 
    /// </summary>
    public class StringLocalizer
    {
        #region Members 

        ResourceManager _resourceManager;
        CultureInfo _cultureInfo;

        #endregion

        #region Singleton interface    

        private static StringLocalizer m_stringLocalizer;
        /// <summary>
        /// Singleton instance
        /// </summary>
        public static StringLocalizer Instance
        {
            get
            {
                // Lazy creation on first access; there is no lock, so two threads arriving
                // together could each construct one.
                if (m_stringLocalizer == null)
                    m_stringLocalizer = new StringLocalizer();
                return m_stringLocalizer;
            }
        }

        /// <summary>
        /// Opened once per process; the resource set and the culture fixed here serve every later
        /// lookup.
        /// </summary>
        private StringLocalizer()
        {
            _resourceManager =
                new ResourceManager("LocalizableStrings", Assembly.GetExecutingAssembly());
            // The culture is captured when the singleton is first created, so later changes to the
            // UI culture are not picked up.
            _cultureInfo =
                new CultureInfo(CultureInfo.CurrentUICulture.Name);
        }

        #endregion

        /// <summary>
        /// Get a localized string using the resourceID
        /// </summary>
        /// <param name="resourceID">The resourceID in the application's resx resource file</param>
        public string GetLocalizedString(string resourceID)
        {
            string result = null;
            if (_resourceManager != null && _cultureInfo != null)
            {
                result = _resourceManager.GetString(resourceID, _cultureInfo);
            }

            // A missing resource yields a visible marker instead of null, e.g. "Title" becomes "<-
            // Title ->".
            if (result == null)
            {
                result = "<- " + resourceID + " ->";
            }

            return result;
        }
    }
}
