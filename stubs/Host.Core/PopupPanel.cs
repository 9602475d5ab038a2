// Stand-in for the host program's WinForms controls: a panel shown as a pop-up (a drop-down of the property pane).
using System.Windows.Forms;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class PopupPanel : UserControl
    {
        /// <summary>The control that takes the focus when the panel opens; the panel itself when null.</summary>
        protected virtual Control DefaultFocusControl
        {
            get { return null; }
        }

        public event System.EventHandler ItemSelected;
        public event System.EventHandler EnterPressed;
        public event System.EventHandler EscapePressed;
        public event System.EventHandler SelectedValueChanged;

        protected virtual void OnItemSelected (System.EventArgs e)
        {
            ItemSelected?.Invoke (this, e);
        }

        protected virtual void OnEnterPressed (System.EventArgs e)
        {
            EnterPressed?.Invoke (this, e);
        }

        protected virtual void OnEscapePressed (System.EventArgs e)
        {
            EscapePressed?.Invoke (this, e);
        }

        protected virtual void OnSelectedValueChanged (System.EventArgs e)
        {
            SelectedValueChanged?.Invoke (this, e);
        }

        /// <summary>Fits the panel to its content's preferred size.</summary>
        protected virtual void ChangeSize ()
        {
            Size = GetPreferredSize (Size);
        }
    }
}
