// Stand-in for the EC presentation framework: runs a content group's queries on a connection and gives the rows as
// a model; a group without fields gets one per selected property of the queries' classes.
using System.Collections.Generic;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Presentation.PresentationElements;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Presentation.Content
{
    public class PersistenceServiceContentModelAdapter
    {
        private readonly ContentGroup m_contentGroup;
        private readonly RepositoryConnection m_connection;
        private readonly int m_pageSize;

        /// <summary>pageSize -1: all rows in one page.</summary>
        public PersistenceServiceContentModelAdapter (ContentGroup contentGroup, RepositoryConnection connection, int pageSize)
        {
            m_contentGroup = contentGroup;
            m_connection = connection;
            m_pageSize = pageSize < 0 ? int.MaxValue : pageSize;
        }

        public object GetModel ()
        {
            List<ContentServiceElement> elements = new List<ContentServiceElement> ();
            bool addFields = 0 == m_contentGroup.FieldDisplayInfos.Count;
            foreach (ECQuery query in m_contentGroup.Queries)
            {
                if (addFields)
                    foreach (SearchClass searchClass in query.SearchClasses)
                        foreach (IECProperty property in null == query.SelectClause || query.SelectClause.SelectAllProperties ? (IEnumerable<IECProperty>)searchClass.Class : query.SelectClause.SelectedProperties)
                            if (!m_contentGroup.FieldDisplayInfos.Exists (f => f.Accessor == property.Name))
                                m_contentGroup.FieldDisplayInfos.Add (new FieldDisplayInfo (property));
                foreach (IECInstance instance in PersistenceServiceFactory.GetService ().ExecuteQuery (m_connection, query, m_pageSize))
                    elements.Add (new ContentServiceElement (instance));
            }
            return new ContentServicePageableContainer (m_contentGroup, elements);
        }
    }
}
