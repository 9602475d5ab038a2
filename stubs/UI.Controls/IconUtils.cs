// Stand-in for the UI control library: text for keys shown on tool icons and menu items.
using System.Windows.Forms;

namespace Bentley.UI.Drawing
{
    public static class IconUtils
    {
        private const string MNEMONICS = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>The text of a key code as shown on an icon: a digit or letter as itself, else the key's name.</summary>
        public static string GetStringForKeystroke (int keyCode)
        {
            Keys key = (Keys)keyCode & Keys.KeyCode;
            if (key >= Keys.D0 && key <= Keys.D9)
                return ((char)('0' + (key - Keys.D0))).ToString ();
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                return ((char)('0' + (key - Keys.NumPad0))).ToString ();
            if (key >= Keys.A && key <= Keys.Z)
                return ((char)key).ToString ();
            return key.ToString ();
        }

        /// <summary>The mnemonic of the index-th menu item: 1..9, 0, then A..Z; '\0' past those.</summary>
        public static char GetCustomMnemonics (int index)
        {
            return index >= 0 && index < MNEMONICS.Length ? MNEMONICS[index] : '\0';
        }
    }
}
