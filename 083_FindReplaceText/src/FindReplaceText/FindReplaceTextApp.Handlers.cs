using System;

namespace FindReplaceText
{
    public sealed partial class FindReplaceTextApp
    {
        private void LevelChanged (Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.LevelChangeEventArgs args)
        {
            ResetState ();
        }

        /// <summary>The dialog went away: the next TextDialog keyin creates a new one.</summary>
        private void OnDailogExit (object sender, EventArgs eventArgs)
        {
            m_dialog = null;
        }
    }

    public partial class fruserprompt
    {
        private void okButton_Click (object sender, EventArgs e)
        {
            Close ();
        }
    }

    public partial class Findreplacetextui
    {
        /// <summary>Shows the manager's current settings in the dialog.</summary>
        public void InitFromSettings ()
        {
            UpdateSearchString ();
            UpdateRegularExpression ();
            UpdateMatchCase ();
            UpdateSearchWholeWords ();
            UpdateInCells ();
            UpdateRotateView ();
            UpdateAnimateView ();
            UpdateZoomToView ();
            UpdateZoomFactor ();
        }

        /// <summary>Shows the search string of the last keyin, unless the keyin came from typing in the box.</summary>
        public void UpdateSearchString ()
        {
            if (!m_sendingText)
                findComboBox.Text = Module1.s_searchString;
        }

        private bool m_sendingText;

        // The search and replace strings reach the manager through their keyins as they are typed.
        private void FindTextChanged (object sender, EventArgs ev)
        {
            CommandTextChanged (sender);
        }

        private void ReplaceTextChanged (object sender, EventArgs ev)
        {
            CommandTextChanged (sender);
        }

        private void CommandTextChanged (object sender)
        {
            System.Windows.Forms.TextBox box = sender as System.Windows.Forms.TextBox;
            if (null != box)
            {
                m_sendingText = true;
                SendKeyin ((box.Tag as string) + box.Text);
                m_sendingText = false;
            }
        }
    }
}
