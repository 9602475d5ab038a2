/*
 * A status window without a progress bar. It shows one status line and a cancel button, and raises
 * OnPrintCancelled when the button is clicked. Status and close requests coming from other threads
 * are re-posted to the form's own thread with BeginInvoke. CloseForm waits for OnLoad to set
 * IsLoaded before it closes the form.
 */
using System;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;


namespace Bentley.MicroStation.Print
{
    internal sealed partial class PrintCancelForm : System.Windows.Forms.Form, IPrintProgressAndCancelFormContract
    {
        #region ctor
        public PrintCancelForm()
        {
            InitializeComponent();
            // Clears the resource text so the status line starts empty until SetPrintStatusText is
            // called.
            LabelPrintStatusText.Text = string.Empty;
        }
        #endregion

        #region IPrintProgressAndCancelFormContract Members

        public void SetPercentComplete(double percentComplete)
        {
        }

        public void SetPrintStatusText(string printStatus)
        {
            // Called from another thread, the method re-posts itself to the form's thread and
            // returns at once, without waiting for the label to change.
            if (InvokeRequired)
            {
                SetStringValueDelegate method = new SetStringValueDelegate(SetPrintStatusText);
                object[] parms = new object[] { printStatus };
                BeginInvoke(method, parms);
                return;
            }
            LabelPrintStatusText.Text = printStatus;
        }

        public void CloseForm()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CloseFormDelegate(CloseForm));
                return;
            }
            // Close is only reached once OnLoad has set IsLoaded; until then this polls every 100
            // ms.
            while (!IsLoaded)
                System.Threading.Thread.Sleep(100);

            Close();
        }

        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            IsLoaded = true;
        }
        #endregion

        private void ButtonCancelPrint_Click(object sender, EventArgs e)
        {
            // Disabling the button first keeps further clicks from raising the event again.
            ButtonCancelPrint.Enabled = false;
            if (null != OnPrintCancelled)
                OnPrintCancelled();
        }
    }
}
