using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
{
    public partial class LasFile
    {
        /// <summary>
        /// The LAS 1.0/1.1 public header fields the reader uses, and its point records.
        /// </summary>
        private sealed class LasHeader
        {
            public uint PointDataOffset;
            public byte PointFormat;
            public ushort PointRecordLength;
            public uint PointCount;
            public double XScale, YScale, ZScale, XOffset, YOffset, ZOffset;
        }

        private LasHeader ReadHeader (BinaryReader reader)
        {
            if (Encoding.ASCII.GetString (reader.ReadBytes (4)) != "LASF")
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 100, "Not A LAS File " + m_fileName));
            reader.BaseStream.Seek (24, SeekOrigin.Begin);
            byte major = reader.ReadByte (), minor = reader.ReadByte ();
            if (major != 1 || minor > 1)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 101, "LAS Version " + major + "." + minor + " Not Supported"));
            LasHeader h = new LasHeader ();
            reader.BaseStream.Seek (96, SeekOrigin.Begin);
            h.PointDataOffset = reader.ReadUInt32 ();
            reader.ReadUInt32 ();
            h.PointFormat = reader.ReadByte ();
            h.PointRecordLength = reader.ReadUInt16 ();
            h.PointCount = reader.ReadUInt32 ();
            reader.BaseStream.Seek (131, SeekOrigin.Begin);
            h.XScale = reader.ReadDouble (); h.YScale = reader.ReadDouble (); h.ZScale = reader.ReadDouble ();
            h.XOffset = reader.ReadDouble (); h.YOffset = reader.ReadDouble (); h.ZOffset = reader.ReadDouble ();
            if (h.PointFormat > 1 || h.PointRecordLength < 20)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 102, "LAS Point Format " + h.PointFormat + " Not Supported"));
            return h;
        }

        /// <summary>
        /// The LAS classification (its low five bits) as a LasFeatureType slot: 0 to 9 as they are, 12 overlap,
        /// anything else others.
        /// </summary>
        private static int FeatureSlot (byte classification)
        {
            int c = classification & 0x1F;
            if (c <= 9)
                return c;
            return c == 12 ? (int)LasFeatureType.Overlap : (int)LasFeatureType.Others;
        }

        private void ReadPoints (Action<int, DPoint3d> point)
        {
            if (!File.Exists (m_fileName))
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 80, "File Not Found " + m_fileName));
            using (BinaryReader reader = new BinaryReader (File.OpenRead (m_fileName)))
            {
                LasHeader h = ReadHeader (reader);
                for (uint i = 0; i < h.PointCount; i++)
                {
                    reader.BaseStream.Seek (h.PointDataOffset + (long)i * h.PointRecordLength, SeekOrigin.Begin);
                    int x = reader.ReadInt32 (), y = reader.ReadInt32 (), z = reader.ReadInt32 ();
                    reader.ReadUInt16 ();
                    reader.ReadByte ();
                    byte classification = reader.ReadByte ();
                    point (FeatureSlot (classification), new DPoint3d (x * h.XScale + h.XOffset, y * h.YScale + h.YOffset, z * h.ZScale + h.ZOffset));
                }
            }
        }

        /// <summary>
        /// The classes the file's points fall in, with the number of points of each.
        /// </summary>
        public unsafe LasFeature[] QueryLasFileFeatureTypes ()
        {
            int* present = stackalloc int[LasFeatureTypeCount];
            int* counts = stackalloc int[LasFeatureTypeCount];
            for (int i = 0; i < LasFeatureTypeCount; i++)
                present[i] = counts[i] = 0;
            ReadPoints ((slot, p) => { present[slot] = 1; counts[slot]++; });
            return CreateLasFeatureArray (present, counts);
        }

        /// <summary>
        /// Adds the points of the chosen classes to the DTM as random points.
        /// </summary>
        public void ImportLasFeatureToDTM (DTM dtm, LasFeatureType[] featureTypes)
        {
            if (dtm == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("dtm"));
            if (featureTypes == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("featureTypes"));
            HashSet<int> wanted = new HashSet<int> ();
            foreach (LasFeatureType t in featureTypes)
                wanted.Add ((int)t);
            List<DPoint3d> points = new List<DPoint3d> ();
            ReadPoints ((slot, p) => { if (wanted.Contains (slot)) points.Add (p); });
            dtm.AddPoints (points);
        }
    }
}
