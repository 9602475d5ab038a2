// Stand-in for the EC framework's UI: the base of the repository file dialogs, on a WinForms form: the files and
// folders of the current repository folder in a list, a name box and a filter box. A folder opens on double click;
// OK with a listed file selects it, with a new name (when allowed) creates it.
using System;
using System.IO;
using System.Windows.Forms;
using Bentley.EC.Presentation.Navigation;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Controls
{
    public class FileDialog : IDisposable
    {
        private readonly Form m_form = new Form ();
        private readonly ListBox m_list = new ListBox ();
        private readonly TextBox m_name = new TextBox ();
        private readonly ComboBox m_filters = new ComboBox ();
        private RepositoryConnection m_connection;

        public FileDialog ()
        {
            m_list.SetBounds (12, 12, 360, 200);
            m_name.SetBounds (12, 220, 360, 21);
            m_filters.SetBounds (12, 248, 360, 21);
            m_filters.DropDownStyle = ComboBoxStyle.DropDownList;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds (216, 280, 75, 23);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds (297, 280, 75, 23);
            m_form.Controls.AddRange (new Control[] { m_list, m_name, m_filters, ok, cancel });
            m_form.AcceptButton = ok;
            m_form.CancelButton = cancel;
            m_form.ClientSize = new System.Drawing.Size (384, 315);
            m_list.SelectedIndexChanged += (s, e) => { NavNode node = m_list.SelectedItem as NavNode; if (null != node && node.IsFileBacked) m_name.Text = node.Label; };
            m_list.DoubleClick += (s, e) => { NavNode node = m_list.SelectedItem as NavNode; if (null != node && !node.IsFileBacked) { DirectoryNode = node; Fill (); } };
            m_list.DisplayMember = "Label";
        }

        public string Text { get { return m_form.Text; } set { m_form.Text = value; } }

        public bool RestrictToActiveRepository { get; set; }

        public bool AddExtension { get; set; }

        public bool AllowNewFileSelection { get; set; }

        public string FileName { get { return m_name.Text; } set { m_name.Text = value; } }

        /// <summary>"label|extensions|label|extensions".</summary>
        public string Filter
        {
            get { return FilterFactory.GetStringFromFilterItems (new System.Collections.ArrayList (m_filters.Items)); }
            set
            {
                m_filters.Items.Clear ();
                foreach (FilterItem item in FilterFactory.GetFilterItemsFromString (value))
                    m_filters.Items.Add (item);
                m_filters.DisplayMember = "Label";
                if (m_filters.Items.Count > 0)
                    m_filters.SelectedIndex = 0;
            }
        }

        /// <summary>1-based, as the filter string is.</summary>
        public int FilterIndex { get { return m_filters.SelectedIndex + 1; } set { if (value > 0 && value <= m_filters.Items.Count) m_filters.SelectedIndex = value - 1; } }

        /// <summary>The label of the selected filter.</summary>
        public string SelectedFileExtension { get { FilterItem item = m_filters.SelectedItem as FilterItem; return null == item ? null : item.Label; } }

        public NavNode DirectoryNode { get; private set; }

        public ECTypedKey DirectoryKey { get { return null == DirectoryNode ? null : DirectoryNode.Key; } }

        public NavNode FileNode { get; private set; }

        public ECTypedKey FileKey { get { return null == FileNode ? null : FileNode.Key; } }

        public SelectionTypes SelectionType { get; private set; }

        public void SetDirectoryNode (RepositoryConnection connection, NavNode node)
        {
            m_connection = connection;
            DirectoryNode = node;
        }

        /// <summary>Opens on the file's folder with the file selected.</summary>
        public void SetFileNode (RepositoryConnection connection, NavNode node)
        {
            m_connection = connection;
            FileNode = node;
            DirectoryNode = new NavigationService ().GetParent (connection, node, null);
            FileName = node.Label;
        }

        public void SetFileKey (RepositoryConnection connection, ECTypedKey key)
        {
            SetFileNode (connection, new NavigationService ().GetNodeFromKey (connection, key));
        }

        public void SetDirectoryKey (RepositoryConnection connection, ECTypedKey key)
        {
            SetDirectoryNode (connection, new NavigationService ().GetNodeFromKey (connection, key));
        }

        private void Fill ()
        {
            m_list.Items.Clear ();
            if (null == m_connection || null == DirectoryNode)
                return;
            FilterItem filter = m_filters.SelectedItem as FilterItem;
            foreach (NavNode child in new NavigationService ().GetChildren (m_connection, DirectoryNode, 0, null))
            {
                bool shown = !child.IsFileBacked || null == filter;
                if (!shown)
                    foreach (string ext in filter.ExtensionList.Split (';'))
                        shown |= ext.Trim () == "*.*" || child.Label.EndsWith (ext.Trim ().TrimStart ('*'), StringComparison.OrdinalIgnoreCase);
                if (shown)
                    m_list.Items.Add (child);
            }
        }

        public DialogResult ShowDialog ()
        {
            Fill ();
            DialogResult result = m_form.ShowDialog ();
            if (DialogResult.OK != result)
                return result;
            NavNode picked = null;
            foreach (NavNode node in m_list.Items)
                if (node.IsFileBacked && 0 == string.Compare (node.Label, FileName, StringComparison.OrdinalIgnoreCase))
                    picked = node;
            if (null != picked)
            {
                FileNode = picked;
                SelectionType = SelectionTypes.SelectFile;
            }
            else if (AllowNewFileSelection && !string.IsNullOrEmpty (FileName))
            {
                FilterItem filter = m_filters.SelectedItem as FilterItem;
                if (AddExtension && "" == Path.GetExtension (FileName) && null != filter)
                    FileName += filter.ExtensionList.Split (';')[0].Trim ().TrimStart ('*');
                SelectionType = SelectionTypes.CreateFile;
            }
            else
                return DialogResult.Cancel;
            return result;
        }

        public void Dispose ()
        {
            m_form.Dispose ();
        }
    }
}
