// Stand-in for the EC object framework: an int property read and written through the caller's delegates.
namespace Bentley.ECObjects.Lightweight
{
    public class LightweightInt32Type : LightweightValueType<int>
    {
        public LightweightInt32Type (ValueDelegate getter, SetDelegate setter) : base ("int", getter, setter)
        {
        }
    }
}
