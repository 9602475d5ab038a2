/*
 * Collects advanced layout edits as raw strings: size and rescale text boxes, plus mirror and
 * fence alignment drop-down lists that each start with a blank entry ahead of the localized
 * choices. Callers push and pull values through the string properties. The mirror and alignment
 * setters map a known label to its list position and anything else to the blank entry, while the
 * getters return the shown text. The constructor fills both lists before any setter can run, and
 * the index mapping depends on that. When the form closes, DialogClosedEvent is invoked if it has
 * been assigned.
 */
using System;
using System.Windows.Forms;

namespace PrintOrganizer.CadProvider
    {
    //=======================================================================================
    //! MultiEditAdvLayout is for making changes to advanced layout properties
    //!
    //!
    //! @bsiclass
    //=======================================================================================
    internal partial class MultiEditAdvLayout : Form
        {
        /*----------------------------------------------------------------------------------**//**
        * @bsiproperty
        +---------------+---------------+---------------+---------------+---------------+------*/
        public EventHandler DialogClosedEvent;

        //-------------------------------------------------------------------------------------------
        //! MultiEditAdvLayout constructor.
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        public MultiEditAdvLayout()
            {
            InitializeComponent ();

            HelpRequested += new HelpEventHandler (MultiEditAdvLayout_HelpRequested);

            // The lists must be filled after InitializeComponent creates the combo boxes and
            // before callers set MirrorStr or FenceAlignmentStr, whose indexes assume this
            // content.
            PopulateMirrorList();
            PopulateFenceAlignmentList();
            }

        //----------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void MultiEditAdvLayout_HelpRequested (object sender, HelpEventArgs hlpevent)
            {
            Utilities.ShowDialogHelp (this, "PrintOrganizerMultiEditAdvLayout");
            // Handled stops the help request from going on to parent controls after this dialog's
            // topic is shown.
            hlpevent.Handled = true;
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void Dialog_Closed (object sender, FormClosedEventArgs e)
            {
            // DialogClosedEvent is a public delegate field rather than an event, so it is null
            // when no handler is assigned. The handler receives plain EventArgs, not the close
            // reason.
            if (null != DialogClosedEvent)
                DialogClosedEvent (this, new EventArgs ());
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void PopulateMirrorList ()
            {
            m_comboboxMirror.Items.Clear();
            // The blank first item is index 0, the fallback that MirrorStr selects for any value
            // it does not recognise. The order below fixes indexes 1 to 4.
            m_comboboxMirror.Items.Add("");
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorNone);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorX);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorY);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorBoth);
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void PopulateFenceAlignmentList()
            {
            m_comboboxAlignment.Items.Clear();
            // Same layout as the mirror list: blank at index 0, X at 1 and Y at 2, matching the
            // FenceAlignmentStr setter.
            m_comboboxAlignment.Items.Add("");
            m_comboboxAlignment.Items.Add(LocalizableStrings.LABEL_AlignmentX);
            m_comboboxAlignment.Items.Add(LocalizableStrings.LABEL_AlignmentY);
            }

        //*******************************************************************
        // PUBLIC

        public void DisableFenceAlignment ()
            {
            m_comboboxAlignment.Enabled = false;
            }

        public void DisableSize ()
            {
            // Both axes are disabled together; their text can still be read through SizeXStr and
            // SizeYStr.
            m_textboxSizeX.Enabled = false;
            m_textboxSizeY.Enabled = false;
            }

        public string UnitsLabel
            {
            // There is no getter, so the label is for display only.
            set { m_labelUnits.Text = value; }
            }

        /// <summary>
        /// These string properties pass the text straight through with no parsing or checks;
        /// callers must parse and validate the numbers.
        /// </summary>
        public string SizeXStr
            {
            set { m_textboxSizeX.Text = value; }
            get { return m_textboxSizeX.Text; }
            }

        public string SizeYStr
            {
            set { m_textboxSizeY.Text = value; }
            get { return m_textboxSizeY.Text; }
            }

        public string RescaleXStr
            {
            set { m_textboxRescaleX.Text = value; }
            get { return m_textboxRescaleX.Text; }
            }

        public string RescaleYStr
            {
            set { m_textboxRescaleY.Text = value; }
            get { return m_textboxRescaleY.Text; }
            }

        public string MirrorStr
            {
            set
                {
                // Example: LABEL_MirrorY selects index 3, the fourth item added by
                // PopulateMirrorList; an unknown or empty value selects the blank entry at 0.
                if (value == LocalizableStrings.LABEL_MirrorNone)
                    m_comboboxMirror.SelectedIndex = 1;
                else if (value == LocalizableStrings.LABEL_MirrorX)
                    m_comboboxMirror.SelectedIndex = 2;
                else if (value == LocalizableStrings.LABEL_MirrorY)
                    m_comboboxMirror.SelectedIndex = 3;
                else if (value == LocalizableStrings.LABEL_MirrorBoth)
                    m_comboboxMirror.SelectedIndex = 4;
                else
                    m_comboboxMirror.SelectedIndex = 0;
                }

            get
                {
                // With the DropDownList style, Text is the selected item's text, so a value set
                // through the setter comes back as the same label, or blank for the fallback.
                string mirror = m_comboboxMirror.Text;
                return mirror;
                }
            }

        public string FenceAlignmentStr
            {
            set
                {
                // Any value other than the two alignment labels selects the blank entry at index
                // 0.
                if (value == LocalizableStrings.LABEL_AlignmentX)
                    m_comboboxAlignment.SelectedIndex = 1;
                else if (value == LocalizableStrings.LABEL_AlignmentY)
                    m_comboboxAlignment.SelectedIndex = 2;
                else
                    m_comboboxAlignment.SelectedIndex = 0;
                }

            get
                {
                // Returns the displayed label, so the setter and getter round-trip the same
                // strings.
                string rule = m_comboboxAlignment.Text;
                return rule;
                }
            }
        }
    }
