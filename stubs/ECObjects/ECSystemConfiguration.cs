// Stand-in for the EC object framework: its configuration, read from the XML file the variable ECFRAMEWORK_CONFIG
// names (an empty configuration when it names none).
using System.IO;
using System.Xml;

namespace Bentley.ECSystem
{
    public static class Configuration
    {
        private static XmlElement s_root;

        public static XmlElement ConfigurationRoot
        {
            get
            {
                if (null == s_root)
                {
                    XmlDocument document = new XmlDocument ();
                    string path = System.Environment.GetEnvironmentVariable ("ECFRAMEWORK_CONFIG");
                    if (!string.IsNullOrEmpty (path) && File.Exists (path))
                        document.Load (path);
                    else
                        document.LoadXml ("<ECFrameworkConfiguration />");
                    s_root = document.DocumentElement;
                }
                return s_root;
            }
        }
    }
}
