using System.Collections;
using Teigha.Geometry;
using Xunit;

namespace Teigha.Tests
{
    // The growable value collections as a library user fills and reads them.
    public class CollectionTests
    {
        [Fact]
        public void Int32CollectionKeepsValuesInOrderAndGrowsAsWritten ()
        {
            var c = new Int32Collection ();
            Assert.Equal (10, c.Capacity);
            for (int i = 0; i < 10; i++)
                c.Add (i);
            Assert.Equal (10, c.Capacity);
            Assert.Equal (10, c.Add (10));           // full: the store doubles
            Assert.Equal (20, c.Capacity);
            c.AddRange (new int[35]);                // 46 needed, more than double: grows to the count needed
            Assert.Equal (46, c.Capacity);
            c.Clear ();
            c.AddRange (new[] { 1, 2, 4 });
            c.Insert (2, 3);
            c.Remove (1);
            c[0] = 7;
            Assert.Equal (new[] { 7, 3, 4 }, c.ToArray ());
            var copy = new int[5];
            c.CopyTo (copy, 1);
            Assert.Equal (new[] { 0, 7, 3, 4, 0 }, copy);
            var seen = new System.Collections.Generic.List<int> ();
            foreach (int v in c)
                seen.Add (v);
            Assert.Equal (new[] { 7, 3, 4 }, seen);
        }

        [Fact]
        public void AnArrayListMadeFromACollectionHoldsJustItsItems ()
        {
            var c = new Int32Collection ();
            c.Add (1);
            c.Add (2);                               // the store keeps 8 spare slots
            Assert.Equal (new object[] { 1, 2 }, new ArrayList (c).ToArray ());
            var u = new UInt32Collection ();
            u.Add (5u);
            Assert.Equal (new object[] { 5u }, new ArrayList (u).ToArray ());
        }

        [Fact]
        public void UInt32AndVector3dCollectionsThroughIList ()
        {
            IList u = new UInt32Collection (new uint[] { 5, 6 });
            u.Add (7u);
            Assert.Equal (2, u.IndexOf (7u));
            Assert.Equal (7u, u[2]);

            var v = new Vector3dCollection (1);
            IList list = v;
            list.Add (new Vector3d (1, 0, 0));
            list.Add (new Vector3d (0, 1, 0));          // capacity 1 doubles to 2
            list.Insert (0, new Vector3d (0, 0, 1));
            Assert.Equal (4, v.Capacity);
            Assert.True (list.Contains (new Vector3d (0, 1, 0)));
            list.Remove (new Vector3d (1, 0, 0));
            Assert.Equal (new[] { new Vector3d (0, 0, 1), new Vector3d (0, 1, 0) }, v.ToArray ());
        }

        [Fact]
        public void IndexesOutsideTheItemsAreRejected ()
        {
            var c = new Int32Collection (new[] { 1, 2 });
            // Insert only takes a place among the items; appending goes through Add.
            Assert.Throws<System.ArgumentOutOfRangeException> (() => c.Insert (2, 3));
            Assert.Throws<System.ArgumentOutOfRangeException> (() => c.Remove (9));
            Assert.Throws<System.ArgumentOutOfRangeException> (() => c[2]);
            Assert.Throws<System.ArgumentOutOfRangeException> (() => c.Capacity = 1);
        }
    }
}
