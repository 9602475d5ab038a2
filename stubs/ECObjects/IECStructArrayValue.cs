// Stand-in for the EC object framework: an array whose members are struct values.
namespace Bentley.ECObjects.Instance
{
    public interface IECStructArrayValue : IECArrayValue
    {
    }
}
