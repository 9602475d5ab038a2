// Stand-in for the UI control library: an item of a tool menu; its mnemonic can be a key other than a letter of
// its text (the item is clicked when that key is typed while its menu is open).
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class ToolMenuStripItem : ToolStripMenuItem
    {
        private char m_customMnemonic;

        /// <summary>The key that picks the item, shown before its text; '\0' for none.</summary>
        public char CustomMnemonic
        {
            get { return m_customMnemonic; }
            set { m_customMnemonic = value; }
        }

        /// <summary>The top menu the item is in, also from a sub-menu.</summary>
        public ToolStrip ParentRootMenu { get; set; }

        protected override bool ProcessMnemonic (char charCode)
        {
            if ('\0' != m_customMnemonic && char.ToUpperInvariant (charCode) == char.ToUpperInvariant (m_customMnemonic))
            {
                PerformClick ();
                return true;
            }
            return base.ProcessMnemonic (charCode);
        }
    }
}
