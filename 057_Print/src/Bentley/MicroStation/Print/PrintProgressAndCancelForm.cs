/*
 * A form with a percentage bar, a status line and a cancel button. Each contract method can be
 * called from any thread: when InvokeRequired, the method re-posts itself to the form's thread
 * with BeginInvoke. A close request that arrives before OnLoad is recorded in closePending and
 * replayed by OnLoad, so CloseForm only calls Close on a loaded form. A cancel click disables the
 * button and raises OnPrintCancelled, which PrintProgressAndCancel subscribes to.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Bentley.MicroStation.Print
{
    internal sealed partial class PrintProgressAndCancelForm : System.Windows.Forms.Form, IPrintProgressAndCancelFormContract
    {
        #region ctor
        public PrintProgressAndCancelForm()
        {
            InitializeComponent();
            LabelPrintStatusText.Text = string.Empty;
            // The bar starts at zero until the first SetPercentComplete.
            ProgressBar.Value = 0;
        }
        #endregion

        #region Windows Form Designer generated code
        private System.Windows.Forms.Label LabelPrintProgress;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.Windows.Forms.Label LabelPrintStatus;
        private System.Windows.Forms.Label LabelPrintStatusText;
        private System.Windows.Forms.Button ButtonCancelPrint;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintProgressAndCancelForm));
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.LabelPrintProgress = new System.Windows.Forms.Label();
            this.ButtonCancelPrint = new System.Windows.Forms.Button();
            this.LabelPrintStatus = new System.Windows.Forms.Label();
            this.LabelPrintStatusText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            this.ProgressBar.AccessibleDescription = resources.GetString("ProgressBar.AccessibleDescription");
            this.ProgressBar.AccessibleName = resources.GetString("ProgressBar.AccessibleName");
            this.ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBar.Anchor")));
            this.ProgressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBar.BackgroundImage")));
            this.ProgressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBar.Dock")));
            this.ProgressBar.Enabled = ((bool)(resources.GetObject("ProgressBar.Enabled")));
            this.ProgressBar.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBar.Font")));
            this.ProgressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBar.ImeMode")));
            this.ProgressBar.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBar.Location")));
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBar.RightToLeft")));
            this.ProgressBar.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBar.Size")));
            this.ProgressBar.Step = 1;
            this.ProgressBar.TabIndex = ((int)(resources.GetObject("ProgressBar.TabIndex")));
            this.ProgressBar.Text = resources.GetString("ProgressBar.Text");
            this.ProgressBar.Visible = ((bool)(resources.GetObject("ProgressBar.Visible")));
            // 
            // LabelPrintProgress
            // 
            this.LabelPrintProgress.AccessibleDescription = resources.GetString("LabelPrintProgress.AccessibleDescription");
            this.LabelPrintProgress.AccessibleName = resources.GetString("LabelPrintProgress.AccessibleName");
            this.LabelPrintProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPrintProgress.Anchor")));
            this.LabelPrintProgress.AutoSize = ((bool)(resources.GetObject("LabelPrintProgress.AutoSize")));
            this.LabelPrintProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPrintProgress.Dock")));
            this.LabelPrintProgress.Enabled = ((bool)(resources.GetObject("LabelPrintProgress.Enabled")));
            this.LabelPrintProgress.Font = ((System.Drawing.Font)(resources.GetObject("LabelPrintProgress.Font")));
            this.LabelPrintProgress.Image = ((System.Drawing.Image)(resources.GetObject("LabelPrintProgress.Image")));
            this.LabelPrintProgress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintProgress.ImageAlign")));
            this.LabelPrintProgress.ImageIndex = ((int)(resources.GetObject("LabelPrintProgress.ImageIndex")));
            this.LabelPrintProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPrintProgress.ImeMode")));
            this.LabelPrintProgress.Location = ((System.Drawing.Point)(resources.GetObject("LabelPrintProgress.Location")));
            this.LabelPrintProgress.Name = "LabelPrintProgress";
            this.LabelPrintProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPrintProgress.RightToLeft")));
            this.LabelPrintProgress.Size = ((System.Drawing.Size)(resources.GetObject("LabelPrintProgress.Size")));
            this.LabelPrintProgress.TabIndex = ((int)(resources.GetObject("LabelPrintProgress.TabIndex")));
            this.LabelPrintProgress.Text = resources.GetString("LabelPrintProgress.Text");
            this.LabelPrintProgress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintProgress.TextAlign")));
            this.LabelPrintProgress.Visible = ((bool)(resources.GetObject("LabelPrintProgress.Visible")));
            // 
            // ButtonCancelPrint
            // 
            this.ButtonCancelPrint.AccessibleDescription = resources.GetString("ButtonCancelPrint.AccessibleDescription");
            this.ButtonCancelPrint.AccessibleName = resources.GetString("ButtonCancelPrint.AccessibleName");
            this.ButtonCancelPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonCancelPrint.Anchor")));
            this.ButtonCancelPrint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonCancelPrint.BackgroundImage")));
            this.ButtonCancelPrint.Cursor = System.Windows.Forms.Cursors.Default;
            this.ButtonCancelPrint.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonCancelPrint.Dock")));
            this.ButtonCancelPrint.Enabled = ((bool)(resources.GetObject("ButtonCancelPrint.Enabled")));
            this.ButtonCancelPrint.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonCancelPrint.FlatStyle")));
            this.ButtonCancelPrint.Font = ((System.Drawing.Font)(resources.GetObject("ButtonCancelPrint.Font")));
            this.ButtonCancelPrint.Image = ((System.Drawing.Image)(resources.GetObject("ButtonCancelPrint.Image")));
            this.ButtonCancelPrint.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonCancelPrint.ImageAlign")));
            this.ButtonCancelPrint.ImageIndex = ((int)(resources.GetObject("ButtonCancelPrint.ImageIndex")));
            this.ButtonCancelPrint.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonCancelPrint.ImeMode")));
            this.ButtonCancelPrint.Location = ((System.Drawing.Point)(resources.GetObject("ButtonCancelPrint.Location")));
            this.ButtonCancelPrint.Name = "ButtonCancelPrint";
            this.ButtonCancelPrint.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonCancelPrint.RightToLeft")));
            this.ButtonCancelPrint.Size = ((System.Drawing.Size)(resources.GetObject("ButtonCancelPrint.Size")));
            this.ButtonCancelPrint.TabIndex = ((int)(resources.GetObject("ButtonCancelPrint.TabIndex")));
            this.ButtonCancelPrint.Text = resources.GetString("ButtonCancelPrint.Text");
            this.ButtonCancelPrint.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonCancelPrint.TextAlign")));
            this.ButtonCancelPrint.Visible = ((bool)(resources.GetObject("ButtonCancelPrint.Visible")));
            this.ButtonCancelPrint.Click += new System.EventHandler(this.ButtonCancelPrint_Click);
            // 
            // LabelPrintStatus
            // 
            this.LabelPrintStatus.AccessibleDescription = resources.GetString("LabelPrintStatus.AccessibleDescription");
            this.LabelPrintStatus.AccessibleName = resources.GetString("LabelPrintStatus.AccessibleName");
            this.LabelPrintStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPrintStatus.Anchor")));
            this.LabelPrintStatus.AutoSize = ((bool)(resources.GetObject("LabelPrintStatus.AutoSize")));
            this.LabelPrintStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPrintStatus.Dock")));
            this.LabelPrintStatus.Enabled = ((bool)(resources.GetObject("LabelPrintStatus.Enabled")));
            this.LabelPrintStatus.Font = ((System.Drawing.Font)(resources.GetObject("LabelPrintStatus.Font")));
            this.LabelPrintStatus.Image = ((System.Drawing.Image)(resources.GetObject("LabelPrintStatus.Image")));
            this.LabelPrintStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatus.ImageAlign")));
            this.LabelPrintStatus.ImageIndex = ((int)(resources.GetObject("LabelPrintStatus.ImageIndex")));
            this.LabelPrintStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPrintStatus.ImeMode")));
            this.LabelPrintStatus.Location = ((System.Drawing.Point)(resources.GetObject("LabelPrintStatus.Location")));
            this.LabelPrintStatus.Name = "LabelPrintStatus";
            this.LabelPrintStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPrintStatus.RightToLeft")));
            this.LabelPrintStatus.Size = ((System.Drawing.Size)(resources.GetObject("LabelPrintStatus.Size")));
            this.LabelPrintStatus.TabIndex = ((int)(resources.GetObject("LabelPrintStatus.TabIndex")));
            this.LabelPrintStatus.Text = resources.GetString("LabelPrintStatus.Text");
            this.LabelPrintStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatus.TextAlign")));
            this.LabelPrintStatus.Visible = ((bool)(resources.GetObject("LabelPrintStatus.Visible")));
            // 
            // LabelPrintStatusText
            // 
            this.LabelPrintStatusText.AccessibleDescription = resources.GetString("LabelPrintStatusText.AccessibleDescription");
            this.LabelPrintStatusText.AccessibleName = resources.GetString("LabelPrintStatusText.AccessibleName");
            this.LabelPrintStatusText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPrintStatusText.Anchor")));
            this.LabelPrintStatusText.AutoSize = ((bool)(resources.GetObject("LabelPrintStatusText.AutoSize")));
            this.LabelPrintStatusText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPrintStatusText.Dock")));
            this.LabelPrintStatusText.Enabled = ((bool)(resources.GetObject("LabelPrintStatusText.Enabled")));
            this.LabelPrintStatusText.Font = ((System.Drawing.Font)(resources.GetObject("LabelPrintStatusText.Font")));
            this.LabelPrintStatusText.Image = ((System.Drawing.Image)(resources.GetObject("LabelPrintStatusText.Image")));
            this.LabelPrintStatusText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatusText.ImageAlign")));
            this.LabelPrintStatusText.ImageIndex = ((int)(resources.GetObject("LabelPrintStatusText.ImageIndex")));
            this.LabelPrintStatusText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPrintStatusText.ImeMode")));
            this.LabelPrintStatusText.Location = ((System.Drawing.Point)(resources.GetObject("LabelPrintStatusText.Location")));
            this.LabelPrintStatusText.Name = "LabelPrintStatusText";
            this.LabelPrintStatusText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPrintStatusText.RightToLeft")));
            this.LabelPrintStatusText.Size = ((System.Drawing.Size)(resources.GetObject("LabelPrintStatusText.Size")));
            this.LabelPrintStatusText.TabIndex = ((int)(resources.GetObject("LabelPrintStatusText.TabIndex")));
            this.LabelPrintStatusText.Text = resources.GetString("LabelPrintStatusText.Text");
            this.LabelPrintStatusText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatusText.TextAlign")));
            this.LabelPrintStatusText.Visible = ((bool)(resources.GetObject("LabelPrintStatusText.Visible")));
            // 
            // PrintProgressAndCancelForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.LabelPrintStatusText);
            this.Controls.Add(this.LabelPrintStatus);
            this.Controls.Add(this.ButtonCancelPrint);
            this.Controls.Add(this.LabelPrintProgress);
            this.Controls.Add(this.ProgressBar);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "PrintProgressAndCancelForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            IsLoaded = true;
            // Replays a close requested before load. It is posted with BeginInvoke, so Close runs
            // after OnLoad has returned.
            if (closePending)
                BeginInvoke(new CloseFormDelegate(CloseForm));
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region IPrintProgressAndCancelFormContract Members

        public void SetPercentComplete(double percentComplete)
        {
            if (InvokeRequired)
            {
                SetDoubleValueDelegate method = new SetDoubleValueDelegate(SetPercentComplete);
                object[] parms = new object[] { percentComplete };
                BeginInvoke(method, parms);
                return;
            }
            // Maps a 0..1 fraction to 0..100 with rounding. For example, 0.456 gives 45.6 + 0.5 =
            // 46.1, which truncates to 46.
            int newValue = (int)(((percentComplete ) * 100) + 0.5);
            // The clamp keeps the value inside the bar's default 0..100 range. For example, 1.2
            // gives 120, which becomes 100.
            if (newValue < 0)
                newValue = 0;
            if (newValue > 100)
                newValue = 100;
            ProgressBar.Value = newValue;
        }

        public void SetPrintStatusText(string printStatus)
        {
            if (InvokeRequired)
            {
                SetStringValueDelegate method = new SetStringValueDelegate(SetPrintStatusText);
                object[] parms = new object[] { printStatus };
                BeginInvoke(method, parms);
                return;
            }
            LabelPrintStatusText.Text = printStatus;
        }

        private delegate void SetDoubleValueDelegate(double value);

        public void CloseForm()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CloseFormDelegate(CloseForm));
                return;
            }
            // Before load the request is only recorded; OnLoad then posts CloseForm again.
            if (!IsLoaded)
            {
                closePending = true;
                return;
            }

            Close();
        }

        #endregion

        #region Private data
        private delegate void CloseFormDelegate();
        /// <summary>
        /// Set by CloseForm before the form has loaded and read by OnLoad.
        /// </summary>
        private volatile bool closePending = false;
        private delegate void SetStringValueDelegate(string value);
        #endregion

        /// <summary>
        /// Set by OnLoad; CloseForm checks it before closing.
        /// </summary>
        public bool IsLoaded = false;
        public event OperationCancelledDelegate OnPrintCancelled;

        void ButtonCancelPrint_Click(object sender, EventArgs e) {
            ((Button)sender).Enabled = false;
            if (null != OnPrintCancelled)
                OnPrintCancelled();
        }
    } // end class PrintProgressAndCancelForm
} // end namespace Bentley.MicroStation.Print
