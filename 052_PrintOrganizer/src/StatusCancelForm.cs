/*
 * Provides a small progress dialog with an operation label, a status label and a cancel button.
 * Its text setters and CloseForm may be called from other threads. Each waits up to 5 seconds for
 * the Load handler to set FormLoadedEvent, then re-posts itself to the form's thread with
 * BeginInvoke when InvokeRequired. Pressing cancel disables the button and raises OnCancelled, but
 * the form stays open until CloseForm or Close is called.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;
using System.Security.Permissions;
using System.Threading;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
    /// <summary>
    /// Displays the current operation and status text and includes a Cancel button.
    /// </summary>
    internal sealed class StatusCancelForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label LabelCurrentOperationText;
        private System.Windows.Forms.Label LabelCurrentStatusText;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Threading.ManualResetEvent FormLoadedEvent;
        private System.ComponentModel.Container components;
        private bool m_makeTopMost = false;
        public event OperationCancelledDelegate OnCancelled;

        public StatusCancelForm()
        {
            InitializeComponent();

            this.LabelCurrentOperationText.Text = String.Empty;
            this.LabelCurrentStatusText.Text = String.Empty;
            // Read from a configuration variable; false when it is not set.
            this.m_makeTopMost = Utilities.GetConfigVarBoolValue("MS_PRINTORGANIZER_STATUSCANCELFORM_MAKETOPMOST", false);
            // A ManualResetEvent stays set once Load fires, so every later wait returns
            // immediately.
            this.FormLoadedEvent = new System.Threading.ManualResetEvent(false);
        }

        public bool MakeTopMost
        {
            get
            {
                return m_makeTopMost;
            }
            set
            {
                m_makeTopMost = value;
            }
        }

        public void HideStatusLabel()
        {
            this.LabelCurrentStatusText.Visible = false;
            // The form shrinks by the label's height so no blank strip remains; HideCancelButton
            // does the same for the button.
            this.Height -= this.LabelCurrentStatusText.Height;
        }

        public void HideCancelButton()
        {
            this.ButtonCancel.Visible = false;
            this.Height -= this.ButtonCancel.Height;
        }

        /// <summary>
        /// Waits only while the form is visible. The BeginInvoke re-enters this method on the
        /// form's thread, where InvokeRequired is false and the label is set directly.
        /// </summary>
        public void SetCurrentOperationText(String value)
        {
            // delegate to the main form thread if required.
            if (this.Visible)
                this.FormLoadedEvent.WaitOne(5000, false);

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetStringValueDelegate(this.SetCurrentOperationText), new object[] { value });
            }
            else
            {
                this.EnsureVisible();
                this.LabelCurrentOperationText.Text = value;
            }
        }

        public void SetCurrentStatusText(String value)
        {
            // delegate to the main form thread if required.
            if (this.Visible)
                this.FormLoadedEvent.WaitOne(5000, false);

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetStringValueDelegate(this.SetCurrentStatusText), new object[] { value });
            }
            else
            {
                this.EnsureVisible();
                this.LabelCurrentStatusText.Text = value;
            }
        }

        public void EnsureVisible()
        {
            // some WinNT real-time operating systems (jitterbug) need these calls (instead of this.TopMost)
            if (m_makeTopMost)
            {
                this.TopMost = true;    // BringToFront() does not work on W2K RTOS
            }
            else
            {
                this.Focus();
                this.BringToFront();    // Focus() does not work on W2K RTOS
            }
        }

        /// <summary>
        /// Waits for Load unconditionally; after the 5-second timeout it proceeds to close
        /// regardless.
        /// </summary>
        public void CloseForm()
        {
            this.FormLoadedEvent.WaitOne(5000, false);

            if (this.InvokeRequired)
                this.BeginInvoke(new CloseFormDelegate(this.CloseForm));
            else
                this.Close();
        }

        private void StatusCancelForm_Load(object sender, System.EventArgs e)
        {
            // signal that it's ok to accept the presence of this form.
            FormLoadedEvent.Set();
        }

        private void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            // Disabled first so that repeated clicks raise OnCancelled only once.
            ButtonCancel.Enabled = false;
            if (null != OnCancelled)
                OnCancelled();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusCancelForm));
            this.LabelCurrentOperationText = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.LabelCurrentStatusText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LabelCurrentOperationText
            // 
            resources.ApplyResources(this.LabelCurrentOperationText, "LabelCurrentOperationText");
            this.LabelCurrentOperationText.Name = "LabelCurrentOperationText";
            this.LabelCurrentOperationText.UseMnemonic = false;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // LabelCurrentStatusText
            // 
            resources.ApplyResources(this.LabelCurrentStatusText, "LabelCurrentStatusText");
            this.LabelCurrentStatusText.Name = "LabelCurrentStatusText";
            this.LabelCurrentStatusText.UseMnemonic = false;
            // 
            // StatusCancelForm
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.LabelCurrentStatusText);
            this.Controls.Add(this.LabelCurrentOperationText);
            this.Controls.Add(this.ButtonCancel);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusCancelForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.StatusCancelForm_Load);
            this.ResumeLayout(false);

        }

        private delegate void CloseFormDelegate();
        private delegate void SetStringValueDelegate(String value);
    }
}
