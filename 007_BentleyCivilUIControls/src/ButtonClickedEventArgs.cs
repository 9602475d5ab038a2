using System;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>Tells which button of a NavigationButton was clicked.</summary>
    public class ButtonClickedEventArgs : EventArgs
    {
        private ButtonFunction m_button;

        public ButtonClickedEventArgs(ButtonFunction button)
        {
            m_button = button;
        }

        public ButtonFunction Button
        {
            get { return m_button; }
        }
    }
}
