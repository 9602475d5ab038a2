// Stand-in for the EC object framework: what holds lightweight values: the owner's object they are read from.
namespace Bentley.ECObjects.Lightweight
{
    public interface IECLightweightContainer
    {
        object InstanceData { get; }
    }
}
