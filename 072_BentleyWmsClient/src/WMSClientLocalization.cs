namespace Bentley.WmsClient
{
	using System.Resources;
	using System.Reflection;

	/// <summary>
	/// The WmsClientLocalization class provides a simple interface to get localized strings
	/// from the WmsClientLocalization.resources sattelite assembly. 
	/// </summary>
	/// <!--==========================================================================================--> 
	public class WmsClientLocalization
    {
        // These fields are documented in the caller.
        static private ResourceManager s_resourceManager = null;

        /// <summary>
        /// Gets a localized string.
        /// </summary>
        /// <param name="key">The key for the string to get.</param>
        /// <returns>
        /// An string that is a localized string by that key or a text that indicates the key was not found.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        public static string GetLocalizedString(string key)
        {
			// The manager is created lazily on the first call and then reused; creation is not
			// synchronized between threads.
			string result = null;

            if (null == key)
                return null;

            if (null == s_resourceManager)
            {
                Assembly assembly = Assembly.GetAssembly(typeof(Utilities));
                // The resource base name "WmsClient" must match the embedded resource name or
                // every lookup falls back to the marker text.
                s_resourceManager = new ResourceManager("WmsClient", assembly);
            }
            if (null != s_resourceManager)
                result = s_resourceManager.GetString(key);

            // A missing key yields "XX-<key>-XX" rather than null, so untranslated strings show up
            // visibly in the interface.
            return (null != result) ? result : string.Format("XX-<{0}>-XX", key);
        }
    }
}
