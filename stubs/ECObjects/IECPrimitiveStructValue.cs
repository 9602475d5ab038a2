// Stand-in for the EC object framework: a primitive value with members of its own (a point's x, y and z).
namespace Bentley.ECObjects.Instance
{
    public interface IECPrimitiveStructValue : IECPropertyValue
    {
        IECPropertyValue this[string accessString] { get; }
    }
}
