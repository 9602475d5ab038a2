// Stand-in for the host program's COM-style object model: the message center's status fields, printed on standard output.
namespace Bentley.Interop.MicroStationDGN
{
    public class MessageCenter
    {
        private static string s_prompt, s_message, s_warning;

        public string StatusPrompt
        {
            get { return s_prompt; }
            set { s_prompt = value; if (!string.IsNullOrEmpty (value)) System.Console.Out.WriteLine ("Prompt: " + value); }
        }

        public string StatusMessage
        {
            get { return s_message; }
            set { s_message = value; if (!string.IsNullOrEmpty (value)) System.Console.Out.WriteLine ("Status: " + value); }
        }

        public string StatusWarning
        {
            get { return s_warning; }
            set { s_warning = value; if (!string.IsNullOrEmpty (value)) System.Console.Out.WriteLine ("Warning: " + value); }
        }
    }
}
