namespace Bentley.DgnReport
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// This form class creates a form to display to the user while there is work being done behind the scenes.
    /// </summary>
    internal class ShowProgress : Form
    {
        #region Member variables

        /// <summary>
        /// This is our caption label for the form.
        /// </summary>
        private Label caption;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;

        #endregion Member variables

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the ShowProgress class.
        /// </summary>
        /// <param name="formCaption">Caption of Form that appears while Progress bar window appears.</param>
        /// <param name="labelCaption">Caption of Progress bar.</param>
        public ShowProgress(string formCaption, string labelCaption)
        {
            this.InitializeComponent();
            this.Text = "  " + formCaption;
            this.caption.Text = labelCaption;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Is it disposing?</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Constructor and Destructor

        #region Private functions

        /// <summary>
        /// Shows the form that contains the progress bar.
        /// </summary>
        public void ShowForm()
        {
            // The form is shown modeless so the calling code keeps running while it is up.
            this.Show();
        }

        /// <summary>
        /// Closes the progress bar form.
        /// </summary>
        public void CloseForm()
        {
            // Closing a form that was opened with Show also disposes it, so this instance cannot
            // be shown again.
            this.Close();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.caption = new Label();
            this.SuspendLayout();

            //
            // caption
            //
            this.caption.AutoSize = true;
            this.caption.Location = new Point(6, 20);
            this.caption.Name = "caption";
            this.caption.Size = new System.Drawing.Size(40, 13);
            this.caption.TabIndex = 2;
            this.caption.Text = "Loading...";

            //
            // ShowProgress
            //
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(284, 60);
            this.Controls.Add(caption);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowProgress";
            this.ShowInTaskbar = false;
            this.Text = "Loading";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Click += new EventHandler(this.Form_Click);
            this.ControlBox = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// This event closes the progress bar.
        /// </summary>
        /// <param name="sender">The sender object passing this information.</param>
        /// <param name="e">Additional event information that may not be passed from the sender object.</param>
        private void Form_Click(object sender, EventArgs e)
        {
            // The form has no control box and a fixed tool-window border, so a click on the form
            // surface is the only way for the user to close it. A click on the label does not
            // raise this event.
            this.Close();
        }

        #endregion Private functions
    }
}
