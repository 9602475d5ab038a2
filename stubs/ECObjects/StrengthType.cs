// Stand-in for the EC object framework: how strongly a relationship holds its target.
namespace Bentley.ECObjects.Schema
{
    public enum StrengthType
    {
        Referencing,
        Holding,
        Embedding,
    }
}
