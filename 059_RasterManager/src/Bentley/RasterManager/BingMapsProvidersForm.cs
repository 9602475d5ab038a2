/*
 * A modal dialog that lists map data provider attributions in a read-only rich text box, next to a
 * logo, a label, an OK button and a link label that opens the terms of use in the default browser.
 * The constructor builds the controls from resources and then attaches the form as a modal
 * top-level window of the RasterManager host. The attribution text goes in and out through
 * Providers, which reads and writes the text box directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using pb = Bentley.MicroStation.WinForms;


namespace Bentley.RasterManager
    {
    /// <summary>
    /// This form displays the map data providers (attributions) and a link to the terms of use.
    /// </summary>
    public class BingMapsProvidersForm : pb.Adapter
        {
        /// <summary>
        /// The map providers' attributions, shown modally on top of the application.
        /// </summary>
        public BingMapsProvidersForm()
            {
            // The flag stays false if InitializeComponent or AttachAsTopLevelForm throws, so the
            // finally block disposes the half-built form before the exception propagates.
            bool initialized = false;
            try
                {
                InitializeComponent();

                // These options are set before AttachAsTopLevelForm, which receives this.Name, so
                // InitializeComponent has to run first to assign that name.
                AbsolutePosition = true;
                AllowTransparency = false;
                Modal = true;
                AttachAsTopLevelForm(RasterManager.Get(), true, this.Name);
                initialized = true;
                }
            finally
                {
                if (!initialized)
                    base.Dispose(true);
                }
            }

        /// <summary>
        /// Set/Get information about attributions.
        /// </summary>
        public string Providers
            {
            get
                {
                // The text box is ReadOnly, but that only blocks edits by the user, so assigning
                // this property replaces the whole text.
                return providerTextBox.Text;
                }
            set
                {
                providerTextBox.Text = value;
                }
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
            // When disposing is true, the components container is released first, and base.Dispose
            // still runs if that throws. When called from the finalizer, only the base class is
            // cleaned up.
            if (disposing)
                {
                try
                    {
                    if (components != null)
                        {
                        components.Dispose();
                        }
                    }
                finally
                    {
                    base.Dispose(disposing);
                    }
                }
            else
                {
                base.Dispose(false);
                }
            }

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// button1 carries DialogResult.OK, so clicking it closes the modal form.
        /// </summary>
        private Button button1;
        private RichTextBox providerTextBox;
        private LinkLabel termOfUseLinkLabel;
        private Label label1;
        private PictureBox BingMapsLogoPictureBox;

        #region Code that uses WindowsFormDesigner

        /// <summary>
        /// The InitializeUI method is present to provide a single place
        /// to write code that can be called from the constructor to
        /// initialize user interface controls.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BingMapsProvidersForm));
            this.button1 = new Button();
            this.providerTextBox = new RichTextBox();
            this.BingMapsLogoPictureBox = new PictureBox();
            ((ISupportInitialize)(this.BingMapsLogoPictureBox)).BeginInit();
            this.termOfUseLinkLabel = new LinkLabel();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            //
            // providerTextBox
            //
            this.providerTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            providerTextBox.Name = "providerTextBox";
            resources.ApplyResources(this.providerTextBox, "providerTextBox");
            this.providerTextBox.ReadOnly = true;
            //
            // termOfUseLinkLabel
            //
            resources.ApplyResources(this.termOfUseLinkLabel, "termOfUseLinkLabel");
            this.termOfUseLinkLabel.Name = "termOfUseLinkLabel";
            this.termOfUseLinkLabel.TabStop = true;
            this.termOfUseLinkLabel.LinkClicked += TermOfUse_LinlClicked;
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // BingMapsLogoPictureBox
            //
            resources.ApplyResources(this.BingMapsLogoPictureBox, "BingMapsLogoPictureBox");
            this.BingMapsLogoPictureBox.Name = "BingMapsLogoPictureBox";
            this.BingMapsLogoPictureBox.TabStop = false;
            // 
            // BingMapsProvidersForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.BingMapsLogoPictureBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.termOfUseLinkLabel);
            this.Controls.Add(this.providerTextBox);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BingMapsProvidersForm";
            ((ISupportInitialize)(this.BingMapsLogoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        /// <summary>
        /// Launch browser to open link to term of use.
        /// </summary>
        void TermOfUse_LinlClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
            // Process.Start hands the address to the shell, which opens it in the default browser.
            // The sender and event arguments are not used.
            System.Diagnostics.Process.Start("http://www.microsoft.com/maps/product/terms.html ");
            }
        #endregion
        }
    }
