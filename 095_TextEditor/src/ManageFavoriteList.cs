using System.Collections.Generic;
using System.Windows.Forms;

namespace TextEditor
{
    /// <summary>Lists the favourite characters; Delete removes the selected ones, OK keeps what is left.</summary>
    public class ManageFavoriteList : Form
    {
        private readonly ListBox m_list = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, FormattingEnabled = true };

        public ManageFavoriteList (List<FavoriteChar> favorites)
        {
            Text = "Manage favorites";
            ClientSize = new System.Drawing.Size (260, 240);
            m_list.Format += (s, e) => e.Value = (int)((FavoriteChar)e.ListItem).Code + " " + ((FavoriteChar)e.ListItem).Description;
            foreach (FavoriteChar favorite in favorites)
                m_list.Items.Add (favorite);
            Button delete = new Button { Text = "Delete", Dock = DockStyle.Bottom };
            delete.Click += (s, e) => { while (m_list.SelectedItems.Count > 0) m_list.Items.Remove (m_list.SelectedItems[0]); };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add (m_list);
            Controls.Add (delete);
            Controls.Add (ok);
            AcceptButton = ok;
        }

        public List<FavoriteChar> FavoriteList
        {
            get
            {
                List<FavoriteChar> favorites = new List<FavoriteChar> ();
                foreach (FavoriteChar favorite in m_list.Items)
                    favorites.Add (favorite);
                return favorites;
            }
        }
    }
}
