// Stand-in for the EC object framework: the lower and upper count allowed at a relationship end.
namespace Bentley.ECObjects.Schema
{
    public interface IECRelationshipCardinality
    {
        int LowerLimit { get; }
        int UpperLimit { get; }
        /// <summary>True for (x,N): the upper limit is int.MaxValue.</summary>
        bool IsUpperLimitUnbounded ();
    }
}
