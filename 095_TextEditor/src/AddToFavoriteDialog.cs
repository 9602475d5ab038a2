using System.Collections.Generic;
using System.Windows.Forms;

namespace TextEditor
{
    /// <summary>Asks for the description of a character added to the favourites; OK needs a description not already used.</summary>
    public class AddToFavoriteDialog : Form
    {
        private readonly List<FavoriteChar> m_favorites;
        private readonly TextBox m_description = new TextBox { Dock = DockStyle.Top };
        private readonly Button m_ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

        public AddToFavoriteDialog (List<FavoriteChar> favorites)
        {
            m_favorites = favorites;
            Text = "Add to favorites";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size (260, 60);
            Controls.Add (m_description);
            Controls.Add (m_ok);
            AcceptButton = m_ok;
            m_ok.Enabled = false;
            m_description.TextChanged += (s, e) => m_ok.Enabled = m_description.Text.Trim ().Length > 0 && !m_favorites.Exists (f => f.Description == m_description.Text.Trim ());
        }

        public string Description
        {
            get { return m_description.Text.Trim (); }
        }
    }
}
