using System;
using System.Text;
using Bentley.ResourceManagement;
using System.Reflection;
using System.Resources;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms;
using System.Windows;

namespace FontUtilities
    {
    /// <summary>
    /// This handles the form that the dialog goes in.
    /// </summary>

    internal class FontUtilDialogContainer : Bentley.MicroStation.WinForms.Adapter
    {
        #region Data members

        /// <summary>
        /// Host of the WPF content.
        /// </summary>
        private ElementHost m_host;

        #endregion /* End data members */

        #region Methods

        /// <summary>
        /// Constructor. Assigns the passed in add-in object to the local container, 
        /// initializes the dialog, and attaches to MicroStation.
        /// </summary>
        public FontUtilDialogContainer(FontUtilitiesApplication addIn)
            {
            // Stays false unless every step below completes, so the finally block can tell a
            // failed construction from a good one.
            bool initializedSuccessfully = false;

            try
                {
                // Resources are looked up in the assembly that defines the add-in class, not
                // whichever assembly happens to be calling.
                Assembly executingAssembly = Assembly.GetAssembly(typeof(FontUtilitiesApplication));
                // Must be set before InitializeComponent, which reads the form name, title and
                // dialog strings from it.
                this.ResourceManager = new ResourceManager("fontutilities", executingAssembly);

                this.InitializeComponent();

                // Uses the Name that InitializeComponent set, so attaching has to come after it.
                this.AttachAsTopLevelForm(addIn, true, this.Name);
                initializedSuccessfully = true;
                }
            finally 
                { 
                // If anything above threw, the half-built form is disposed before the exception
                // leaves the constructor, since the caller never gets a reference to dispose it.
                if (initializedSuccessfully == false)
                    this.Dispose(true); 
                }    
            }

        /// <summary>
        /// Give any subscriptions a chance to clean up.
        /// </summary>
        private void Dispose()
            {
            // Private overload called only from Dispose(bool); it detaches from MicroStation
            // before the base class tears the form down.
            this.DetachFromMicroStation();
            }

        /// <summary>
        /// Dispose clean-up.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            // Detaching only happens on an explicit dispose; the finalizer path skips it and goes
            // straight to the base class.
            if (disposing)
                {
                try
                    {
                    this.Dispose();
                    }
                finally 
                    { 
                    // Runs even if detaching throws, so the base class always releases its
                    // resources.
                    base.Dispose(true); 
                    }
                }
            else
                {
                base.Dispose(false);
                }
            }

        #endregion /* End methods */

        #region Accessors / Mutators

        /// <summary>
        /// Getter/setter for the resources this container uses.
        /// </summary>
        private ResourceManager ResourceManager { get; set; }

        /// <summary>
        /// Handle my winforms.container being made invisible
        /// </summary>
        private void HideHost(System.Object s, EventArgs t)
            {
            // Guard for the case where the field is never assigned; InitializeComponent adds its
            // host to Controls but leaves the field null.
            if (null != this.m_host)
                {
                // Our WPF host requires explicit exterior visible assignment
                // as it's not aware of the winform's visibility being changed.
                this.m_host.Visible = this.Visible;
                }
            }

        #endregion /* End Accessors / Mutators */

        #region Visual Designer

        /// <summary>
        /// Initializes the embedded DialogContainerControl, and sets this form's 
        /// name, size, style, and methods for handling events.
        /// </summary>
        private void InitializeComponent()
            {
            this.SuspendLayout();

            this.Name = this.ResourceManager.GetString("FontUtilities");
            this.Text = this.ResourceManager.GetString("FontUtilities");
            this.MinimumSize = new System.Drawing.Size(660, 470);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VisibleChanged += new System.EventHandler(this.HideHost);

            ElementHost elementHost;
            elementHost = new System.Windows.Forms.Integration.ElementHost();
            elementHost.SuspendLayout();
            elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            elementHost.Child = new FontUtilitiesDialog(this.ResourceManager);
            elementHost.ResumeLayout();
            this.Controls.Add(elementHost);

            this.ResumeLayout(false);
            }
        #endregion /* End Visual Designer */
    } /* End class FontUtilDialogContainer */
    }
