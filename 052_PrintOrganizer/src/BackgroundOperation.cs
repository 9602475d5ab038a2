/*
 * Runs a caller-supplied ThreadStart on a new thread while the calling thread either blocks on
 * OperationCompleteEvent or shows a modal StatusCancelForm. Before the thread starts, the caller's
 * thread conditionally releases MicroStation's core critical section through ustation.dll and
 * keeps the returned count. The same thread later restores that count, either in
 * StartOperationThread or in RunModal. The operation thread reports back through End, which
 * records the result, closes a modal form and signals the event. While it runs, UpdateStatus feeds
 * progress into the form, and the form's cancel button is routed to OnCancelled.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
    /// <summary>
    /// Run an operation in a background thread, showing status and cancel button.
    /// </summary>
    internal sealed class BackgroundOperation
    {
        /// <summary>
        /// Written by End on the operation thread and returned by RunModal; StartOperationThread
        /// resets it to false before each run.
        /// </summary>
        public bool WasOperationSuccessful;
        public bool HideStatus;

        private string m_operationText = null;

        /// <summary>
        /// An AutoResetEvent: End sets it, and the single WaitOne in StartOperationThread consumes
        /// the signal, so the same event is ready for the next run.
        /// </summary>
        public AutoResetEvent OperationCompleteEvent;
        /// <summary>
        /// Body of the operation thread; within this class only End signals OperationCompleteEvent,
        /// so this delegate must lead to a call to End.
        /// </summary>
        public ThreadStart ThreadStart;
        public OperationCancelledDelegate OnCancelled;
        public Object[] OperationThreadParams;
        public IPrintSet OperationPrintSet;
        /// <summary>
        /// Milliseconds RunModal sleeps before showing the dialog; an operation that ends within
        /// this time never shows it.
        /// </summary>
        public int FormStartupDelayMs = 0;

        private Thread m_operationThread = null;
        private StatusCancelForm m_statusCancelForm = null;
        /// <summary>
        /// Set by RunModal when OperationText is non-null; tells End to close the form it created.
        /// </summary>
        private bool m_isModalForm = false;
        /// <summary>
        /// Volatile because End writes it on the operation thread while RunModal and the Shown
        /// handler read it on the caller's thread.
        /// </summary>
        private volatile bool m_operationEnded = false;
        /// <summary>
        /// Count returned by the conditional release and handed back to the restore call; zero
        /// means there is nothing to restore.
        /// </summary>
        private int m_coreCritialSectionCalls = 0;
        /// <summary>
        /// Caller name passed to every native critical-section call below.
        /// </summary>
        private static String s_coreSectionCaller = "PrintOrganizer";

        [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlWin32_enterCoreCriticalSection(string caller);

        [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlWin32_leaveCoreCriticalSection(string caller);

        [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlWin32_conditionallyReleaseCoreCriticalSection(string caller);

        [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlWin32_restoreCoreCriticalSection(string caller, int calls);

        /// <summary>
        /// Constructor.
        /// Sets up the operation parameters.  Caller must call RunModal to
        /// begin the printing run.
        /// </summary>
        public BackgroundOperation()
        {
            this.OperationCompleteEvent = new AutoResetEvent(false);
        }

        public void EnterMstnCriticalSection()
        {
            mdlWin32_enterCoreCriticalSection(s_coreSectionCaller);
        }

        public void LeaveMstnCriticalSection()
        {
            mdlWin32_leaveCoreCriticalSection(s_coreSectionCaller);
        }

        private void ConditionallyReleaseMstnCriticalSection()
        {
            // this can only be done from caller's thread
            m_coreCritialSectionCalls = mdlWin32_conditionallyReleaseCoreCriticalSection(s_coreSectionCaller);
        }

        private void RestoreMstnCriticalSection()
        {
            // this must be done by caller's thread, after waiting for our thread to end.
            // it must be done from the same thread as mdlWin32_conditionallyReleaseCoreCriticalSection(),
            // which is why it cannot be done from the BackgroundOperationOwner.
            if (0 != m_coreCritialSectionCalls)
            {
                // restore any conditionally released Bentley.MicroStation calls
                mdlWin32_restoreCoreCriticalSection(s_coreSectionCaller, m_coreCritialSectionCalls);
                // Zeroing makes any further restore a no-op until the next conditional release.
                m_coreCritialSectionCalls = 0;
            }
        }

        /// <summary>
        /// Initiates and waits for completion of the printing run.
        /// </summary>
        public bool RunModal()
        {
            // A form is only requested when there is text to show; m_isModalForm is set even if
            // CreateForm declines because the application form is hidden.
            if (this.OperationText != null)
            {
                CreateForm();
                m_isModalForm = true;
            }

            // Without a form, the caller's thread waits inside StartOperationThread, which also
            // restores the critical section. With a form, StartOperationThread returns at once,
            // and the finally below restores the section after the dialog closes.
            bool isPrintOrganzierThread = null == m_statusCancelForm;

            try
            {
                // start thread and wait for completion, synchronously.
                // call the spooling run in a separate thread to avoid blocking MicroStation for more than a few seconds
                StartOperationThread(isPrintOrganzierThread);

                // Local copy because End, on the operation thread, can set m_statusCancelForm to
                // null through CloseForm at any moment.
                StatusCancelForm statusCancelForm = m_statusCancelForm;
                if (null != statusCancelForm)
                {
                    if (FormStartupDelayMs > 0)
                        Thread.Sleep(this.FormStartupDelayMs);

                    // If the operation ended before the dialog appeared, it is closed as soon as it is shown.
                    statusCancelForm.Shown += delegate { if (m_operationEnded) statusCancelForm.Close(); };

                    // Skips the dialog when the thread has already finished, for example during
                    // FormStartupDelayMs; otherwise ShowDialog runs a message loop on this thread
                    // until the form closes.
                    if (m_operationThread.IsAlive && !m_operationEnded)
                        statusCancelForm.ShowDialog();  // waits here until OperationCompleteEvent is signalled or the user presses Cancel.

                    m_statusCancelForm = null;
                }
            }
            finally
            {
                if (!isPrintOrganzierThread)
                    RestoreMstnCriticalSection();
            }

            return WasOperationSuccessful;
        }

        /// <summary>
        /// Leaves m_statusCancelForm null when the application form is not visible, so every
        /// form-related method then does nothing. The cancel button is kept only if OnCancelled is
        /// already set when this runs.
        /// </summary>
        public void CreateForm()
        {
            if (!App.GetInstance().IsFormVisible)
            {
                m_statusCancelForm = null;
                return;
            }

            m_statusCancelForm = new StatusCancelForm();
            m_statusCancelForm.SetCurrentOperationText(this.OperationText);

            if (this.HideStatus)
                m_statusCancelForm.HideStatusLabel();

            if (null == OnCancelled)
            {
                m_statusCancelForm.HideCancelButton();
            }
            else
            {
                m_statusCancelForm.OnCancelled += new OperationCancelledDelegate(OperationCancelledHandler);
            }
        }

        /// <summary>
        /// Shows the form on its own thread, with this thread's cultures, so the caller is not
        /// blocked; TopMost is applied first when the form is configured for it.
        /// </summary>
        public void ShowFormModeless()
        {
            if (null == m_statusCancelForm)
                return;

            if (m_statusCancelForm.MakeTopMost)
            {
                m_statusCancelForm.TopMost = true;
            }

            Thread sctThread = new Thread(new ThreadStart(ModelessFormThreadProc));
            sctThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            sctThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            sctThread.Start();
        }

        private void ModelessFormThreadProc()
        {
            m_statusCancelForm.ShowDialog();
        }

        public void CloseForm()
        {
            if (null == m_statusCancelForm)
                return;

            m_statusCancelForm.CloseForm();
            // Clearing the field makes later UpdateStatus calls and OperationText changes skip the
            // form.
            m_statusCancelForm = null;
        }

        public void StartOperationThread(bool waitForCompletion)
        {
            App.Logger.trace("BackgroundOperation.StartOperationThread, waitForCompletion={0}", waitForCompletion);

            // Reset before the thread starts so that values left by a previous run cannot be read
            // as this run's result.
            this.WasOperationSuccessful = false;
            m_operationEnded = false;

            try
            {
                // this must be done from the same thread as mdlWin32_restoreCoreCriticalSection(),
                // which is why it cannot be done from the OperationThread.
                ConditionallyReleaseMstnCriticalSection();

                m_operationThread = new Thread(ThreadStart);
                m_operationThread.Name = "OperationThread";
                // Cultures are copied so that text formatted by the operation matches the caller's
                // settings.
                m_operationThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                m_operationThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                m_operationThread.Start();

                if (waitForCompletion)
                {
                    // Blocks until End calls Set.
                    this.OperationCompleteEvent.WaitOne();
                    App.Logger.trace("BackgroundOperation.StartOperationThread complete");
                }
            }
            finally
            {
                // Only the waiting path restores here; the non-waiting path leaves the restore to
                // RunModal, which runs on this same thread after the dialog closes.
                if (waitForCompletion)
                    RestoreMstnCriticalSection();
            }
        }

        /// <summary>
        /// Called by the background OperationThread upon completion.
        /// </summary>
        /// <param name="wasSuccessful"></param>
        public void End(bool wasSuccessful)
        {
            App.Logger.trace("BackgroundOperation.End, wasSuccessful={0}", wasSuccessful);

            // The result and the ended flag are written before Set, so the woken thread reads this
            // run's values.
            this.WasOperationSuccessful = wasSuccessful;
            m_operationEnded = true;

            // When RunModal created the form, closing it here ends the ShowDialog call there.
            if (m_isModalForm)
                CloseForm();

            // wake the thread that is waiting on the operation
            this.OperationCompleteEvent.Set();
        }

        /// <summary>
        /// Does nothing without a form. A PublishingStatus also replaces the operation text. With
        /// no definition name, it names the active document and falls back to the default document
        /// file name. Otherwise it shows the definition name and a 1-based position: PublishIndex 0
        /// of PublishCount 3 passes 1 and 3.
        /// </summary>
        public void UpdateStatus(OperationStatus status)
        {
            if (null == m_statusCancelForm)
                return;

            String operationText = null;
            PublishingStatus publishingStatus = status as PublishingStatus;
            if (null != publishingStatus)
            {
                if (null == publishingStatus.PrintDefinitionName)
                {
                    string ufs = App.DocumentManager.GetDocumentUfs();
                    if (string.IsNullOrEmpty(ufs))
                    {
                        ufs = App.DocumentManager.GetDefaultDocumentFileName();
                    }
                    operationText = Utilities.FormatString("MESSAGE_PrintingOperation",Bentley.Print.FUTools.GetUfsNameExt(ufs));
                }
                else
                {
                    operationText = Utilities.FormatString("MESSAGE_PrintingOperation2",publishingStatus.PrintDefinitionName, publishingStatus.PublishIndex + 1, publishingStatus.PublishCount);
                }
            }

            if (null != operationText)
                m_statusCancelForm.SetCurrentOperationText(operationText);

            // Status text is applied for every status type, publishing or not.
            m_statusCancelForm.SetCurrentStatusText(status.StatusText);
        }

        public string OperationText
        {
            get
            {
                return m_operationText;
            }

            set
            {
                m_operationText = value;
                if (null != m_statusCancelForm)
                {
                    m_statusCancelForm.SetCurrentOperationText(m_operationText);
                }
            }
        }

        /// <summary>
        /// Subscribed by CreateForm only when OnCancelled was set; checked again because the public
        /// field may since have been cleared.
        /// </summary>
        private void OperationCancelledHandler()
        {
            App.Logger.trace("BackgroundOperation.OperationCancelledHandler");

            if (null != OnCancelled)
            {
                OnCancelled();
            }
        }
    }
}
