using System;
using System.Collections.Generic;
using Bentley.Geometry;
using System.IO;
using Bentley.Civil.UI.Controls;
using Bentley.ECObjects.Instance;

namespace Bentley.Civil.DTM.ImportExport
    {
    /// <summary>
    /// Base for one surface file format. A subclass supplies import and export; the base answers
    /// capability questions with conservative defaults and matches file names against the filter.
    /// </summary>
    public abstract class DTMImportExportProvider
        {
        #region Member Variables
        private string m_name;
        private string m_description;
        private string m_fileFilter;
        private string m_providerData = "";
        DTMImportExportFeatureDelegate m_featureCallback;
        #endregion

        #region constructor(s)
        /// <summary>
        /// fileFilter is a ';' separated list of wildcard patterns such as "*.dtm";
        /// IsFileSupportedInternal compares only the extension of each entry.
        /// </summary>
        protected DTMImportExportProvider(string name, string description,string fileFilter)
            {
            m_name = name;
            m_description = description;
            m_fileFilter = fileFilter;
            }
        #endregion

        #region Implementation of Interface

        public string Name
            {
            get
                {
                return m_name;
                }

            }

        public string Description
            {
            get
                {
                return m_description;
                }
            }

        public string FileFilter
            {
            get
                {
                return m_fileFilter;
                }
            }
        #endregion

        /// <summary>
        /// This method must be implemented by concrete implementation of this class.
        /// It is up to the providers to know the details of the file formats.
        /// </summary>
        public virtual bool CanImport
            {
            get
                {
                return false;
                }
            }

        /// <summary>
        /// This method must be implemented by concrete implementation of this class.
        /// It is up to the providers to know the details of the file formats.
        /// </summary>
        public virtual bool CanExport
            {
            get
                {
                return false;
                }
            }


        /// <summary>
        /// Defaults to true; the formats whose providers override it here return false.
        /// </summary>
        public virtual bool CanApplyPointFiltering
            {
            get
                {
                return true;
                }
            }

        public virtual bool ShowMasking
            {
            get
                {
                return false;
                }
            }

        /// <summary>
        /// Free-form string kept for the provider's own use; it starts empty rather than null.
        /// </summary>
        public virtual string ProviderData
            {
            get
                {
                return m_providerData;
                }
            set
                {
                m_providerData = value;
                }
            }

        public virtual bool ExportSupportsFeatureNames
            {
            get
                {
                return false;

                }
            }

        public virtual bool CanProvideFeatureCallback
            {
            get
                {
                return false;

                }
            }

        /// <summary>
        /// Holds whatever SetFeatureCallback stored last, so it stays set across imports unless a
        /// provider clears it.
        /// </summary>
        public virtual DTMImportExportFeatureDelegate FeatureCallback
            {
            get
                {
                return m_featureCallback;
                }
            }

        public virtual void SetFeatureCallback(DTMImportExportFeatureDelegate function)
            {
            m_featureCallback = function;
            }


        /// <summary>
        /// This method is used to ask the provider to set export property default values.
        /// The providers which don't support export/import property don't have to implement this method.
        /// </summary>
        /// <param name="useQAToolsDefaults">if true then QA Tools defaults are set, otherwise file defaults are set </param>
        public virtual void SetExportPropertyDefaults(bool useQAToolsDefaults)
            {
            return;
            }


        /// <summary>
        /// The GUI tool can now automatically open and refresh the internal list of names
        /// associated with a file so it will not be necessary to prompt the user for a file
        /// in many cases.
        /// </summary>
        public virtual bool IsFileNamePromptRequired()
            {
            return true;
            }

        /// <summary>
        /// Returns the units of the file being imported.
        /// By default Unknown is returned since not all file types can have units.
        /// </summary>
        /// <param name="fileName"></param>
        public virtual FileUnits GetFileUnits(string fileName)
            {
            return FileUnits.Unknown;
            }
        /// <summary>
        /// Offers every FileUnits value the base knows, with Unknown first, and ignores the file;
        /// the two arrays are built in step so index i of the text names index i of the units.
        /// </summary>
        public virtual ValidUnitsForImport GetValidFileUnits(string fileName)
            {
            FileUnits[] allUnits = {FileUnits.Unknown, FileUnits.Millimeters,
                FileUnits.Centimeters , FileUnits.Meters, FileUnits.Kilometers, FileUnits.Inches, FileUnits.Feet,
                FileUnits.SurveyFeet, FileUnits.Miles };
            string[] unitText = new string[allUnits.Length];
            for (int i = 0; i < unitText.Length; i++)
                 unitText[i] = GetUnitDescription(allUnits[i]);
            return new ValidUnitsForImport(allUnits, unitText);
            }
        /// <summary>
        /// Returns the enum name as text, not a localized string; values outside the listed cases
        /// fall back to "Unknown".
        /// </summary>
        public string GetUnitDescription(FileUnits unit)
            {
            switch (unit)
                {
                    case FileUnits.Unknown: return "Unknown";
                    case FileUnits.Millimeters: return "Millimeters";
                    case FileUnits.Centimeters: return "Centimeters";
                    case FileUnits.Meters: return "Meters";
                    case FileUnits.Kilometers: return "Kilometers";
                    case FileUnits.Inches: return "Inches";
                    case FileUnits.Feet: return "Feet";
                    case FileUnits.SurveyFeet: return "SurveyFeet";
                    case FileUnits.Miles: return "Miles";
                    default: return "Unknown"; //not localizing since this isn't the right implementation
                  }

            }

        /// <summary>
        /// Not all file types will support units, so default is unknown
        /// </summary>
            public virtual FileUnits GetFileUnitsForExport()
            {
            return FileUnits.Unknown;
            }


        /// <summary>
        /// Import and export share the same extension test by default, so a provider that reads one
        /// extension and writes another must override one of these.
        /// </summary>
        public virtual bool IsFileSupported(string filename)
            {
            return IsFileSupportedInternal(filename);
            }

        public virtual bool IsFileSupportedForExport(string fileName)
            {
            return IsFileSupportedInternal(fileName);
            }

        /// <summary>
        /// Path.GetExtension keeps the leading dot, so "a.DTM" yields ".DTM" and "*.dtm" yields
        /// ".dtm"; the case-insensitive compare then matches them. A file with no extension yields
        /// an empty string and matches only a filter entry that also has no extension.
        /// </summary>
        private bool IsFileSupportedInternal(string fileName)
            {
            string ext = Path.GetExtension(fileName);
            string[] exts = FileFilter.Split(';');
            for (int i = 0; i < exts.Length; i++)
                {
                if (ext.Equals(Path.GetExtension(exts[i]), StringComparison.InvariantCultureIgnoreCase))
                    return true;
                }
            return false;
            }



        /// <summary>
        /// This method checks if the given filename matches
        /// the providers description. If it doesn't none is provided.
        /// </summary>
        /// <param name="filename"></param>
        public virtual IEnumerable<DTMImportExportDescription> GetDTMNames(string filename)
            {
            // Null, not an empty list, means the file is not for this provider; callers and
            // overrides test for null.
            if (!IsFileSupported(filename))
                return null;

            List<DTMImportExportDescription> descriptions = new List<DTMImportExportDescription>();
            // One description per file, named after the file name without its extension.
            descriptions.Add(new DTMImportExportDescription(Path.GetFileNameWithoutExtension(filename), filename, this));

            return descriptions;

            }

        /// <summary>
        /// This method sets the DTM name instead of returning the name assuming a default.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="DTMName"></param>
        public virtual IEnumerable<DTMImportExportDescription> SetDTMNames(string filename,string DTMName)
            {

            // Does not check the extension; the caller's name is used as given.
            List<DTMImportExportDescription> descriptions = new List<DTMImportExportDescription>();
            descriptions.Add(new DTMImportExportDescription(DTMName, filename, this));

            return descriptions;

            }



        /// <summary>
        /// This method should return a IECInstance that describes the properties
        /// that are used by cards/dialogs to filter file content. No data is return
        /// by default because this is not needed by all file formats. Its especially useful
        /// for file formats that can represent multiple surfaces within a single file.
        /// 
        /// For example Civil's LandXML has a provider that scans the file and builds 
        /// up an enumerations for all surface names and additionly returns the dataprovider
        /// with a pre-fetched list. This way the list of surfaces could be filtered further
        /// by types, etc.
        /// </summary>
        public virtual IECInstance GetFilterProperties(string fileName)
            {
            return null;

            }


        /// <summary>
        /// This method should return a IECInstance that describes the properties used in the export.
        /// </summary>
        public virtual IECInstance GetExportProperties(string fileName)
            {
            return null;
            }

        /// <summary>
        /// This method should call a filter method on the prop that gets passed in.
        /// </summary>
        /// <param name="property"></param>
        public virtual CivilPresentationFilterReturnValue FilterExportProperties(IECPropertyValue property)
            {
            return CivilPresentationFilterReturnValue.Include;
            }


        public virtual void ValidateExportProperties(IECPropertyValue prop)
            {

            }


        /// <summary>
        /// A new settings object is returned on each call, so callers may change it without
        /// affecting other callers.
        /// </summary>
        public virtual DTMImportExportTriangulationSettings GetTriangulationSettings()
            {
            return new DTMImportExportTriangulationSettings();


            }


        /// <summary>
        /// Export can write feature names. This method gives the providers an opportunity to 
        /// export the names along with features.
        /// </summary>
        /// <param name="featureInfo"></param>
        public virtual void SetExportFeatureNames(IEnumerable<DTMExportFeatureInfo> featureInfo)
            {

            }


        #region Abstract methods

        /// <summary>
        /// Returns the surface read from description.Filename; a provider may return null when
        /// there is nothing to import.
        /// </summary>
        public abstract DTM ImportDTM(DTMImportExportDescription description);


        public abstract void ExportDTM(DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits);
        #endregion
        /// <summary>
        /// Valid units of a file, used by the file import validate units dialog.
        /// </summary>
        public class ValidUnitsForImport
            {
            public string[] ValidUnitText;
            public FileUnits[] ValidUnits;
            public ValidUnitsForImport(FileUnits[] fileUnits, string[] unitText)
                {
                ValidUnits = fileUnits;
                ValidUnitText = unitText;
                }
            }
        }
    }
