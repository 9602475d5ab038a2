using System;

namespace Bentley.RasterManager
    {
    public partial class RasterPublishingControl
        {
        /// <summary>
        /// The publishing dialog's reset: the option goes back to its first choice (Exclude); the change is saved to the
        /// preferences as any other choice is.
        /// </summary>
        void OnResetUISettings(object sender, EventArgs e)
            {
            if (m_optionComboBox.Items.Count > 0)
                m_optionComboBox.SelectedIndex = 0;
            }
        }
    }
