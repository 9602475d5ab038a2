using System;
using System.Collections.Generic;
using System.IO;
using Bentley.ExtensionDiscovery;

namespace Bentley.Internal.MicroStation.ECIntegration
{
    public class MicroStationSearchProvider : SearchProvider
    {
        public override IList<ExtensionDescriptor> FindExtensions(string category, string compatibility)
        {
            if (category != CATEGORY || compatibility != CATEGORY_VERSION)
                return null;

            string extensionAssemblies = Bentley.Internal.MicroStation.Environment.ExpandVariable(VAR_EXTENSIONASSEMBLIES);
            if (String.IsNullOrEmpty(extensionAssemblies))
                return null;

            List<ExtensionDescriptor> descriptors = new List<ExtensionDescriptor>();
            // For example, "a.dll;C:\x\b.dll" splits into two entries. A trailing ';' adds an
            // empty entry, which Path.Combine turns into the extensions folder path itself.
            string[] extensions = extensionAssemblies.Split(';');

            // The env DLL directory needs to be appended to any relative path. Add assemblies list entries as env-relative paths.
            string microStationPath  = Bentley.Internal.MicroStation.Environment.ExpandVariable(VAR_MSDIR);
            // For example, MSDIR "C:\MS" gives "C:\MS\Assemblies\ECFramework\extensions", so the
            // entry "a.dll" resolves to "C:\MS\Assemblies\ECFramework\extensions\a.dll".
            string extensionsLocation = Path.Combine(microStationPath, "Assemblies\\ECFramework\\extensions");

            for (int i = 0; i < extensions.Length; i++)
            {
                string assemblyPath;
                // Rooted entries are used unchanged; every other entry is combined with the
                // extensions folder.
                if (Path.IsPathRooted(extensions[i]))
                {
                    assemblyPath = extensions[i];
                }
                else
                {
                    assemblyPath = Path.Combine(extensionsLocation, extensions[i]);
                }
                string filename = Path.GetFileName(assemblyPath);
                // Each descriptor carries the requested category and compatibility, null for two
                // fields, an empty Guid, and the resolved path.
                descriptors.Add(new ExtensionDescriptor(category, null, compatibility, null, Guid.Empty, assemblyPath));               
            }

            if (descriptors.Count <= 0)
                return null;

            return descriptors;
        }

        [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "mdlVersion_getProductVersionString",
		CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern string mdlVersion_getProductVersionString();


        #region Internal Members
        const string VAR_EXTENSIONASSEMBLIES = "EC_EXTENSION_ASSEMBLIES";
        const string VAR_MSDIR = "MSDIR";
        const string CATEGORY = "ECFramework";
        const string CATEGORY_VERSION = "08.11.00.00";
        const string COMPATIBILITY = "08.11.00.00";
        #endregion Internal Members
    }   //MicroStationSearchProvider
}
