using System;
using System.Text;

namespace Bentley.ViewAttributesDialog.Core
    {
    /// <summary>
    /// The view seed options the page edits, kept by the host per view: the detailing symbol style (none is empty), the
    /// discipline and the purpose.
    /// </summary>
    public partial class GeneralViewSeedOptionsTabPage
        {
        private const int DetailingSymbolStyleOption = 0;
        private const int DisciplineOption = 1;
        private const int PurposeOption = 2;

        private unsafe int ViewIndex
            {
            get { return GetEditingContext ()->ViewIndex; }
            }

        private string GetOption (int option)
            {
            StringBuilder value = new StringBuilder (128);
            return (0 == NativeMethods.mdlView_getSeedOption (ViewIndex, option, value, value.Capacity)) ? value.ToString () : String.Empty;
            }

        private void SetOption (int option, string value)
            {
            if (!m_ignoreValueChangedEvents)
                NativeMethods.mdlView_setSeedOption (ViewIndex, option, value ?? String.Empty);
            }

        /// <summary>
        /// The page follows the view of the new context.
        /// </summary>
        public override unsafe void SetEditingContext (VADEditingContext* editingContext)
            {
            base.SetEditingContext (editingContext);
            SynchronizeWithSettings ();
            }

        /// <summary>
        /// Shows the view's options; the change events this raises are not written back.
        /// </summary>
        private void SynchronizeWithSettings ()
            {
            if (!m_wereControlsCreated)
                return;

            m_ignoreValueChangedEvents = true;
            try
                {
                string styleName = GetOption (DetailingSymbolStyleOption);
                if (0 == m_detailingSymbolStylePicker.Items.Count)
                    m_detailingSymbolStylePicker.Items.Add (m_noDetSymStyleItem);
                if (String.IsNullOrEmpty (styleName))
                    m_detailingSymbolStylePicker.SelectedIndex = 0;
                else
                    {
                    if (!m_detailingSymbolStylePicker.Items.Contains (styleName))
                        m_detailingSymbolStylePicker.Items.Add (styleName);
                    m_detailingSymbolStylePicker.SelectedItem = styleName;
                    }
                m_disciplinePicker.Text = GetOption (DisciplineOption);
                m_purposePicker.Text = GetOption (PurposeOption);
                }
            finally
                {
                m_ignoreValueChangedEvents = false;
                }
            }

        private void OnDetailingSymbolStylePickerValueCommit (object sender, EventArgs e)
            {
            SetOption (DetailingSymbolStyleOption, (0 >= m_detailingSymbolStylePicker.SelectedIndex) ? String.Empty : (string) m_detailingSymbolStylePicker.SelectedItem);
            }

        private void OnDisciplinePickerValueCommit (object sender, EventArgs e)
            {
            SetOption (DisciplineOption, m_disciplinePicker.Text);
            }

        private void OnPurposePickerValueCommit (object sender, EventArgs e)
            {
            SetOption (PurposeOption, m_purposePicker.Text);
            }
        }
    }
