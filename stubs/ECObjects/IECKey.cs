// Stand-in for the EC framework: the key that finds an instance in a model.
namespace Bentley.ECObjects.Instance
{
    public interface IECKey
    {
        string InstanceId { get; }

        /// <summary>True when the other key names the same instance.</summary>
        bool Compare (IECKey other);
    }
}
