// Stand-in for the host program: the message center, printed on standard output.
using System;

namespace Bentley.MicroStation
{
    public class MessageCenter
    {
        private string m_statusMessage;

        public string StatusMessage
        {
            get { return m_statusMessage; }
            set { m_statusMessage = value; Console.Out.WriteLine ("Status: " + value); }
        }

        /// <summary>A warning shown in the status bar: printed.</summary>
        public string StatusWarning
        {
            get { return m_statusWarning; }
            set { m_statusWarning = value; Console.Out.WriteLine ("Warning: " + value); }
        }

        private string m_statusWarning;

        public void ShowInfoMessage (string brief, string detailed, bool alert)
        {
            Write ("Info", brief, detailed);
        }

        public void ShowErrorMessage (string brief, string detailed, bool alert)
        {
            Write ("Error", brief, detailed);
        }

        private static void Write (string kind, string brief, string detailed)
        {
            Console.Out.WriteLine (kind + ": " + brief);
            if (!string.IsNullOrEmpty (detailed) && detailed != brief)
                Console.Out.WriteLine ("  " + detailed);
        }
    }
}
