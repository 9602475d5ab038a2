/*
 * Builds modal dialogs that ask the user for a password, and for a user name as well in LoginForm.
 * The title, message and icon choice are stored first, and then InitializeComponent reads them to
 * build the window. The message area is a right-to-left FlowLayoutPanel, and AddControls is a hook
 * that InitializeComponent calls in the middle of filling it. That lets LoginForm add its
 * user-name row between the message and the password row. Each control is built during
 * construction, so Password and Login can be read as soon as the constructor returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.RasterManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PasswordForm : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Created in InitializeComponent and released by Dispose.
        /// </summary>
        private Container components = null;
        /// <summary>
        /// Assigned inside InitializeComponent, so Password depends on the constructor having
        /// finished.
        /// </summary>
        private System.Windows.Forms.TextBox m_passwordBox;
        private String m_message;
        private String m_title;
        /// <summary>
        /// True shows the "Error" icon and false shows the "Warning" icon, both fetched at 32x32.
        /// </summary>
        private bool m_errorIcon;
        
        /// <summary>
        /// The three fields must be set before InitializeComponent runs, because it reads them to
        /// set the caption, the message text and the icon.
        /// </summary>
        public PasswordForm (String title, String message, bool errorIcon)
        {
            m_message = message;
            m_title = title;
            m_errorIcon = errorIcon;

            // Stays false if any step below throws, so the finally block disposes the partly built
            // form instead of leaking it.
            bool success = false;
            try
            {
                InitializeComponent ();

                AbsolutePosition					= true;
                Modal								= true;
                AllowTransparency					= false;
                // Name is read after InitializeComponent has run. For LoginForm that value is
                // "LoginForm", because its AddControls override renames the form.
                AttachAsTopLevelForm (RasterManager.Get(), true, this.Name);

                success = true;
            }
            finally
            {
                if (!success)
                    this.Dispose (true);
            }
        }

        public String Password
        {
            get
            {
                return m_passwordBox.Text;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(  bool disposing  )
        {
            // In both branches the base form gets its Dispose call. On the disposing path that
            // call sits in a finally block, so it still runs if components.Dispose throws.
            if( disposing )
            {
                try
                {
                    if (components != null) 
                    {
                        components.Dispose ();
                    }
                }
                finally
                {
                    base.Dispose (true);
                }
            }
            else
                base.Dispose (false);
        }
		
        /// <summary>
        /// InitializeComponent calls this from the base constructor, after the message and icon are
        /// added and before the password box. An override therefore runs before any derived
        /// constructor body and must not rely on state set there.
        /// </summary>
        protected virtual void AddControls(FlowLayoutPanel panel)
        {
        }
		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(PasswordForm));
            components									    = new System.ComponentModel.Container ();

            resources.ApplyResources (this, "PasswordForm");
            this.FormBorderStyle							= System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox								= false;
            this.MinimizeBox								= false;
            this.Text										= "PasswordForm";

            this.Name										= "PasswordForm";
            this.Text										= m_title;
            this.Padding									= new Padding(4);
            this.AutoScaleMode								= AutoScaleMode.None;
            PictureBox       pictureBox						= new PictureBox();
            resources.ApplyResources( pictureBox, "PasswordForm.PictureBox1");
            pictureBox.Name									= "PictureBox1";
            pictureBox.TabIndex								= 7;
            pictureBox.TabStop								= false;
            //----------
            Size size                                       = new Size(32, 32);
            if (m_errorIcon)
            {
                pictureBox.Image                                = RasterManager.GetIconByName("Error", ref size);
            }
            else
            {
                pictureBox.Image                                = RasterManager.GetIconByName("Warning", ref size);
            }
            //----------

            RichTextBox messageTextBox					    = new System.Windows.Forms.RichTextBox();
            resources.ApplyResources( messageTextBox, "PasswordForm.message");
            messageTextBox.BackColor						= System.Drawing.SystemColors.Control;
            messageTextBox.BorderStyle						= System.Windows.Forms.BorderStyle.None;
            messageTextBox.Name								= "RichTextBox1";
            messageTextBox.ReadOnly							= true;
            messageTextBox.TabIndex							= 8;
            messageTextBox.TabStop							= false;
            messageTextBox.Text								= m_message;

            //----------
            Label		label        						= new System.Windows.Forms.Label();
            resources.ApplyResources( label, "PasswordForm.passwordlabel");
            label.AutoSize									= true;
            label.Name										= "PasswordLabel";
            label.TabIndex									= 3;
            label.Text										= RasterManager.GetLocalizedString ("Password:");
            label.AutoSize									= true;
            label.Anchor									= System.Windows.Forms.AnchorStyles.Right;
            //----------
            TextBox m_passwordBox                           = new System.Windows.Forms.TextBox();
            this.m_passwordBox                              = m_passwordBox;
            resources.ApplyResources( m_passwordBox, "PasswordForm.m_passwordBox");
            m_passwordBox.Name                              = "Password";
            m_passwordBox.TabIndex                          = 1;
            m_passwordBox.UseSystemPasswordChar             = true;

            Button pOkButton								= new System.Windows.Forms.Button();
            Button pCancelButton							= new System.Windows.Forms.Button();

            resources.ApplyResources( pOkButton, "PasswordForm.pOkButton");
            pOkButton.DialogResult							= System.Windows.Forms.DialogResult.OK;
            pOkButton.TabIndex								= 1;
            pOkButton.Text									= RasterManager.GetLocalizedString ("Ok");
            pOkButton.Focus();

            resources.ApplyResources( pCancelButton, "PasswordForm.pCancelButton");
            pCancelButton.DialogResult						= System.Windows.Forms.DialogResult.Cancel;
            pCancelButton.TabIndex							= 2;
            pCancelButton.Text								= RasterManager.GetLocalizedString ("Cancel");

            FlowLayoutPanel messagePanel                    = new FlowLayoutPanel();
            messagePanel.SuspendLayout();
            messagePanel.Dock                               = DockStyle.Fill;
            messagePanel.FlowDirection                      = FlowDirection.RightToLeft;
            messagePanel.Controls.Add(messageTextBox);
            messagePanel.Controls.Add(pictureBox);
            messagePanel.SetFlowBreak(pictureBox, true);
            this.AddControls(messagePanel);
            messagePanel.Controls.Add(this.m_passwordBox);

            messagePanel.Controls.Add(label);
            messagePanel.ResumeLayout();

            FlowLayoutPanel buttonPanel                     = new FlowLayoutPanel();
            buttonPanel.SuspendLayout();
            resources.ApplyResources( buttonPanel, "PasswordForm.buttonPanel");
            buttonPanel.Dock                                = DockStyle.Bottom;
            buttonPanel.FlowDirection                       = FlowDirection.RightToLeft;
            buttonPanel.Controls.Add(pCancelButton);
            buttonPanel.Controls.Add(pOkButton);
            buttonPanel.ResumeLayout();
            this.SuspendLayout();
            this.AcceptButton								= pOkButton;
            this.CancelButton								= pCancelButton;
            this.Controls.Add(messagePanel);
            this.Controls.Add(buttonPanel);
            this.ResumeLayout(false);
        }
        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class LoginForm : PasswordForm
    {
        private System.Windows.Forms.TextBox m_loginBox;

        /// <summary>
        /// All setup happens in the base constructor, which reaches AddControls below, so
        /// m_loginBox already exists when this body runs.
        /// </summary>
        public LoginForm (String title, String message, bool errorIcon)
            : base(title, message, errorIcon)
        {        
        }
        
        public String Login
        {
            get
            {
                return m_loginBox.Text;
            }
            set
            {
                m_loginBox.Text = value;
            }
        }

        protected override void AddControls(FlowLayoutPanel panel)
        {
            // Reads the "LoginForm.*" keys from PasswordForm's resource set.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(PasswordForm));
           //----------
            Label		label        						= new System.Windows.Forms.Label();
            resources.ApplyResources( label, "LoginForm.Loginlabel");
            label.AutoSize									= true;
            label.Name										= "PasswordLabel";
            label.TabIndex									= 3;
            label.Text										= RasterManager.GetLocalizedString ("Username:");
            label.AutoSize									= true;
            label.Anchor									= System.Windows.Forms.AnchorStyles.Right;
            //----------
            TextBox m_loginBox                              = new System.Windows.Forms.TextBox();
            this.m_loginBox                                 = m_loginBox;
            resources.ApplyResources( m_loginBox, "LoginForm.m_loginBox");
            m_loginBox.Name                                 = "Login";
            m_loginBox.TabIndex                             = 1;

            // The panel flows right to left, so the box is added before its label to appear to the
            // label's right. The flow break after the label ends the user-name row, which puts the
            // password row on the next line.
            panel.Controls.Add(m_loginBox);
            panel.Controls.Add(label);
            panel.SetFlowBreak( label, true);

            // Runs during base construction. It sets the Name that the base constructor then
            // passes to AttachAsTopLevelForm.
            resources.ApplyResources( this, "LoginForm");
            this.Name                                       = "LoginForm";
        }

    }
}
