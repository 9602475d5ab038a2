/*
 * Reads live keyboard state: any WinForms Keys value is converted to a WPF Key for the WPF
 * Keyboard checks, while the modifier checks read Control.ModifierKeys.
 */
using System.Windows.Input;
using System.Windows.Forms;

namespace SysaNix
{
    public class CPKeyboard
    {
        public static bool IsKeyPressed(Keys key)
        {
            return Keyboard.IsKeyDown(KeyInterop.KeyFromVirtualKey((int)key));
        }

        public static bool IsKeyToggled(Keys key)
        {
            return Keyboard.IsKeyToggled(KeyInterop.KeyFromVirtualKey((int)key));
        }
        public static bool IsCtrlPressed()
        {
            // True only when Ctrl is the sole modifier held; Ctrl+Shift gives false.
            if (Control.ModifierKeys == Keys.Control)
                return true;
            return false;
        }
        public static bool IsShiftPressed()
        {
            if (Control.ModifierKeys == Keys.Shift)
                return true;
            return false;
        }
        public static bool IsAltPressed()
        {
            if (Control.ModifierKeys == Keys.Alt)
                return true;
            return false;
        }
    }
}
