using System;
using System.Windows.Forms;

namespace Bentley
{
    /// <summary>
    /// Asks for the user name ("DOMAIN\user" or "user") and password for a document's site.
    /// </summary>
    public class SPLoginDialog : Form
    {
        private TextBox userName = new TextBox { Left = 90, Top = 40, Width = 220 };
        private TextBox password = new TextBox { Left = 90, Top = 70, Width = 220, UseSystemPasswordChar = true };

        public SPLoginDialog(string location)
        {
            Text = "Log In";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Width = 340;
            Height = 180;
            Label site = new Label { Text = new Uri(location).GetLeftPart(UriPartial.Authority), Left = 10, Top = 10, Width = 300 };
            Label userLabel = new Label { Text = "User name:", Left = 10, Top = 43, Width = 80 };
            Label passwordLabel = new Label { Text = "Password:", Left = 10, Top = 73, Width = 80 };
            Button ok = new Button { Text = "OK", Left = 150, Top = 105, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 235, Top = 105, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { site, userLabel, userName, passwordLabel, password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string UserName
        {
            get
            {
                int slash = userName.Text.IndexOf('\\');
                return slash < 0 ? userName.Text : userName.Text.Substring(slash + 1);
            }
            set { userName.Text = value; }
        }

        public string Password
        {
            get { return password.Text; }
            set { password.Text = value; }
        }

        /// <summary>The domain before a '\' in the user name, else null.</summary>
        public string Domain
        {
            get
            {
                int slash = userName.Text.IndexOf('\\');
                return slash < 0 ? null : userName.Text.Substring(0, slash);
            }
        }
    }
}
