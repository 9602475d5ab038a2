// Stand-in for the DWG library: a growable list of integers.
namespace Teigha.Geometry
{
    public class IntegerCollection : System.Collections.ObjectModel.Collection<int>
    {
        public IntegerCollection() { }

        public IntegerCollection(int[] values) { foreach (int v in values) Add(v); }
    }
}
