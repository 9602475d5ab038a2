// Stand-in for the EC object framework: a struct value, its members found by access string.
namespace Bentley.ECObjects.Instance
{
    public interface IECStructValue : IECPropertyValue, IECNamedValueContainer
    {
        IECPropertyValue this[string accessString] { get; }
    }
}
