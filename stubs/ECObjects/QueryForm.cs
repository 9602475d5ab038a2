// Stand-in for the EC controls: a dialog building a query: the classes of the connection's schemas to search.
using System.Windows.Forms;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Controls
{
    public class QueryForm : Form
    {
        private readonly CheckedListBox m_classes = new CheckedListBox ();
        private readonly RepositoryConnection m_connection;
        private readonly ECQuery m_startQuery;

        public QueryForm (RepositoryConnection connection, ECQuery query)
        {
            m_connection = connection;
            m_startQuery = query;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            m_classes.Dock = DockStyle.Fill;
            m_classes.CheckOnClick = true;
            Controls.Add (m_classes);
            Controls.Add (ok);
            Controls.Add (cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Only list classes the repository holds instances of (asked of the provider with a one-result query).</summary>
        public bool ShowOnlyClassesWithInstances { get; set; } = true;

        protected override void OnLoad (System.EventArgs e)
        {
            PersistenceService service = PersistenceServiceFactory.GetService ();
            foreach (IECSchema schema in service.GetConnectionSchemas (m_connection, false))
                foreach (IECClass ecClass in schema)
                {
                    if (ShowOnlyClassesWithInstances && 0 == service.ExecuteQuery (m_connection, new ECQuery (ecClass) { MaxResults = 1 }).Count)
                        continue;
                    bool searched = null != m_startQuery && m_startQuery.SearchClasses.Exists (s => ECClassHelper.AreEqual (s.Class, ecClass));
                    m_classes.Items.Add (new ClassItem (ecClass), searched);
                }
            base.OnLoad (e);
        }

        /// <summary>A query over the checked classes (the starting query's where clause kept).</summary>
        public ECQuery Query
        {
            get
            {
                ECQuery query = new ECQuery ();
                foreach (ClassItem item in m_classes.CheckedItems)
                    query.SearchClasses.Add (new SearchClass (item.Class, true));
                if (null != m_startQuery)
                    query.WhereClause = m_startQuery.WhereClause;
                return query;
            }
        }

        private class ClassItem
        {
            public ClassItem (IECClass ecClass)
            {
                Class = ecClass;
            }

            public IECClass Class { get; private set; }

            public override string ToString ()
            {
                return Class.DisplayLabel;
            }
        }
    }
}
