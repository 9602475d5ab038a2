using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SysaNix;

namespace CPGraphic.Attribute
{
    /// <summary>
    /// Implamentation of Attribute container
    /// </summary>
    public class CPAttributeContainer : CPObject
    {
        /// <summary>
        /// Drawing settings in which the attribute container is inserted
        /// </summary>
        public Document.Settings.CPDrawingSettings DrawingSettings
        {
            // The parent object serves as the drawing settings, so the cast assumes it is one.
            get { return (Document.Settings.CPDrawingSettings)this.Parent; }
            private set
            {
                this.Parent = value;
            } 
        }

        /// <summary>
        /// The map to use in serialization operation between guid and attributes
        /// </summary>
        public Dictionary<Guid, CPAttribute> AttributeMap;

        /// <summary>
        /// Collections of attributes, one hashtable for each attribute type.
        /// </summary>
        private Dictionary<AttributeType, CPAttributeHashtable> attributes = new Dictionary<AttributeType, CPAttributeHashtable>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingSettings">Drawing settings in which the attribute container is inserted</param>
        public CPAttributeContainer(Document.Settings.CPDrawingSettings drawingSettings)
            : base(ObjectType.Undefined, 1)
        {
            if (drawingSettings == null)
            {
                throw new ArgumentNullException("drawingSettings cannot be null");
            }
            DrawingSettings = drawingSettings;
            // One hashtable is created per attribute type, so Add, Remove and SerializeIn can
            // index by type without checking.
            foreach (AttributeType attributeType in Enum.GetValues(typeof(AttributeType)))
            {
                CPAttributeHashtable hashTable = new CPAttributeHashtable(drawingSettings);
                this.attributes.Add(attributeType, hashTable);
            }
        }

        /// <summary>
        /// Add a attribute
        /// </summary>
        /// <param name="attribute">attribute to add</param>
        /// <returns>attribute (already present of attribute added if was not)</returns>
        public CPAttribute Add(CPAttribute attribute)
        {
            if (attribute == null)
            {
                throw new ArgumentNullException("attribute paramenter cannot be null.");
            }

            // The hashtable returns the equal attribute already stored, if any, so callers must
            // use the returned instance instead of the one they passed.
            CPAttribute addedAttribute = this.attributes[attribute.AttributeType].Add(attribute);

            return addedAttribute;
        }

        /// <summary>
        /// Remove a attribute
        /// </summary>
        /// <param name="attribute"></param>
        public void Remove(CPAttribute attribute)
        {
            if (attribute == null)
            {
                throw new ArgumentNullException("attribute paramenter cannot be null.");
            }

            this.attributes[attribute.AttributeType].Remove(attribute);
        }

        /// <summary>
        /// Remove all attributes
        /// </summary>
        public void Clear()
        {
            foreach (var pair in attributes)
            {
                pair.Value.Clear();
            }
        }

        /// <summary>
        /// Get the collection of attributes of a certain type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<CPAttribute> GetAttributeCollection(AttributeType type)
        {
            if (!this.attributes.ContainsKey(type))
            {
                throw new NotSupportedException(type.ToString() + " not supported.");
            }

            CPAttributeHashtable hashTable = this.attributes[type];

            return hashTable.GetAttributeCollection();
        }

        /// <summary>
        /// Serialize In
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Clearing first keeps attributes already held from mixing with loaded ones.
            this.Clear();

            if (this.Version == 1)
            {
                // attributes count
                int attributesCount = binStream.ReadInt32();
                this.AttributeMap = new Dictionary<Guid, CPAttribute>(attributesCount);
                for (int i = 0; i < attributesCount; i++)
                {
                    // An unknown type number from the stream throws KeyNotFoundException from the
                    // dictionary.
                    AttributeType type = (AttributeType)binStream.ReadInt32();

                    CPAttributeHashtable hashTable = this.attributes[type];
                    hashTable.SerializeIn(binStream);

                    List<CPAttribute> attributeInHashTable = hashTable.GetAttributeCollection();

                    foreach (CPAttribute attr in attributeInHashTable)
                    {
                        // The map keeps the first attribute seen for each Guid; later duplicates
                        // are ignored.
                        if (!this.AttributeMap.ContainsKey(attr.Guid))
                        {
                            this.AttributeMap.Add(attr.Guid, attr);
                        }
                    }
                }  // for
            } // if
        }

        /// <summary>
        /// Serialize Out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // attribute container version 1
            binStream.Write(this.attributes.Count);

            foreach (AttributeType type in Enum.GetValues(typeof(AttributeType)))
            {
                binStream.Write((int)(type));
                attributes[type].SerializeOut(binStream);
            }
        }
    }
}
