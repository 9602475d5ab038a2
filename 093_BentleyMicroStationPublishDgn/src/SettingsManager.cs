/*
 * Keeps the package, publish and transform settings of a publish run and loads or saves them as an
 * XML settings file. LoadSettings reads the package and publish sections, then, if transformations
 * are available, reloads the schema mappings and replaces saved schema names with live IECSchema
 * objects. SaveSettings builds a fresh document with a TimeStamp and the same sections. Both raise
 * an event carrying the XmlDocument so subscribers can read or add their own elements.
 * ClearSettings restores defaults and raises ResetUISettings, while m_settingFileName and
 * m_isDirty track the current file and unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bentley.ECSystem.Repository;
using Bentley.ECObjects.Schema;
using Microsoft.Win32;
using System.Xml;
using Bentley.MicroStation.PublishDgn.TransformationControls;
using Bentley.ECObjects;
using Bentley.MicroStation.PublishDgn;
using Bentley.Collections;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.Application;

namespace Bentley.MicroStation.PublishDgn
    {
    using MessageCenter = Bentley.MicroStation.Application.MessageCenter;

    /// <summary>
    /// Convenience class for easily loading and saving of settings
    /// </summary>
    public class SettingsEventArgs
        {
        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public SettingsEventArgs ( XmlDocument document )
            {
            m_document = document;
            }

        /// <summary>
        /// Gets a reference to the XmlDocument associated with the event.
        /// </summary>
        public XmlDocument Document
            {
            get { return m_document; }
            }
        /// <summary>
        /// Subscribers read from this document while loading, or append to it before it is saved.
        /// </summary>
        private XmlDocument m_document;
        }

    /// <summary>
    /// Data Class Holding Information that is the same as last time the Publish was run
    /// </summary>
    public class SettingsManager
        {
        /// <summary>
        /// Handlers receive the document that was just loaded, or the one about to be saved.
        /// </summary>
        public delegate void SettingsEventHandler(object sender, SettingsEventArgs e);
        public event SettingsEventHandler LoadingSettings;
        public event SettingsEventHandler SavingSettings;
        public delegate void ResetUISettingsEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised only by ClearSettings, after every settings object has been replaced.
        /// </summary>
        public event ResetUISettingsEventHandler ResetUISettings;
        /// <summary>
        /// ClearSettings replaces these three objects rather than resetting them, so references
        /// taken earlier from the Current properties stop reflecting the manager's state.
        /// </summary>
        TransformSettings m_transformSettings;
        PackageSettings m_packageSettings;
        PublishSettings m_publishSettings;
        string m_WorkingDirectory;
        string m_settingFileName;
        bool m_isDirty;
        bool m_transformationsAvailable;

        /// <summary>
        /// Initializes an instance of the SettingsManager class and looks for an existing PublishDgn app data setting file.
        /// </summary>
        /// <param name="workingDirectory">Where the app data is located</param>
        /// <param name="mergedSchema">An already loaded merged schema for reuse by the manager</param>
        /// <param name="transformationsAvailable">Whether or not transformations are available for use by the system</param>
        public SettingsManager ( string workingDirectory, IECSchema mergedSchema, bool transformationsAvailable )
            {
            //Initialize all settings to their default values
            m_packageSettings     = new PackageSettings     ();
            // The other settings objects start with their defaults, and the transform settings are
            // built from the merged schema, which may be null.
            m_publishSettings     = new PublishSettings     ();

            //Set last publish settings
            m_WorkingDirectory          =workingDirectory;
            // A null file name means nothing has been loaded or saved yet, which makes
            // SaveSettings prompt for a file.
            m_settingFileName           = null;
            m_isDirty                   = false;
            m_transformationsAvailable  = transformationsAvailable;

            m_transformSettings = new TransformSettings(mergedSchema);
            }

        /// <summary>
        /// Gets the current TransformSettings.
        /// </summary>
        public TransformSettings CurrentTransformSettings
            {
            get { return m_transformSettings; }
            }

        /// <summary>
        /// Gets the current PackageSettings.
        /// </summary>
        public PackageSettings CurrentPackageSettings
            {
            get { return m_packageSettings; }
            }

        /// <summary>
        /// Gets the working directory used in the settings.
        /// </summary>
        public string WorkingDirectory
            {
            get { return m_WorkingDirectory; }
            }

        /// <summary>
        /// Gets the currently loaded settings file name.
        /// </summary>
        public string SettingsFileName
            {
            get { return m_settingFileName; }
            }

        /// <summary>
        /// Gets or sets a value indicating whether or not there are unsaved changes.
        /// </summary>
        public bool IsDirty
            {
            get { return m_isDirty; }
            set { m_isDirty = value; }
            }

        /// <summary>
        /// Gets or sets a value indicating whether or not transformations are available for use.
        /// </summary>
        public bool TransformationsAvailable
            {
            get { return m_transformationsAvailable; }
            set { m_transformationsAvailable = value; }
            }

        /// <summary>
        /// Gets the publish settings.
        /// </summary>
        public PublishSettings CurrentPublishSettings
            {
            get { return m_publishSettings; }
            }

        /// <summary>
        /// Gets the currently load settings file time stamp.
        /// </summary>
        public string SettingsFileTimeStamp
            {
            get
                {
                // The file is re-read on every access. The result is null when there is no file
                // name, the file is missing, the root is absent or there is no TimeStamp.
                if (string.IsNullOrEmpty(m_settingFileName))
                    return null;

                if (!File.Exists(m_settingFileName))
                    return null;

                //extract tthe settings document
                XmlDocument document = new XmlDocument();
                document.Load(m_settingFileName);
                XmlElement root = document.DocumentElement;
                if (null == root)
                    return null;

                //extract the timestamp
                XmlNode timeStampNode = root.SelectSingleNode("//TimeStamp");
                if (timeStampNode == null)
                    return null;

                return timeStampNode.InnerText;
                }
            }

        /// <summary>
        /// Loads the setting file at <paramref name="fileName"/>. Fires off the <see cref="LoadingSettings"/> event.
        /// </summary>
        /// <param name="fileName">Settings File Name</param>
        public void LoadSettings(string fileName)
            {
            bool hideItemTypesWithNoItems = false;

            //Load base settings information via XmlDocument
            if (String.Compare(System.IO.Path.GetExtension(fileName), ".xml", StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                PublishDgn.GetMessageFromStringList(PublishDgn.MESSAGELIST_EXECUTIONERROR_ID, PublishDgn.NOTXMLSETTINGSFILE_MSG);
                string msg = System.String.Format(PublishDgn.GetMessageFromStringList(PublishDgn.MESSAGELIST_PUBLISHDGNUIINFO_ID, PublishDgn.FILENOTLOADED_MSG), fileName);
                MessageCenter.ShowInfoMessage(msg, msg, true);
                return;
                }

            // The name is recorded before parsing, so a file that fails to load still becomes the
            // current file, and a later plain save writes to it.
            m_settingFileName = fileName;

            try
                {
                XmlDocument document = new XmlDocument();
                document.Load(fileName);
                XmlElement root = document.DocumentElement;
                if (null == root)
                    return;

                // Remains false unless a loader reports its element was present; a false value at
                // the end shows an error instead of clearing m_isDirty.
                bool successfulLoadSetting = false;

                //Populate the PackageSettings with settings
                successfulLoadSetting = PackageSettings.LoadPackageSettings(document, m_packageSettings);

                //Populate the publishSettings with settings
                successfulLoadSetting = PublishSettings.LoadPublishSettings(document, m_publishSettings);

                // When transformations are unavailable, the mapping list and hide flag keep
                // whatever values they had before.
                if (m_transformationsAvailable)
                    {
                    //Initially load the mapping from defaults
                    List<IECSchema> handledSchemas = TransformUtility.GetSchemasHandledByRegisteredStrategies (this);
                    // The handled schemas and the schemas they reference form the candidate list
                    // searched by full name for both source and supplemental schemas.
                    List<IECSchema> referencedSchemasThatConflictWithConnection = TransformUtility.GetAllHandledAndReferencedSchemas(handledSchemas);
                    // The hide flag is passed by ref so the loader can set it. If the loader
                    // leaves it alone, it stays false, and that value is still stored at the end
                    // of this block.
                    if (MapSchemaSettings.LoadMapSchemaSettings (document, m_transformSettings.MapSchemaSettingsList, handledSchemas, ref hideItemTypesWithNoItems))
                        {
                        //Populate the Source Schema and Connection Schema if they exist as opposed to being strings
                        foreach (MapSchemaSettings mapSchemaSettings in m_transformSettings.MapSchemaSettingsList)
                            {
                            bool foundSchema = false;

                            foreach (IECSchema schema in referencedSchemasThatConflictWithConnection)
                                {
                                //Do not replace standard schema with ones we have
                                if (MapSchemaSettings.IsStandardSchema(schema))
                                    continue;

                                //Replace source schema with matching ECSchema
                                if (0 == string.Compare(schema.FullName, mapSchemaSettings.SourceSchemaFullName))
                                    {
                                    foundSchema = true;
                                    mapSchemaSettings.SourceSchema = schema;

                                    // Supplemental schemas are resolved only when the mapping has
                                    // evolved supplemental schemas and the matched schema carries
                                    // supplemental information.
                                    if (null != mapSchemaSettings.EvolvedSupplementalSchemas)
                                        {
                                        //replace Source spplemental schemas with matching ECSchemas
                                        if (null != (schema).SupplementalInformation)
                                            {
                                            string[] supSchemaNames = (schema).SupplementalInformation.SupplementalSchemaNames;
                                            // Each supplemental name is looked up first in the
                                            // candidate list, then through ECObjects.LocateSchema
                                            // with the latest match. A name found in neither place
                                            // is skipped silently.
                                            for (int i = 0; i < supSchemaNames.Length; i++)
                                                {
                                                string supSchemaName = supSchemaNames[i];
                                                IECSchema foundSupplementalSchema = null;
                                                foreach (IECSchema candidateSchema in referencedSchemasThatConflictWithConnection)
                                                    {
                                                    if (0 == string.Compare(candidateSchema.FullName, supSchemaName))
                                                        {
                                                        foundSupplementalSchema = candidateSchema;
                                                        break;
                                                        }
                                                    }
                                                if (null == foundSupplementalSchema)
                                                    {
                                                    foundSupplementalSchema = Bentley.ECObjects.ECObjects.LocateSchema(supSchemaName, SchemaMatchType.Latest, null, null);
                                                    if (null == foundSupplementalSchema)
                                                        continue;
                                                    }
                                                // The list is created on first need, and each found
                                                // schema is appended to it.
                                                if (null == mapSchemaSettings.SourceSupplementalSchemas)
                                                    mapSchemaSettings.SourceSupplementalSchemas = new List<IECSchema>();
                                                mapSchemaSettings.SourceSupplementalSchemas.Add(foundSupplementalSchema);
                                                }
                                            }
                                        }
                                    // Only the first matching candidate is used for a mapping.
                                    break;
                                    }
                                }

                            // A mapping with no matching schema stays in the list without a
                            // SourceSchema, and the user sees an error naming it.
                            if (!foundSchema)
                                {
                                string msg = string.Format(PublishDgn.GetMessageFromStringList(PublishDgn.MESSAGELIST_PUBLISHDGNUIINFO_ID, PublishDgn.SOURCESCHEMAERROR_MSG), mapSchemaSettings.SourceSchemaFullName);
                                MessageCenter.ShowErrorMessage(msg, msg, false);
                                }
                            }
                        }
                    else
                        {
                        //Mapping could not be loaded, start with an empty list
                        m_transformSettings.MapSchemaSettingsList = new List<MapSchemaSettings>();
                        }

                    // Written whether or not the mappings loaded, so a failed mapping load also
                    // sets the flag to false.
                    m_transformSettings.HideItemTypesWithNoItems = hideItemTypesWithNoItems;
                    }

                //raise event for loading settings
                SettingsEventArgs e = new SettingsEventArgs (document);
                // Raised after the built-in sections are applied, and raised even when the load
                // reports false, so subscribers always see the loaded document.
                if (null != LoadingSettings)
                    LoadingSettings (this, e);

                // The dirty flag is cleared only when the load reports success.
                if (!successfulLoadSetting)
                    {
                    string msg = PublishDgn.GetMessageFromStringList(PublishDgn.MESSAGELIST_PUBLISHDGNUIINFO_ID, PublishDgn.SETTINGSLOAD_MSG);
                    MessageCenter.ShowErrorMessage(msg, msg, true);     
                    }
                else
                    {
                    //no unsaved changes
                    m_isDirty = false;
                    }
                }
            catch (Exception)
                {
                // Any exception, including XML parse errors, value parse errors and exceptions
                // from subscribers, ends in the same load error message. Values assigned before
                // the failure remain in place.
                string msg = PublishDgn.GetMessageFromStringList(PublishDgn.MESSAGELIST_PUBLISHDGNUIINFO_ID, PublishDgn.SETTINGSLOAD_MSG);
                MessageCenter.ShowErrorMessage(msg, msg, true);
                }
            }

        /// <summary>
        /// Gets the file name and time stamp for the working directory.
        /// </summary>
        /// <param name="settingFileName">File to get version from must be in working directory</param>
        /// <param name="timeStamp">Timestamp of the publish settings</param>
        public bool GetSettingsFileNameAndTimeStamp (ref string settingFileName, ref string timeStamp)
            {
            // Like SettingsFileTimeStamp, but it reports through a bool and ref arguments.
            // settingFileName is set before the timestamp is read, so a false result may still
            // have updated it.
            if (string.IsNullOrEmpty(m_settingFileName))
                return false;

            if (!File.Exists(m_settingFileName))
                return false;

            settingFileName = m_settingFileName;

            //extract the settings document
            XmlDocument document = new XmlDocument();
            document.Load(settingFileName);
            XmlElement root = document.DocumentElement;
            if (null == root)
                return false;

            //extract the timestamp
            XmlNode timeStampNode = root.SelectSingleNode("//TimeStamp");
            if (timeStampNode == null)
                return false;

            timeStamp = timeStampNode.InnerText;

            return true;
            }
        
        /// <summary>
        /// Text of the add-in's UI message <paramref name="index"/>.
        /// </summary>
        public string GetMessageFromStringList (int index)
            {
            // Looks up the text in the add-in's UI info message list.
            return PublishDgn.GetMessageFromStringList (PublishDgn.MESSAGELIST_PUBLISHDGNUIINFO_ID, index);
            }

        /// <summary>
        /// Writes the settings to the current settings file, or to a file the user picks when there is none or
        /// <paramref name="saveAs"/> is set. Fires off the <see cref="SavingSettings"/> event.
        /// </summary>
        public void SaveSettings (bool saveAs)
            {
            string fileName = m_settingFileName;
            // A Save As request, or having no current file, opens a file dialog. Cancelling it
            // returns without writing anything or changing state.
            if (saveAs || string.IsNullOrEmpty (fileName))
                {
                using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog ())
                    {
                    dialog.Filter = "XML (*.xml)|*.xml";
                    dialog.InitialDirectory = m_WorkingDirectory;
                    if (DialogResult.OK != dialog.ShowDialog ())
                        return;
                    fileName = dialog.FileName;
                    }
                }

            XmlDocument document = new XmlDocument ();
            // A fresh document is built on every save, so elements produced by neither these
            // writers nor the subscribers are dropped from the file.
            document.AppendChild (document.CreateElement ("PublishDgnSettings"));
            // The TimeStamp is written first, as local time in the round-trip "o" format, and is
            // what SettingsFileTimeStamp reads back.
            document.DocumentElement.AppendChild (document.CreateElement ("TimeStamp")).InnerText = DateTime.Now.ToString ("o");
            m_publishSettings.SavePublishSettings (document);
            m_packageSettings.SavePackageSettings (document);
            if (m_transformationsAvailable)
                {
                // With no mappings, the overload without a list is used, so the hide flag is still
                // recorded.
                if (0 != m_transformSettings.MapSchemaSettingsList.Count)
                    MapSchemaSettings.SerializeMapSchemaSettings (document, m_transformSettings.MapSchemaSettingsList, m_transformSettings.HideItemTypesWithNoItems);
                else
                    MapSchemaSettings.SerializeMapSchemaSettings (document, m_transformSettings.HideItemTypesWithNoItems);
                }

            //raise event for saving settings
            if (null != SavingSettings)
                SavingSettings (this, new SettingsEventArgs (document));

            // The file is saved after the event so that subscriber additions are included. The
            // file name and clean state change only after Save succeeds.
            document.Save (fileName);
            m_settingFileName = fileName;
            m_isDirty = false;
            }

        /// <summary>
        /// Puts every setting back to its default and forgets the settings file. Fires off the <see cref="ResetUISettings"/> event.
        /// </summary>
        public void ClearSettings ()
            {
            // Fresh objects restore every default; only the merged schema carries over into the
            // new transform settings.
            m_packageSettings = new PackageSettings ();
            m_publishSettings = new PublishSettings ();
            m_transformSettings = new TransformSettings (m_transformSettings.MergedSchema);
            m_settingFileName = null;
            m_isDirty = false;

            // Raised after the reset so listeners read the default values.
            if (null != ResetUISettings)
                ResetUISettings (this, EventArgs.Empty);
            }
}
    }
