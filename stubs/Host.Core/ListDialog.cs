// Stand-in for the host program: the plain window that lists lines in a list box, used by the diagnostics that show
// the host's toolboxes, dialogs and element handlers.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    internal class ListDialog : Form
    {
        internal ListDialog (string title, IEnumerable<string> lines)
        {
            Text = title;
            Name = title;
            Width = 400;
            Height = 300;
            StartPosition = FormStartPosition.CenterScreen;
            ListBox listBox = new ListBox { Dock = DockStyle.Fill };
            foreach (string line in lines)
                listBox.Items.Add (line);
            Controls.Add (listBox);
        }

        /// <summary>Shows the lines; an empty list shows the none text instead.</summary>
        internal static void ShowList (string title, IList<string> lines, string noneText)
        {
            new ListDialog (title, 0 == lines.Count ? new[] { noneText } : (IEnumerable<string>)lines).Show ();
        }
    }
}
