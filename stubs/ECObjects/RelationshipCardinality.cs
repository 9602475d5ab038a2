// Stand-in for the EC object framework: a cardinality such as (0,1) or (0,N); N is int.MaxValue.
namespace Bentley.ECObjects.Schema
{
    public class RelationshipCardinality : IECRelationshipCardinality
    {
        private readonly int m_lower;
        private readonly int m_upper;

        public static readonly RelationshipCardinality OneOne = new RelationshipCardinality (1, 1);
        public static readonly RelationshipCardinality ZeroMany = new RelationshipCardinality (0, int.MaxValue);

        public RelationshipCardinality (int lowerLimit, int upperLimit)
        {
            m_lower = lowerLimit;
            m_upper = upperLimit;
        }

        public int LowerLimit
        {
            get { return m_lower; }
        }

        public int UpperLimit
        {
            get { return m_upper; }
        }

        public bool IsUpperLimitUnbounded ()
        {
            return int.MaxValue == m_upper;
        }
    }
}
