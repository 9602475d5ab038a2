/*
 * Hands out one shared localizer for the resource set named in the constructor, created on the
 * first read of Instance.
 */
using System.Reflection;
using Bentley.Civil.BCSystem.ResourceManager;

namespace Bentley.Civil.UI.Controls
    {
    class StringLocalizer:StringLocalizerBase
        {
        private static StringLocalizer s_instance;
        /// <summary>
        /// Private, so Instance is the only source; it passes the resource name and this code's own
        /// assembly.
        /// </summary>
        private StringLocalizer():base("Bentley.Civil.UI.Controls.LocalizableStrings", Assembly.GetExecutingAssembly())
            {
            }

        public static StringLocalizer Instance
            {
            get
                {
                // Later reads reuse the stored object.
                if(null == s_instance)
                    {
                    s_instance = new StringLocalizer();
                    }

                return s_instance;
                }
            }
        }
    }
