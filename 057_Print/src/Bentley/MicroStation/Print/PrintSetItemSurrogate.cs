using System;
using System.Collections.Generic;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace Bentley.MicroStation.Print
    {
    /// <summary>
    /// PrintSetItemSurrogate - helper class to allow a derived class of type PrintSetItem to be XML-serialized to/deserialized from an off-line path.
    /// </summary>
    /// <remarks>
    /// This class cannot be more than one level below the part of the PrintSet hierarchy possessing the OfflinePath attribute.
    /// </remarks>
    [Serializable()]
    public class PrintSetItemSurrogate : PrintSetItem, ISerializable
        {
        #region Private data members

        /// <summary>
        /// Property values keyed by property name. This stays null until one of the SetSurrogate
        /// methods runs or deserialization supplies it.
        /// </summary>
        Dictionary<string,object> m_values;
        
        #endregion

        /// <summary>
        /// Constructor - used by FolderOperations.FindOrLoadPrintSet and LoadPrintDefinition.
        /// </summary>
        /// <param name="itemType">Type of item to deserialize.</param>
        public PrintSetItemSurrogate (PrintSetItemType itemType) : base(null)
            {
            m_itemType = itemType;
            }

        #region ISerializable implementation

        /// <summary>
        /// This constructor is required for de-serialization from a byte array.
        /// </summary>
        /// <param name="info">The Serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected PrintSetItemSurrogate(SerializationInfo info, StreamingContext context) : base(null)
            {
            // These keys must match the names written in GetObjectData, or binary deserialization
            // fails.
            m_itemType = (PrintSetItemType)info.GetValue ("ItemType", typeof(PrintSetItemType));
            m_values = (Dictionary<string,object>)info.GetValue ("Values", typeof(Dictionary<string, object>));
            }

        /// <summary>
        /// The GetObjectData member is required ISerializable implmentation and used for serialization to a byte array.
        /// </summary>
        /// <param name="info">The Serialization info.</param>
        /// <param name="context">The streaming context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            info.AddValue ("ItemType", m_itemType);
            info.AddValue ("Values", m_values);
            }
        #endregion ISerializable implementation

        /// <summary>
        /// Gets a surrogate class instance from a given PrintSetItem instance.
        /// </summary>
        /// <param name="printSetItem">The PrintSetItem instance to be surrogated.</param>
        /// <param name="publicSchema">The schema for the predetermined lightweight classes.</param>
        public void SetSurrogateValues (IPrintSetItem printSetItem, IECSchema publicSchema)
            {
            LightweightClass[] classArray = GetLwClassesForType (publicSchema);
            if (null == classArray)
                { m_values = null; return; }

            m_values = new Dictionary<string,object>();
 
            // Add the result properties to the ValueDictionary
            foreach (LightweightClass lwClass in classArray)
                {
                object value;

                // record each of the properties
                IEnumerator<IECProperty> propEnum = lwClass.GetEnumerator(false);
                // Properties are enumerated for each class in the chain. If a name repeats across
                // classes, Add throws ArgumentException.
                while (null != propEnum && propEnum.MoveNext())
                    {
                    IECProperty prop = propEnum.Current;
                    string name = prop.Name;
                    // Values are read through the source item's GetPropertyValue, so each one is
                    // whatever that item returns for the bare property name.
                    value = printSetItem.GetPropertyValue(name);
                    m_values.Add (name, value);
                    }
                }
            }

        /// <summary>
        /// Gets a surrogate class instance from a newly created dataToBeSurogated.
        /// </summary>
        /// <param name="publicSchema">The schema for the predetermined lightweight classes.</param>
        public void SetEmptySurrogateValues (IECSchema publicSchema)
            {
            LightweightClass[] classArray = GetLwClassesForType (publicSchema);
            if (null == classArray)
                { m_values = null; return; }

            m_values = new Dictionary<string,object>();
            // Add the result properties to the ValueDictionary
            foreach (LightweightClass lwClass in classArray)
                {
                object value;
                IEnumerator<IECProperty> propEnum = lwClass.GetEnumerator(false);
                while (null != propEnum && propEnum.MoveNext())
                    {
                    IECProperty prop = propEnum.Current;
                    string name = prop.Name;
                    
                    IECType propType = prop.Type;

                    // Assume all property types are basic and have a default constructor

                    if (propType is LightweightStringType)
                        value = PrintFoundationResources.FormatString("_SurrogateProperty", name);
                        
                    else if (propType is LightweightDoubleType)
                        value = (double) 0;
                        
                    else if (propType is LightweightBooleanType)
                        value = false;
                        
                    else
                        value = 0;

                    m_values.Add (name, value);
                    }
                }
            }

        private LightweightClass[] GetLwClassesForType (IECSchema publicSchema)
            {
            LightweightClass[] classArray = null;

            // Folder and any type not listed leave the array null, so the callers set m_values to
            // null.
            switch (m_itemType)
                {
                case PrintSetItemType.PrintSet:
                    classArray = new LightweightClass[3];
                    // GetClass may return null for a class missing from the schema; that null is
                    // stored in the array and the later cast in the enumeration throws.
                    classArray[0] = (LightweightClass) publicSchema.GetClass("PrintSetItem");
                    classArray[1] = (LightweightClass) publicSchema.GetClass("Folder");
                    classArray[2] = (LightweightClass) publicSchema.GetClass("PrintSet");
                    break;
                case PrintSetItemType.Folder:
                    break;
                case PrintSetItemType.PrintDefinition:
                    classArray = new LightweightClass[4];
                    classArray[0] = (LightweightClass) publicSchema.GetClass("PrintSetItem");
                    classArray[1] = (LightweightClass) publicSchema.GetClass("PrintDefinition");
                    classArray[2] = (LightweightClass) publicSchema.GetClass("CadPrintDefinition");
                    classArray[3] = (LightweightClass) publicSchema.GetClass("QueryPrintDefinition");
                    break;
                }
            return classArray;
            }

        /// <summary>
        /// Gets the value of a property.
        /// </summary>
        /// <param name="accessString">The name of the property to get (not an indexed name) in this surrogate class.</param>
        /// <returns>An object of the type required by the property being accessed.</returns>
        public override object GetPropertyValue(string accessString)
            {
            // GetPropertyValue returns null both for an absent dictionary and for a missing name,
            // so callers cannot tell those apart from a stored null.
            if (null == m_values)   // In some cases, BeginDeserialze may not be called before retrieving from to offline path
                return null;
            if (! m_values.ContainsKey(accessString))
                return null;

            return m_values[accessString];
            }

        /// <summary>
        /// Sets a single structure property into the Values dictionary.
        /// </summary>
        /// <param name="accessString">The struct name of the structure to be set (not an indexed name) in this surrogate class.</param>
        /// <param name="value">The structure instance to represent the structure.</param>
        public void SetSurrogatePropertyValue (string accessString, object value)
            {
            if (null == m_values)
                m_values = new Dictionary<string,object>();

            m_values[accessString] = value;
            }
            
        /// <summary>
        /// A function to determine the SurrogatePrintSetItem as a byteArry.
        /// </summary>
        /// <returns>
        /// The byte array
        /// </returns>
        public byte[] SerializeToByteAray ()
            {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter serializer = new BinaryFormatter();
            // BinaryFormatter calls GetObjectData, so only the item type and the value dictionary
            // are written; every base-class field is dropped.
            serializer.Serialize (stream, this);
            byte[] bytes = stream.ToArray();
            stream.Close();
            
            return bytes;
            }
        }
    }
