// Stand-in for the EC controls: a dialog listing the session's open repository connections to pick one.
using System.Windows.Forms;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;

namespace Bentley.EC.Controls
{
    public class SelectRepositoryConnectionForm : Form
    {
        private readonly ListBox m_list = new ListBox ();

        public SelectRepositoryConnectionForm (ECSession session)
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            m_list.Dock = DockStyle.Fill;
            m_list.FormattingEnabled = true;
            foreach (RepositoryConnection connection in RepositoryConnectionServiceFactory.GetService ().GetOpenConnections (session))
                m_list.Items.Add (connection);
            m_list.Format += (sender, e) => e.Value = ((RepositoryConnection)e.ListItem).RepositoryIdentifier.Location;
            Controls.Add (m_list);
            Controls.Add (ok);
            Controls.Add (cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The connection chosen; null when none is.</summary>
        public RepositoryConnection SelectedConnection
        {
            get { return m_list.SelectedItem as RepositoryConnection; }
        }
    }
}
