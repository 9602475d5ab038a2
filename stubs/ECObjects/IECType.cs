// Stand-in for the EC object framework: the type of a property (primitive, struct or array).
namespace Bentley.ECObjects.Schema
{
    public interface IECType
    {
        string Name { get; }
        string DisplayLabel { get; }
    }
}
