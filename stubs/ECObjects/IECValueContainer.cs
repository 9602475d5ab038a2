// Stand-in for the EC object framework: what holds property values (an instance, a struct value) and finds one by
// its access string ("Name", "Struct.Member", "Array[2].Member").
namespace Bentley.ECObjects.Instance
{
    public interface IECValueContainer
    {
        IECPropertyValue GetPropertyValue (string accessString);
        IECPropertyValue this[string accessString] { get; }
    }
}
