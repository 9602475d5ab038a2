using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.ECXAttributes
    {
    /// <summary>Lets the user tick stored schemas and give the directory they are exported to.</summary>
    public class SchemaSelectionForm : Form
        {
        readonly CheckedListBox m_schemas = new CheckedListBox();
        readonly TextBox m_location = new TextBox();

        public SchemaSelectionForm (IList<string> schemaNames)
            {
            Text = "Export Schemas";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            m_schemas.Width = m_location.Width = 300;
            m_schemas.CheckOnClick = true;
            foreach (string name in schemaNames)
                m_schemas.Items.Add (name);
            Button browse = new Button { Text = "Browse..." };
            browse.Click += delegate
                {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    if (dialog.ShowDialog (this) == DialogResult.OK)
                        m_location.Text = dialog.SelectedPath;
                };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            panel.Controls.AddRange (new Control[] { m_schemas, m_location, browse, ok, cancel });
            Controls.Add (panel);
            AcceptButton = ok;
            CancelButton = cancel;
            }

        public bool IsSelected
            {
            get { return m_schemas.CheckedItems.Count > 0; }
            }

        public string Location
            {
            get { return m_location.Text; }
            }

        public IList<string> SelectedSchemas
            {
            get
                {
                List<string> names = new List<string>();
                foreach (object item in m_schemas.CheckedItems)
                    names.Add ((string) item);
                return names;
                }
            }
        }
    }
