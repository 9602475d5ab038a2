/*
 * Provides the MicroStation add-in entry object for the "CIVILEH" task and a lookup for its
 * localized strings. The constructor stores the new object in a static singleton that Instance
 * returns, and Dispose clears it again, so Instance only works between construction and disposal.
 * GetLocalizedString loads its resource table on the first call and reuses it afterwards.
 */
namespace Bentley.Civil
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Diagnostics;
    using Bentley.MicroStation;

    [AddIn (MdlTaskID = "CIVILEH")]
    public class AddIn : MicroStation.AddIn
    {
        /// <summary>
        /// Throws instead of returning null when read before the constructor has run or after
        /// Dispose.
        /// </summary>
        internal static AddIn Instance
        {
            get
            {
                if (null == s_singleton)
                {
                    throw new Exception("Singleton not exist!");
                }

                return s_singleton;
            }
        }
        ///<summary> Referenced by the Cpp code to get lifetime IMatchLifetime object of C# when initializing the AddIn object. </summary>
        private static ResourceManagement.IMatchLifetime GetInstance()
        {return SystemAddIn.Instance;}
        private AddIn(System.IntPtr mdlDescIn) : base (mdlDescIn)
        {s_singleton = this;}
        private void Destroy()
        {s_singleton = null;}
        internal static string GetLocalizedString(string key)
        {
            string localized;
            // The resource manager is created on the first lookup and shared by every later call.
            if (null == s_stringResourceManager)
            {
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                s_stringResourceManager = new ResourceManager("CivilEH.LocalizableStrings", myAssembly);
            }
            
            localized = s_stringResourceManager.GetString(key);
            if (null == localized)
            {
                Debug.WriteLine("Can't find string ", key);
            }
            // A missing key gives a visible placeholder instead of null, so key "Title" gives
            // "XX-Title-XX".
            return (null != localized) ? localized : string.Format("XX-{0}-XX", key);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Destroy();
        }

        ///<summary> Overridden function of IDisposable. </summary>
        public override sealed void Dispose()
        {
            // Dispose(true) runs Destroy, which clears the singleton, so later reads of Instance
            // throw.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private static AddIn s_singleton = null;
        private static ResourceManager s_stringResourceManager = null;
    }
}
