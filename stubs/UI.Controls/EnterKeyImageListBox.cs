// Stand-in for the UI control library: an image list box that reports the Enter key.
using System;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class EnterKeyImageListBox : ImageListBox
    {
        public event EventHandler EnterPressed;

        protected override bool IsInputKey (Keys keyData)
        {
            return Keys.Enter == keyData || base.IsInputKey (keyData);
        }

        protected override void OnKeyDown (KeyEventArgs e)
        {
            if (Keys.Enter == e.KeyCode)
            {
                EnterPressed?.Invoke (this, EventArgs.Empty);
                e.Handled = true;
                return;
            }
            base.OnKeyDown (e);
        }
    }
}
