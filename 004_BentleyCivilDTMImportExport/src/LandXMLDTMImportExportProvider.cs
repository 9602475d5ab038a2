/*
 * Handles LandXML terrain files: it finds surfaces by scanning the XML, imports one named surface
 * through the LandXml library singleton, and exports a DTM with project metadata. Initialize
 * parses a file once and caches the surface descriptions and linear unit under the file's name and
 * creation time. IsFileSupported, GetDTMNames and GetFileUnits all read from that cache. For
 * export, GetExportProperties or SetExportPropertyDefaults must create m_settings before ExportDTM
 * for the project name, description and version to be written; otherwise those go out as empty
 * strings. Feature names and the import feature callback are pushed into the LandXml library's
 * static FeatureNames state and cleared after each export or import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.Civil.DTM;
using Bentley.Civil.UI.Controls;
using Bentley.Civil.LandXml;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

namespace Bentley.Civil.DTM.ImportExport
{
    using LandXml = Bentley.Civil.LandXml.LandXml;

    internal class LandXMLDTMImportExportProvider : DTMImportExportProvider
    {
        /// <summary>
        /// These names are the EC class and property names. The property names are also the keys
        /// used to read values back from m_settings in SetExportPropertyDefaults and ExportDTM, so
        /// renaming one means changing both uses.
        /// </summary>
        private const string CLASS_LandXMLExport = "CLASS_LandXMLExport";
        private const string PROP_LandXMLExport_ProjectName = "PROP_LandXMLExport_ProjectName";
        private const string PROP_LandXMLExport_ProjectDescription = "PROP_LandXMLExport_ProjectDescription";
        private const string PROP_LandXMLExport_Version = "PROP_LandXMLExport_Version";

        /// <summary>
        /// Each LightweightProperty stores one of these values as its property data.
        /// GetStringDelegate and SetStringDelegate cast it back to pick which LandXMLSettings field
        /// to read or write.
        /// </summary>
        private enum PropertyIndex
        {
            ProjectName = 1,
            ProjectDescription = 2,
            ProjectVersion = 3
        }

        /// <summary>
        /// Holds the values behind the EC instance made in GetExportProperties. All three start as
        /// empty strings, so a value that is never set is exported as empty.
        /// </summary>
        private class LandXMLSettings
        {
            public LandXMLSettings()
            {
            }

            private string m_projectName = String.Empty;
            private string m_projectDescription = String.Empty;
            private string m_versionNumber = String.Empty;

            public string ProjectName
            {
                get { return m_projectName; }
                set { m_projectName = value; }
            }

            public string ProjectDescription
            {
                get { return m_projectDescription; }
                set { m_projectDescription = value; }
            }

            public string ProjectVersion
            {
                get { return m_versionNumber; }
                set { m_versionNumber = value; }
            }
        }

        /// <summary>
        /// Carries the data state chosen by Initialize: SourceData when the surface had a
        /// Definition with surfType "TIN", and Unknown otherwise.
        /// </summary>
        internal class LandXMLDTMImportExportDescription : DTMImportExportDescription
        {
            private DTMImportExportDescription.DTMDataState m_dataState = DTMImportExportDescription.DTMDataState.SourceData;

            public LandXMLDTMImportExportDescription(string name, string fileName, DTMImportExportProvider provider, DTMDataState dataState)
                : base(name, fileName, provider)
            {
                m_dataState = dataState;
            }

            public override DTMImportExportDescription.DTMDataState DataState
            {
                get { return m_dataState; }
            }
        }

        /// <summary>
        /// The linearUnit attribute of the Imperial or Metric element in the most recently scanned
        /// file. It is reset to empty on every full rescan, so a file with no Units element gives
        /// FileUnits.Unknown.
        /// </summary>
        private String m_subUnit = String.Empty;
        
        /// <summary>
        /// Together with m_filename and m_fileTime, this forms the parse cache. Initialize reuses
        /// it when both the name and the creation time match.
        /// </summary>
        private List<DTMImportExportDescription> m_descriptions;
        private String m_filename;
        private DateTime m_fileTime;
        /// <summary>
        /// Stays null until GetExportProperties or SetExportPropertyDefaults runs; ExportDTM reads
        /// it only when it is non-null.
        /// </summary>
        private IECInstance m_settings;

        /// <summary>
        /// Native code calls back through this delegate, so the delegate must stay referenced until
        /// releaseFeatureNameCallbackFunction runs. FeatureCallback holds it until then.
        /// </summary>
        // bcivilDTMLandXml.3.0.dll entry points: the LandXML library is managed code (Bentley.Civil.LandXml.Unmanaged.FeatureNames).
        internal static void setFeatureNameCallbackFunction(DTMImportExportFeatureDelegate featureDelegate) { Bentley.Civil.LandXml.Unmanaged.FeatureNames.SetFeatureNameCallbackFunction(featureDelegate); }

        /// <summary>
        /// Pairs with setFeatureNameCallbackFunction; ImportDTM calls it in a finally block so the
        /// callback never outlives one import.
        /// </summary>
        internal static void releaseFeatureNameCallbackFunction() { Bentley.Civil.LandXml.Unmanaged.FeatureNames.ReleaseFeatureNameCallbackFunction(); }

        /// <summary>
        /// Empties the library's feature name list. SetExportFeatureNames calls it before adding
        /// names, and ExportDTM calls it after each export.
        /// </summary>
        internal static void clearFeatureNamesFunction() { Bentley.Civil.LandXml.Unmanaged.FeatureNames.ClearFeatureNames(); }

        /// <summary>
        /// Adds one feature id with its name and definition to the list the LandXML export reads.
        /// </summary>
        internal static void addFeatureNameFunction(long featureID, [MarshalAs(UnmanagedType.LPWStr)] string featureName, [MarshalAs(UnmanagedType.LPWStr)] string featureDefinition) { Bentley.Civil.LandXml.Unmanaged.FeatureNames.AddFeatureName(featureID, featureName, featureDefinition); }

        /// <summary>
        /// Constructor: Initialize LandXML import with default filters
        /// </summary>
        public LandXMLDTMImportExportProvider()
            : base("LandXML", "LandXML", "*.xml")
        {
        }

        /// <summary>
        /// Is this file supported by LandXMLDTMImportExportProvider
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool IsFileSupported(string filename)
        {
            // The base check runs first, so Initialize parses only files that pass it.
            if (!base.IsFileSupported(filename))
                return false;
            // Parsing succeeds only when the file yields at least one Surface, so an XML file
            // without surfaces is rejected.
            if (!Initialize(filename))
                return false;

            return true;
        }

        /// <summary>
        /// Return the file units of the passed file
        /// </summary>
        /// <param name="fileName">File to get units for</param>
        /// <returns>The units, or FileUnits.Unknown \ valid file units</returns>
        public override FileUnits GetFileUnits(string fileName)
        {
            // The fileName argument is not read; the result comes from m_subUnit as the last
            // Initialize left it. The match ignores case, so "USSurveyFoot" becomes "ussurveyfoot"
            // and maps to SurveyFeet, matching what GetXMLText writes on export.
            switch ((m_subUnit ?? String.Empty).ToLower())
            {
                case "centimeter":
                    return FileUnits.Centimeters;
                case "foot":
                    return FileUnits.Feet;
                case "inch":
                    return FileUnits.Inches;
                case "kilometer":
                    return FileUnits.Kilometers;
                case "meter":
                    return FileUnits.Meters;
                case "mile":
                    return FileUnits.Miles;
                case "millimeter":
                    return FileUnits.Millimeters;
                case "ussurveyfoot":
                    return FileUnits.SurveyFeet;
                default:
                    return FileUnits.Unknown;
            }
        }

        /// <summary>
        /// Returns the Import Valid units and descriptions for this particular file type (LandXML)
        /// </summary>
        /// <param name="fileName">Filename to check</param>
        /// <returns>Structure containing valid units and descriptions</returns>
        public override ValidUnitsForImport GetValidFileUnits(string fileName)
        {
            FileUnits units = GetFileUnits(fileName);

            // A recognised unit gives a one-entry list, so the file's own unit is the only choice
            // offered. An unknown unit falls back to the base list.
            if (units != FileUnits.Unknown)
            {
                FileUnits[] unitsArr = { units };
                String[] descriptionArr = { GetUnitDescription(units) };

                return new ValidUnitsForImport(unitsArr, descriptionArr);
            }

            return base.GetValidFileUnits(fileName);
        }

        /// <summary>
        /// Reads the file to cache data
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool Initialize(string filename)
        {
            // This is a cache hit when the name and creation time both match: the earlier result
            // is reused without rereading the file. A different name, or a changed creation time,
            // falls through to a full rescan.
            if (m_filename == filename)
            {
                if (!File.Exists(filename))
                    return false;
                if (m_fileTime == File.GetCreationTime(filename))
                    return (m_descriptions.Count != 0);
            }
            // The cache is reset before the existence check, so a missing file leaves an empty
            // description list and an empty unit.
            m_fileTime = File.GetCreationTime(filename);
            m_filename = filename;
            m_descriptions = new List<DTMImportExportDescription>();
            m_subUnit = String.Empty;

            if (!File.Exists(filename))
                return false;

            // XmlReader is forward-only, so these flags record which section the reader is inside.
            // The Units and Surfaces sections are handled separately.
            bool bInUnitsElement = false;
            bool bInSurfacesElement = false;
            bool bHasTinSurface = false;
            // Read contents of file
            using (XmlReader xmlReader = XmlReader.Create(filename))
            {
                // Keeps the name from a Surface start element until its end element, when the
                // description is added.
                String surfaceName = "";
                while (xmlReader.Read())
                {
                    // parent element of the XML
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Inside Units, the linearUnit attribute of the Imperial or Metric
                            // element is taken. If both appear, the later one wins.
                            if (bInUnitsElement)
                            {
                                if (xmlReader.Name == "Imperial")
                                    m_subUnit = xmlReader.GetAttribute("linearUnit");
                                else if (xmlReader.Name == "Metric")
                                    m_subUnit = xmlReader.GetAttribute("linearUnit");
                            }
                            else if (bInSurfacesElement)
                            {
                                if (xmlReader.Name == "Surface")
                                {
                                    // Resetting here stops a TIN Definition in one surface from
                                    // marking the next surface as TIN.
                                    bHasTinSurface = false;

                                    surfaceName = xmlReader.GetAttribute("name");
                                }
                                else if (xmlReader.Name == "Definition")
                                {
                                    String surfaceType = xmlReader.GetAttribute("surfType");
                                    // Only the exact value "TIN" counts; any other surfType leaves
                                    // the surface in the Unknown data state.
                                    if (surfaceType == "TIN")
                                        bHasTinSurface = true;
                                }
                            }
                            else if (xmlReader.Name == "Units")
                            {
                                bInUnitsElement = true;
                            }
                            else if (xmlReader.Name == "Surfaces")
                            {
                                bInSurfacesElement = true;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // For example, Surfaces containing Surface "A" with a Definition of
                            // surfType "TIN", then Surface "B" with a Definition of surfType
                            // "grid", each closed by an end tag, yields A as SourceData and B as
                            // Unknown.
                            if (bInSurfacesElement)
                            {
                                if (xmlReader.Name == "Surfaces")
                                    bInSurfacesElement = false;
                                else if (xmlReader.Name == "Surface")
                                    m_descriptions.Add(new LandXMLDTMImportExportDescription(surfaceName, filename, this, bHasTinSurface ? DTMImportExportDescription.DTMDataState.SourceData : DTMImportExportDescription.DTMDataState.Unknown));
                            }
                            else if (bInUnitsElement && xmlReader.Name == "Units")
                                bInUnitsElement = false;
                            break;
                    }
                }
            }
            // Succeeds only when at least one Surface end element was seen.
            return (m_descriptions.Count != 0);
        }

        /// <summary>
        /// Imports the requested description and returns a DTM
        /// </summary>
        /// <param name="description">The Description of the DTM who's geometry needs to be imported</param>
        /// <returns>DTM instance read from XML file.</returns>
        public override Bentley.Civil.DTM.DTM ImportDTM(DTMImportExportDescription description)
        {

            LandXml landXml = LandXml.GetInstance();

            // The callback is registered with the library only when one was set through
            // SetFeatureCallback.
            if (this.FeatureCallback != null)
            {
                setFeatureNameCallbackFunction(this.FeatureCallback);
            }

            DTM[] dtms;
            try
            {
                // Only the description's name is requested, and the first DTM returned is used. An
                // empty or null result makes this method return null.
                dtms = landXml.ImportNamedSurfaces(description.Filename, new string[] { description.Name });
            }
            finally
            {
                // The callback is cleared after use, even if the import throws, so a later import
                // runs without it unless it is set again.
                if (this.FeatureCallback != null)
                {
                    releaseFeatureNameCallbackFunction();
                    SetFeatureCallback(null);
                }
            }

            if (dtms != null && dtms.Length > 0)
                return dtms[0];

            return null;
        }

        /// <summary>
        /// Returns whether the provider CanImport DTM files
        /// </summary>
        public override bool CanImport
        {
            get { return true; }
        }

        /// <summary>
        /// Returns whether the provider CanExport DTM files
        /// </summary>
        public override bool CanExport
        {
            get { return true; }
        }

        /// <summary>
        /// Each call builds a new schema and class with three string properties that share one
        /// string type. Their getter and setter route to LandXMLSettings fields through
        /// PropertyIndex. The new instance wraps a fresh LandXMLSettings, so values set on an
        /// earlier instance are dropped. The fileName argument is not used.
        /// </summary>
        public override ECObjects.Instance.IECInstance GetExportProperties(string fileName)
        {
            IECSchema schema = new ECSchema("Bentley_Civil_LandXMLExport", 1, 0, "bcx");
            LightweightClass lightClass = new LightweightClass(CLASS_LandXMLExport);

            LightweightProperty lwProp;
            IsNullDelegate isNull = new IsNullDelegate(NullDelegateHandler);
            LightweightStringType.ValueDelegate getter = new LightweightStringType.ValueDelegate(GetStringDelegate);
            LightweightStringType.SetDelegate setter = new LightweightStringType.SetDelegate(SetStringDelegate);

            // A single string type serves all three properties, so the delegates rely on the
            // property data rather than the type to tell them apart.
            LightweightStringType strType = new LightweightStringType(getter, setter);
            
            // String Property 1
            lwProp = new LightweightProperty(PROP_LandXMLExport_ProjectName, strType, PropertyIndex.ProjectName);
            lwProp.DisplayLabel = "ProjectName";
            lightClass.Add(lwProp);

            lwProp = new LightweightProperty(PROP_LandXMLExport_ProjectDescription, strType, PropertyIndex.ProjectDescription);
            lwProp.DisplayLabel = "ProjectDescription";
            lightClass.Add(lwProp);

            lwProp = new LightweightProperty(PROP_LandXMLExport_Version, strType, PropertyIndex.ProjectVersion);
            lwProp.DisplayLabel = "Version";
            lightClass.Add(lwProp);

            schema.AddClass(lightClass);

            // Storing the instance here is what lets ExportDTM read the values a caller later
            // edits on the returned object.
            m_settings = lightClass.CreateInstance(new LandXMLSettings());

            return m_settings;
        }

        public override void SetExportPropertyDefaults(bool useQAToolsDefaults)
        {
            // With false, nothing changes, and any existing settings and their values are kept.
            if (useQAToolsDefaults)
            {
                // Make sure we've created settings so we can set the properties
                if (m_settings == null)
                    m_settings = GetExportProperties(String.Empty);

                // Assigning through the indexer goes through SetStringDelegate into the
                // LandXMLSettings fields.
                m_settings[PROP_LandXMLExport_ProjectName].StringValue = "QATools Export Test";
                m_settings[PROP_LandXMLExport_ProjectDescription].StringValue = "QATools LandXML Export Test";
                m_settings[PROP_LandXMLExport_Version].StringValue = "1.0";
                
            }
        }

        private LWIsNullReturnValue NullDelegateHandler(Object instanceData, Object propertyData, Int32 arrayIndex, IECPropertyValue propVal)
        {
            return LWIsNullReturnValue.No;
        }

        private String GetStringDelegate(Object instanceData, Object propertyData, Int32 arrayIndex, IECPropertyValue propVal)
        {
            LandXMLSettings data = instanceData as LandXMLSettings;
            if (data != null)
            {
                // The property data is the PropertyIndex given when the property was created. A
                // value outside the three cases, or instance data that is not LandXMLSettings,
                // yields an empty string.
                switch ((PropertyIndex)propertyData)
                {
                    case PropertyIndex.ProjectName:
                        return data.ProjectName;
                    case PropertyIndex.ProjectDescription:
                        return data.ProjectDescription;
                    case PropertyIndex.ProjectVersion:
                        return data.ProjectVersion;
                }
            }
            return String.Empty;
        }

        private void SetStringDelegate(Object instanceData, Object propertyData, Int32 arrayIndex, IECPropertyValue propVal, String value)
        {
            // Instance data that is not LandXMLSettings is ignored, and the value is dropped.
            LandXMLSettings data = instanceData as LandXMLSettings;
            if (null != data)
            {
                switch ((PropertyIndex)propertyData)
                {
                    case PropertyIndex.ProjectName:
                        data.ProjectName = value;
                        break;
                    case PropertyIndex.ProjectDescription:
                        data.ProjectDescription = value;
                        break;
                    case PropertyIndex.ProjectVersion:
                        data.ProjectVersion = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Export a provided DTM to LandXML
        /// </summary>
        /// <param name="exportedDtm">DTM for output</param>
        /// <param name="fileName">File to write</param>
        /// <param name="surfaceName">Name of 'Definition' node</param>
        /// <param name="isMetric">Units to export (LandXML doesn't natively support the Bentley units system, so we can only pick Metric or 'Imperial')</param>
        /// <param name="fileUnits">File-level units</param>
        public override void ExportDTM(DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits)
        {
            // The unit is converted to LandXML text, for example Feet becomes "foot" and Unknown
            // becomes an empty string. It is passed on separately from the isMetric flag.
            string projectUnits = GetXMLText(fileUnits);
            string projectName = string.Empty;
            string description = string.Empty;
            string version = string.Empty;
            
            // Populate the export properties
            if (m_settings != null)
            {
                IECPropertyValue propValue = m_settings.GetPropertyValue(PROP_LandXMLExport_ProjectName);
                if (propValue != null && !String.IsNullOrEmpty(propValue.StringValue))
                    projectName = propValue.StringValue;

                propValue = m_settings.GetPropertyValue(PROP_LandXMLExport_ProjectDescription);
                if (propValue != null && !String.IsNullOrEmpty(propValue.StringValue))
                    description = propValue.StringValue;

                propValue = m_settings.GetPropertyValue(PROP_LandXMLExport_Version);
                if (propValue != null && !String.IsNullOrEmpty(propValue.StringValue))
                    version = propValue.StringValue;
            }

            LandXml landXml = LandXml.GetInstance();
            try
            {
                // Any feature names queued by SetExportFeatureNames are used by this call and then
                // cleared in the finally block.
                landXml.ExportDTM(exportedDtm, surfaceName, fileName, projectName, description, version, isMetric, projectUnits);
            }
            finally
            {
                // Feature names set through SetExportFeatureNames are cleared after each export,
                // even a failed one, so they apply to one export only.
                clearFeatureNamesFunction();
            }
        }

        /// <summary>
        /// Convert from the ImportExportFileUnits enum to a string that Landxml expects
        /// </summary>
        /// <param name="fileUnits">Enum to convert</param>
        /// <returns>String representing the passed in value in the string format</returns>
        private string GetXMLText(FileUnits fileUnits)
        {
            // Unknown and any value not listed both give an empty string.
            switch (fileUnits)
            {
                case FileUnits.Centimeters:
                    return "centimeter";
                case FileUnits.Feet:
                    return "foot";
                case FileUnits.Inches:
                    return "inch";
                case FileUnits.Kilometers:
                    return "kilometer";
                case FileUnits.Meters:
                    return "meter";
                case FileUnits.Miles:
                    return "mile";
                case FileUnits.Millimeters:
                    return "millimeter";
                case FileUnits.SurveyFeet:
                    return "USSurveyFoot";
                case FileUnits.Unknown:
                    return "";
            }
            return "";
        }

        public override bool CanProvideFeatureCallback
        {
            get { return true; }
        }

        public override bool CanApplyPointFiltering
        {
            get { return false; }
        }

        public override System.Collections.Generic.IEnumerable<DTMImportExportDescription> GetDTMNames(string filename)
        {
            // Returns the cached list object itself, the same one Initialize fills, or null when
            // the file fails either check.
            if (!base.IsFileSupported(filename))
                return null;
            if (!Initialize(filename))
                return null;

            return m_descriptions;
        }

        public override bool ExportSupportsFeatureNames
        {
            get { return true; }
        }

        /// <summary>
        /// Sets the names and defintion list for features based on the DTM feature ids
        /// </summary>
        /// <param name="featureInfo"></param>
        public override void SetExportFeatureNames(IEnumerable<DTMExportFeatureInfo> featureInfo)
        {
            // A null argument leaves the previously queued names in place. An empty sequence
            // clears them all, and any other sequence replaces them completely.
            if (featureInfo != null)
            {
                clearFeatureNamesFunction();
                foreach (DTMExportFeatureInfo info in featureInfo)
                {
                    addFeatureNameFunction(info.DTMFeatureID, info.FeatureName, info.FeatureDefinition);
                }
            }

        }
    }
}
