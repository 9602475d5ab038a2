// Stand-in for the EC framework: the lightweight type of 3-D point properties, its value got and set through delegates.
namespace Bentley.ECObjects.Lightweight
{
    public class LightweightDPoint3dType : LightweightValueType<Bentley.Geometry.DPoint3d>
    {
        public LightweightDPoint3dType (ValueDelegate getter, SetDelegate setter) : base ("point3d", getter, setter)
        {
        }
    }
}
