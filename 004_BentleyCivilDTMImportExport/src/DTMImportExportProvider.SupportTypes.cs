using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Bentley.Civil.BCSystem;
using Bentley.Geometry;
using System.Runtime.InteropServices;
using Bentley.Civil.DTM;

namespace Bentley.Civil.DTM.ImportExport
{
    // NOTE: This file contains the definitions of imported classes for the Import/Export class and the
    // Loader class

    /// <summary>
    /// Custom attribute for DTM Import/Export providers.
    /// </summary>
    /// <remarks>
    /// By default, the name assigned to the provider class will be used in the DTM Wizard drop-down list for providers.
    /// It's recommended that you do not change the Name property unless you have a good reason for doing so.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class DTMImportExportProviderAttribute : CivilPlugInAttribute
    {
        /// <summary>
        /// AllowMultiple is false and Inherited is false, so each provider class must carry its own
        /// attribute to be found. Looking it up never meets more than one instance.
        /// </summary>
        bool m_canImport;
        bool m_canExport;
        String m_name;
        String m_description;
        String m_fileFilter;

        /// <summary>
        /// Can the provider import DTM files
        /// </summary>
        public bool CanImport 
        { 
            get { return m_canImport; } 
            set { m_canImport = value; }
        }

        /// <summary>
        /// Can the provider export DTM files
        /// </summary>
        public bool CanExport 
        {
            get { return m_canExport; }
            set { m_canExport = value; }
        }

        /// <summary>
        /// User defined description text
        /// </summary>
        public String Description 
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// User defined name
        /// </summary>
        public String Name 
        { 
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// File filters for Import/Export dialogs _ex "*csv;*txt"
        /// </summary>
        public String FileFilter 
        { 
            get { return m_fileFilter; }
            set { m_fileFilter = value; }
        }
    }

    /// <summary>
    /// An internal class that is used to find all dlls that use the PlugInAttribute and 
    /// encapsulates all the assemblies that contain Import / Export classes
    /// </summary>
    internal class DTMImportExportProviderLoader : PlugInLoader
    {
        /// <summary>
        /// Load a type from an assembly
        /// </summary>
        /// <param name="assemblyName"></param>
        /// <param name="attributeType"></param>
        /// <param name="throwOnNotFound"></param>
        /// <returns></returns>
        private Type[] LoadTypesFromAssembly(string assemblyName, Type attributeType, bool throwOnNotFound)
        {
            // Returns null when the assembly cannot be loaded or its types cannot all be read. The
            // whole assembly is then skipped.
            if (assemblyName == null)
            {
                throw new ArgumentNullException("assemblyName");
            }

            if (attributeType == null)
            {
                throw new ArgumentNullException("attributeType");
            }

            Assembly assembly = System.Reflection.Assembly.LoadFile(assemblyName);

            if (assembly == null)
                return null;

            List<Type> matchingTypes = null;

            try
            {
                matchingTypes = new List<Type>();
                // GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
                // load, and no type from it is kept.
                foreach (Type type in assembly.GetTypes())
                {
                    // The search matches only classes marked with the given attribute.
                    Attribute attribute = Attribute.GetCustomAttribute(type, attributeType);
                    if (attribute != null)
                    {
                        matchingTypes.Add(type);
                    }
                }
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (ReflectionTypeLoadException)
            {
                return null;
            }

            return matchingTypes.ToArray();
        }


        /// <summary>
        /// Locate and load all DTM Import/Export providers based on data in the assembly
        /// </summary>
        /// <returns></returns>
        private Type[] LoadTypesFromAssemblies(String fileMask, Type attributeType)
        {
            // Types from every searched assembly are concatenated in search order. Duplicates are
            // not removed.
            if (fileMask == null)
            {
                throw new ArgumentNullException("fileMask");
            }
            String dll_directory = Assembly.GetExecutingAssembly().CodeBase;

            dll_directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (dll_directory == null)
                return null;

            // Entries are split on ';', and any entry that is not an existing directory is
            // skipped.
            String[] dll_dirs = dll_directory.Split(";".ToCharArray());

            List<Type> matchingTypes = new List<Type>();

            for (Int32 i = 0; i < dll_dirs.Length; i++)
            {
                String dir = dll_dirs[i];

                if (!Directory.Exists(dir))
                    continue;

                foreach (String strPath in Directory.GetFiles(dir, fileMask))
                {
                    String strName = Path.GetFileNameWithoutExtension(strPath);

                    // A null result from one assembly is skipped and does not stop the search.
                    Type[] bcivilTypes = this.LoadTypesFromAssembly(strPath, attributeType, false); // called from LocatePlugInsInAssemblies
                    if (bcivilTypes != null)
                    {
                        for (Int32 j = 0; j < bcivilTypes.Length; j++)
                        {
                            matchingTypes.Add(bcivilTypes[j]);
                        }
                    }
                }
            }
            return matchingTypes.ToArray();
        }

        /// <summary>
        /// Expand any embedded variables where needed (NOT used in this implementation)
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        protected override string ExpandEmbeddedVariables(string inString)
        {
            // Returns an empty string for any input.
            return "";
        }

        /// <summary>
        /// Find all DTM Import/Export classes
        /// </summary>
        /// <param name="plugInAttribute"></param>
        /// <returns></returns>
        protected override Type[] LocatePlugInsInAssemblies(Type plugInAttribute)
        {
            // Every DLL in the searched directories is examined for the attribute.
            return this.LoadTypesFromAssemblies("*.dll", plugInAttribute);
        }
    }

    /// <summary>
    /// A class used to manage interfacing with all of the lower functionality and reading the contents 
    /// of the "DTM Providers" directory and exposing those as functional objects
    /// </summary>
    public class DTMImportExportManager
    {
        /// <summary>
        /// Hash of name to providers
        /// </summary>
        Dictionary<String, DTMImportExportProvider> m_providers;

        /// <summary>
        /// Retrieves the providers dictionary
        /// </summary>
        /// <returns></returns>
        public Dictionary<String, DTMImportExportProvider> GetProviders()
        {
            // Loading is deferred to the first request.
            if (m_providers == null)
                LoadProviders();
            return m_providers;
        }

        private static DTMImportExportManager s_instance;

        /// <summary>
        /// Collection of all known DTM Import/Export providers (Singleton - need only one?)
        /// </summary>
        public static DTMImportExportManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DTMImportExportManager();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// The constructor is internal, so outside this assembly the manager is reached only
        /// through Instance.
        /// </summary>
        internal DTMImportExportManager()
        {
        }

        /// <summary>
        /// Find all providers that derive from DTMImportExportProvider and are marked with the 
        /// appropriate DTMImportExportProviderAttribute target class
        /// </summary>
        private void LoadProviders()
        {
            // The dictionary is assigned before any RegisterProvider call. RegisterProvider calls
            // GetProviders, which would otherwise call LoadProviders again.
            m_providers = new Dictionary<String, DTMImportExportProvider>();

            PlugInManager plugInManager = null;

            try
            {
                // If the plug-in manager has not been set up, Instance throws
                // InvalidOperationException. The handler then initializes it with this loader and
                // fetches it again.
                plugInManager = PlugInManager.Instance;
            }
            catch (InvalidOperationException)
            {
                // Create the singleton instantiation of the PlugInManager
                PlugInManager.Initialize(new DTMImportExportProviderLoader());
                plugInManager = PlugInManager.Instance;
            }

            // Instantiate all Import/Export providers
            plugInManager.InstantiatePlugIns(typeof(DTMImportExportProviderAttribute));

            // Built-in providers are registered after plug-in instantiation. A provider whose name
            // is already present is not replaced.
            RegisterProvider(new XYZDTMImportExportProvider());
            RegisterProvider(new LidarDTMImportExportProvider());
            RegisterProvider(new InRoadsDTMImportExportProvider());
            RegisterProvider(new GeopakTinImportExportProvider());
            RegisterProvider(new GeopakDatImportExportProvider());
            RegisterProvider(new LandXMLDTMImportExportProvider());
        }

        /// <summary>
        /// Register a new DTM Import/Export provider (don't need to wait for loader)
        /// </summary>
        /// <param name="provider"></param>
        public void RegisterProvider(DTMImportExportProvider provider)
        {
            Dictionary<String, DTMImportExportProvider> providers = this.GetProviders();
            // The first provider registered under a name wins, and later ones with the same name
            // are ignored. A null Name makes the dictionary throw ArgumentNullException.
            if (!providers.ContainsKey(provider.Name))
            {
                providers.Add(provider.Name, provider);
            }
        }

        /// <summary>
        /// Remove a provider from the registered DTM Import/Export Providers
        /// </summary>
        /// <param name="name">Name of the provider to remove</param>
        public void UnRegisterProvider(String name)
        {
            Dictionary<String, DTMImportExportProvider> providers = this.GetProviders();

            // An unknown name is ignored.
            if (providers.ContainsKey(name))
                providers.Remove(name);
        }

        /// <summary>
        /// Does the provider exist within the provider list?
        /// </summary>
        /// <param name="name">Name of provider to locate</param>
        /// <returns></returns>
        public Boolean ProviderExists(String name)
        {
            Dictionary<String, DTMImportExportProvider> providers = this.GetProviders();

            return providers.ContainsKey(name);
        }

        /// <summary>
        /// Given a file name, get a collection of names that are contained in the file that 
        /// can be used to create a DTM
        /// </summary>
        /// <param name="filename">FileName (including path) of file to inspect</param>
        /// <returns></returns>
        public IEnumerable<DTMImportExportDescription> GetSurfaceNames(String filename)
        {
            List<DTMImportExportDescription> list = new List<DTMImportExportDescription>();

            // Returns null for a missing file. It returns an empty list when no provider
            // recognizes the file.
            if (File.Exists(filename))
            {
                foreach (KeyValuePair<String, DTMImportExportProvider> kvp in Instance.GetProviders())
                {
                    // Each supporting provider contributes its names, so one file can yield names
                    // from several providers. For LandXML, the GetDTMNames call reuses the parse
                    // done by IsFileSupported.
                    if (kvp.Value.IsFileSupported(filename))
                    {
                        IEnumerable<DTMImportExportDescription> collection = kvp.Value.GetDTMNames(filename);
                        if (collection != null)
                            list.AddRange(collection);
                    }
                }

                return list;
            }

            return null;
        }

        /// <summary>
        /// Return a formatted string that represents the filters available for use in OpenFileDialog
        /// </summary>
        /// <returns></returns>
        public String GetFileDialogFilterString(Boolean forImport, String allTypesText)
        {
            String strReturn = null;
            String allTypesString = null;
            foreach (KeyValuePair<string, DTMImportExportProvider> providerPair in this.GetProviders())
            {
                DTMImportExportProvider provider = providerPair.Value;
                if (forImport && !provider.CanImport)
                    continue;
                if (!forImport && !provider.CanExport)
                    continue;

                // Entries are comma-separated pairs of filter and label. For example, providers
                // "*.xml" described as "LandXML" and "*.tin" described as "TIN" give
                // "*.xml,LandXML (*.xml),*.tin,TIN (*.tin)".
                if (strReturn == null)
                {
                    strReturn = provider.FileFilter + "," + provider.Description + " (" + provider.FileFilter + ")";
                }
                else
                {
                    strReturn = strReturn + "," + provider.FileFilter + "," + provider.Description + " (" + provider.FileFilter + ")";
                }

                // Collects every filter joined by ';', for example "*.xml;*.tin".
                if (allTypesString == null)
                    allTypesString = provider.FileFilter;
                else
                    allTypesString = allTypesString + ";" + provider.FileFilter;
            }

            // The combined entry goes first. With allTypesText "All" the example becomes
            // "*.xml;*.tin,All,*.xml,LandXML (*.xml),*.tin,TIN (*.tin)". The result is null when
            // no provider matches; with no allTypesText, no combined entry is added.
            if (allTypesString != null && allTypesText != null)
            {
                if (strReturn == null)
                    strReturn = allTypesString + "," + allTypesText;
                else
                    strReturn = allTypesString + "," + allTypesText + "," + strReturn;
            }

            return strReturn;
        }

        /// <summary>
        /// Gets a list of potential DTM names that exist within a file
        /// </summary>
        /// <param name="dtmname">the name to changed</param>
        /// <param name="dtmfilename">the file to access</param>
        /// <returns>List of DTM names</returns>
        public IEnumerable<DTMImportExportDescription> SetSurfaceNames(String dtmname, String dtmfilename)
        {
            List<DTMImportExportDescription> list = new List<DTMImportExportDescription>();

            foreach (KeyValuePair<String, DTMImportExportProvider> kvp in Instance.GetProviders())
            {
                // Only providers that accept this file for export and can export are asked.
                if (kvp.Value.IsFileSupportedForExport(dtmfilename) && kvp.Value.CanExport)
                {
                    IEnumerable<DTMImportExportDescription> collection = kvp.Value.SetDTMNames(dtmfilename, dtmname);
                    if (collection != null)
                    {
                        list.AddRange(collection);
                        // Stops at the first provider that returns names, so the result never
                        // mixes providers. Returns null if none does.
                        return list;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a list of potential DTM names that exist within a file REGARDLESS of if the proper file exists
        /// for this particular provider
        /// </summary>
        /// <param name="dtmname">name of the DTM (would be XML hierarchy in LandXML)</param>
        /// <param name="dtmfilename">name of the disk name to write to</param>
        /// <returns></returns>
        public IEnumerable<DTMImportExportDescription> SetAllSurfaceNames(String dtmname, String dtmfilename)
        {
            
            List<DTMImportExportDescription> list = new List<DTMImportExportDescription>();

            foreach (KeyValuePair<String, DTMImportExportProvider> kvp in Instance.GetProviders())
            {
                // Every exporting provider is asked, whether or not it accepts the file name.
                if (kvp.Value.CanExport)
                {
                    IEnumerable<DTMImportExportDescription> collection = kvp.Value.SetDTMNames(dtmfilename, dtmname);
                    if (collection != null)
                    {
                        list.AddRange(collection);
                    }
                }
            }

            // Returns null rather than an empty list when no provider produced any names.
            if (list.Count > 0)
                return list;

            return null;
        }

    }

    /// <summary>
    /// Common functionality of triangulation settings
    /// </summary>
    public class DTMImportExportTriangulationSettings
    {
        /// <summary>
        /// Default construtor (tolerances and edge option)
        /// </summary>
        public DTMImportExportTriangulationSettings()
        {
        }

        /// <summary>
        /// Constructor with initialized settings passed in
        /// </summary>
        /// <param name="pointTolerance">New point tolerance</param>
        /// <param name="lineTolerance">New line tolerance</param>
        /// <param name="edgeOption">New edge option</param>
        public DTMImportExportTriangulationSettings(double pointTolerance, double lineTolerance, DTMEdgeOption edgeOption, double maxSideLength)
        {
            // All four values are taken as given, with no range check.
            m_pointTolerance = pointTolerance;
            m_lineTolerance = lineTolerance;
            m_edgeOption = edgeOption;
            m_maxSideLength = maxSideLength;
        }

        /// <summary>
        /// The parameterless constructor keeps these defaults: 0.0001 for both tolerances,
        /// UseAt2dProximity and a maximum side length of 100.0.
        /// </summary>
        private double m_pointTolerance = 0.0001; // Default point tolerance
        private double m_lineTolerance = 0.0001;  // Default line tolerance
        private DTMEdgeOption m_edgeOption = DTMEdgeOption.UseAt2dProximity; // Default edge option
        private double m_maxSideLength = 100.0;

        
        /// <summary>
        /// Tolerance for point triangulation
        /// </summary>
        public double PointTolerance
        {
            get { return m_pointTolerance; }
            set { m_pointTolerance = value; }
        }

        /// <summary>
        /// Tolerance for 2d proximity triangulation
        /// </summary>
        public double LineTolerance
        {
            get { return m_lineTolerance; }
            set { m_lineTolerance = value; }
        }

        /// <summary>
        /// Edge option for triangulation
        /// </summary>
        public DTMEdgeOption EdgeOption
        {
            get { return m_edgeOption; }
            set { m_edgeOption = value; }
        }

        /// <summary>
        /// Maximum TIN triangle length
        /// </summary>
        public double MaxSideLength
        {
            get { return m_maxSideLength; }
            set { m_maxSideLength = value; }
        }
    }

    internal class Constants
    {
        public const String LOCALIZABLE_STRINGS_RESOURCES_ROOT = "Bentley.Civil.DTM.ImportExport.LocalizableStrings";

        public Constants()
        {
        }
    }

    /// <summary>
    /// This class will return localized versions of constant strings, for use in the Import/Export UI controls
    /// </summary>
    internal class StringLocalizer : Bentley.Civil.BCSystem.ResourceManager.StringLocalizerBase
    {
        //the singleton instance of this class
        private static StringLocalizer s_instance;

        /// <summary>
        /// Initialize the object with the resource string file
        /// </summary>
        private StringLocalizer() : base(Constants.LOCALIZABLE_STRINGS_RESOURCES_ROOT, System.Reflection.Assembly.GetExecutingAssembly())
        {
        }

        /// <summary>
        ///  singleton instance
        /// </summary>
        public static StringLocalizer Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new StringLocalizer();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Get the resource string with the wildcards replaced by parameters
        /// Assumes wildcards are in the format "#n" for n = 1,2, etc.  There can be more parameters to replace than resource strings.
        /// </summary>
        /// <param name="resourceString">Contents of the resource string.  base it wildcards</param>
        /// <param name="parameters">parameters to fill in for wildcards</param>
        /// <returns>String as defined by the resource.  Wildcards are replaced by the indexed parameter. If the only parameter passed is a number, the specific LocalizableParameter.TXT will be used for the parameter</returns>
        internal String GetLocalizedString(String resourceString, String[] parameters)
        {
            String retVal = Instance.GetLocalizedString(resourceString);
            // Replaces "#1" with parameters[0], "#2" with parameters[1], and so on. For example,
            // "#1 of #2" with {"3", "5"} gives "3 of 5". A parameter whose placeholder is absent
            // changes nothing.
            for (int i = 0; i < parameters.Length; i++)
            {
                retVal = retVal.Replace("#" + (i + 1).ToString(), parameters[i]);
            }
            return retVal;
        }
    }

    /// <summary>
    /// General delegate used when inspecting the contents of file features
    /// </summary>
    /// <param name="featureId">Geometry ID of the feature</param>
    /// <param name="featureDefinitionName">Definition name of the feature</param>
    /// <param name="featureName">Name of the feature</param>
    /// <param name="description">Description of the feature</param>
    /// <param name="featureType">Feature 'type' (breakline, point, etc.)</param>
    /// <param name="points">Points associated with the feature (type of line string / point)</param>
    /// <param name="numberOfPoints">Points in the feature</param>
    public delegate void DTMImportExportFeatureDelegate(Int64 featureId, [MarshalAs(UnmanagedType.LPWStr)]String featureDefinitionName, [MarshalAs(UnmanagedType.LPWStr)]String featureName,
                                                        [MarshalAs(UnmanagedType.LPWStr)]String description, Int32 featureType, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=6)] DPoint3d[] points, Int32 numberOfPoints);

    /// <summary>
    /// Definition for feature name data (used when exporting portions of a DTM that have names associated with their features)
    /// </summary>
    public struct DTMExportFeatureInfo
    {
        /// <summary>
        /// Id of the feature within the DTM
        /// </summary>
        public Int64 DTMFeatureID;
        /// <summary>
        /// Name to assign to this feature
        /// </summary>
        public String FeatureName;
        /// <summary>
        /// Feature definition
        /// </summary>
        public String FeatureDefinition;
    }
   
    /// <summary>
    /// Interface that must be provided when instantiating a new DTM Import/Export class
    /// </summary>
    public interface IDTMTextFileFilter
    {
        /// <summary>
        /// Import the DTM into a new DTM object
        /// </summary>
        /// <returns>New DTM containing data from the file</returns>
        /// <remarks>Upon use of this DTM, the calling method must call Dispose() on the passed in DTM</remarks>
        DTM DoImport();

        /// <summary>
        /// Hide the UI associated with this import
        /// </summary>
        void MinimizeWindow();

        /// <summary>
        /// Redisplay the UI associated with this import
        /// </summary>
        void RestoreWindow();

        /// <summary>
        /// Used to determine are we using interactive or automated import process
        /// 
        /// This hides specific types of UI controls and enables logging for automated processing
        /// </summary>
        String WizardSettingsFileName { get; set; }

        /// <summary>
        /// Name of DTM
        /// </summary>
        String GeometryName { get; set; }

        /// <summary>
        /// Perform station / offset -> x,y translation
        /// </summary>
        Boolean UsesStationOffset { get;}

    }

    /// <summary>
    /// General 'units' enum
    /// </summary>
    public enum FileUnits
    {
        /// <summary>
        /// Unknown \ unset value
        /// </summary>
        Unknown,
        /// <summary>
        /// Millimeters
        /// </summary>
        Millimeters, // 1
        /// <summary>
        /// Centimeters
        /// </summary>
        Centimeters, // 2
        /// <summary>
        /// Meters
        /// </summary>
        Meters, // 3
        /// <summary>
        /// Kilometers
        /// </summary>
        Kilometers, // 4
        /// <summary>
        /// US Inches
        /// </summary>
        Inches, // 5
        /// <summary>
        /// Us Feet
        /// </summary>
        Feet, // 6
        /// <summary>
        /// Us Survey Feet
        /// </summary>
        SurveyFeet, // 7
        /// <summary>
        /// US Miles
        /// </summary>
        Miles // 8
    };

}
