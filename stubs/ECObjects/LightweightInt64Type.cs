// Stand-in for the EC object framework: a long property read and written through the caller's delegates.
namespace Bentley.ECObjects.Lightweight
{
    public class LightweightInt64Type : LightweightValueType<long>
    {
        public LightweightInt64Type (ValueDelegate getter, SetDelegate setter) : base ("long", getter, setter)
        {
        }
    }
}
