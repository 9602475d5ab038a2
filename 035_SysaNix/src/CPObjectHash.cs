using System;
using System.Linq;
using System.IO;

namespace SysaNix
{
    /// <summary>
    /// Holds shared entities counted by CPHashTable; subclasses must override Equals and
    /// GetHashCode so that equal objects are merged.
    /// </summary>
    public class CPObjectHash : CPObject
    {
        /// <summary>
        /// Hashable type object used to define entities in the model that can be referenced from several objects, 
        /// namely sections and grades that exist in a given moment and must be destroyed when not in use
        /// </summary>
        /// <value>
        /// Reference counter used to identify objects that don't have any references left and can be deleted
        /// </value>
        public int ReferenceCount { get; set;}

        /// <summary>
        /// Base constructor of the CPObjectHash, initializes the property value Version
        /// </summary>
        /// <param name="version"> byte used to define Version of the serialized hashtable</param>
        public CPObjectHash(ObjectType objectType = ObjectType.Undefined, byte version = 1):base(objectType, version)
        {
            // New objects start at zero; CPHashTable.Add raises the count to 1 on first insertion.
            ReferenceCount = 0;
        }

        /// <summary>
        /// Method that defines the equals of the CPObject
        /// </summary>
        /// <param name="other"> CPObject received as a parameter to be validated with the this object</param>
        /// <returns>Returns True if objects are equal according to rules defined in the classes that implement CPObject inherited classes. Returns false if not</returns>
        public virtual bool Equals(CPObject other)
        {
            // The base answer is always false, so without an override every Add inserts a separate
            // entry.
            return false;
        }

        /// <summary>
        /// General SerializeIn definition that reads the reference counter
        /// </summary>
        /// <param name="binStream"> reads the binary stream with the purpose of reading the reference counter</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            
            if (Version >= 1)
            {
                // The stored count is restored as it was saved, so reloaded objects keep their
                // existing references.
                ReferenceCount = binStream.ReadInt32();
             }
           
        }

        /// <summary>
        /// General SerializeOut definition that writes the reference counter
        /// </summary>
        /// <param name="binStream"> writes the binary stream with the purpose of writing the reference counter</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            
            // Written after the base data, the same order SerializeIn reads it.
            binStream.Write(ReferenceCount);
        }

    }
}
