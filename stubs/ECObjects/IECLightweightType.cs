// Stand-in for the EC object framework: a property type whose values live in the owner's object (lightweight).
namespace Bentley.ECObjects.Lightweight
{
    public interface IECLightweightType : Schema.IECType
    {
    }
}
