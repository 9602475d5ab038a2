using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SysaNix;


namespace CPGraphic.Attribute
{
    /// <summary>
    /// Collection of attribut
    /// </summary>
    public class CPAttributeCollection : CPObject
    {
        /// <summary>
        /// Collection of attibute. Dictionary: key is order, value is the attribute
        /// </summary>
        public Dictionary<int, CPAttribute> Attributes { get; set; }

        /// <summary>
        /// Creates an empty collection; orders are added later with SetAttribute or SerializeIn.
        /// </summary>
        public CPAttributeCollection()
            : base(ObjectType.Attribute, 1)
        {
            this.Attributes = new Dictionary<int, CPAttribute>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="collection"></param>
        public CPAttributeCollection(CPAttributeCollection collection, Document.Settings.CPDrawingSettings drawingSettings)
            : base(collection)
        {
            this.Attributes = new Dictionary<int, CPAttribute>();
            CPAttribute attributeOriginal;
            CPAttribute attributeCopyWorkingVersion;

            foreach (var attributeKeyValuePair in collection.Attributes)
            {
                // overriden copy method, real type is copied properly
                attributeOriginal = attributeKeyValuePair.Value;
                // Copy keeps the real subclass and the original Guid but points it to the target
                // drawing settings.
                attributeCopyWorkingVersion = attributeOriginal.Copy(drawingSettings);

                // The container may return an equal attribute it already holds instead of the
                // copy, so the collection shares one instance per distinct setting.
                attributeCopyWorkingVersion = drawingSettings.AttributeContainer.Add(attributeCopyWorkingVersion);

                this.Attributes.Add(attributeKeyValuePair.Key, attributeCopyWorkingVersion);
            }
        }

        /// <summary>
        /// Get the attribut related to an order
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public CPAttribute GetAttribute(int order)
        {
            // A missing order returns null instead of throwing.
            if (this.Attributes.ContainsKey(order))
            {
                return this.Attributes[order];
            }

            return null;
        }

        /// <summary>
        /// Set the attribut for the order
        /// </summary>
        /// <param name="order"></param>
        /// <param name="newAttribute"></param>
        /// <remarks>If previous exists returns it</remarks>
        public CPAttribute SetAttribute(int order, CPAttribute newAttribute)
        {
            // SetAttribute with null removes the order; the return value is the replaced or
            // removed attribute, or null if the order was empty.
            CPAttribute previous = null;

            if (this.Attributes.ContainsKey(order))
            {
                // if exists, extract it
                previous = this.Attributes[order];

                // and remove if newAttribute==null or set new
                if (newAttribute == null)
                {
                    this.Attributes.Remove(order);
                }
                else
                {
                    // if new not null substitute old
                    this.Attributes[order] = newAttribute;
                }
            }
            else
            {
                // if not exists add it if new not null
                if (newAttribute != null)
                {
                    this.Attributes.Add(order, newAttribute);
                }
            }

            return previous;
        }

        /// <summary>
        /// Serialize In
        /// </summary>
        /// <param name="binStream"></param>
        /// <param name="attributeMap">map to refer to attributes</param>
        public virtual void SerializeIn(BinaryReader binStream, Dictionary<Guid, CPAttribute> attributeMap)
        {
            base.SerializeIn(binStream);

            // Only version 1 is read; other versions leave the previous Attributes as they were.
            if (this.Version == 1)
            {
                this.Attributes = new Dictionary<int, CPAttribute>();
                int count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    // read the key
                    int key = binStream.ReadInt32();
                    // read the guid
                    Guid guid = new Guid(binStream.ReadString());
                    // serialized in
                    this.Attributes.Add(key, attributeMap[guid]);
                }
            }
        }

        /// <summary>
        /// Serialize Out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.Attributes.Count);
            foreach (var pair in this.Attributes)
            {
                binStream.Write(pair.Key);
                // Only the Guid is written, as a string; the attribute itself is saved by the
                // container.
                binStream.Write(pair.Value.Guid.ToString());
            }
        }
    }
}
