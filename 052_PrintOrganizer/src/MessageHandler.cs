/*
 * A single shared handler sends each IUserMessage to an alert box, the status window or the
 * MicroStation message center, depending on the message's alert flag, its severity and the bits in
 * Target (1 is the status window, 2 the message center). BeginQueue and FlushQueue bracket work
 * whose messages should be held back and shown later. They keep a nesting count, and only the
 * FlushQueue that matches the outermost BeginQueue turns queuing off. A message that reaches the
 * message center from a thread other than the host's main thread, while queuing is off, is posted
 * to App.Form through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Bentley.MicroStation.Application;
using Bentley.Print;

namespace PrintOrganizer
{
    internal sealed class MessageHandler
    {
        private static MessageHandler s_this;  
        private int m_target;
        private bool m_enableMessageQueue;
        private int m_messageQueueRefCount;
        private bool m_flushingQueue;
        private Queue<IUserMessage> m_messageQueue;
        private bool m_displayErrorMessagesInAlertBox;
        
        private MessageHandler(int target)
        {
            this.m_target = target;
            this.m_messageQueue = null;
            this.m_messageQueueRefCount = 0;
        }

        public static MessageHandler GetInstance()
        {
            // The handler is created on first use with target 2, so by default messages go only to
            // the message center.
            if (s_this == null)
            {
                s_this = new MessageHandler(2);
            }

            return s_this;
        }

        /// <summary>
        /// The targets a handler writes to, as Target bits: the message center, which the host
        /// shows on its console when it runs without graphics.
        /// </summary>
        internal struct OutputTarget
        {
            public const int MessageCenter = (int)MessageHandlerTarget.MstnMessageCenter;
            public const int Console = MessageCenter;
        }

        public int Target
        {
            get {return this.m_target; }
            set {this.m_target = value; }
        }

        public bool DisplayErrorMessagesInAlertBox
        {
            get { return m_displayErrorMessagesInAlertBox; }
            set { m_displayErrorMessagesInAlertBox = value; }
        }

        public void Close()
        {
            // Only clears the shared reference. The next GetInstance builds a new handler with
            // target 2, queuing off and the alert-box flag false, while callers that still hold
            // the old instance keep using it.
            s_this = null;
        }

        public static void ShowNotImplementedMessage()
        {
            MessageBox.Show("[TODO] This feature has not been implemented.", LocalizableStrings.LABEL_AppName
                , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        
        private void DisplayAlertMessage(IUserMessage message)
        {
            string messageStr;

            // For example, Text "Print failed" and Details "no printer" give "Print failed", a
            // line break, then "- no printer".
            if (String.IsNullOrEmpty(message.Details))
            {
                // Message text only
                messageStr = message.Text;
            }
            else
            {
                // Message Text + Details
                messageStr = message.Text + "\n- " + message.Details;
            }

            MessageBoxIcon iconType;
            // Any severity other than Error, Information or Warning is shown with no icon.
            if (message.Severity == UserMessageSeverity.Error)
            { iconType = MessageBoxIcon.Error; }
            else if (message.Severity == UserMessageSeverity.Information)
            { iconType = MessageBoxIcon.Information; }
            else if (message.Severity == UserMessageSeverity.Warning)
            { iconType = MessageBoxIcon.Warning; }
            else
            { iconType = MessageBoxIcon.None; }

            MessageBox.Show(messageStr, LocalizableStrings.LABEL_AppName
                , MessageBoxButtons.OK, iconType);
        }

        #region IUserMessageHandler Members

        public void DisplayMessage(IUserMessage message)
        {
            if (message == null)
            { return; }

            // While queuing, messages are stored and nothing is shown. During a flush the flag
            // lets the replayed messages through instead of adding them again to the queue being
            // enumerated.
            if (this.m_enableMessageQueue && this.m_flushingQueue == false)
            {
                this.m_messageQueue.Enqueue(message);

                return;
            }

            // An alert, or an error while DisplayErrorMessagesInAlertBox is set, goes only to a
            // message box and never reaches the Target outputs.
            if (message.IsAlert || (m_displayErrorMessagesInAlertBox && message.Severity == UserMessageSeverity.Error))
            {
                DisplayAlertMessage(message);
                return;
            }
            
            // Status bar target
            if ((this.m_target & 1) == 1)
            {
                // Bit 1 writes the text and then the details as a second line. If no status window
                // instance exists, this output is skipped.
                AppStatusWindow statusWindow = AppStatusWindow.GetInstance();

                if (statusWindow != null)
                {
                    statusWindow.DisplayMessage(message.Text);

                    if (!String.IsNullOrEmpty(message.Details))
                    {
                        statusWindow.DisplayMessage("- " + message.Details);
                    }
                }
            }
            
            // Message center target
            if ((this.m_target & 2) == 2)
            {
                // MessageCenter requires that items are presented to it in the context of the MicroStation's main thread
                if (!this.m_enableMessageQueue && (System.Threading.Thread.CurrentThread.ManagedThreadId != App.MainManagedThreadId))
                {
                    // The message is posted and this call returns, so nothing goes to the message
                    // center from this thread. If App.Form is null, the message is dropped. When
                    // the form is visible, errors are posted as alert boxes instead.
                    if (App.Form != null)
                    {
                        if (App.GetInstance().IsFormVisible)
                        {
                            if (message.Severity == UserMessageSeverity.Error)
                            {
                                App.Form.BeginInvoke(new UserMessageDelegate(this.DisplayAlertMessage), message);
                            }
                            else
                            {
                                App.Form.BeginInvoke(new UserMessageDelegate(this.DisplayMessage), message);
                            }
                        }
                        else
                        {
                            App.Form.BeginInvoke(new UserMessageDelegate(this.DisplayMessage), message);
                        }
                    }

                    return;
                }

                // Severities other than these three are not sent to the message center.
                switch (message.Severity)
                {
                    case UserMessageSeverity.Error:
                        MessageCenter.ShowErrorMessage(message.Text, message.Details, /*bool noPopup*/ false);
                        break;
                    case UserMessageSeverity.Information:
                    case UserMessageSeverity.Warning:
                        MessageCenter.ShowInfoMessage(message.Text, message.Details, /*bool noPopup*/ false);
                        break;
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Begins messages queuing process.
        /// </summary>
        public void BeginQueue()
        {
            if (m_messageQueue == null)
            {
                m_messageQueue = new Queue<IUserMessage>();
            }

            m_enableMessageQueue = true;
            // Each BeginQueue needs one FlushQueue. For example, two BeginQueue calls set the
            // count to 2, and queuing stays on until the second flush.
            m_messageQueueRefCount++;
        }

        /// <summary>
        /// Stops queue process and starts flushing the queue.
        /// </summary>
        public void FlushQueue()
        {
            // No queue exists before the first BeginQueue or after the last matching flush, so the
            // call does nothing.
            if (m_messageQueue == null)
            { 
                return;
            }

            this.m_flushingQueue = true;

            foreach (IUserMessage message in m_messageQueue)
            {
                DisplayMessage(message);
            }

            // Every queued message has been shown by now, so clearing keeps the next flush from
            // showing them again.
            m_messageQueue.Clear();

            this.m_flushingQueue = false;
            
            this.m_messageQueueRefCount--;

            // When the count reaches zero, queuing is switched off and the queue is dropped. The
            // next BeginQueue then creates a new one.
            if (this.m_messageQueueRefCount <= 0)
            {
                this.m_enableMessageQueue = false;
                this.m_messageQueue = null;
            }
        }
    }
}
