// Stand-in for the EC object framework: the value of one property of an instance.
namespace Bentley.ECObjects.Instance
{
    public interface IECPropertyValue
    {
    }
}
