using System;
using System.Text;
using Bentley.MicroStation;
using System.Resources;

namespace Bentley.TabBasedModels
{
    [AddInAttribute(KeyinTree = "tabbasedmodels.xml.Deflate", MdlTaskID = "TabBasedModels", Password = "YOUR_ADDIN_PASSWORD")]
    internal class TabBasedModels : AddIn
    {
        
        public TabBasedModels(IntPtr mdlDescIn) : base(mdlDescIn)
        {
        }

        /// <summary>
        /// Keeps the single instance and its string resources.
        /// </summary>
        protected override int Run(string[] commandLine)
        {
            s_TabBasedModels = this;
            ResourceManager = new ResourceManager("Bentley.TabBasedModels.TabBasedModels", typeof(TabBasedModels).Assembly);
            return 0;
        }

        // single instance of our AddIn
        private static TabBasedModels s_TabBasedModels;
        public static TabBasedModels Get()
        {
            return s_TabBasedModels;
        }

        // look up a string resource by its tag; missing strings come back as "--<tag>--"
        public static string GetResourceString(string resTag)
        {
            // A null tag yields null rather than a marker.
            if (null == resTag)
                return null;

            string str = null;
            // With no resource manager set, every tag falls through to the marker.
            if (null != ResourceManager)
                str = ResourceManager.GetString(resTag);

            // An empty resource counts as missing, so the caller sees the marker instead of blank
            // text.
            if (null != (str) && 0 < str.Length)
                return str;
            else
                return string.Format("--<{0}>--", resTag);

        } // GetResourceString -----------------------------------

        private static System.Resources.ResourceManager ResourceManager
        {
            get;
            set;
        }

    } // TabBasedModels


} // namespace Bentley.TabBasedModels
