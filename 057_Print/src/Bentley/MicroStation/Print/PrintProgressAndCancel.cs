/*
 * Shows a progress-and-cancel form on a dedicated thread between BeginPrint and EndPrint. All
 * state is kept in static fields, so print code needs no instance. BeginPrint resets the cached
 * progress and status and starts FormThread. The setters cache each value and forward it through
 * s_formContract once the form exists, and FormThread applies the cached values when it builds the
 * form. EndPrint clears the in-progress flag, asks the form to close and waits for the thread's
 * exit event. BeginPrint overwrites the shared fields, so one print is tracked at a time.
 */
using System.Threading;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;

namespace Bentley.MicroStation.Print
{
    public sealed partial class PrintProgressAndCancel 
    {
        #region Private data members
        static string s_title;
        static int s_startupDelayMs;
        static bool s_displayProgessBar;
        /// <summary>
        /// FormThread reads this during its startup wait and again before Application.Run, so a
        /// print that ends within the delay never shows a form.
        /// </summary>
        static bool s_isPrintInProgress;
        static double s_percentComplete;
        static string s_printStatusText;

        static Thread s_formThread;
        /// <summary>
        /// FormThread sets this on every exit path, and EndPrint waits on it.
        /// </summary>
        static ManualResetEvent s_formThreadExitEvent;

        /// <summary>
        /// Non-null only while the form exists on the form thread; the setters and EndPrint forward
        /// to it only when it is set.
        /// </summary>
        static IPrintProgressAndCancelFormContract s_formContract;
        #endregion

        #region Static methods
        /// <summary>
        /// Invoked through PrintCancelledHandler on the form thread, not on the thread that called
        /// BeginPrint.
        /// </summary>
        public static OperationCancelledDelegate OnPrintCancelled;
        public static void BeginPrint(string title, bool displayProgessBar, int startupDelayMs)
        {
            s_title = title;
            s_displayProgessBar = displayProgessBar;
            s_startupDelayMs = startupDelayMs;
            s_percentComplete = 0;
            s_printStatusText = string.Empty;
            s_isPrintInProgress = true;
            s_formThreadExitEvent = new ManualResetEvent(false);

            s_formThread = new Thread(new ThreadStart(FormThread));
            // Copies the caller's cultures so the form's resource strings load in the caller's UI
            // language.
            s_formThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            s_formThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            s_formThread.Start();
        }

        public static void EndPrint()
        {
            // Cleared before the close request so a FormThread still in its startup delay returns
            // without creating the form.
            s_isPrintInProgress = false;
            if (null != s_formContract)
                s_formContract.CloseForm();
            // If the form thread has not set the exit event within 2000 ms, it is aborted and
            // given another 500 ms. EndPrint must follow a BeginPrint, because it waits on the
            // event created there.
            if (!s_formThreadExitEvent.WaitOne(2000, true))
            {
                if (s_formThread != null)
                {
                    try
                    {
                        s_formThread.Abort();
                        Thread.Sleep(500); // wait at least a little bit for the thread to exit
                    }
                    catch
                    {
                    }
                }
            }
            // Cleared so the next BeginPrint starts with a fresh thread and event.
            s_formThread = null;
            s_formThreadExitEvent = null;
        }

        public static void SetPercentComplete(double percentComplete)
        {
            // Cached even when no form exists yet, so FormThread can apply it when the form is
            // created.
            s_percentComplete = percentComplete;
            if (null != s_formContract)
                s_formContract.SetPercentComplete(s_percentComplete);
        }

        public static void SetPrintStatusText(string printStatusText)
        {
            s_printStatusText = printStatusText;
            if (null != s_formContract)
                s_formContract.SetPrintStatusText(s_printStatusText);
        }

        /// <summary>
        /// Relays the form's cancel event to the static subscribers; the null check covers the case
        /// of no subscriber.
        /// </summary>
        private static void PrintCancelledHandler()
        {
            if (null != OnPrintCancelled)
                OnPrintCancelled();
        }

        /// <summary>
        /// Waits out the startup delay; a print still in progress then gets the form, run on this
        /// thread until EndPrint closes it. The exit event is signalled either way.
        /// </summary>
        private static void FormThread()
        {
            // Kept in a local so the finally block signals this run's event even after EndPrint
            // has nulled the field.
            ManualResetEvent exitEvent = s_formThreadExitEvent;
            try
            {
                // Example: with startupDelayMs 1000, this loop makes at most 20 sleeps of 50 ms
                // and stops early once EndPrint clears the flag.
                for (int waited = 0; s_isPrintInProgress && waited < s_startupDelayMs; waited += 50)
                    Thread.Sleep(50);
                if (!s_isPrintInProgress)
                    return;

                PrintProgressAndCancelForm form = new PrintProgressAndCancelForm();
                form.Text = s_title;
                form.OnPrintCancelled += new OperationCancelledDelegate(PrintCancelledHandler);
                // Pushes the values cached before the form existed.
                form.SetPercentComplete(s_percentComplete);
                form.SetPrintStatusText(s_printStatusText);
                // Published only after the handler and initial values are set; from here on the
                // setters forward through the contract.
                s_formContract = form;
                // Rechecked because EndPrint may have run while the form was being built;
                // Application.Run blocks until the form closes.
                if (s_isPrintInProgress)
                    System.Windows.Forms.Application.Run(form);
                // Once this is cleared after the form closes, setter calls only update the cached
                // fields.
                s_formContract = null;
            }
            finally
            {
                exitEvent.Set();
            }
        }
        #endregion

        #region ctor
        public PrintProgressAndCancel()
        {
        }
        #endregion
    }
}
