using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Xml;
using System.IO;
using Bentley.EC.Persistence;
using Bentley.ECSystem.Repository;
using Bentley.General;

namespace Bentley.ECAttach.Common
{
    /// <summary>
    /// This is a singleton class (only one instance is created).  It provides methods to interact
    /// with a configuration file.
    /// </summary>
    public class ECAttachConfig
    {
        /// <summary>
        /// Creates provider objects from an assembly name and a class name.
        /// </summary>
        public abstract class ProviderFactory
        {
            /// <summary>
            /// Loads the named class from the named assembly and creates an instance using its parameterless constructor.
            /// </summary>
            /// <param name="assemblyName"></param>
            /// <param name="className"></param>
            /// <returns></returns>
            public static object CreateProvider(string assemblyName, string className)
            {
                Type theClass = null;
                object theInstance = null;

                // A null result here means the assembly loaded but has no matching class. A
                // failure to load the assembly throws instead.
                theClass = ECAttachConfig.LoadAssemblyClass(assemblyName, className);
                if (theClass == null)
                {
                    return null;
                }

                // This returns null when the class has no public parameterless constructor, so a
                // null provider has two possible causes.
                theInstance = CreateInstance(theClass);
                return theInstance;
            }
        }
        /// <summary>
        /// This class encapsulates the ServicedFileType information parsed from the AddInFunctionality.config file.
        /// </summary>
        public class ServicedFileType
        {
            private string m_fileOpenDescription;
            private string m_fileOpenFilemask;
            private int m_DgnFileIORegistrationNumber;

            /// <summary>
            /// Construct the ServicedFileType object using the supplied parameters.
            /// </summary>
            /// <param name="fileOpenDescription"></param>
            /// <param name="fileOpenFilemask"></param>
            /// <param name="DgnFileIORegistrationNumber"></param>
            public ServicedFileType(string fileOpenDescription, string fileOpenFilemask, int DgnFileIORegistrationNumber)
            {
                m_fileOpenDescription = fileOpenDescription;
                m_fileOpenFilemask = fileOpenFilemask;
                m_DgnFileIORegistrationNumber = DgnFileIORegistrationNumber;
            }
            public string FileOpenDescription { get { return m_fileOpenDescription; } }
            public string FileOpenFilemask { get { return m_fileOpenFilemask; } }
            public int DgnFileIORegistrationNumber { get { return m_DgnFileIORegistrationNumber; } }
        }
        /// <summary>
        /// RegisteredPlugin provides a means for sharing a configuration.
        /// </summary>
        public class RegisteredPlugin
        {
            private string m_pluginName;
            private string m_assemblyName;
            private string m_persistenceProviderClassName;
            private string m_connectionProviderClassName;
            private List<ServicedFileType> m_servicedTypes;

            /// <summary>
            /// Construct a RegisteredPlugin object from the supplied parameters.  Most useful
            /// when sharing a configuration from one plugin to another.  Other plugins will probably
            /// just derive their configuration from the configuration file.
            /// </summary>
            /// <param name="pluginName"></param>
            /// <param name="assemblyName"></param>
            /// <param name="persistenceProviderClassName"></param>
            /// <param name="connectionProviderClassName"></param>
            /// <param name="servicedTypes"></param>
            public RegisteredPlugin(string pluginName, string assemblyName, string persistenceProviderClassName, string connectionProviderClassName, List<ServicedFileType> servicedTypes)
            {
                m_pluginName = pluginName;
                // A missing assemblyName falls back to the plugin name. The getter below repeats
                // the fallback, so AssemblyName is null only if pluginName is null too.
                m_assemblyName = (assemblyName == null) ? pluginName : assemblyName;
                m_persistenceProviderClassName = persistenceProviderClassName;
                m_connectionProviderClassName = connectionProviderClassName;
                // The caller's list is stored by reference, so later changes to it show through
                // ServicedTypes.
                m_servicedTypes = servicedTypes;
            }
            public string PluginName { get { return m_pluginName; } }
            public string AssemblyName { get { return (m_assemblyName == null) ? this.PluginName : m_assemblyName; } }
            public string PersistenceProviderClassName { get { return m_persistenceProviderClassName; } }
            public string ConnectionProviderClassName { get { return m_connectionProviderClassName; } }
            public List<ServicedFileType> ServicedTypes { get { return m_servicedTypes; } }
        }

        /// <summary>
        /// Built on the first read of Instance and kept for the life of the process.
        /// </summary>
        static private ECAttachConfig s_instance = null;   // This is a singleton class. 
        static private string s_symbologyTemplate = null;
        static private PersistenceService s_privatePersistenceService = null;
        static private RepositoryConnectionService s_privateRepConnService = null;

        private List<RegisteredPlugin> m_registeredPlugins;

        static public string CacheFillSymbologyTemplate { get { return s_symbologyTemplate; } set { s_symbologyTemplate = value; } }

        /// <summary>
        /// This constructor builds a ECAttachConfiguration object by parsing the AddInFunctionality.config file.
        /// </summary>
        internal ECAttachConfig()
        {
            // A missing or malformed config file throws out of this constructor. s_instance then
            // stays null, so the next read of Instance tries again.
            XmlNodeList registeredPlugins = GetRegisteredPluginConfig();

            m_registeredPlugins = new List<RegisteredPlugin>();

            foreach (XmlNode registeredPlugin in registeredPlugins)
            {
                string pluginName = GetAttribute(registeredPlugin, "pluginname");
                // Entries without a pluginname attribute are skipped silently.
                if (pluginName != null)
                {
                    string assemblyName = GetAttribute(registeredPlugin, "assemblyname");
                    string persistenceProvider = GetAttribute(registeredPlugin, "persistenceproviderclassname");
                    string connectionProvider = GetAttribute(registeredPlugin, "connectionproviderclassname");

                    // Only direct children are read. ServicedFileType elements nested deeper are
                    // ignored.
                    XmlNodeList servicedFileTypes = registeredPlugin.SelectNodes("./ServicedFileType");
                    if (servicedFileTypes != null && servicedFileTypes.Count >= 1)
                    {
                        List<ServicedFileType> servicedTypes = new List<ServicedFileType>();

                        foreach (XmlNode servicedFileType in servicedFileTypes)
                        {
                            string fileOpenDescription = GetAttribute(servicedFileType, "description");
                            string fileOpenFilemask = GetAttribute(servicedFileType, "filter");
                            string fileRegID = GetAttribute(servicedFileType, "formatId");

                            // A file type lacking any of the three attributes is dropped rather
                            // than reported.
                            if (fileOpenDescription != null && fileOpenFilemask != null && fileRegID != null)
                            {
                                // try to get a localized name for the filetype.  If it can't be found, use what its already got.
                                string localizedFileOpenDescription = LocalizedStrings.ResourceManager.GetString(fileOpenDescription);
                                if (localizedFileOpenDescription == null)
                                    localizedFileOpenDescription = fileOpenDescription;

                                // A non-numeric or out-of-range formatId throws, which aborts the
                                // whole configuration load, not just this entry. "12" gives 12.
                                servicedTypes.Add(new ServicedFileType(localizedFileOpenDescription, fileOpenFilemask, Int32.Parse(fileRegID)));
                            }
                        }

                        // A plugin with no usable file types is never registered.
                        if (servicedTypes.Count != 0)
                        {
                            m_registeredPlugins.Add(new RegisteredPlugin(pluginName, assemblyName, persistenceProvider, connectionProvider, servicedTypes));
                        }
                    }
                }
            }
        }
        static public ECAttachConfig Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ECAttachConfig();
                }
                return s_instance;
            }
        }
        /// <summary>
        /// A non user-facing PersistenceService is needed for GetPropertyValues actions.  After resolving the AddInFunctionality.config problem (EC Acquire part 2C),
        /// This need can potentially be eliminated.
        /// </summary>
        static public PersistenceService PrivatePersistenceService { get { return s_privatePersistenceService; } set { s_privatePersistenceService = value; } }
        /// <summary>
        /// A non user-facing RepositoryConnectionService is needed for GetPropertyValues actions.  After resolving the AddInFunctionality.config problem (EC Acquire part 2C),
        /// This need can potentially be eliminated.
        /// </summary>
        static public RepositoryConnectionService PrivateRepConnService { get { return s_privateRepConnService; } set { s_privateRepConnService = value; } }
        /// <summary>
        /// This is the live list, not a copy. Changes made by callers affect every user of
        /// Instance.
        /// </summary>
        public List<RegisteredPlugin> RegisteredPlugins { get { return m_registeredPlugins; } }

        static private XmlNodeList GetRegisteredPluginConfig()
        {
            // The config file sits beside this library and takes its path plus ".config". A
            // returned path of "Foo.dll" reads "Foo.dll.config".
            string configFile = FileUtilities.FilePathOfAssembly(System.Reflection.Assembly.GetExecutingAssembly()) + ".config";

            XmlDocument configDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            configDoc.XmlResolver = null;
            configDoc.Load(configFile);
            // "//" matches RegisteredPlugin elements at any depth, in document order.
            XmlNodeList nodes = configDoc.DocumentElement.SelectNodes("//RegisteredPlugin");
            return nodes;
        }
        private string GetAttribute(XmlNode node, string key)
        {
            // XML attribute names are case-sensitive, so "PluginName" would not match
            // "pluginname".
            XmlAttribute attr = node.Attributes[key];
            if (attr == null)
                return null;
            return attr.Value;
        }

        static private Type LoadAssemblyClass(string assemblyName, string className)
        {
            Type theType = null;
            Assembly theAssembly = LoadAssembly(assemblyName);
            if (theAssembly != null)
            {
                // No exception is thrown on a miss, and matching ignores case. className must be
                // namespace-qualified.
                theType = theAssembly.GetType(className, false, true);
            }

            return theType;
        }

        static private Assembly LoadAssembly(string assemblyName)
        {
            Assembly theAssembly;

            // An existing file path is loaded from disk. Anything else is treated as an assembly
            // display name, and Load throws if it cannot be found.
            if (File.Exists(assemblyName))
            {
                theAssembly = Assembly.LoadFrom(assemblyName);
            }
            else
            {
                theAssembly = System.AppDomain.CurrentDomain.Load(assemblyName);
            }

            return theAssembly;
        }

        static private object CreateInstance(Type theType)
        {
            if (theType == null)
            {
                return null;
            }

            // Only public instance constructors are considered.
            ConstructorInfo ci = theType.GetConstructor(Type.EmptyTypes);

            if (ci != null)
            {
                // An exception thrown by the constructor arrives wrapped in a
                // TargetInvocationException.
                return ci.Invoke(new object[] { });
            }

            return null;
        }
    }
}
