// Stand-in for the EC object framework: a primitive property type and the .NET type of its values.
namespace Bentley.ECObjects.Schema
{
    public interface IECPrimitiveType : IECType
    {
        System.Type NativeCLRType { get; }
    }
}
