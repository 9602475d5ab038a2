/*
 * Builds and holds the "PrintSet" ECSchema that maps print set objects to EC instances during
 * serialization. BuildCurrentECSchema creates a fresh schema at the active version and adds
 * lightweight classes in dependency order: custom property, then optional file spec, item base,
 * folder, print set, print definition, the folder-to-item relationship, the factory-supplied cad
 * and query classes, and the dummy cad class. The public variant leaves out the file spec class
 * and marks every property read-only under a "Print" category. SetCurrentSchemaVersion changes the
 * active version, rebuilds the schema, and may discard a deserialized schema. CreateECInstance
 * chooses a class from the item type and the print definition type, then attaches the item to the
 * new instance as its ReferenceObject.
 */
using System.Collections.Generic;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;
using Bentley.Print;

namespace Bentley.MicroStation.Print
    {
    /// <summary>
    /// Create the ECSchema and LightWeightClasses that are used to instantiate instances during serialization of print sets.
    /// </summary>
    internal sealed class PrintSetSchema
        {
        // This is the latest ECSchema version known to this file the plotting engine.
        // We must ensure that all lightweight classes link to the current schema passed to the LwClass constructor.
        private const int m_currentSupportedSchemaMajorVersion = 2;
        /// <summary>
        /// The active version starts at 1.1, below the supported 2.0, so every constructor builds a
        /// 1.1 schema until SetCurrentSchemaVersion is called.
        /// </summary>
        private const int m_currentSupportedSchemaMinorVersion = 0;
        private int m_currentActiveSchemaMajorVersion = 1;
        private int m_currentActiveSchemaMinorVersion = 1;
        /// <summary>
        /// Replaced with a new object on each BuildCurrentECSchema call, so a caller holding an
        /// older schema keeps classes that are no longer current.
        /// </summary>
        private ECSchema m_currentSchema;
        /// <summary>
        /// Kept apart from the built schema. The setter supplies it, and SetCurrentSchemaVersion
        /// may reset it to null.
        /// </summary>
        private IECSchema m_deserializedSchema;
        private LightweightClass m_customPropertyLwClass;
        private LightweightClass m_fileSpecLwClass;
        private LightweightClass m_printSetItemLwClass;
        private LightweightClass m_folderLwClass;
        private LightweightClass m_printSetLwClass;
        private LightweightClass m_printDefinitionLwClass;
        private LightweightClass m_cadPrintDefinitionLwClass;
        private LightweightClass m_queryPrintDefinitionLwClass;
        /// <summary>
        /// Always built, whatever factories exist, so DummyCad print definitions always have a
        /// class to instantiate.
        /// </summary>
        private LightweightClass m_dummyCadPrintDefinitionLwClass;

        private IECRelationshipClass m_folderEmbedsItemRClass;

        /// <summary>
        /// Static, so all schemas share one factory list, and each constructor replaces it with a
        /// new PrintDefinitionFactories before building.
        /// </summary>
        static private PrintDefinitionFactories s_printDefinitionFactories;

        /// <summary>
        /// Builds the non-public schema, so the file spec class is included and no property pane
        /// metadata is added.
        /// </summary>
        public PrintSetSchema ()
            {
            s_printDefinitionFactories = new PrintDefinitionFactories();
            BuildCurrentECSchema (false);
            }

        public PrintSetSchema (bool isPublicSchema)
            {
            s_printDefinitionFactories = new PrintDefinitionFactories();
            BuildCurrentECSchema (isPublicSchema);
            }

        /// <summary>
        /// This the latest schema version that we can create.
        /// </summary>
        public static int CurrentSupportedSchemaMajorVersion
            {
            get {return m_currentSupportedSchemaMajorVersion;}
            }
        /// <summary>
        /// This the latest schema version that we can create.
        /// </summary>
        public static int CurrentSupportedSchemaMinorVersion
            {
            get {return m_currentSupportedSchemaMinorVersion;}
            }
        /// <summary>
        /// The version of the schema that we are currently using.
        /// </summary>
        public int CurrentActiveSchemaMajorVersion
            {
            get {return m_currentActiveSchemaMajorVersion;}
            }
        /// <summary>
        /// The version of the schema that we are currently using.
        /// </summary>
        public int CurrentActiveSchemaMinorVersion
            {
            get {return m_currentActiveSchemaMinorVersion;}
            }

        /// <summary>
        /// Worked cases for the support check against 2.0: a deserialized 1.5 schema has major 1
        /// &lt; 2 and is dropped; 2.0 has an equal major and minor 0 &lt;= 0 and is dropped; 2.1
        /// and 3.0 are kept. When no schema was deserialized, the field stays null.
        /// </summary>
        public void SetCurrentSchemaVersion(int currentSchemaMajorVersion, int currentSchemaMinorVersion, bool isPublicSchema)
            {
            // save the new schema versions
            m_currentActiveSchemaMajorVersion = currentSchemaMajorVersion;
            m_currentActiveSchemaMinorVersion = currentSchemaMinorVersion;

            bool doForceSchemaRecreateInEC = false;
            // The flag is computed only when a deserialized schema exists; otherwise nothing needs
            // to be cleared.
            if (m_deserializedSchema != null)
                {
                // force us to recreate the schema before serialzation if possible - that is if the new active schema is
                // less than or equal to our supported schema
                if (m_deserializedSchema.VersionMajor < CurrentSupportedSchemaMajorVersion)
                    doForceSchemaRecreateInEC = true;
                else if ((m_deserializedSchema.VersionMajor == CurrentSupportedSchemaMajorVersion) &&
                         (m_deserializedSchema.VersionMinor <= CurrentSupportedSchemaMinorVersion))
                    doForceSchemaRecreateInEC = true;
                }

            // generate new schema set to this new schema version
            BuildCurrentECSchema (isPublicSchema);

            // if the new schema version if lower than our supported version then force us to recreate the schema before serialzation
            if (doForceSchemaRecreateInEC)
                m_deserializedSchema = null;
            }

        public void BuildCurrentECSchema (bool isPublicSchema)
            {
            // Takes its version from the active version fields, so calling SetCurrentSchemaVersion
            // before a rebuild is how to change the version number written into the schema. The
            // "pset" argument is passed to ECSchema as given.
            m_currentSchema = new ECSchema ("PrintSet", CurrentActiveSchemaMajorVersion, CurrentActiveSchemaMinorVersion, "pset");

            // create the lightweight classes with propertys that can be instantiated 
            m_customPropertyLwClass   = CustomPropertyLwClass.CreateCustomPropertyLwClass();
            m_currentSchema.AddClass (m_customPropertyLwClass);
            // Reset here so a public build does not keep the file spec class from an earlier
            // build; the print set and print definition classes then receive null for it.
            m_fileSpecLwClass = null;
            if (!isPublicSchema)
                {
                m_fileSpecLwClass = FileSpecLwClass.CreateFileSpecLwClass (isPublicSchema);
                m_currentSchema.AddClass (m_fileSpecLwClass);
                }
            // The order matters because each class is created from ones already built, and the
            // item class must exist before the folder, print set and print definition classes that
            // take it.
            m_printSetItemLwClass = PrintSetItemLwClass.CreatePrintSetItemLwClass (isPublicSchema, m_customPropertyLwClass);
            m_currentSchema.AddClass (m_printSetItemLwClass);
            m_folderLwClass = FolderLwClass.CreateFolderLwClass (isPublicSchema, m_printSetItemLwClass);
            m_currentSchema.AddClass (m_folderLwClass);
            m_printSetLwClass = PrintSetLwClass.CreatePrintSetLwClass (isPublicSchema, m_folderLwClass, m_fileSpecLwClass);
            m_currentSchema.AddClass (m_printSetLwClass);
            m_printDefinitionLwClass = PrintDefinitionLwClass.CreatePrintDefinitionLwClass (isPublicSchema, m_printSetItemLwClass, m_fileSpecLwClass);
            m_currentSchema.AddClass (m_printDefinitionLwClass);
            // Needs the folder and item classes built above. Its source is the folder class and
            // its target is the item class.
            m_folderEmbedsItemRClass = FolderEmbedsItemRClass.CreateFolderEmbedsItemRClass (m_folderLwClass, m_printSetItemLwClass);
            m_currentSchema.AddClass (m_folderEmbedsItemRClass);
            
            //Print defintions
            foreach (IInternalPrintDefinitionFactory printDefinitionFactory in s_printDefinitionFactories.Factories)
                {
                PrintDefinitionType printDefinitionType = printDefinitionFactory.PrintDefinitionType;
                switch (printDefinitionType)
                    {
                    case PrintDefinitionType.Cad:
                        {
                        m_cadPrintDefinitionLwClass = printDefinitionFactory.CreateLwClass (isPublicSchema, m_currentSchema, m_printDefinitionLwClass);
                        m_currentSchema.AddClass (m_cadPrintDefinitionLwClass);
                        break;
                        }
                    case PrintDefinitionType.Query:
                        {
                        m_queryPrintDefinitionLwClass = printDefinitionFactory.CreateLwClass (isPublicSchema, m_currentSchema, m_printDefinitionLwClass);
                        m_currentSchema.AddClass (m_queryPrintDefinitionLwClass);
                        break;
                        }
                    default:
                        break;
                    }
                }

            //Special cad print defintion
            m_dummyCadPrintDefinitionLwClass = DummyCadPrintDefinitionLwClass.CreateLwClass (isPublicSchema, m_currentSchema, m_printDefinitionLwClass);
            m_currentSchema.AddClass (m_dummyCadPrintDefinitionLwClass);

            // add meta data to make the properties read only and to categorize them for testing
            if (isPublicSchema)
                this.AddPropertyPaneMetadataToSchema (m_currentSchema);
            }

        #region PropertyPane metadata

        /// <summary>
        /// Builds one shared "Print" category, with its label taken from localized resources, and
        /// applies it to each listed class. Null classes, such as the file spec class in the public
        /// schema, are skipped by the per-class method.
        /// </summary>
        private void AddPropertyPaneMetadataToSchema (IECSchema schema)
            {
            IECInstance category = ECPropertyPane.CreateCategory ("Print", PrintFoundationResources.GetLocalizedString("CategoryPrint"), null, 200000);

            AddPropertyPaneMetadataToClass (category, m_customPropertyLwClass);
            AddPropertyPaneMetadataToClass (category, m_customPropertyLwClass);
            AddPropertyPaneMetadataToClass (category, m_fileSpecLwClass);
            AddPropertyPaneMetadataToClass (category, m_printSetItemLwClass);
            AddPropertyPaneMetadataToClass (category, m_folderLwClass);
            AddPropertyPaneMetadataToClass (category, m_printSetLwClass);
            AddPropertyPaneMetadataToClass (category, m_printDefinitionLwClass);
            AddPropertyPaneMetadataToClass (category, m_cadPrintDefinitionLwClass);
            AddPropertyPaneMetadataToClass (category, m_queryPrintDefinitionLwClass);
            }

        private void AddPropertyPaneMetadataToClass (IECInstance category, LightweightClass lwClass)
            {
            // The file spec class is null in the public schema, and the cad or query class is null
            // when no factory of that type exists.
            if (lwClass == null)    // could be a print definition type
                return;

            ECPropertyPane.SetDontShowNullProperties (lwClass);

            // we want all properties from all base classes
            IEnumerator<IECProperty> propEnum = lwClass.GetEnumerator (false);
            // The null check on the enumerator means a class that yields no enumerator is simply
            // skipped.
            while (propEnum != null && propEnum.MoveNext())
                {
                IECProperty property = propEnum.Current;
                AddPropertyPaneMetadataToProperty (category, property);
                }
        }

        private void AddPropertyPaneMetadataToProperty (IECInstance category, IECProperty property)
        {
            // Every property in the public schema ends up read-only here.
            property.IsReadOnly = true;
            ECPropertyPane.SetCategory (property, category);
        }

        #endregion

        /// <summary>
        /// Searches the shared factory list in order and returns the first factory of the requested
        /// type, or null when none matches.
        /// </summary>
        public IInternalPrintDefinitionFactory GetFactoryForPrintDefinitionType(PrintDefinitionType printDefinitionType)
        {
            foreach (IInternalPrintDefinitionFactory factory in s_printDefinitionFactories.Factories)
            {
                if (factory.PrintDefinitionType == printDefinitionType)
                    return factory;
            }
            return null;
        }

        /// <summary>
        /// The getter builds the non-public schema if none exists yet. The setter lets a caller
        /// install a different schema without a rebuild.
        /// </summary>
        public ECSchema CurrentECSchema
            {
            get
                {
                if (m_currentSchema == null)
                    BuildCurrentECSchema(false);
                return m_currentSchema;
                }
            set { m_currentSchema = value; }
            }

        /// <summary>
        /// SetCurrentSchemaVersion reads this to decide whether to clear it, and setting it has no
        /// effect on CurrentECSchema.
        /// </summary>
        public IECSchema DeserializedECSchema
            {
            get
                {
                return m_deserializedSchema;
                }
            set
                {
                m_deserializedSchema = value;
                }
            }

        public LightweightClass CustomPropertyClass
            {
            get { return m_customPropertyLwClass; }
            }

        public LightweightClass FileSpecClass
            {
            get { return m_fileSpecLwClass; }
            }

        public LightweightClass FolderClass
            {
            get { return m_folderLwClass; }
            }

        public LightweightClass PrintSetClass
            {
            get { return m_printSetLwClass; }
            }
        public LightweightClass CadPrintDefinitionClass
            {
            get { return m_cadPrintDefinitionLwClass; }
            }
        public LightweightClass QueryPrintDefinitionClass
            {
            get { return m_queryPrintDefinitionLwClass; }
            }

        public IECRelationshipClass FolderEmbedsItemClass
            {
            get { return m_folderEmbedsItemRClass; }
            }

        /// <summary>
        /// For example, a Folder item gets an instance of the folder class with the item as its
        /// ReferenceObject. Item types not covered by a case, and print definitions that
        /// CreatePrintDefinitionECInstance cannot map, return null.
        /// </summary>
        public IECInstance CreateECInstance(IPrintSetItem printSetItem)
            {
            IECInstance instance = null;
            PrintSetItemType itemType = printSetItem.ItemType;
            switch (itemType)
                {
                case PrintSetItemType.PrintSet:
                    instance = m_printSetLwClass.CreateInstance(printSetItem);
                    break;

                case PrintSetItemType.Folder:
                    instance = m_folderLwClass.CreateInstance(printSetItem);
                    break;

                case PrintSetItemType.PrintDefinition:    // print definition subclasses - the surrograte type is handle separately
                    instance = CreatePrintDefinitionECInstance(printSetItem);
                    break;

                default:
                    break;
                }

            // Checked first so that ReferenceObject is never assigned on a missing instance.
            if (instance == null)
                return null;

            instance.ReferenceObject = printSetItem;
            return instance;
            }

        /// <summary>
        /// The IPrintDefinition test runs first, so a surrogate counts only when the item is not an
        /// IPrintDefinition; such a surrogate always gets the cad class. Any unmatched definition
        /// type returns null.
        /// </summary>
        public IECInstance CreatePrintDefinitionECInstance(IPrintSetItem printSetItem)
            {
            if (printSetItem is IPrintDefinition)
                {
                IPrintDefinition printDef = printSetItem as IPrintDefinition;
                PrintDefinitionType defType = printDef.PrintDefinitionType;
                switch (defType)
                    {
                    case PrintDefinitionType.Cad:
                        return m_cadPrintDefinitionLwClass.CreateInstance(printDef);

                    case PrintDefinitionType.Query:
                        return m_queryPrintDefinitionLwClass.CreateInstance(printDef);

                    case PrintDefinitionType.DummyCad:
                        return m_dummyCadPrintDefinitionLwClass.CreateInstance(printDef);

                    default:
                        break;
                    }
                }
            else
                {
                if (printSetItem is PrintSetItemSurrogate)
                    return m_cadPrintDefinitionLwClass.CreateInstance(printSetItem);
                }
            return null;
            }
    }
}
