// Stand-in for the EC object framework: an array value; reading a member past the end appends members up to it.
namespace Bentley.ECObjects.Instance
{
    public interface IECArrayValue : IECPropertyValue, System.Collections.Generic.IEnumerable<IECPropertyValue>
    {
        int Count { get; }
        IECPropertyValue this[int index] { get; }
    }
}
