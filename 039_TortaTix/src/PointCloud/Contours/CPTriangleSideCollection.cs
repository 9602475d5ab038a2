/*
 * Stores the triangulation's edges in two levels. A Hashtable buckets the edges by the vertex sum
 * modulo 100000, and each bucket is a Dictionary keyed by the text "smaller,larger". AddSide, Find
 * and both Remove methods build both keys the same way, so an edge is found whichever vertex is
 * given first. Buckets are created on first insert and dropped when their last side is removed.
 * The binary form writes the version byte, then each bucket's key and its keyed sides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using SysaNix;


namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Class that holds Key class for TriangularMesh, it is a hashtable of Triangle side
    /// </summary>
    public class CPTriangleSideCollection : Hashtable
    {

        /// <summary>
        /// Hides Hashtable.Count to count sides, not buckets, by summing every bucket's dictionary.
        /// base.Count, the bucket count, is still what SerializeOut writes.
        /// </summary>
        public new int Count
        {
            get
            {
                int count = 0;
                foreach (DictionaryEntry entry in this)
                {
                    count += ((Dictionary<string, CPTriangleSide>)(entry.Value)).Count;
                }
                return count;
            }
        }

        public byte Version { get; private set; }

        public CPTriangleSideCollection(byte version = 1)
        {
            Version = version;
        }

        /// <summary>
        /// Deep copy: each side is copied, so changes to T1 or T2 in one collection do not reach
        /// the other. A null source gives an empty version 1 collection.
        /// </summary>
        public CPTriangleSideCollection(CPTriangleSideCollection collection)
           : this(collection != null ? collection.Version : (byte)1)
        {
            if (collection != null)
            {
                foreach (DictionaryEntry entry in collection)
                {
                    var sourceSides = (Dictionary<string, CPTriangleSide>)(entry.Value);
                    var sideCopies = new Dictionary<string, CPTriangleSide>();
                    foreach (var entry2 in sourceSides)
                    {
                        sideCopies.Add(entry2.Key, new CPTriangleSide(entry2.Value));
                    }
                    this.Add(entry.Key, sideCopies);
                }
            }
        }

        /// <summary>
        /// The sum is unsigned and the result is below 100000, so the cast to int is never
        /// negative. Sides (3, 7) and (2, 8) share bucket 10 and are told apart by their string
        /// keys.
        /// </summary>
        private int GetHashKey(uint v1, uint v2)
        {
            return (int)((v1 + v2) % 100000);
        }

        private string GetDictionaryKey(uint v1, uint v2)
        {
            if (v1 > v2)
                return v2.ToString() + "," + v1.ToString();
            else
                return v1.ToString() + "," + v2.ToString();
        }

        /// <summary>
        /// The Hashtable indexer yields null for a missing key, so the result is null when the
        /// bucket does not exist.
        /// </summary>
        private Dictionary<string, CPTriangleSide> GetSidesAtKey(int key)
        {
            return ((Dictionary<string, CPTriangleSide>)this[key]);
        }

        /// <summary>
        /// The first call for a side creates it with this triangle as T1; a later call for the same
        /// side writes the triangle into T2.
        /// </summary>
        public CPStatus AddSide(uint v1, uint v2, int triangleIndex)
        {
            //was side inserted in hashtable before?
            int key = GetHashKey(v1, v2);
            if (!this.ContainsKey(key))
            {
                this.Add(key, new Dictionary<string, CPTriangleSide>());
            }
            Dictionary<string, CPTriangleSide> sides = GetSidesAtKey(key);
            string skey = GetDictionaryKey(v1, v2);
            if (sides.ContainsKey(skey))
            {
                CPTriangleSide side = sides[skey];
                side.T2 = triangleIndex;
            }
            else sides.Add(skey, new CPTriangleSide(v1, v2, triangleIndex));
            return CPStatus.OK;
        }

        public bool Remove(uint v1, uint v2)
        {
            int key = GetHashKey(v1, v2);
            Dictionary<string, CPTriangleSide> sides = GetSidesAtKey(key);
            if (sides == null) return false;
            string skey = GetDictionaryKey(v1, v2);
            sides.Remove(skey);
            // Empty buckets are removed so that the bucket count written by SerializeOut only
            // covers buckets that hold sides.
            if (sides.Count == 0) this.Remove(key);
            return true;
        }

        /// <summary>
        /// Detaches one triangle from a side. If it is T1, T2 moves into T1. The side is deleted
        /// only once no triangle remains: with T1 = 4 and T2 = 9, removing 4 leaves T1 = 9 and
        /// returns false, and removing 9 next deletes the side and returns true.
        /// </summary>
        public bool Remove(uint v1, uint v2, int triangle)
        {
            CPTriangleSide side = this.Find(v1, v2);
            if (side == null) return false;
            if (side.T1 == triangle) side.T1 = side.T2;
            side.T2 = -1;
            if (side.T1 == side.T2)
            {
                this.Remove(v1, v2);
                return true;
            }
            return false; //removing only one of the triangle
        }

        public CPTriangleSide Find(uint v1, uint v2)
        {
            int key = GetHashKey(v1, v2);
            Dictionary<string, CPTriangleSide> sides = GetSidesAtKey(key);
            if (sides == null) return null;
            string skey = GetDictionaryKey(v1, v2);
            if (sides.ContainsKey(skey)) return sides[skey];
            return null;
        }

        /// <summary>
        /// Flattens every side into consecutive vertex pairs, two entries per side, in Hashtable
        /// enumeration order.
        /// </summary>
        public List<uint> SideArray()
        {
            var items = new List<uint>();
            foreach (DictionaryEntry entry in this)
            {
                var sides = (Dictionary<string, CPTriangleSide>)entry.Value;
                foreach (CPTriangleSide side in sides.Values)
                {
                    items.Add(side.V1);
                    items.Add(side.V2);
                }
            }
            return items;
        }

        #region serialization

        /// <summary>
        /// Existing content is cleared only for a version 1 stream; any other version byte leaves
        /// the collection as it was.
        /// </summary>
        public virtual void SerializeIn(BinaryReader binStream)
        {
            Version = binStream.ReadByte();
            if (Version == 1)
            {
                int count = binStream.ReadInt32();
                this.Clear();
                for (int i = 0; i < count; i++)
                {
                    Dictionary<string, CPTriangleSide> sides = new Dictionary<string, CPTriangleSide>();
                    int key = binStream.ReadInt32();
                    int count2 = binStream.ReadInt32();
                    for (int j = 0; j < count2; ++j)
                    {
                        string skey = binStream.ReadString();
                        CPTriangleSide side = new CPTriangleSide();
                        side.SerializeIn(binStream);
                        sides.Add(skey, side);
                    }
                    this.Add(key, sides);
                }
            }
        }

        public virtual void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Version);
            binStream.Write(base.Count);
            foreach (DictionaryEntry entry in this)
            {
                var sides = ((Dictionary<string, CPTriangleSide>)entry.Value);
                int key = (int)entry.Key;
                binStream.Write(key);
                binStream.Write(sides.Count);
                foreach (string skey in sides.Keys)
                {
                    binStream.Write(skey);
                    var value = sides[skey];
                    value.SerializeOut(binStream);
                }

            }
        }

        #endregion serialization
    }
}
