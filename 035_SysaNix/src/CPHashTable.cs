using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SysaNix
{
    /// <summary>
    /// Reference-counted store: each key is an object's hash code and maps to a list of objects
    /// that share it, told apart with Equals.
    /// </summary>
    public class CPHashTable : Hashtable
    {
        /// <summary>
        /// Property that holds the version number of the serialized hashtable
        /// </summary>
        public byte Version { get; protected set; }

        /// <summary>
        /// Base constructor of the CPHashTable, initializes the property value Version
        /// </summary>
        /// <param name="version"> byte used to define Version of the serialized hashtable</param>
        public CPHashTable(byte version = 1)
        {
            Version = version;
        }

        /// <summary>
        /// Method that search for the element in a List of the CPObjectHash type, based on the 
        /// Equals method with the CPObjectHash type as parameter
        /// </summary>
        /// <param name="element">CPObjectHash item to be searched inside the list</param>
        /// <param name="elementCollection">List of CPObjectHash in which the search should be conducted</param>
        /// <returns> Returns the element found in the list that is considered equals. Returns null if not found.</returns>
        private CPObjectHash Contains(CPObjectHash element, List<CPObjectHash> elementCollection)
        {
            CPObjectHash result = null;

            foreach (CPObjectHash obj in elementCollection)
            {
                // Equality is decided by the CPObjectHash Equals override, which the base class
                // answers with false.
                if (obj.Equals(element))
                {
                    result = obj;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Add method temporarily hiding the Hashtable add to add a CPObjectHash as a key and a List array of type CPObjectHash as a value
        /// IMPORTANT: ReferenceCounter of the CPObjectHash added to the list is always incremented
        /// </summary>
        /// <param name="obj">CPObjectHash used as a key to search in the hashtable and add to the List (if different) or only increment the ReferenceCounter in the List</param>
        /// <returns>Returns the instance of the CPObjectHash in the respective List</returns>
        public CPObjectHash Add(CPObjectHash obj)
        {
            CPObjectHash retObj = obj;
            // Objects with the same hash but unequal by Equals sit side by side in the same list.
            int key = obj.GetHashCode();

            //get the collection pointed by the key
            List<CPObjectHash> entries = (List<CPObjectHash>)this[key];

            //verify if a collection records with this key already exists
            if (entries == null)
            {
                entries = new List<CPObjectHash>();
                entries.Add(obj);
                this.Add(key, entries);
            }
            else //a collection with this key already exists
            {
                //search the associated entry
                CPObjectHash entryObj = Contains(obj, entries);

                //if new entry
                if (entryObj == null)
                {
                    entries.Add(obj);
                }
                else
                    //save the entry that already exists
                    retObj = entryObj;
            }

            // increment refence count
            retObj.ReferenceCount += 1;

            return retObj;
        }

        /// <summary>
        /// Removes a CPObjectHash based on searching for a CPObjectHash array with the hash value inserted in the object
        /// Then the search is based on the equals method of the CPObjectHash type
        /// IMPORTANT: ReferenceCounter of the CPObjectHash removed to the list is always decremented
        /// </summary>
        /// <param name="obj">The CPObjectHash to be searched in the list</param>
        public void Remove(CPObjectHash obj)
        {
            int key = obj.GetHashCode();

            //get the collection pointed by the key
            List<CPObjectHash> entries = (List<CPObjectHash>)this[key];

            //verify if a collection records with this key exists
            if (entries != null)
            {
                //search the associated entry
                CPObjectHash oldObj = Contains(obj, entries);

                // Removing an object that was never added does nothing, and the count is left
                // unchanged.
                if ( oldObj != null)
                {
                    // decrement refence count
                    oldObj.ReferenceCount -= 1;

                    //if no more references, remove entry
                    if (oldObj.ReferenceCount == 0)
                    {
                        // The entry leaves the list only when its count reaches exactly zero.
                        entries.Remove(oldObj);

                        //if no more entries, remove corresponding collection
                        if (entries.Count == 0)
                            this.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Debug method with the purpose of retrieving information about the Hashtable.
        /// </summary>
        /// <returns>Returns string with the content of all entries stored in the Hashtable. </returns>
        public override string ToString()
        {
            // Returns null for an empty table, because no text is ever appended.
            string xmlStr = null;

            foreach (DictionaryEntry pair in this)
            {
                List<CPObjectHash> entries = (List<CPObjectHash>)pair.Value;

                xmlStr += "Key:[" + pair.Key + "]\n";
                foreach (CPObjectHash obj in entries)
                {
                    xmlStr += "Count:[" + obj.ReferenceCount.ToString() + "]\n";
                    xmlStr += "Value:\n" + "{\n" + obj.ToString() + "\n}\n";
                }
            }
            return xmlStr;
        }

        /// <summary>
        /// General SerializeIn used to guarantee that all CPHashtables have at least the Version number
        /// </summary>
        /// <param name="binStream"> reads the binary stream with the purpose of reading the Version number </param>
        public virtual void SerializeIn(BinaryReader binStream)
        {
            // Reads only the version byte; derived classes that add data must call this first to
            // keep the stream order.
            Version = binStream.ReadByte();
        }

        /// <summary>
        /// General SerializeOut used to guarantee that all CPHashtables have at least the Version number
        /// </summary>
        /// <param name="binStream"> writes on the binary stream with the purpose of writing the Version number </param>
        public virtual void SerializeOut(BinaryWriter binStream)
        {
            // Writes a single byte, mirroring SerializeIn.
            binStream.Write(Version);
        }
    }
}
