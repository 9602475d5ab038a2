using System;
using System.Drawing;
using System.IO;
using SysaNix;
using Xunit;

namespace SysaNix.Tests
{
    public class ObjectsTests
    {
        private class Grade : CPObjectHash
        {
            public double Slope;
            public Color Color = Color.Red;

            public Grade (double slope) : base (ObjectType.Geometric, 1) { Slope = slope; }

            public override bool Equals (CPObject other) { return other is Grade && ((Grade)other).Slope == Slope; }
            public override int GetHashCode () { return (int)Slope; }

            public override void SerializeIn (BinaryReader binStream)
            {
                base.SerializeIn (binStream);
                Slope = binStream.ReadDouble ();
                Color = SerializeColorIn (binStream);
            }

            public override void SerializeOut (BinaryWriter binStream)
            {
                base.SerializeOut (binStream);
                binStream.Write (Slope);
                SerializeColorOut (binStream, Color);
            }
        }

        [Fact]
        public void HashTableSharesEqualObjectsCountsReferencesAndRoundTrips ()
        {
            CPHashTable table = new CPHashTable (3);
            Grade first = new Grade (2.5);
            Assert.Same (first, table.Add (first));
            Assert.Same (first, table.Add (new Grade (2.5)));
            Assert.Equal (2, first.ReferenceCount);
            Grade sameHash = new Grade (2.75);
            Assert.Same (sameHash, table.Add (sameHash));
            Assert.Single (table);

            table.Remove (new Grade (9));
            table.Remove (new Grade (2.5));
            Assert.Equal (1, first.ReferenceCount);
            table.Remove (sameHash);
            table.Remove (first);
            Assert.Empty (table);
            Assert.Null (table.ToString ());

            MemoryStream stream = new MemoryStream ();
            table.SerializeOut (new BinaryWriter (stream));
            stream.Position = 0;
            CPHashTable read = new CPHashTable ();
            read.SerializeIn (new BinaryReader (stream));
            Assert.Equal (3, read.Version);
        }

        [Fact]
        public void ObjectStreamKeepsTypeCountAndColoursAndSurvivesBadGuids ()
        {
            Grade parent = new Grade (1);
            Grade saved = new Grade (4.5) { Parent = parent, ReferenceCount = 7, Color = Color.FromArgb (10, 20, 30, 40) };
            Grade read = new Grade (0);
            read.ReadFromMemory (saved.SaveToMemory ());
            Assert.Equal (ObjectType.Geometric, read.ObjectType);
            Assert.Equal (saved.Guid, read.Guid);
            Assert.Equal (parent.Guid, read.ParentGuid);
            Assert.Equal (7, read.ReferenceCount);
            Assert.Equal (4.5, read.Slope);
            Assert.Equal (saved.Color.ToArgb (), read.Color.ToArgb ());

            saved.Color = Color.Red;
            read.ReadFromMemory (saved.SaveToMemory ());
            Assert.True (read.Color.IsNamedColor);
            Assert.Equal ("Red", read.Color.Name);

            MemoryStream stream = new MemoryStream ();
            BinaryWriter writer = new BinaryWriter (stream);
            writer.Write ((byte)1);
            writer.Write ((int)ObjectType.Layer);
            writer.Write ("not a guid");
            writer.Write ("nor this");
            writer.Write (0);
            CPObjectHash broken = new CPObjectHash ();
            broken.ReadFromMemory (stream.ToArray ());
            Assert.Equal (ObjectType.Layer, broken.ObjectType);
            Assert.Equal (Guid.Empty, broken.ParentGuid);
            Assert.False (broken.HasValidGuid ());

            Guid kept = broken.Guid = Guid.NewGuid ();
            broken.ReadFromMemory (new byte[] { 0 });
            Assert.Equal (0, broken.Version);
            Assert.Equal (kept, broken.Guid);
            Assert.Equal (ObjectType.Layer, broken.ObjectType);
        }
    }
}
