// Stand-in for the EC presentation framework: a field rows are sorted by, and which way.
namespace Bentley.EC.Presentation.PersistenceIntegration.Query
{
    public class SortField
    {
        private readonly string m_name;
        private readonly bool m_sortAscending;

        public SortField (string name, bool sortAscending)
        {
            m_name = name;
            m_sortAscending = sortAscending;
        }

        public string Name
        {
            get { return m_name; }
        }

        public bool SortAscending
        {
            get { return m_sortAscending; }
        }
    }
}
