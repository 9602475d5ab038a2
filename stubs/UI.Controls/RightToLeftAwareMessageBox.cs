// Stand-in for the UI control library: a message box that reads right to left where the current UI culture does.
using System.Globalization;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public static class RightToLeftAwareMessageBox
    {
        public static DialogResult Show (string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                options |= MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;
            return MessageBox.Show (text, caption, buttons, icon, defaultButton, options);
        }
    }
}
