/*
 * Builds an in-memory list of the classes and properties found in the active model's EC
 * repository, lets callers mark properties as selected, and saves or loads those selections as a
 * PropertyFilter XML file. CreateContents, or CreateNew, must run first. It opens a read-only
 * repository connection, walks every schema through the discovery filters, and keeps each class
 * that has at least one accepted property. ReadFromFile then merges a file's selections into those
 * classes by name. It sets aside classes the model lacks so that WriteToFile writes them back next
 * to the selected classes. Each SchemaClass points back to this document, so a property selection
 * change sets IsDirty; WriteToFile clears it, and Close releases the contents and the connection.
 */
using System;
using System.Collections.Generic;

using Bentley.Print;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem;
using Bentley.ECSystem.Session;
using Bentley.ECSystem.Repository;
using Bentley.DGNECPlugin;
using Bentley.ECObjects.Standards;
using Bentley.ECObjects;
using Bentley.ECPlugin.Common;

using Bentley.EC.Persistence.Query;
using System.Windows.Forms;
using Bentley.Geometry;
using Bentley.Collections;
using Bentley.EC.Persistence;
using Bentley.ECObjects.UI;

namespace PrintOrganizer.PropertyPublishingEditor
{
    /// <summary>
    /// Holds the schema classes of the active model and their property selections
    /// </summary>
    internal sealed class PublishingDocument
    {
        private FileSpec              m_fspec;
        /// <summary>
        /// Classes from the active model that have at least one accepted property; null until the
        /// first CreateContents, which ContentsExist and IsEmpty treat as empty.
        /// </summary>
        private List<SchemaClass>     m_classes;
        /// <summary>
        /// Classes read from a file that matched no class of the model; CreateXmlDocFromClasses
        /// writes them back unchanged, so a save keeps entries for other models.
        /// </summary>
        private List<SchemaClass>     m_unknownClasses;
        /// <summary>
        /// Set through the IsDirty setter on each ClassProperty selection change by way of
        /// SchemaClass.PropertySelectionChanged; cleared by CreateNew and by a successful
        /// WriteToFile.
        /// </summary>
        private bool                  m_isDirty;

        /// <summary>
        /// Session and connection are opened together in ConnectToActiveModel and released by
        /// CloseConnection; the connection is non-null only while a model is attached.
        /// </summary>
        private ECSession                 m_ecSession;
        private RepositoryConnection      m_repConnection;
        /// <summary>
        /// Filters read only while CreateContents builds the class list, so changing them through
        /// the Show properties takes effect on the next CreateContents.
        /// </summary>
        private ECDataDiscoveryOptions    m_discoveryOptions;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public PublishingDocument()
        {
            m_fspec = null;

            m_isDirty = false;

            // initialize default values
            m_discoveryOptions = new ECDataDiscoveryOptions();
            // By default only visible schemas, classes and properties are listed, relationship
            // classes are left out, and classes are listed whether or not they have instances.
            m_discoveryOptions.ShowClassesWithInstances = false;
            m_discoveryOptions.ShowHiddenClasses = false;
            m_discoveryOptions.ShowHiddenProperties = false;
            m_discoveryOptions.ShowHiddenSchemas = false;
            m_discoveryOptions.ShowRelationshipClasses = false;

            m_ecSession = null;
            m_repConnection = null;
            // m_classes is left null here and is created by the first CreateContents.
            m_unknownClasses = new List<SchemaClass>();
        }

        /// <summary>
        /// Constructor - public
        /// </summary>
        /// <param name="discoveryOptions">Options for discovery of EC data</param>
        public PublishingDocument(ECDataDiscoveryOptions discoveryOptions)
        {
            m_fspec = null;

            m_isDirty = false;
            // The caller's options are used as given; none of the five flags is reset here.
            m_discoveryOptions = discoveryOptions;

            m_ecSession = null;
            m_repConnection = null;
            m_unknownClasses = new List<SchemaClass>();
        }

        /// <summary>
        /// Whether the document has been changed
        /// </summary>
        public bool IsDirty
        {
            set { m_isDirty = value; }
            get { return m_isDirty; }
        }

        /// <summary>
        /// Returns true if nothing is selected
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // True both when there are no classes and when classes exist but none has a
                // selected property; for example, three classes with every property cleared still
                // count as empty.
                if (m_classes == null || m_classes.Count == 0)
                    return true;

                foreach (SchemaClass schemaClass in m_classes)
                    if (schemaClass.IsSelected)
                        return false;

                return true;
            }
        }

        /// <summary>
        /// Gets the current FileSpec
        /// </summary>
        public FileSpec Fspec
        {
            set
            {
                // A spec without a defined UFS is treated as no file at all, so GetUfs then
                // returns null and GetFileName returns the untitled name.
                if (value == null || !value.IsDefinedUfs)
                {
                    m_fspec = null;
                    return;
                }

                m_fspec = value;			// don't keep copy so no release is req.
            }

            get { return m_fspec; }
        }

        /// <summary>
        /// Gets the Api classes ... can be null or 0 length.
        /// </summary>
        public List<SchemaClass> Classes
        {
            get { return m_classes; }
        }

        /// <summary>
        /// Returns true if contents exists.
        /// </summary>
        public bool ContentsExist
        {
            get
            {
                // Unlike IsEmpty this ignores selection: one class with nothing selected still
                // counts as existing contents.
                if (m_classes != null && m_classes.Count > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Opens or closes the schemas marked as hidden
        /// </summary>
        public bool ShowHiddentSchemas
        {
            set { m_discoveryOptions.ShowHiddenSchemas = value; }
            get { return m_discoveryOptions.ShowHiddenSchemas; }
        }

        /// <summary>
        /// Reveals or hides the classes marked as hidden
        /// </summary>
        public bool ShowHiddenClasses
        {
            set { m_discoveryOptions.ShowHiddenClasses = value; }
            get { return m_discoveryOptions.ShowHiddenClasses; }
        }

        /// <summary>
        /// Shows or hides relationship classes
        /// </summary>
        public bool ShowRelationshipClasses
        {
            set { m_discoveryOptions.ShowRelationshipClasses = value; }
            get { return m_discoveryOptions.ShowRelationshipClasses; }
        }

        /// <summary>
        /// Displays only the classes for which instances exists
        /// </summary>
        public bool ShowClassesWithInstances
        {
            // When set, CreateContents asks the repository for instance counts; if counting is not
            // supported, every class is still shown.
            set { m_discoveryOptions.ShowClassesWithInstances = value; }
            get { return m_discoveryOptions.ShowClassesWithInstances; }
        }

        /// <summary>
        /// Displays all properties even if they are hidden
        /// </summary>
        public bool ShowHiddenProperties
        {
            set { m_discoveryOptions.ShowHiddenProperties = value; }
            get { return m_discoveryOptions.ShowHiddenProperties; }
        }
       
        private bool ConnectToActiveModel()
        {
            try
            {
                // A new session is created on every connect; CreateContents closes any earlier
                // connection before calling this.
                m_ecSession = SessionManager.CreateSession();
                RepositoryConnectionService svc = RepositoryConnectionServiceFactory.GetService();
                DgnECConnectionOptions opts = new DgnECConnectionOptions();
                // The connection options turn off editing and change notifications and set the
                // reference model scope to None.
                opts.DiscoverComponentTypes = DiscoverComponentTypesOptions.InterpretCopyDuplicateFromDGNIDs;
                opts.PropertyEnablerSearchSupport = PropertyEnablerSearchSupportOptions.ReportPropertiesFromPrimaryOnly;
                opts.ReferenceModelScope = ReferenceModelScopeOptions.None;
                opts.AllowEditing = false;
                opts.ChangeNotifications = false;

                RepositoryIdentifier repId = new RepositoryIdentifier(Constants.PluginID, ECRepositoryConnectionHelper.BuildLocation("", ""), "DGN Model Repository", "DGN Model Repository", "");

                m_repConnection = svc.Open(m_ecSession, repId, opts.ConnectionInfoObject, null);
            }
            catch (Exception ex)
            {
                // A failure while opening is shown to the user rather than thrown, and control
                // falls through to the null check below.
                System.Windows.Forms.MessageBox.Show(ex.Message, LocalizableStrings.LABEL_AppNamePropPub, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Success is judged only by whether Open produced a connection.
            if (m_repConnection == null)
                return false;

            return true;
        }

        private void CloseConnection()
        {
            // The connection is closed before the session it was opened in.
            if (m_repConnection != null)
            {
                RepositoryConnectionService svc = RepositoryConnectionServiceFactory.GetService();
                svc.Close(m_repConnection, null);
                m_repConnection = null;
            }

            if (m_ecSession != null)
                SessionManager.CloseSession(m_ecSession);
        }

        
        /// <summary>
        /// Creates <new> document with contents.
        /// </summary>
        public bool CreateNew()
        {
            CreateContents();

            // Clearing Fspec and the dirty flag after building contents leaves the new document
            // untitled and unchanged.
            Fspec = null;
            m_isDirty = false;

            return true;
        }

        /// <summary>
        /// Resets all information in the property file, to default values
        /// </summary>
        public void ResetContents()
        {
            // Each assignment goes through the ClassProperty setter, so a reset marks the document
            // dirty; the class list must already exist, because a null list is not checked here.
            foreach(SchemaClass schemaClass in m_classes)
                foreach(ClassProperty property in schemaClass.Properties)
                    property.IsSelected = false;
        }

        /// <summary>
        /// Deletes contents
        /// </summary>
        public void DeleteContents()
        {
            // Property lists are emptied as well as the class list, so a SchemaClass still
            // referenced elsewhere is left with no properties; unknown classes and the dirty flag
            // are not touched.
            if (ContentsExist)
            {
                foreach (SchemaClass schemaClass in m_classes)
                    schemaClass.Properties.Clear();

                m_classes.Clear();
            }
        }

        /// <summary>
        /// Determines whether a particular IECSchema can be included in the hierarchy
        /// </summary>
        private bool CanAcceptSchema(IECSchema iecSchema)
        {
            // A schema is rejected when null, or when hidden schemas are off and its
            // DisplayOptions attribute marks it hidden.
            if (iecSchema == null)
                return false;

            // skip hidden schemas
            if (!m_discoveryOptions.ShowHiddenSchemas)
                if (IsHidden(iecSchema))
                    return false;

            return true;
        }

        /// <summary>
        /// Determines whether a particular IECClass can be included in the hierarchy
        /// </summary>
        private bool CanAcceptClass(IECClass iecClass)
        {
            // Applies the relationship and hidden tests; CreateContents filters through
            // IsPotentiallyAcceptableClass, which repeats these tests and adds the instance
            // filter.
            if (iecClass == null)
                return false;

            // is the class a relationship one
            if (!m_discoveryOptions.ShowRelationshipClasses && iecClass is Bentley.ECObjects.Schema.IECRelationshipClass)
                return false;

            // skip hidden classes
            if (!m_discoveryOptions.ShowHiddenClasses && IsHidden(iecClass))
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether a particular property can be included in the hierarchy
        /// </summary>
        private bool CanAcceptProperty(IECProperty iecProperty)
        {
            if (iecProperty == null)
                return false;

            // Hidden properties are detected by ECPropertyPane.IsHidden, not by the DisplayOptions
            // check in IsHidden.
            if (!m_discoveryOptions.ShowHiddenProperties)
                if (Bentley.ECObjects.UI.ECPropertyPane.IsHidden(iecProperty))
                    return false;

            return true;
        }



        /// <summary>
        /// Determines if a particular metadata has DisplayOptions and if the hidden flag has been set
        /// </summary>
        /// <param name="iExtensibleMetaData">IECSchema, IECClass, IECProperty etc .. </param>
        /// <returns>true if the hiddent property is set</returns>
        private bool IsHidden(Bentley.ECObjects.Schema.IExtensibleMetadata iExtensibleMetaData)
        {
            // Reads the DisplayOptions custom attribute; metadata without that attribute counts as
            // visible.
            DisplayOptions displayOptions = EncapsulatedECCustomAttribute<IExtensibleMetadata, DisplayOptions>.Get(iExtensibleMetaData);
                
            if (displayOptions == null)
                return false;

            return displayOptions.Hidden;
        }

        /// <summary>
        /// Creates new document contents from the active DGN model
        /// </summary>
        /// <returns>true if documents are successfully created</returns>
        public bool CreateContents()
        {
            // Old contents and any earlier connection are released before reconnecting, so a
            // failed connection leaves the document with no classes and returns false.
            if (ContentsExist)
                DeleteContents();

            if (m_repConnection != null)
                CloseConnection();

            if (!ConnectToActiveModel())
                return false;

            // The list object is reused when present, so a reference obtained earlier from Classes
            // sees the new contents.
            if (m_classes == null)
                m_classes = new List<SchemaClass>();
            else
                m_classes.Clear();

            PersistenceService persSvc = PersistenceServiceFactory.GetService();

            IDictionary<Bentley.ECObjects.Schema.IECClass, int> instanceManifest = null;
            // The manifest stays null unless only classes with instances are wanted; a null
            // manifest from a repository without counting makes IsPotentiallyAcceptableClass
            // accept every class.
            if (m_discoveryOptions.ShowClassesWithInstances)
            {
                instanceManifest = GetClassesWithInstances(m_repConnection);
            }

            string[] schemaNames = persSvc.GetSchemaFullNames(m_repConnection);

            foreach (string schemaName in schemaNames)
            {
                // The schema context is fetched again for each schema name; when it is null the
                // schema is skipped.
                object schemaContext = persSvc.GetSchemaContext(m_repConnection);
                IECSchema iecSchema = Bentley.ECObjects.ECObjects.LocateSchema(schemaName, SchemaMatchType.Exact, null, schemaContext);

                if (schemaContext != null)
                {
                    if (CanAcceptSchema(iecSchema))
                    {
                        List<IECClass> hierarchyIECClasses = new List<IECClass>();

                        // Domain classes pass through the relationship, hidden and instance
                        // filters before any of their properties is examined.
                        foreach (IECClass iecClass in iecSchema.GetDomainClasses())
                            if (IsPotentiallyAcceptableClass(iecClass, instanceManifest, schemaNames))
                                hierarchyIECClasses.Add(iecClass);

                        // do not add classes with no properties
                        foreach (IECClass iecClass in hierarchyIECClasses)
                        {
                            // Passing this document as owner lets later selection changes on the
                            // class's properties set IsDirty.
                            SchemaClass schemaClass = new SchemaClass(iecClass.Name, iecClass.Schema.FullName, this);
                            schemaClass.DisplayLabel = iecClass.DisplayLabel;
                            foreach (IECProperty iecProperty in iecClass)
                            {
                                // Properties start unselected and are built through the
                                // constructor, which does not touch the dirty flag; hidden ones
                                // are built but then dropped by CanAcceptProperty.
                                ClassProperty property = new ClassProperty(iecProperty.Name, false, schemaClass);
                                property.DisplayLabel = iecProperty.DisplayLabel;

                                if (CanAcceptProperty(iecProperty))
                                    schemaClass.AddProperty(property);
                            }

                            // Example: a class with three properties, two of them hidden while
                            // hidden properties are off, is kept with one property; if all three
                            // were hidden it would be dropped.
                            if (schemaClass.Properties.Count > 0)
                                m_classes.Add(schemaClass);
                        }
                    }
                }
            }


            // Reaching this point counts as success even when no schema yields a class, so true
            // can come with an empty list.
            return true;
        }

        /// <summary>
        /// Reads existing property filter from a file
        /// </summary>
        /// <param name="filespec">input file</param>
        /// <returns> Success/Failure</returns>
        public bool ReadFromFile(FileSpec filespec)
        {
            if (filespec == null || string.IsNullOrEmpty(filespec.Hfs))
                return false;

            // Selections from the file are merged into classes that CreateContents has already
            // built, so a document without classes returns false before the file is opened.
            if (m_classes == null || m_classes.Count == 0)
                return false;

            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities that the file
                // refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filespec.Hfs);

                bool bDataFound = false;

                List<SchemaClass> classesFromXmlFile = null;
                classesFromXmlFile = CreateClassesFromXmlDoc(xmlDoc);

                
                // A file with no readable Class entries returns false without a message; the
                // type-mismatch message appears only when no property at all matched.
                if (classesFromXmlFile != null && classesFromXmlFile.Count > 0)
                {
                    MergeStatus status = MergeClassesIntoDocument(classesFromXmlFile);

                    if (status == MergeStatus.Success)
                    {
                        bDataFound = true;
                    }
                    else if (status == MergeStatus.TypesMismatch)
                    {
                        string msg = Utilities.FormatString("MESSAGE_PropPubFileProcessErrorTypeMismatch", filespec.Ufs);
                        MessageBox.Show(msg, LocalizableStrings.LABEL_AppNamePropPub, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Fspec changes only on a successful merge, so a failed read leaves the previous
                // file association in place.
                if (bDataFound)
                    Fspec = filespec;

                return bDataFound;
            }
            catch
            {
            }

            // Any exception from loading or parsing, including a non-numeric IsSelected value,
            // ends in the empty catch above and returns false.
            return false;
        }


        /// <summary>
        /// Write to file
        /// </summary>
        /// <param name="filespec">output file</param>
        /// <returns>Success/Failure</returns>
        public bool WriteToFile(FileSpec filespec)
        {
            if (filespec == null || string.IsNullOrEmpty(filespec.Hfs))
                return false;

            try
            {
                System.Xml.XmlDocument xmlDoc = CreateXmlDocFromClasses();

                // Fspec and the dirty flag change only after Save returns, so a failed write
                // leaves both as they were.
                xmlDoc.Save(filespec.Hfs);

                Fspec = filespec;
                IsDirty = false;

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Creates an xml document from the selected classes and their properties
        /// </summary>
        private System.Xml.XmlDocument CreateXmlDocFromClasses()
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            
            // InsertBefore with a null reference node appends, and the document is still empty
            // here, so the declaration becomes its first node.
            System.Xml.XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlDoc.InsertBefore(dec, xmlDoc.DocumentElement);

            System.Xml.XmlElement root = xmlDoc.CreateElement("PropertyFilter");
            root.SetAttribute("version", "1.0");
            root.SetAttribute("xmlns", "http://www.vendor.example/schemas/PropertyFilter.1.0");
            
            // Only classes with at least one selected property are written, but each is written
            // with all of its properties and their 1 or 0 flags, followed by every unknown class
            // from earlier reads.
            xmlDoc.AppendChild(root);

            // write selected classes and their properties
            foreach (SchemaClass schemaClass in m_classes)
                if (schemaClass.IsSelected)
                    WriteSchemaClass(xmlDoc, schemaClass);

            // write classes that were read in and could not be found in the active model
            if (m_unknownClasses != null)
                foreach (SchemaClass schemaClass in m_unknownClasses)
                    WriteSchemaClass(xmlDoc, schemaClass);

            return xmlDoc;
        }

        /// <summary>
        /// Writes a class and it's properties to the xml document
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="schemaClass"></param>
        private void WriteSchemaClass(System.Xml.XmlDocument xmlDoc, SchemaClass schemaClass)
        {
            System.Xml.XmlElement classNode = xmlDoc.CreateElement("Class");
            classNode.SetAttribute("name", schemaClass.Name);
            classNode.SetAttribute("schema", schemaClass.SchemaName);

            // Class elements go directly under the root and carry the name and schema that
            // MergeClassesIntoDocument later matches on.
            xmlDoc.DocumentElement.AppendChild(classNode);

            // Properties are written in list order, one Property element each.
            for (int i = 0; i < schemaClass.Properties.Count; i++)
            {
                ClassProperty property = schemaClass.Properties[i];

                System.Xml.XmlDocumentFragment propertyFrag = null;

                propertyFrag = CreateXmlPropertyFragment(xmlDoc, property, i);
                classNode.AppendChild(propertyFrag);
            }
        }

        /// <summary>
        /// Creates an xml fragment for a given property 
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="property"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private System.Xml.XmlDocumentFragment CreateXmlPropertyFragment(System.Xml.XmlDocument xmlDoc, ClassProperty property, int index)
        {
            // Appending a document fragment inserts the fragment's children rather than the
            // fragment, so the class node receives a Property element holding Name and IsSelected.
            System.Xml.XmlDocumentFragment parentFrag = xmlDoc.CreateDocumentFragment();
            System.Xml.XmlElement parentNode = xmlDoc.CreateElement("Property");
            System.Xml.XmlDocumentFragment nodeFrag = xmlDoc.CreateDocumentFragment();
            System.Xml.XmlElement node = xmlDoc.CreateElement("Name");
            System.Xml.XmlText nodeText = xmlDoc.CreateTextNode(property.Name);
            node.AppendChild(nodeText);
            nodeFrag.AppendChild(node);
            parentNode.AppendChild(nodeFrag);

            nodeFrag = xmlDoc.CreateDocumentFragment();
            node = xmlDoc.CreateElement("IsSelected");
            // Selection is stored as 1 or 0; ReadSchemaClass treats only 1 as selected.
            nodeText = property.IsSelected ? xmlDoc.CreateTextNode("1") : xmlDoc.CreateTextNode("0");
            node.AppendChild(nodeText);
            nodeFrag.AppendChild(node);
            parentNode.AppendChild(nodeFrag);

            parentFrag.AppendChild(parentNode);

            return parentFrag;
        }

        /// <summary>
        /// Copies the selections from inputClasses to mainClasses
        /// </summary>
        /// <param name="inputClasses"></param>
        /// <returns></returns>
        private MergeStatus MergeClassesIntoDocument(List<SchemaClass> inputClasses)
        {
            // Empty input counts as success, while a document without classes gives NoClasses;
            // ReadFromFile rules out the latter before calling.
            if (inputClasses == null || inputClasses.Count == 0)
                return MergeStatus.Success;

            if (m_classes == null || m_classes.Count == 0)
                return MergeStatus.NoClasses;

            // One flag covers the whole merge: it turns true at the first property matched in any
            // class, so Success needs only one shared property.
            bool match = false;

            foreach (SchemaClass schemaClass in inputClasses)
            {
                SchemaClass matchingClass = null;

                // verify whether we match the given class
                for (int i = 0; i < m_classes.Count; i++)
                {
                    // Class and schema names must match exactly, including case, while property
                    // names below are compared ignoring case.
                    if (string.Compare(schemaClass.Name, m_classes[i].Name, false) == 0
                        && string.Compare(schemaClass.SchemaName, m_classes[i].SchemaName, false) == 0)
                    {
                        matchingClass= m_classes[i];
                        break;
                    }
                }

                // move on to the next class, this class does not match up
                if (matchingClass == null)
                {
                    // Unmatched classes are kept whole for writing back, even when the merge ends
                    // as TypesMismatch.
                    m_unknownClasses.Add(schemaClass);
                    continue;
                }

                // for the classes that we found, now see what properties we have
                foreach (ClassProperty property in schemaClass.Properties)
                {
                    // the matching class may not have the same properties
                    for (int j = 0; j < matchingClass.Properties.Count; j++)
                    {
                        // A file property missing from the model is ignored, and a model property
                        // missing from the file keeps its current selection.
                        if (string.Compare(property.Name, matchingClass.Properties[j].Name, true) == 0)
                        {
                            match = true;
                            // Copying goes through the IsSelected setter, so every matched
                            // property marks the document dirty even if its value does not change.
                            matchingClass.Properties[j].IsSelected = property.IsSelected;
                            break;
                        }
                    }
                }
            }

            // Example: the file has class A with p1 and class B with p2, and the model has A with
            // p1; A.p1 is copied, B becomes unknown, and the result is Success, while a file whose
            // classes are all absent from the model gives TypesMismatch.
            if (!match)
                return MergeStatus.TypesMismatch;

            return MergeStatus.Success;
        }

        private List<SchemaClass> CreateClassesFromXmlDoc(System.Xml.XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
                return null;

            System.Xml.XmlElement root = xmlDoc.DocumentElement;
            // The root name is compared case-sensitively, so only a PropertyFilter root is read.
            if (0 != string.Compare(root.Name, "PropertyFilter", false))
                return null;

            List<SchemaClass> schemaClasses = new List<SchemaClass>();

            // GetElementsByTagName finds Class elements at any depth, not only the direct children
            // of the root.
            System.Xml.XmlNodeList classNodes = xmlDoc.GetElementsByTagName("Class");
            foreach (System.Xml.XmlNode node in classNodes)
            {
                System.Xml.XmlAttributeCollection attribColl = node.Attributes;
                string className = null;
                string schemaName = null;

                foreach (System.Xml.XmlAttribute attrib in attribColl)
                {
                    // Attribute names are matched ignoring case; a class without both a name and a
                    // schema value is skipped.
                    if (0 == string.Compare(attrib.Name, "name", true))
                        className = attrib.Value;

                    if (0 == string.Compare(attrib.Name, "schema", true))
                        schemaName = attrib.Value;
                }

                if (!string.IsNullOrEmpty(className) && !string.IsNullOrEmpty(schemaName))
                {
                    // Classes read from a file have no owning document; their properties are built
                    // through the constructor, which does not reach the dirty flag.
                    SchemaClass schemaClass = new SchemaClass(className, schemaName, null);
                    bool read = ReadSchemaClass(node, schemaClass);

                    // A class is kept only when at least one of its Property elements had a name.
                    if (read == true)
                        schemaClasses.Add(schemaClass);
                }
            }

            return schemaClasses;
        }

        /// <summary>
        /// Reads a single class and it's properties from the xml document
        /// </summary>
        /// <param name="schemaClassNode"></param>
        /// <param name="schemaClass"></param>
        /// <returns></returns>
        public bool ReadSchemaClass(System.Xml.XmlNode schemaClassNode, SchemaClass schemaClass)
        {
            if (schemaClassNode == null)
                return false;

            bool read = false;

            foreach(System.Xml.XmlNode node in schemaClassNode)
            {
                if (0 == string.Compare(node.Name, "Property", true))
                {
                    // There are two required fields for each property: Name and IsSelected.  Collect them.
                    string name = null;
                    // A Property without an IsSelected child counts as selected.
                    bool isSelected = true;
                    // Child names are matched ignoring case; IsSelected must parse as an integer,
                    // where 1 means selected, any other number such as 0 or 2 means not selected,
                    // and a non-numeric value throws.
                    foreach (System.Xml.XmlNode childNode in node)	    		
                    {
                        if (0 == string.Compare(childNode.Name, "Name", true))
                            name = childNode.InnerText;
                        else if (0 == string.Compare(childNode.Name, "IsSelected", true))
                            isSelected = int.Parse(childNode.InnerText) == 1 ? true : false;
                    }
                    
                    // A Property without a non-empty Name is dropped.
                    if (!string.IsNullOrEmpty(name))
                    {
                        ClassProperty property = new ClassProperty(name, isSelected, schemaClass);
                        schemaClass.AddProperty(property);
                        read = true;
                    }
                }
            }

            return read;
        }


        /// <summary>
        /// Close - close document
        /// </summary>
        public bool Close()
        {
            // Contents are deleted before the connection is closed; the file spec and dirty flag
            // are left as they are.
            DeleteContents();

            if (m_repConnection != null)
                CloseConnection();

            return true;
        }

        /// <summary>
        /// Returns document UFS
        /// </summary>
        /// <returns>document ufs</returns>
        internal string GetUfs()
        {
            if (m_fspec == null || !m_fspec.IsDefinedUfs)
                return null;
            return m_fspec.Ufs;
        }

        /// <summary>
        /// Returns document HFS
        /// </summary>
        /// <returns>document hfs</returns>
        internal string GetHfs()
        {
            if (m_fspec == null || !m_fspec.IsDefinedHfs)
                return null;
            return m_fspec.Hfs;
        }

        /// <summary>
        /// GetFileName
        /// </summary>
        /// <returns></returns>
        internal string GetFileName()
        {
            // Without a defined UFS the default untitled name is returned; otherwise the HFS path
            // is preferred when it is defined.
            if (m_fspec == null || !m_fspec.IsDefinedUfs)
                return "Untitled.xml";

            string filename = m_fspec.IsDefinedHfs ? m_fspec.Hfs : m_fspec.Ufs;
            return FUTools.GetUfsNameExt(filename);
        }



        private IDictionary<IECClass, int> GetClassesWithInstances(RepositoryConnection connection)
        {
            // A null result, rather than an empty dictionary, tells IsPotentiallyAcceptableClass
            // that counts are unavailable and every class may be shown.
            if (!InstanceCountHelper.InstanceCountIsSupported(connection))
            {
                // the instance query requirements are not met. Bail.
                return null;
            }

            IDictionary<IECClass, int> instanceManifest = new Dictionary<IECClass, int>();
            ECQuery query = InstanceCountHelper.CreateInstanceCountQuery(null);
            // Only count rows whose Count is above zero are requested.
            PropertyExpression instanceCountNonZero = new PropertyExpression(RelationalOperator.GT, StandardClassesHelper.InstanceCountClass["Count"], 0);
            query.WhereClause.Add(instanceCountNonZero);


            using (QueryResults results = PersistenceServiceFactory.GetService().ExecuteQuery(connection, query, 1))
            {
                // ElementsInAllPages walks every page of results; each row names a schema and a
                // class by string.
                foreach (Bentley.ECObjects.Instance.IECInstance instance in results.ElementsInAllPages)
                {
                    string schemaName = instance["ECSchemaName"].StringValue;
                    string className = instance["ECClassName"].StringValue;
                    int instanceCount = instance["Count"].IntValue;

                    object schemaContext = PersistenceServiceFactory.GetService().GetSchemaContext(connection);
                    IECSchema schema = Bentley.ECObjects.ECObjects.LocateSchema(schemaName, SchemaMatchType.Exact, null, schemaContext);
                    // Rows whose schema or class cannot be located are skipped.
                    if (schema != null)
                    {
                        IECClass ecClass = schema[className];

                        if (ecClass != null)
                        {
                            // Dictionary.Add throws if the same class appears in two rows.
                            instanceManifest.Add(ecClass, instanceCount);
                        }
                    }
                }
            }
            return instanceManifest;
        }

        /// <summary>
        /// Tells whether a class can be shown, based on the discovery options.
        /// </summary>
        /// <param name="ecClass">The class to test</param>
        /// <param name="instanceManifest">
        ///     May be null. Classes with instances, used when only classes with instances are shown.
        /// </param>
        /// <param name="schemaNames">Names of the schemas of the repository</param>
        /// <returns>true if the class can be shown</returns>
        private bool IsPotentiallyAcceptableClass(IECClass ecClass, IDictionary<Bentley.ECObjects.Schema.IECClass, int> instanceManifest, string[] schemaNames)
        {
            // relationship classes
            if (!m_discoveryOptions.ShowRelationshipClasses && ecClass is Bentley.ECObjects.Schema.IECRelationshipClass)
                return false;

            // hidden classes
            if (!m_discoveryOptions.ShowHiddenClasses)
                if (IsHidden(ecClass))
                    return false;

            // The instance filter applies only when the option is on; then a class passes if the
            // manifest lists it with a positive count, or in every case when no manifest could be
            // built.
            if (m_discoveryOptions.ShowClassesWithInstances)
            {
                if (instanceManifest == null)
                    return true;                        // we will show all

                return (instanceManifest.ContainsKey(ecClass));
            }

            return true;
        }
    }
}
