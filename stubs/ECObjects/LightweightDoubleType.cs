// Stand-in for the EC object framework: a double property read and written through the caller's delegates.
namespace Bentley.ECObjects.Lightweight
{
    public class LightweightDoubleType : LightweightValueType<double>
    {
        public LightweightDoubleType (ValueDelegate getter, SetDelegate setter) : base ("double", getter, setter)
        {
        }
    }
}
