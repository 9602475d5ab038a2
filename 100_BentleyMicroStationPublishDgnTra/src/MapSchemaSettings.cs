/*
 * Pairs a source schema with the evolved schema a transformation produced, along with optional
 * supplemental schemas, and saves or restores a list of such pairs inside a settings XmlDocument.
 * SerializeMapSchemaSettings writes a MapSchemaTransformations element under the document root and
 * stores each evolved schema and its evolved supplemental schemas as XML text.
 * LoadMapSchemaSettings reads that element back, deserializes the schema text and finds the source
 * schema by its full name. The other static helpers write schemas to files or strings, read them
 * back from strings, and decide which schemas count as standard so that file output skips them.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;
using Bentley.ECObjects.XML;

using Bentley.Logging;

namespace Bentley.MicroStation.PublishDgn.TransformationControls
    {
    /// <summary>
    /// Maintains the collection of Source and evolved schema
    /// </summary>
    public class MapSchemaSettings : ICloneable
        {
        /// <summary>
        /// The source schema itself is not written to the XML, so on load this name is used to find
        /// it among the caller's schemas.
        /// </summary>
        string m_sourceSchemaFullName;
        IECSchema m_sourceSchema;
        IECSchema m_evolvedSchema;
        /// <summary>
        /// Clone copies this list, but SerializeMapSchemaSettings never writes it, so
        /// LoadMapSchemaSettings cannot restore it.
        /// </summary>
        List<IECSchema> m_sourceSupplementalSchemas;
        List<IECSchema> m_evolvedSupplementalSchemas;

        /// <summary>
        /// Full name of source schema
        /// </summary>
        public string SourceSchemaFullName
            {
            get
                {
                return m_sourceSchemaFullName;
                }
            set
                {
                m_sourceSchemaFullName = value;
                }
            }


        /// <summary>
        /// Source ECSchema
        /// </summary>
        public IECSchema SourceSchema
            {
            get
                {
                return m_sourceSchema;
                }
            set
                {
                m_sourceSchema = value;
                }
            }

        /// <summary>
        /// Evolved Schema after transformation
        /// </summary>
        public IECSchema EvolvedSchema
            {
            get
                {
                return m_evolvedSchema;
                }
            set
                {
                m_evolvedSchema = value;
                }
            }

        /// <summary>
        /// Source Supplemental Schemas
        /// </summary>
        public List<IECSchema> SourceSupplementalSchemas
            {
            get
                {
                return m_sourceSupplementalSchemas;
                }
            set
                {
                m_sourceSupplementalSchemas = value;
                }
            }

        /// <summary>
        /// Evolved Supplemental Schemas
        /// </summary>
        public List<IECSchema> EvolvedSupplementalSchemas
            {
            get
                {
                return m_evolvedSupplementalSchemas;
                }
            set
                {
                m_evolvedSupplementalSchemas = value;
                }
            }

        /// <summary>
        /// Constructor
        /// </summary>
        public MapSchemaSettings ()
            {
            }

        #region ICloneable Members

        /// <summary>
        /// A shallow copy: the clone refers to the same schema objects and the same supplemental
        /// lists, so a list changed through one instance shows the change in the other.
        /// </summary>
        public virtual object Clone ()
            {
            MapSchemaSettings schemaSettings = new MapSchemaSettings ();
            schemaSettings.m_sourceSchema = m_sourceSchema;
            schemaSettings.m_evolvedSchema = m_evolvedSchema;
            schemaSettings.m_sourceSupplementalSchemas = m_sourceSupplementalSchemas;
            schemaSettings.m_evolvedSupplementalSchemas = m_evolvedSupplementalSchemas; 
            schemaSettings.m_sourceSchemaFullName = m_sourceSchemaFullName;
            return schemaSettings;
            }
        #endregion

        /// <summary>
        /// Serialize settings to xml
        /// </summary>
        public static void SerializeMapSchemaSettings (XmlDocument doc, List<MapSchemaSettings> mapSchemaSettingsList, bool hideItemsTypeWithNoItems)
            {        
            // An empty list writes nothing, not even the hide flag, and leaves any existing
            // element as it is; the other overload writes only the flag.
            if (mapSchemaSettingsList.Count != 0)
                {
                XmlElement mapSettings = doc.CreateElement("MapSchemaTransformations");
                for (int i = 0; i < mapSchemaSettingsList.Count; i++)
                    {                                        
                    MapSchemaSettings settings = mapSchemaSettingsList[i];

                    XmlElement eElem = doc.CreateElement("MapSchemaTransformation");
                    XmlElement schemaElem = doc.CreateElement("SourceSchemaFullName");
                    schemaElem.InnerText = settings.SourceSchemaFullName;
                    eElem.AppendChild (schemaElem);
                    
                    // Each entry needs a non-null evolved schema, because its full name is logged
                    // before it is serialized.
                    IECSchema evolvedSchema = settings.m_evolvedSchema;
                    Logger.Log.info ("Serializing Evolved schema " + evolvedSchema.FullName);
                        
                    XmlElement evolved = doc.CreateElement("EvolvedSchema");
                    ECSchemaXmlStringWriter eWriter = new ECSchemaXmlStringWriter();
                    evolved.InnerText = eWriter.Serialize(settings.EvolvedSchema);
                    eElem.AppendChild(evolved);
                        
                    // A null supplemental list writes no SupplementalSchema elements, and loading
                    // turns that back into a null list.
                    if (settings.m_evolvedSupplementalSchemas != null)
                        {
                        for (int count = 0; count<settings.EvolvedSupplementalSchemas.Count; count++)
                            {
                            XmlElement sElem = doc.CreateElement("SupplementalSchema");
                            ECSchemaXmlStringWriter sWriter = new ECSchemaXmlStringWriter();                                
                            Logger.Log.info ("Serializing Supplemental schema " + settings.EvolvedSupplementalSchemas[count].FullName);                            
                            sElem.InnerText = sWriter.Serialize(settings.EvolvedSupplementalSchemas[count]);                                
                            eElem.AppendChild(sElem);
                            }    
                        }
                    
                    mapSettings.AppendChild (eElem);                      
                    }

                XmlElement hideItemTypesWithNoItems = doc.CreateElement ("HideItemTypesWithNoItems");
                // bool.ToString gives "True" or "False", which bool.Parse reads back on load.
                hideItemTypesWithNoItems.InnerText = hideItemsTypeWithNoItems.ToString();
                mapSettings.AppendChild (hideItemTypesWithNoItems);

                // The // path searches the whole document, but ReplaceChild works only on the
                // root's own children, so an existing element is expected directly under the root.
                // Replacing it keeps a single element instead of adding a second one.
                XmlNode node = doc.DocumentElement.SelectSingleNode("//MapSchemaTransformations");
                if (null != node)
                    doc.DocumentElement.ReplaceChild (mapSettings, node);
                else
                    doc.DocumentElement.AppendChild (mapSettings);
                }        
            }

        /// <summary>
        /// Reads the MapSchemaTransformations element of the settings document into <paramref name="mapSchemaSettingsList"/>
        /// (a source schema among <paramref name="handledSchemas"/> is set by its full name); false when the document holds none.
        /// </summary>
        public static bool LoadMapSchemaSettings (XmlDocument doc, List<MapSchemaSettings> mapSchemaSettingsList, List<IECSchema> handledSchemas, ref bool hideItemTypesWithNoItems)
            {
            XmlNode mapSettings = doc.DocumentElement.SelectSingleNode ("//MapSchemaTransformations");
            if (null == mapSettings)
                return false;

            // If the flag element is missing, the caller's value stays unchanged.
            XmlNode hideNode = mapSettings.SelectSingleNode ("HideItemTypesWithNoItems");
            if (null != hideNode)
                hideItemTypesWithNoItems = bool.Parse (hideNode.InnerText);

            // The list is cleared only after the element is found; when the element is absent the
            // method returns false and leaves the list untouched.
            mapSchemaSettingsList.Clear ();
            foreach (XmlNode eElem in mapSettings.SelectNodes ("MapSchemaTransformation"))
                {
                MapSchemaSettings settings = new MapSchemaSettings ();
                // Each entry is expected to have SourceSchemaFullName and EvolvedSchema children.
                // SourceSchema stays null when handledSchemas is null or holds no schema with that
                // full name.
                settings.SourceSchemaFullName = eElem.SelectSingleNode ("SourceSchemaFullName").InnerText;
                if (null != handledSchemas)
                    settings.SourceSchema = handledSchemas.Find (s => null != s && s.FullName == settings.SourceSchemaFullName);
                settings.EvolvedSchema = DeSerializeSchemaFromString (eElem.SelectSingleNode ("EvolvedSchema").InnerText);
                // The supplemental list is created only at the first SupplementalSchema element,
                // so an entry without any keeps a null list, which matches how serialization
                // treats null.
                foreach (XmlNode sElem in eElem.SelectNodes ("SupplementalSchema"))
                    {
                    if (null == settings.EvolvedSupplementalSchemas)
                        settings.EvolvedSupplementalSchemas = new List<IECSchema> ();
                    settings.EvolvedSupplementalSchemas.Add (DeSerializeSchemaFromString (sElem.InnerText));
                    }
                mapSchemaSettingsList.Add (settings);
                }
            return true;
            }

        /// <summary>
        /// Serializes hide/filter node existence flag
        /// </summary>
        public static void SerializeMapSchemaSettings (XmlDocument doc, bool hideItemsTypeWithNoItems)
            {
            // Writes only the hide flag. It replaces any existing MapSchemaTransformations
            // element, which drops any transformations that element held.
            XmlElement mapSettings = doc.CreateElement("MapSchemaTransformations");
            XmlElement hideItemTypesWithNoItems = doc.CreateElement ("HideItemTypesWithNoItems");
            hideItemTypesWithNoItems.InnerText = hideItemsTypeWithNoItems.ToString();
            mapSettings.AppendChild (hideItemTypesWithNoItems);

            XmlNode node = doc.DocumentElement.SelectSingleNode("//MapSchemaTransformations");
            if (null != node)
                doc.DocumentElement.ReplaceChild (mapSettings, node);
            else
                doc.DocumentElement.AppendChild (mapSettings);
            }

        /// <summary>
        /// Check if the schema is a standard schema.
        /// </summary>
        public static bool IsStandardSchema (IECSchema schema)
            {
            // Besides the library's standard schema list, one named custom-attributes schema is
            // also treated as standard, and its name is compared case-sensitively.
            bool b = StandardSchemas.IsStandardSchema (schema.Name);
            if (b == false)
                b = (0 == string.Compare (schema.Name , "Bentley_JSpace_CustomAttributes", false));
             
            return b;
            }



        /// <summary>
        /// Serializes the schema into the working directory
        /// </summary>
        public static void SerializeSchema (IECSchema schema, string workingDirectory, bool serializeReferenceSchemas)
            {
            // Null and standard schemas are skipped and no file is written for them.
            if (schema != null && IsStandardSchema (schema) == false)
                {
                // Referenced schemas are written before the schema that refers to them. Each
                // recursive call applies the same null and standard check to the referenced
                // schema, and a schema reached by several paths is written again to the same file
                // name.
                if (serializeReferenceSchemas)
                    {
                    IECSchema[] refSchemas = schema.GetReferencedSchemas();                
                    for (int i=0; i<refSchemas.Length; i++)
                        {
                        IECSchema refSchema = refSchemas[i];
                        if (IsStandardSchema (schema) != true)
                            SerializeSchema (refSchema, workingDirectory, true);
                        }  
                    }

                Logger.Log.info("Serializing schema "+schema.FullName);
                // The file goes in the working directory, is named after the schema's full name
                // with an .ecschema.xml suffix and is encoded as UTF-16; an existing file of that
                // name is overwritten.
                XmlTextWriter xmlWriter = new XmlTextWriter (Path.Combine (workingDirectory, schema.FullName + ".ecschema.xml"), Encoding.Unicode);                       
                ECSchemaXmlWriter writer = new ECSchemaXmlWriter();                
                writer.Serialize (xmlWriter, schema);   
                xmlWriter.Close();
                }            
            }

        /// <summary>
        /// Serialize schema into string
        /// </summary>
        public static string SerializeSchemaAsString (IECSchema schema)
            {
            // Uses the same string writer as SerializeMapSchemaSettings, so the result has the
            // same form as the text stored in EvolvedSchema elements.
            ECSchemaXmlStringWriter writer = new ECSchemaXmlStringWriter();                
            return writer.Serialize(schema);
            }

        /// <summary>
        /// Deserialize the string representation of Schema into IECSchema object
        /// </summary>
        public static IECSchema DeSerializeSchemaFromString (string strSchema)
            {
            // LoadMapSchemaSettings uses this to rebuild each evolved and supplemental schema from
            // its stored element text.
            ECSchemaXmlStringReader reader = new ECSchemaXmlStringReader (strSchema);
            return reader.Deserialize ();
            }
        }    
    }
