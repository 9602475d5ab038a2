// Stand-in for the EC object framework: an array type, its element type and how many members it may hold.
namespace Bentley.ECObjects.Schema
{
    public interface IECArrayType : IECType
    {
        IECType ElementType { get; }
        int MinOccurs { get; }
        int MaxOccurs { get; }
    }
}
