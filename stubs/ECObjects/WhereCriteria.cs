// Stand-in for the EC object framework: criteria joined by AND/OR; also a criterion itself (a bracketed group).
using System.Collections.Generic;

namespace Bentley.EC.Persistence.Query
{
    public class WhereCriteria : WhereCriterion
    {
        private readonly List<WhereCriterion> m_criteria = new List<WhereCriterion> ();
        // m_operators[i] joins criterion i to criterion i-1; m_operators[0] is unused.
        private readonly List<LogicalOperator> m_operators = new List<LogicalOperator> ();

        public int Count
        {
            get { return m_criteria.Count; }
        }

        public WhereCriterion this[int index]
        {
            get { return m_criteria[index]; }
        }

        /// <summary>Adds a criterion joined to the previous one by AND.</summary>
        public void Add (WhereCriterion criterion)
        {
            Add (LogicalOperator._AND_, criterion);
        }

        public void Add (LogicalOperator logicalOperator, WhereCriterion criterion)
        {
            m_criteria.Add (criterion);
            m_operators.Add (logicalOperator);
        }

        public LogicalOperator GetLogicalOperatorBefore (int index)
        {
            return m_operators[index];
        }

        public LogicalOperator GetLogicalOperatorAfter (int index)
        {
            return m_operators[index + 1];
        }

        public void SetLogicalOperatorBefore (int index, LogicalOperator logicalOperator)
        {
            m_operators[index] = logicalOperator;
        }
    }
}
