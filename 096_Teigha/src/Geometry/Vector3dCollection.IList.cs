namespace Teigha.Geometry
{
    public sealed partial class Vector3dCollection
    {
        /// <summary>
        /// A value that is not a Vector3d throws InvalidCastException from the cast.
        /// </summary>
        int System.Collections.IList.Add(object value)
        {
            return Add((Vector3d)value);
        }

        bool System.Collections.IList.Contains(object value)
        {
            return value is Vector3d && Contains((Vector3d)value);
        }

        int System.Collections.IList.IndexOf(object value)
        {
            return value is Vector3d ? IndexOf((Vector3d)value) : -1;
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            Insert(index, (Vector3d)value);
        }

        void System.Collections.IList.Remove(object value)
        {
            if (value is Vector3d)
                Remove((Vector3d)value);
        }
    }
}
