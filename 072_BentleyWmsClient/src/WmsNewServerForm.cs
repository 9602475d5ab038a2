using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Bentley.MicroStation.WinForms;

namespace Bentley.WmsClient
{
    /// <summary>
    /// Dialog that gathers the information needed to talk to a WMS server.
    /// </summary>
    /// <remarks>
    /// There are three variants:
    /// <list type="bullet">
    /// <item>
    /// <description>Entering a user name and password</description>
    /// </item>
    /// <item>
    /// <description>Editing the URL of an existing server</description>
    /// </item>
    /// <item>
    /// <description>Creating a new server</description>
    /// </item>
    /// </list>
    /// When the form is dismissed, it is up to the caller to use the entered values.
    /// </remarks>
    public class WmsNewServerForm : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Layout spacing in pixels. Each input row advances the vertical position by TEXT_HEIGHT +
        /// Y_GAP, e.g. 20 + 12 = 32, and the client width is the measured label width + TEXT_WIDTH
        /// + TEXT_RIGHT_PAD.
        /// </summary>
        private static int TEXT_HEIGHT = 20;
        private static int TEXT_WIDTH = 360;
        private static int Y_GAP = 12;
        private static int BTN_HEIGHT = 24;
        private static int TEXT_BOTTOM_PAD = 10;
        private static int TEXT_RIGHT_PAD = 15;
        private static int LABEL_X = 10;
        private static int BUTTON_PAD = 12;

        #region Controls in this form

        /// <summary>
        /// Label for the URL of a server
        /// </summary>
        private System.Windows.Forms.Label m_urlLabel;
        /// <summary>
        /// User enterable text field for URL
        /// </summary>
        private System.Windows.Forms.TextBox m_urlText;
        /// <summary>
        /// Label for userName field
        /// </summary>
        private System.Windows.Forms.Label m_nameLabel;
        /// <summary>
        /// Text field for userName
        /// </summary>
        private System.Windows.Forms.TextBox m_nameText;
        /// <summary>
        /// Label for password field
        /// </summary>
        private System.Windows.Forms.Label m_passwordLabel;
        /// <summary>
        /// Text field for password
        /// </summary>
        private System.Windows.Forms.TextBox m_passwordText;
        /// <summary>
        /// OK button
        /// </summary>
        private System.Windows.Forms.Button m_okButton;
        /// <summary>
        /// Cancel button
        /// </summary>
        private System.Windows.Forms.Button m_cancelButton;
        /// <summary>
        /// Toggle for showing the typed-in password
        /// </summary>
        private System.Windows.Forms.CheckBox m_showPassword;
        #endregion

        /// <summary>
        /// Gets entered URL
        /// </summary>
        internal string URL
        {
            // Only valid when the form was built with the URL field; otherwise m_urlText is null
            // and this throws.
            get { return (m_urlText.Text); }
        }
        /// <summary>
        /// Gets entered user name
        /// </summary>
        internal string UserName
        {
            // Only valid in the login variant; otherwise m_nameText is null and this throws.
            get { return (m_nameText.Text); }
        }
        /// <summary>
        /// Gets entered password
        /// </summary>
        internal string Password
        {
            // Only valid in the login variant; the text is returned whether or not it is shown
            // masked.
            get { return (m_passwordText.Text); }
        }

        /// <summary>
        /// enable/disable things based on text field contents
        /// </summary>
        /// <remarks>
        /// Enables/disables ShowPassword checkbox
        /// </remarks>
        private void SetEnabledState()
        {
            // The checkbox stays disabled while both the name and password fields are empty, and
            // becomes enabled once either holds text.
            m_showPassword.Enabled = (m_passwordText.Text.Length > 0) || (m_nameText.Text.Length > 0);
        }
        /// <summary>
        /// Changes display based on whether show-password check is on
        /// </summary>
        private void SetPasswordState()
        {
            // The password is masked unless the show-password box is checked.
            bool state = (m_showPassword.Checked ? false : true);
            m_passwordText.UseSystemPasswordChar = state;
        }

        /// <summary>
        /// Event handler for state changes
        /// </summary>
        /// <param name="sender"> Like every event handler in .Net </param>
        /// <param name="e"> like every event handler in .Net</param>
        private void ChangeHandler(System.Object sender, System.EventArgs e)
        {
            // Called on text changes in either field and on checkbox changes, so both the enabled
            // state and the masking stay in step with the controls.
            SetEnabledState();
            SetPasswordState();
        }
        /// <summary>
        /// Builds a collection of controls to gather enough info to talk to a WMS server.
        /// </summary>
        /// <param name="create"> If true, we're being asked to create a new server entry</param>
        /// <param name="includeURL"> If true, the "URL" in the data inherent in the server should be modifiable</param>
        /// <param name="includePasswordInfo"> If true, user & password are asked for</param>
        /// <param name="dialogTitle"> The title of the dialog box</param>
        [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "Bentley.WmsClient.Utilities.CalcUsingMeasure(System.String[],System.Drawing.Font,System.Int32)")]
        private void InitializeComponent(bool create, bool includeURL, bool includePasswordInfo, string dialogTitle)
        {
            Font measureFont = null;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            m_okButton = new System.Windows.Forms.Button();
            m_cancelButton = new System.Windows.Forms.Button();

            string urlText = WmsClientLocalization.GetLocalizedString("URL");
            string nameText = WmsClientLocalization.GetLocalizedString("UserName");
            string passwordText = WmsClientLocalization.GetLocalizedString("Password");
            string[] itemsToMeasure = new string[3] { urlText, nameText, passwordText };
            if (includeURL)
            {
                m_urlLabel = new System.Windows.Forms.Label();
                m_urlText = new System.Windows.Forms.TextBox();

                measureFont = m_urlLabel.Font;
            }
            if (includePasswordInfo)
            {
                m_nameLabel = new System.Windows.Forms.Label();
                m_nameText = new System.Windows.Forms.TextBox();
                m_passwordLabel = new System.Windows.Forms.Label();
                m_passwordText = new System.Windows.Forms.TextBox();
                m_showPassword = new System.Windows.Forms.CheckBox();

                measureFont = m_nameLabel.Font;
            }
            int measuredWidth = Utilities.CalcUsingMeasure(itemsToMeasure, measureFont, itemsToMeasure.Length) + 10;

            int yLocation = 12;
            int tabIndex = 1;

            if (includeURL)
            { // if we include URL calc pos and size, and adjust tabIndex
                m_urlLabel.Text = urlText;
                m_urlLabel.Location = new System.Drawing.Point(LABEL_X, 12 + 6);
                m_urlLabel.AutoSize = true;

                m_urlText.Location = new System.Drawing.Point(measuredWidth, 12);
                m_urlText.Size = new System.Drawing.Size(TEXT_WIDTH, TEXT_HEIGHT);
                m_urlText.TabIndex = 1;

                tabIndex = 2;
                yLocation = 12 + (TEXT_HEIGHT + Y_GAP);
            }
            if (includePasswordInfo)
            { // if we include PasswordInfo calc pos and size, and adjust tabIndex
                m_nameLabel.Text = nameText;
                m_nameLabel.Location = new System.Drawing.Point(LABEL_X, yLocation + 6);
                m_nameLabel.AutoSize = true;

                m_nameText.Location = new System.Drawing.Point(measuredWidth, yLocation);
                m_nameText.Size = new System.Drawing.Size(TEXT_WIDTH, TEXT_HEIGHT);
                m_nameText.TabIndex = tabIndex;
                tabIndex++;

                yLocation = yLocation + (TEXT_HEIGHT + Y_GAP);

                m_passwordLabel.Text = passwordText;
                m_passwordLabel.Location = new System.Drawing.Point(LABEL_X, yLocation + 6);
                m_passwordLabel.AutoSize = true;

                m_passwordText.Location = new System.Drawing.Point(measuredWidth, yLocation);
                m_passwordText.Size = new System.Drawing.Size(TEXT_WIDTH, TEXT_HEIGHT);
                m_passwordText.TabIndex = tabIndex;
                tabIndex++;

                yLocation = yLocation + (TEXT_HEIGHT + Y_GAP);

                m_showPassword.Location = new System.Drawing.Point(measuredWidth, yLocation);
                m_showPassword.Text = WmsClientLocalization.GetLocalizedString("ShowPassword");
                m_showPassword.AutoSize = true;
                m_showPassword.TabIndex = tabIndex;
                tabIndex++;

                yLocation = yLocation + (TEXT_HEIGHT + Y_GAP);
            }
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.Size = new System.Drawing.Size(96, BTN_HEIGHT);
            m_okButton.TabIndex = tabIndex;
            m_okButton.Text = WmsClientLocalization.GetLocalizedString("Ok");
            AcceptButton = m_okButton;

            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Size = new System.Drawing.Size(96, BTN_HEIGHT);
            m_cancelButton.TabIndex = tabIndex + 1;
            m_cancelButton.Text = WmsClientLocalization.GetLocalizedString("Cancel");
            CancelButton = m_cancelButton;

            Button[] toSize = new Button[2] { m_okButton, m_cancelButton };
            Utilities.SetButtonWidths(toSize, m_okButton.Height, 96);

            ClientSize = new Size(measuredWidth + TEXT_WIDTH + TEXT_RIGHT_PAD, yLocation + BTN_HEIGHT + TEXT_BOTTOM_PAD);

            m_cancelButton.Location = new System.Drawing.Point(Width - 15 - m_cancelButton.Width, yLocation);
            m_okButton.Location = new System.Drawing.Point(m_cancelButton.Left - 12 - m_okButton.Width, yLocation);
            Text = dialogTitle;

            SuspendLayout();
            // Things we always include
            Controls.Add(m_okButton);
            Controls.Add(m_cancelButton);
            Label m_tempLabel = m_urlLabel;
            if (m_tempLabel != null)
            {
                Controls.Add(m_tempLabel);
                Controls.Add(m_urlText);
            }
            Label m_tempLabel2 = m_nameLabel;
            if (m_tempLabel2 != null)
            {
                Controls.Add(m_tempLabel2);
                Controls.Add(m_nameText);
                Controls.Add(m_passwordLabel);
                Controls.Add(m_passwordText);
                Controls.Add(m_showPassword);

                EventHandler handler = new System.EventHandler(ChangeHandler);
                m_passwordText.TextChanged += handler;
                m_nameText.TextChanged += handler;
                m_showPassword.CheckedChanged += handler;

                SetEnabledState();
                SetPasswordState();
            }

            ResumeLayout();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.Windows.Forms.Button.set_DialogResult(System.Windows.Forms.DialogResult)")]
        internal WmsNewServerForm(string currentUserName, string currentPassword)
        {
            // Set only after construction succeeds; if anything throws first, the finally block
            // disposes the partly built form before the exception escapes.
            bool doneCreating = false;

            try
            {
                // Only the name and password controls exist in this variant, so m_urlText stays
                // null and URL must not be read.
                InitializeComponent(false, false, true, WmsClientLocalization.GetLocalizedString("LoginAndPassword"));
                // Null arguments leave the fields empty; both are set after InitializeComponent so
                // the TextChanged handler updates the show-password checkbox.
                if (null != currentUserName)
                    m_nameText.Text = currentUserName;
                if (null != currentPassword)
                    m_passwordText.Text = currentPassword;

                doneCreating = true;
            }
            finally
            {
                if (!doneCreating)
                    Dispose(true);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.Windows.Forms.Button.set_DialogResult(System.Windows.Forms.DialogResult)")]
        internal WmsNewServerForm(string currentURL)
        {
            bool doneCreating = false;

            try
            {
                // Only the URL controls exist here, so UserName and Password must not be read from
                // this variant.
                InitializeComponent(false, true, false, WmsClientLocalization.GetLocalizedString("EditServerDef"));
                m_urlText.Text = currentURL;

                doneCreating = true;
            }
            finally
            {
                if (!doneCreating)
                    Dispose(true);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.Windows.Forms.Button.set_DialogResult(System.Windows.Forms.DialogResult)")]
        internal WmsNewServerForm()
        {
            bool doneCreating = false;

            try
            {
                // The create flag does not change the layout; this variant builds the same
                // URL-only controls as the edit constructor, with an empty field.
                InitializeComponent(true, true, false, WmsClientLocalization.GetLocalizedString("CreateServerDef"));
                doneCreating = true;
            }
            finally
            {
                if (!doneCreating)
                    Dispose(true);
            }
        }
    }
    /// <summary>
    /// Manages the user layout of the ServersForm
    /// </summary>
    /// <remarks>
    /// The layout starts from defaults and is then overridden by named parameters delivered as a Hashtable
    /// (form size, form location, splitter distance and column widths).
    /// </remarks>
    internal class ServersFormLayout
    {
        /// <summary>
        /// Public fields so the servers form can read them directly once the constructor has merged
        /// the preferences over the defaults.
        /// </summary>
        public Size FormSize;
        public Point FormLocation;
        public int SplitterDistance;
        public int UrlColumnWidth;
        public int ConnectionColumnWidth;
        public int FavoriteColumnWidth;

        /// <summary>
        /// Drives "Servers" form off of the user's configuration information.
        /// </summary>
        /// <param name="prefs"> Collection of all of the user's preferences</param>
        /// <remarks>
        /// It is assumed that there are key-value pairs for each attribute of this class.
        /// </remarks>
        public ServersFormLayout(System.Collections.Hashtable prefs)
        {
            // Defaults apply to any attribute that has no key in prefs, so a partial or empty
            // collection still gives a complete layout.
            FormSize = new Size(934, 323);
            FormLocation = new Point(100, 100);
            SplitterDistance = 465;
            UrlColumnWidth = 329;
            ConnectionColumnWidth = 96;
            FavoriteColumnWidth = 16;

            // An empty enumerator is expected here; MoveNext returns false and the defaults above
            // are kept unchanged.
            System.Collections.IDictionaryEnumerator enumerator = prefs.GetEnumerator();
            if (enumerator.MoveNext())
            {
                string val;
                string key;
                do
                {
                    // The "as" casts yield null for non-string entries; a null key throws on
                    // Equals below, while a null value makes Convert.ToInt32 return 0.
                    key = enumerator.Key as string;
                    val = enumerator.Value as string;

                    // Keys are matched case-sensitively and unknown keys are ignored. A value that
                    // is not a whole number makes Convert.ToInt32 throw, so one bad entry aborts
                    // the whole layout.
                    if (key.Equals("FormWidth"))
                        FormSize.Width = Convert.ToInt32(val);
                    else
                        if (key.Equals("FormHeight"))
                            FormSize.Height = Convert.ToInt32(val);
                        else
                            if (key.Equals("FormX"))
                                FormLocation.X = Convert.ToInt32(val);
                            else
                                if (key.Equals("FormY"))
                                    FormLocation.Y = Convert.ToInt32(val);
                                else
                                    if (key.Equals("SplitterDistance"))
                                        SplitterDistance = Convert.ToInt32(val);
                                    else
                                        if (key.Equals("UrlColumnWidth"))
                                            UrlColumnWidth = Convert.ToInt32(val);
                                        else
                                            if (key.Equals("ConnectionColumnWidth"))
                                                ConnectionColumnWidth = Convert.ToInt32(val);
                                            else
                                                if (key.Equals("FavoriteColumnWidth"))
                                                    FavoriteColumnWidth = Convert.ToInt32(val);
                }
                while (enumerator.MoveNext());
            }
            // make sure form not too small
            int minLWidth = SplitterDistance + 10;
            // Keeps the form at least 10 pixels wider than the splitter position, e.g.
            // SplitterDistance 950 with saved width 934 gives width 960. Only the width is
            // adjusted; height and location are used as read.
            if (minLWidth > FormSize.Width)
                FormSize.Width = minLWidth;
        }
    }
}
