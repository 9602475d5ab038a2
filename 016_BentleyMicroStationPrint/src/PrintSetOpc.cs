namespace Bentley.MicroStation.Print
{
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Lightweight;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.XML;
    using Bentley.Print;
    using System;
    using System.IO;
    using System.IO.Packaging;

    /// <summary>
    /// Serializes/deserializes a PrintSet to .psetz format using the OPC Package model of ECXML parts, with an ECXML schema included in the package, so that the schemas can evolve since .psetz files are long-lived.
    /// </summary>
    internal sealed class PrintSetOpc
    {
        #region Methods

        /// <summary>
        /// Serializes the active PrintSet to a PrintSetFile using the incremental save/save as save option.
        /// </summary>
        /// <param name="printSet">The PrintSet to be serialized</param>
        /// <param name="psetFspec">The FileSpec of the .psetz file to serialize to</param>
        /// <param name="incremental">True to do an incremental save, false to save from scratch (save as)</param>
        /// <returns>True of success, false otherwise</returns>
        public bool Serialize(PrintSet printSet, Bentley.Print.FileSpec psetFspec, bool incremental)
        {
            string backupPath = null;
            bool saved = false;
            try
            {
                m_printSet = printSet;
                m_isIncrementalSerialize = incremental;
                // Keep a copy of any existing file so that a failed save can put it back.
                if (File.Exists(psetFspec.Hfs))
                {
                    string backup = Path.GetTempFileName();
                    File.Copy(psetFspec.Hfs, backup, true);
                    backupPath = backup;
                }
                // An incremental save opens the existing package so that unchanged parts survive.
                // Save as uses Create, which truncates the file and starts from an empty package.
                FileMode fileMode = incremental ? FileMode.OpenOrCreate : FileMode.Create;
                // The cast to ZipPackage holds for file-based packages. The using block disposes
                // the package, and that disposal flushes it to disk.
                using (ZipPackage package = (ZipPackage)Package.Open(psetFspec.Hfs, fileMode, FileAccess.ReadWrite))
                {
                    if (package == null)
                        return (false);

                    // m_package is only valid while the package is open. Every exit path clears it
                    // so that later calls cannot touch a disposed package.
                    m_package = package;

                    // Serialize the schema first into the package
                    if (!SerializeSchema())
                    {
                        m_package = null;
                        return (false);
                    }
                    
                    // Then serialize print set items into the package
                    if (!RecursivelySerializePrintSetItem(null, m_printSet))
                    {
                        m_package = null;
                        return (false);
                    }
                    
                    m_package = null;
                }
                saved = true;
            }
            catch (Exception e)
            {
                // Exceptions are reported to the user through the print set and turned into a
                // false return, so callers only need to check the bool.
                IUserMessage msg = PrintTools.BuildErrorMessage("Exception", "PrintSetOpc.Serialize");
                msg.Details = e.Message;
                printSet.InvokeUserMessageEvent(msg);
                return (false);
            }
            finally
            {
                // The package is already disposed here, so the copy can replace what it wrote.
                if (backupPath != null)
                {
                    try
                    {
                        if (!saved)
                            File.Copy(backupPath, psetFspec.Hfs, true);
                        File.Delete(backupPath);
                    }
                    catch (Exception e)
                    {
                        IUserMessage msg = PrintTools.BuildErrorMessage("Exception", "PrintSetOpc.Serialize");
                        msg.Details = e.Message;
                        printSet.InvokeUserMessageEvent(msg);
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Recursively serializes the specified IInternalPrintSetItem to the package as an ECInstance
        /// </summary>
        /// <param name="parentPart">The parent package part to actually serialize to (ie. the PrintSet or Folder package part)</param>
        /// <param name="item">The print set item to serialize</param>
        /// <returns>True of success, false otherwise</returns>
        private bool RecursivelySerializePrintSetItem(PackagePart parentPart, IInternalPrintSetItem item)
        {
            // Create the part URI for the specified item
            Uri partUri = GetPrintSetItemPartUri(item);

            try
            {
                PackagePart partItem;
                
                // If performing an incremental save, only re-serialize modified items.  Definitions are only marked
                // as modified if they actually had a property that changed, but if they are executed or executing or pending
                //  show modified to keep the Designer statuses and alerts
                if (!m_isIncrementalSerialize || item.ItemType == PrintSetItemType.PrintSet || item.IsModified || !m_package.PartExists(partUri))
                {
                    // Create an ECInstance of the specified item
                    IECInstance ecInstance = m_printSet.Schema.CreateECInstance(item);
                    if (ecInstance == null)
                        return (false);
                    
                    // Create the package part for the item
                    partItem = CreatePackagePart(partUri);
                    // CreatePackagePart reports its own error and returns null, so this method
                    // returns false without sending a second message.
                    if (partItem == null)
                        return (false);
                    
                    // Add the ECInstance into the package part
                    SerializeECInstanceIntoPart(partItem, ecInstance);
                }
                else // Item not modified and part already exists in package, just open part
                {
                    // Reused parts are still needed as parents, so that the children's
                    // relationships are attached to the right part.
                    partItem = m_package.GetPart(partUri);
                }

                // If the specified itme is the PrintSet, set the relationship between it and the schema.
                if (item.ItemType == PrintSetItemType.PrintSet)
                {
                    // The PrintSet item gets the package-level PrintSetPart relationship that
                    // Deserialize starts from. It never gets a folder relationship.
                    CreatePrintSetPartRelationship(partUri);
                }
                
                // Otherwise the item is contained in a Folder, so create the Folder subpart relationship between the item and their parent Folder (or PrintSet).
                else if (parentPart != null)
                {
                    // The relationship is recreated on every save, including for unmodified items,
                    // so that moved items end up with their current parent.
                    CreateFolderContainsItemRelationship(parentPart, partUri);
                }
                
                // If this is a Folder, recursively serialize all the items in the folder's Items collection
                if (item is Folder)
                {
                    Folder folder = (Folder)item;
                    
                    // Children are serialized in the order of folder.Items. The first failure
                    // stops the whole save.
                    foreach (IInternalPrintSetItem printSetItem in folder.Items)
                    {
                        if (!RecursivelySerializePrintSetItem(partItem, printSetItem))
                            return (false);
                    }
                }
            }
            catch (Exception e)
            {
                IUserMessage msg = PrintTools.BuildErrorMessage("Exception", "PrintSetOpc.RecursivelySerializePrintSetItem");
                msg.Details = e.Message + "\npartUri=" + partUri.ToString();
                m_printSet.InvokeUserMessageEvent(msg);
                return (false);
            }
            
            return (true);
        }

        /// <summary>
        /// Gets the part URI for the internal ECXML schema currently in use.
        /// </summary>
        /// <returns>The part URI to the internal ECXML schema</returns>
        private static Uri GetSchemaPartUri()
        {
            // This is the part URI that Bentley Print components use.
            // It could be specified differently, however, other
            //  .psetz file format readers would need to be aware of the changed location.
            Uri uri = new Uri("schema.xml", UriKind.Relative);
            // CreatePartUri turns the relative "schema.xml" into the absolute part name
            // "/schema.xml".
            return (PackUriHelper.CreatePartUri(uri));
        }

        /// <summary>
        /// Gets the part URI for the specified IInternalPrintSetItem
        /// </summary>
        /// <param name="printSetItem">The internal print set item to get the part URI for</param>
        /// <returns>The part URI for the specified print set item</returns>
        private static Uri GetPrintSetItemPartUri(IInternalPrintSetItem printSetItem)
        {
            // This is the part URI that Bentley Print components use.
            // It could be specified differently, however, other
            //  .psetz file format readers would need to be aware of the changed location.
            Uri uri = new Uri(String.Format("{0}.xml", printSetItem.Key.ToString()), UriKind.Relative);
            return (PackUriHelper.CreatePartUri(uri));
        }
        
        /// <summary>
        /// Creates a PackagePart in the currently open PrintSetFile package for the specified Uri
        /// </summary>
        /// <param name="partUri">The URI of the part to create in the package</param>
        /// <returns>The created package part, or null for any error</returns>
        private PackagePart CreatePackagePart(Uri partUri)
        {
            try
            {
                // A part that already exists is deleted first, because CreatePart throws when the
                // URI is already in use. Its relationship part is deleted with it (DeletePart under
                // Mono leaves it behind, and the new part could not read its relationships); the
                // caller recreates them.
                if (m_isIncrementalSerialize && m_package.PartExists(partUri))
                {
                    Uri relationshipPartUri = PackUriHelper.GetRelationshipPartUri(partUri);
                    if (m_package.PartExists(relationshipPartUri))
                        m_package.DeletePart(relationshipPartUri);
                    m_package.DeletePart(partUri);
                }

                // The content type declares UTF-16, and the ECXML writers write into the part
                // stream in that encoding.
                PackagePart part = m_package.CreatePart(partUri, s_contentTypeXmlUtf16,
                    CompressionOption.Normal);

                return (part);
            }
            catch (Exception e)
            {
                IUserMessage msg = PrintTools.BuildErrorMessage("Exception", "PrintSetOpc.CreatePackagePart");
                msg.Details = e.Message + "\npartUri=" + partUri.ToString();
                m_printSet.InvokeUserMessageEvent(msg);
                return (null);
            }
        }
        
        /// <summary>
        /// Writes the handled ECSchema to the currently open PrintSetFile package
        /// </summary>
        /// <returns>True of success, false otherwise</returns>
        private bool SerializeSchema()
        {
            try
            {
                // Get the schema part Uri and part to create
                Uri schemaPartUri = GetSchemaPartUri();
                PackagePart schemaPart = CreatePackagePart(schemaPartUri);
                if (schemaPart == null)
                    return (false);
                
                // Open a Stream to the schema part
                Stream partStream = schemaPart.GetStream();

                // Create an ECXML schema writer
                ECSchemaXmlStreamWriter schemaWriter = new ECSchemaXmlStreamWriter(partStream);
                
                // Actualize any lightweight classes to make sure the ECXML SchemaVersion number is up-to-date
                m_printSet.UpdateCurrentSchemaVersion();
                
                IECSchema serializeSchema;
                // Once a file has been loaded, the schema read from it is written back, so the
                // stored items and the stored schema still match. Only a new print set writes the
                // current schema.
                if (m_printSet.Schema.DeserializedECSchema != null)
                {
                    // PrintSetItems are serialized with respect to the original schema that was deserialized
                    serializeSchema = m_printSet.Schema.DeserializedECSchema;
                }
                else
                {
                    // The handled ECSchema can have merged in new lightweights if working with a new PrintSet
                    serializeSchema = m_printSet.Schema.CurrentECSchema;
                }

                // Serialize the schema into the package
                schemaWriter.Serialize(serializeSchema);
                
                // Close the parts stream
                schemaWriter.Close();
                
                // Create the schema part relationship
                CreateSchemaPartRelationship(schemaPartUri);
            }
            catch (Exception e)
            {
                IUserMessage msg = PrintTools.BuildErrorMessage("Exception", "PrintSetOpc.SerializeSchema");
                msg.Details = e.Message;
                m_printSet.InvokeUserMessageEvent(msg);
                return (false);
            }
            
            return (true);
        }

        /// <summary>
        /// Serializes the specified IECInstance into the currently open PrintSetFile package part
        /// </summary>
        /// <param name="part">The PackagePart to be serialized to</param>
        /// <param name="ecInstance">The ECInstance to be serialized</param>
        private void SerializeECInstanceIntoPart(PackagePart part, IECInstance ecInstance)
        {
            // Open a Stream to the part
            Stream partStream = part.GetStream();

            // Create an ECInstance writer
            ECInstanceXmlStreamWriter instanceWriter = new ECInstanceXmlStreamWriter(partStream);
            // Unformatted output leaves out indentation whitespace, which keeps the parts smaller.
            instanceWriter.Unformatted = true;

            // Serialize the ECInstance into the package part
            instanceWriter.Serialize(ecInstance);

            // Close the parts stream
            instanceWriter.Close();
        }

        /// <summary>
        /// Opens a PrintSetFile package and deserializes it's various items into the passed in PrintSet.
        /// </summary>
        /// <param name="printSet">The PrintSet to deserialize into</param>
        /// <param name="psetFspec">The FileSpec of the .psetz file to deserialize from</param>
        /// <returns>True of success, false otherwise</returns>
        public bool Deserialize(PrintSet printSet, Bentley.Print.FileSpec psetFspec)
        {
            bool success = false;

            m_printSet = printSet;
            // The delegate lets the instance reader create real PrintSet, Folder and definition
            // objects in place of generic instances.
            m_createInstanceForDeserialize = new CreateInstanceDelegate(this.CreateECInstanceForDeserialize);
            FileStream fileStream;

            // Only way to do incrementals and allow another instance to Open the file is to use a shared FileStream, the ZipPackage doesnt
            // seem to respect the FileShare.ReadWrite flag passed to ZipPackage.Open
            try
            {
                // FileShare.ReadWrite lets another process keep the same file open for writing
                // while this one reads it.
                fileStream = new FileStream(psetFspec.Hfs, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception e)
            {
                IUserMessage msg = PrintTools.BuildErrorMessage("Exception", "PrintSetOpc.Deserialize");
                msg.Details = e.Message;
                printSet.InvokeUserMessageEvent(msg);
                return (false);
            }

            try
            {
                using (ZipPackage package = (ZipPackage)Package.Open(fileStream, FileMode.Open, FileAccess.Read))
                {
                    m_package = package;

                    // Deserialize the ECSchema included in the package
                    m_printSet.Schema.DeserializedECSchema = DeserializeSchema();
                    if (m_printSet.Schema.DeserializedECSchema == null)
                    {
                        IUserMessage msg = PrintFoundation.BuildErrorMessage("SchemaReadError");
                        printSet.InvokeUserMessageEvent(msg);
                    }
                    
                    // Don't attempt to deserialize newer file formats.  We shouldn't reach here due to the schema reference validation,
                    //  but good to check here anyway.
                    else if (m_printSet.Schema.DeserializedECSchema.VersionMajor > PrintSetSchema.CurrentSupportedSchemaMajorVersion)
                    {
                        // Unsupported new file format
                        IUserMessage msg = PrintFoundation.BuildErrorMessage("UnsupportedNewFileFormat");
                        printSet.InvokeUserMessageEvent(msg);
                    }
                    else
                    {
                        // Some lightweights may be missing for newly serialized properties, so add missing properties for deserializing
                        //  This is ok because the SchemaValidator component will be run after the deserialize and catch mismatched lightweights.  
                        AddAllMissingDeserializeProperties();

                        // Create the ECXML instance reader using the deserialized ECXML schema as the context for reading the file
                        m_ecxmlInstanceReader = new ECInstanceXmlReader(m_printSet.Schema.DeserializedECSchema);

                        // Start deserialization with the print set
                        PackageRelationship printSetRel = GetPrintSetPartRelationship();
                        if (printSetRel == null)
                        {
                            IUserMessage msg = PrintFoundation.BuildErrorMessage("PrintSetHeaderReadError");
                            printSet.InvokeUserMessageEvent(msg);
                        }
                        else
                        {
                            // The print set relationship target URI will be the root part of the package for the print set.  Deserialize from there.
                            success = RecursivelyDeserializePart(null, printSetRel.TargetUri);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                IUserMessage msg = PrintTools.BuildErrorMessage("Exception", "PrintSetOpc.Deserialize");
                msg.Details = e.Message;
                printSet.InvokeUserMessageEvent(msg);
                success = false;
            }
            
            // The package has already been disposed by the using block. The shared FileStream is
            // closed separately because it was opened outside the package.
            m_package = null;
            fileStream.Close();

            return (success);
        }
        
        /// <summary>
        /// Deserializes the schema in the currently open PrintSetFile package
        /// </summary>
        /// <returns>The deserialized ECSchema, null for any error</returns>
        private IECSchema DeserializeSchema()
        {
            // Get the schema part relationship
            PackageRelationship schemaRel = GetSchemaPartRelationship();
            // Any missing piece gives null, which the caller reports as a schema read error.
            if (schemaRel == null)
                return (null);

            // Get the schema part from the package
            PackagePart schemaPart = m_package.GetPart(schemaRel.TargetUri);
            if (schemaPart == null)
                return (null);
            
            // Open a Stream for the part
            Stream partStream = schemaPart.GetStream();
            if (partStream == null)
                return (null);

            // Create an ECXML schema reader of the part stream
            ECSchemaXmlStreamReader schemaReader = new ECSchemaXmlStreamReader(partStream);
            
            // Deserialize the ECXML schema from the stream
            IECSchema deserializedSchema = schemaReader.Deserialize();

            schemaReader.Close();
            
            return (deserializedSchema);
        }

        /// <summary>
        /// Recursively deserializes the specified part from the currently open PrintSetFile package
        /// </summary>
        /// <param name="parentFolder">The parent Folder of the deserializing item, null to deserialize into the root Items collection</param>
        /// <param name="partUri">The part URI to be deserialized</param>
        /// <returns>True of success, false otherwise</returns>
        private bool RecursivelyDeserializePart(Folder parentFolder, Uri partUri)
        {
            // Get the root package part
            PackagePart part = m_package.GetPart(partUri);
            if (part == null)
                return (false);
                
            Stream partStream = part.GetStream();
            if (partStream == null)
                return (false);

            // Deserialize the print set item out of the part stream
            IECInstance ecInstance = m_ecxmlInstanceReader.Deserialize(partStream, m_createInstanceForDeserialize);
            if (ecInstance == null)
                return (false);
            
            // The creation delegate attaches the C# object as ReferenceObject. A class name the
            // delegate does not handle leaves the instance null, and reading fails above.
            PrintSetItem printSetItem = (PrintSetItem)ecInstance.ReferenceObject;
            if (printSetItem == null)
                return (false);
            
            // If a Folder was given, add the deserialized item to it's Items collection
            if (parentFolder != null)
                parentFolder.Items.Add(printSetItem);

            // Get all outgoing relationsips from this part and begin recursing into those parts
            PackageRelationshipCollection rels = part.GetRelationshipsByType(s_relTypeFolderContainsItem);
            if (rels == null)
                return (false);

            foreach (PackageRelationship rel in rels)
            {
                // Any part that has FolderContainsItem relationships must deserialize into a
                // Folder, or this cast throws. Children load in the order the relationships are
                // stored, and that order is not guaranteed to match the saved Items order.
                if (!RecursivelyDeserializePart((Folder)printSetItem, rel.TargetUri))
                    return (false);
            }

            return (true);
        }

        /// <summary>
        /// Gets the one and only relationship from the parent package part, which should be the schema subpart relationship to the child schema part.
        /// </summary>
        /// <returns>The schema part relationship, null for any error</returns>
        public PackageRelationship GetSchemaPartRelationship()
        {
            // The first SchemaPart relationship is returned. Creating a new one deletes the old
            // one, so there should never be more than one.
            PackageRelationshipCollection rels = m_package.GetRelationshipsByType(s_relTypeSchemaPart);
            if (rels == null)
                return (null);

            foreach (PackageRelationship rel in rels)
            {
                return (rel);
            }

            return (null);
        }
        
        /// <summary>
        /// Creates the schema subpart relationship from the parent package to the target schema sub-part
        /// </summary>
        /// <param name="targetPartUri">The target schema part to create the relationship to, which should have just been created</param>
        private void CreateSchemaPartRelationship(Uri targetPartUri)
        {
            // If in the middle of doing an incremental save, delete the previous schema relationship before re-creating it
            if (m_isIncrementalSerialize)
            {
                PackageRelationship rel = GetSchemaPartRelationship();
                if (rel != null)
                {
                    m_package.DeleteRelationship(rel.Id);
                }
            }

            m_package.CreateRelationship(targetPartUri, TargetMode.Internal, s_relTypeSchemaPart);
        }

        /// <summary>
        /// Gets the one and only relationship from the PrintSet package part, which should be the PrintSet subpart relationship to the child print set sub-part.
        /// </summary>
        /// <returns>The print set part relationship, null for any error</returns>
        public PackageRelationship GetPrintSetPartRelationship()
        {
            // The same first-match rule applies to the PrintSetPart relationship.
            PackageRelationshipCollection rels = m_package.GetRelationshipsByType(s_relTypePrintSetPart);
            if (rels == null)
                return (null);

            foreach (PackageRelationship rel in rels)
            {
                return (rel);
            }

            return (null);
        }

        /// <summary>
        /// Creates the print set subpart relationship from the parent package to the child print set sub-part
        /// </summary>
        /// <param name="targetPartUri">The target print set part to create the relationship to, which should have just been created</param>
        private void CreatePrintSetPartRelationship(Uri targetPartUri)
        {
            // If in the middle of doing an incremental save, delete the previous print set relationship before re-creating it
            if (m_isIncrementalSerialize)
            {
                PackageRelationship rel = GetPrintSetPartRelationship();
                if (rel != null)
                {
                    m_package.DeleteRelationship(rel.Id);
                }
            }

            m_package.CreateRelationship(targetPartUri, TargetMode.Internal, s_relTypePrintSetPart);
        }

        /// <summary>
        /// Gets the one and only relationship from the parent package part, which should be the Folder subpart relationship to the child item.
        /// </summary>
        /// <param name="parentPart">The parent package part to get the relationship from</param>
        /// <param name="targetPartUri">The target print set part to get the relationship of</param>
        /// <returns>The folder contains item part relationship, null if none</returns>
        public PackageRelationship GetFolderContainsItemRelationship(PackagePart parentPart, Uri targetPartUri)
        {
            PackageRelationshipCollection rels = parentPart.GetRelationshipsByType(s_relTypeFolderContainsItem);
            if (rels == null)
                return (null);

            // Search for the relationship that corresponds to a child item at targetPartUri
            foreach (PackageRelationship rel in rels)
            {
                // More than one relationship can share a parent part, so the match is made on the
                // target URI.
                if (rel.TargetUri == targetPartUri)
                {
                    return (rel);
                }
            }

            return (null);
        }

        /// <summary>
        /// Creates the Folder subpart relationship from the parent folder or print set to the target child sub-part
        /// </summary>
        /// <param name="parentPart">The parent package part to create the relationship from</param>
        /// <param name="targetPartUri">The target print set part to create the relationship to, which should have just been created</param>
        private void CreateFolderContainsItemRelationship(PackagePart parentPart, Uri targetPartUri)
        {
            // If in the middle of doing an incremental save, delete the previous folder relationship before re-creating it
            if (m_isIncrementalSerialize)
            {
                // Deleting the old relationship first stops an incremental save from piling up
                // duplicate relationships to the same child on a reused parent part.
                PackageRelationship rel = GetFolderContainsItemRelationship(parentPart, targetPartUri);
                if (rel != null)
                {
                    parentPart.DeleteRelationship(rel.Id);
                }
            }

            parentPart.CreateRelationship(targetPartUri, TargetMode.Internal, s_relTypeFolderContainsItem);
        }

        /// <summary>
        /// Adds missing deserialize properties.  Some lightweights may be missing for newly serialized properties, so add missing properties for deserializing lightweights.  
        /// This is ok because there is a SchemaValidator component for the application which is run after the deserialize and can catch the mismatched lightweights.
        /// </summary>
        private void AddAllMissingDeserializeProperties()
        {
            IECSchema deserializedSchema = m_printSet.Schema.DeserializedECSchema;

            // Add missing properties for all classes that are actually serialized
            AddMissingDeserializeClassProperties(deserializedSchema, m_printSet.Schema.PrintSetClass);
            AddMissingDeserializeClassProperties(deserializedSchema, m_printSet.Schema.FolderClass);
            AddMissingDeserializeClassProperties(deserializedSchema, m_printSet.Schema.CadPrintDefinitionClass);
            AddMissingDeserializeClassProperties(deserializedSchema, m_printSet.Schema.QueryPrintDefinitionClass);

            // No other lightweights are serialized, so no need to add missing ones
        }

        /// <summary>
        /// Adds deserialize missing properties for the specified lightweight class
        /// </summary>
        /// <param name="deserializedSchema">The deserialized schema</param>
        /// <param name="currentLwClass">The current lightweight</param>
        private static void AddMissingDeserializeClassProperties(IECSchema deserializedSchema, LightweightClass currentLwClass)
        {
            string propertyName;
            LightweightStringType genericLwStringType = null;

            // A class missing from the stored schema is skipped, since no instances of it can be
            // in the file.
            IECClass ecClass = deserializedSchema.GetClass(currentLwClass.Name);
            if (ecClass == null)
                return;

            foreach (IECProperty prop in ecClass)
            {
                propertyName = prop.Name;
                IECProperty currentLwProperty = currentLwClass[propertyName];

                // Previously serialized properties that don't exist in the current lightweight
                if (currentLwProperty == null)
                {
                    // Could be Int16, Int32, String, etc., but always use the generic LW string type
                    if (genericLwStringType == null)
                        genericLwStringType = PrintSetItemLwClass.CreateUnknownLwStringType();

                    LightweightProperty newProp = new LightweightProperty(propertyName, genericLwStringType, propertyName);
                    // This changes the current lightweight class in place for the rest of the
                    // session.
                    currentLwClass.Add(newProp);
                }
            }
        }
        
        /// <summary>
        /// Callback method given to the Instance Reader to instantiate the correct C# classes during the deserialize of various item types
        /// </summary>
        /// <param name="ecClass">The ECClass of the instance that is about to be deserialized</param>
        /// <returns>The new ECInstance that was instantiated for the given ecClass</returns>
        private IECInstance CreateECInstanceForDeserialize(IECClass ecClass)
        {
            IECInstance newInstance = null;

            string className = ecClass.Name;

            // Create the appropriate instance.
            // The reference C# object of this instance will have to be setup by the calling functionality.
            if (className == "PrintSet")
            {
                LightweightClass lwClass = m_printSet.Schema.PrintSetClass;
                newInstance = lwClass.CreateInstance(m_printSet);
                // The PrintSet instance wraps the existing m_printSet and does not create a new
                // object, so the root part loads into the caller's object.
                newInstance.ReferenceObject = m_printSet;
            }
            else if (className == "Folder")
            {
                Folder folder = new Folder(m_printSet, String.Empty);
                // BeginDeserialize is called on every new object before its properties are read
                // into it.
                folder.BeginDeserialize();
                LightweightClass lwClass = m_printSet.Schema.FolderClass;
                newInstance = lwClass.CreateInstance(folder);
                newInstance.ReferenceObject = folder;
            }
            else if (className == "CadPrintDefinition")
            {
                PrintDefinitionType pdType = PrintDefinitionType.CadPrintDefinition;
                IInternalPrintDefinitionFactory factory = m_printSet.Schema.GetFactoryForPrintDefinitionType(pdType);
                CadPrintDefinition cpd = (CadPrintDefinition)factory.CreateUninitializedPrintDefinition(m_printSet);

                // This event lets subscribers of this event create the classes inheriting from validation definitions to a pseudo subclass of the validation managers
                m_printSet.InvokePreInitializePrintDefinitionEvent(cpd, null);

                cpd.BeginDeserialize();
                LightweightClass lwClass = m_printSet.Schema.CadPrintDefinitionClass;
                newInstance = lwClass.CreateInstance(cpd);
                newInstance.ReferenceObject = cpd;
            }
            else if (className == "QueryPrintDefinition")
            {
                PrintDefinitionType pdType = PrintDefinitionType.QueryPrintDefinition;
                IInternalPrintDefinitionFactory factory = m_printSet.Schema.GetFactoryForPrintDefinitionType(pdType);
                QueryPrintDefinition qpd = (QueryPrintDefinition)factory.CreateUninitializedPrintDefinition(m_printSet);

                // This event lets subscribers of this event create the classes inheriting from validation definitions to a pseudo subclass of the validation managers
                m_printSet.InvokePreInitializePrintDefinitionEvent(qpd, null);

                qpd.BeginDeserialize();
                LightweightClass lwClass = m_printSet.Schema.QueryPrintDefinitionClass;
                newInstance = lwClass.CreateInstance(qpd);
                newInstance.ReferenceObject = qpd;
            }
            
            // Any other class name returns null, and the instance reader then treats that part as
            // unreadable.
            return (newInstance);
        }
        #endregion // Methods
        
        #region Variables

        /// <summary>
        /// These relationship type URIs are written into the files and looked up on load. Changing
        /// them makes existing .psetz files unreadable.
        /// </summary>
        private static string s_contentTypeXmlUtf16 = "text/xml; charset=utf-16";
        private static string s_relTypeSchemaPart = "http://schemas.bentley.com/PrintSet/200801/SchemaPart";
        private static string s_relTypePrintSetPart = "http://schemas.bentley.com/PrintSet/200801/PrintSetPart";
        private static string s_relTypeFolderContainsItem = "http://schemas.bentley.com/PrintSet/200801/FolderContainsItem";
        private PrintSet m_printSet;
        private ZipPackage m_package;
        private CreateInstanceDelegate m_createInstanceForDeserialize;
        private ECInstanceXmlReader m_ecxmlInstanceReader;
        private bool m_isIncrementalSerialize;
        #endregion // Variables
    }
}
