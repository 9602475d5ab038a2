// Stand-in for the EC object framework: an instance of a relationship class linking a source and a target instance.
namespace Bentley.ECObjects.Instance
{
    public interface IECRelationshipInstance : IECInstance
    {
        IECInstance Source { get; set; }
        IECInstance Target { get; set; }
    }
}
