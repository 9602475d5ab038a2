/*
 * Implements a modal dialog that chooses and edits a naming expression, either for output file
 * names or for print definition names, depending on the mode passed in. The constructor picks a
 * seed expression, taken from the caller or from the current print set. On load, GetDialogData
 * fills the separator combo box with the standard, named and custom entries, selects the entry
 * that matches the seed, and shows its expression text. Selection changes update the read-only or
 * editable text box and any open preview window. The NameExpression property turns the final
 * selection and text into a new expression object for the caller.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.Internal.MicroStation;

using Bentley.MicroStation.Windowing;

namespace PrintOrganizer
{
    internal class NameExpressionDialog : Form
    {
        #region Data members

        /// <summary>
        /// Chooses which kind of expression is edited (output file name, or print definition name
        /// for create-copy or rename), and with it the list contents, title, help topic and result
        /// type.
        /// </summary>
        NameExpressionDialogMode m_dialogMode;
        /// <summary>
        /// Set while GetDialogData fills and selects the combo box, so that the selection-changed
        /// handler does not react to programmatic changes.
        /// </summary>
        bool m_ignoreNotifications;
        /// <summary>
        /// Entry for the current selection. GetExpressionNameIndex sets it during loading, and the
        /// selection-changed handler sets it afterwards. When it is null, NameExpression returns
        /// null and the update methods do nothing.
        /// </summary>
        ExpressionInfo m_currentExpressionInfo;
        /// <summary>
        /// Custom text taken from the seed, only when the seed resolves to the custom entry. It is
        /// restored whenever the custom entry is chosen again, so edits typed into the box are not
        /// kept here.
        /// </summary>
        string m_currentCustomExpression;
        IPrintSet m_printSet;
        /// <summary>
        /// Expression the dialog opens with. It is either passed in, or read from the print set
        /// when the caller passes null.
        /// </summary>
        BaseExpression m_seedExpression;
        /// <summary>
        /// Defaults to Range.Selection. btnPreviewNames_Click reads it to decide whether the whole
        /// document or only the current selection is previewed.
        /// </summary>
        Range m_range;
        IPrinter m_printer;
        /// <summary>
        /// Holds a reference only while a preview window is open. SubDialogClosedHandler clears it
        /// when that window closes.
        /// </summary>
        FilenamesPreviewDialog m_previewNamesDialog;

        private System.ComponentModel.IContainer components;
        private Label m_labelSelectNameExpression;
        private ComboBox m_comboboxNamedExpression;
        private TextBox m_textboxExpression;
        private Label m_labelExpression;
        private Button m_btnCancel;
        private Button m_btnOK;
        private CheckBox m_checkboxSetAsDefaultPrintDefName;
        /// <summary>
        /// Drop-down that the dialog actually uses. The plain combo box above is hidden on load,
        /// although both are wired to the same handler.
        /// </summary>
        private SeparatorComboBox m_sepcomboboxNamedExpression;
        private Button m_btnPreviewNames;

        #endregion

        #region Constructor

        /// <summary>
        /// Chooses the seed and title from the mode. The combo box contents are not built here;
        /// that waits for the Load event.
        /// </summary>
        public NameExpressionDialog(NameExpressionDialogMode mode, BaseExpression seedExpression)
        {
            InitializeComponent ();

            m_printSet = App.DocumentManager.GetDocument();
            m_dialogMode = mode;
            m_range = Range.Selection;

            if (seedExpression != null)
                m_seedExpression = seedExpression;
            else
            {
                // Create-copy and rename modes both fall back to the print set's print definition
                // name expression.
                if (m_dialogMode == NameExpressionDialogMode.OutputFileName)
                    m_seedExpression = m_printSet.OutputFileNameExpression;
                else
                    m_seedExpression = m_printSet.PrintDefNameExpression;
            }

            HelpRequested += new HelpEventHandler (NameExpressionDialog_HelpRequested);

            // A mode outside these three leaves the title that InitializeComponent applied from
            // resources.
            if (m_dialogMode == NameExpressionDialogMode.OutputFileName)
            {
                this.Text = LocalizableStrings.LABEL_DialogTitleOutputFileNameExpression;
            }
            else if (m_dialogMode == NameExpressionDialogMode.PrintDefinitionCreateCopy)
            {
                this.Text = LocalizableStrings.LABEL_DialogTitleDefaultPrintDefNameExpression;
            }
            else if (m_dialogMode == NameExpressionDialogMode.PrintDefinitionRename)
            {
                this.Text = LocalizableStrings.LABEL_DialogTitleRenamePrintDefNameExpression;
            }

            m_ignoreNotifications = false;
            m_currentCustomExpression = string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only. Set it before the preview button is used, because the preview reads m_range
        /// when it is clicked.
        /// </summary>
        public Range Range
        {
            set { m_range = value; }
        }

        /// <summary>
        /// Write-only. The value is passed to each preview window when it is created.
        /// </summary>
        public IPrinter CurrentPrinter
        {
            set { m_printer = value; }
        }

        /// <summary>
        /// Builds a new expression object from the current selection and the text box, rather than
        /// returning the seed. Returns null if nothing is selected, if the entry is Undefined, or
        /// if it is a standard entry of the other kind than the mode expects. For example, a
        /// StandardPrintDefNameExpression entry in OutputFileName mode yields null.
        /// </summary>
        public BaseExpression NameExpression
        {
            get
            {
                if (m_currentExpressionInfo == null)
                    return null;

                if (m_dialogMode == NameExpressionDialogMode.OutputFileName)
                {
                    if (m_currentExpressionInfo.Type == ExpressionInfoType.Undefined ||
                        m_currentExpressionInfo.Type == ExpressionInfoType.StandardPrintDefNameExpression)
                        return null;

                    // Every branch copies the text box contents into Expression, so the returned
                    // object carries exactly what the user sees.
                    OutputFileNameExpression prNameExpression = new OutputFileNameExpression();

                    if (m_currentExpressionInfo.Type == ExpressionInfoType.StandardOutputFileNameExpression)
                    {
                        prNameExpression.ExpressionType = ExpressionType.Standard;
                        prNameExpression.ExpressionName = null;
                        prNameExpression.Expression = m_textboxExpression.Text;
                        prNameExpression.StandardExpression = m_currentExpressionInfo.StandardOutputFilenameExpression;
                    }
                    else if (m_currentExpressionInfo.Type == ExpressionInfoType.NamedExpression)
                    {
                        prNameExpression.ExpressionType = ExpressionType.Named;
                        prNameExpression.ExpressionName = m_currentExpressionInfo.NamedExpressionName;
                        prNameExpression.Expression = m_textboxExpression.Text;
                    }
                    else if (m_currentExpressionInfo.Type == ExpressionInfoType.Custom)
                    {
                        prNameExpression.ExpressionType = ExpressionType.Specify;
                        prNameExpression.ExpressionName = null;
                        prNameExpression.Expression = m_textboxExpression.Text;
                    }
                    return prNameExpression;
                }

                // Create-copy and rename modes both reach this point and produce a
                // PrintDefNameExpression.
                if (m_currentExpressionInfo.Type == ExpressionInfoType.Undefined ||
                    m_currentExpressionInfo.Type == ExpressionInfoType.StandardOutputFileNameExpression)
                    return null;

                PrintDefNameExpression printDefNameExpression = new PrintDefNameExpression();

                if (m_currentExpressionInfo.Type == ExpressionInfoType.StandardPrintDefNameExpression)
                {
                    printDefNameExpression.ExpressionType = ExpressionType.Standard;
                    printDefNameExpression.ExpressionName = null;
                    printDefNameExpression.Expression = m_textboxExpression.Text;
                    printDefNameExpression.StandardExpression = m_currentExpressionInfo.StandardPrintDefExpression;
                }
                else if (m_currentExpressionInfo.Type == ExpressionInfoType.NamedExpression)
                {
                    printDefNameExpression.ExpressionType = ExpressionType.Named;
                    printDefNameExpression.ExpressionName = m_currentExpressionInfo.NamedExpressionName;
                    printDefNameExpression.Expression = m_textboxExpression.Text;
                }
                else if (m_currentExpressionInfo.Type == ExpressionInfoType.Custom)
                {
                    printDefNameExpression.ExpressionType = ExpressionType.Specify;
                    printDefNameExpression.ExpressionName = null;
                    printDefNameExpression.Expression = m_textboxExpression.Text;
                }
                return printDefNameExpression;
            }
        }

        /// <summary>
        /// Reflects the checkbox, which Load makes visible only in rename mode and always resets to
        /// unchecked.
        /// </summary>
        public bool SetExpressionAsDefaultPrintdefExpression
        {
            get 
            {
                return m_checkboxSetAsDefaultPrintDefName.Checked;
            }
        }

        #endregion

        /// <summary>
        /// Each mode opens its own help topic. Marking the event handled stops it from being passed
        /// on for further help handling.
        /// </summary>
        private void NameExpressionDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_dialogMode == NameExpressionDialogMode.OutputFileName)
            {
                Utilities.ShowDialogHelp(this, "PrintOrganizerOutputFileNameExpressionDialog");
            }
            else if (m_dialogMode == NameExpressionDialogMode.PrintDefinitionCreateCopy)
            {
                Utilities.ShowDialogHelp(this, "PrintOrganizerPrintDefNameExpressionDialog");
            }
            else if (m_dialogMode == NameExpressionDialogMode.PrintDefinitionRename)
            {
                Utilities.ShowDialogHelp(this, "PrintOrganizerPrintDefRenameExpressionDialog");
            }

            hlpevent.Handled = true;
        }

        private void NamedExpressionDialog_Load(object sender, EventArgs e)
        {
            this.MinimumSize = this.Size; // Force the minimum window size to be the initial size of the dialog
            
            m_checkboxSetAsDefaultPrintDefName.Checked = false;
            // The option to store the expression as the print set default appears only when
            // renaming a print definition.
            if (m_dialogMode == NameExpressionDialogMode.PrintDefinitionRename)
                m_checkboxSetAsDefaultPrintDefName.Visible = true;
            else
                m_checkboxSetAsDefaultPrintDefName.Visible = false;

            m_comboboxNamedExpression.Visible = false;

            // Set separator properties for the combo box.
            m_sepcomboboxNamedExpression.SeparatorHeight = 1; 

            // Must run after the controls exist. Filling the list and selecting the seed entry
            // both depend on the combo box created in InitializeComponent.
            GetDialogData();
        }

        #region Internal method

       /// <summary>
       /// Custom maps to Specify and NamedExpression maps to Named. Everything else, including both
       /// standard kinds and Undefined, maps to Standard.
       /// </summary>
       private ExpressionType MapExpressionInfoTypeToExpressionType(ExpressionInfo exprInfo)
        {
            if (exprInfo.Type == ExpressionInfoType.Custom)
                return ExpressionType.Specify;

            if (exprInfo.Type == ExpressionInfoType.NamedExpression)
                return ExpressionType.Named;

            return ExpressionType.Standard;
        }

        /// <summary>
        /// Finds the list index for the seed and sets m_currentExpressionInfo as a side effect. It
        /// relies on PopulateNamedExpressionList having just run, with the custom entry added last.
        /// A Specify seed goes straight to that last entry. Otherwise the first standard or named
        /// match wins, and anything unmatched also falls back to the custom entry with the seed's
        /// text. For example, a Named seed whose name is no longer listed opens as custom, showing
        /// its stored expression.
        /// </summary>
        private int GetExpressionNameIndex()
        {
            int index = 0;
             
            if (m_dialogMode == NameExpressionDialogMode.OutputFileName)
            {
                OutputFileNameExpression outputFileNameExpression = m_seedExpression as OutputFileNameExpression;

                // A seed the user typed by hand always opens on the custom entry, carrying its
                // text so UpdateExpressionControl can show it.
                if (outputFileNameExpression.ExpressionType == ExpressionType.Specify)
                {
                    index = m_sepcomboboxNamedExpression.Items.Count - 1;
                    m_currentExpressionInfo = (ExpressionInfo) m_sepcomboboxNamedExpression.Items [index];
                    m_currentCustomExpression = outputFileNameExpression.Expression;

                    return index;
                }

                // Check if it's a standard expression first
                index = 0;
                while (index < m_sepcomboboxNamedExpression.Items.Count)
                {
                    ExpressionInfo current = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];

                    // The None check keeps a seed without a standard expression from matching
                    // entries on this field alone.
                    if (outputFileNameExpression.StandardExpression == current.StandardOutputFilenameExpression
                            && outputFileNameExpression.StandardExpression != StandardOutputFileNameExpression.None)
                    {
                        m_currentExpressionInfo = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];
                        return index;
                    }

                    ExpressionType exprType = MapExpressionInfoTypeToExpressionType (current);

                    // A named match needs a Named seed, non-empty names and a non-empty label on
                    // the entry. Names are compared case-sensitively, so "Plot" and "plot" do not
                    // match.
                    if (outputFileNameExpression.ExpressionType == exprType &&
                        ! string.IsNullOrEmpty (outputFileNameExpression.ExpressionName) &&
                        ! string.IsNullOrEmpty (current.NamedExpressionName) &&
                        ! string.IsNullOrEmpty (current.NamedExpressionLabel) &&
                        String.Compare (outputFileNameExpression.ExpressionName, current.NamedExpressionName, false) == 0)
                    {
                        m_currentExpressionInfo = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];
                        return index;
                    }

                    ++index;
                }

                // No entry matched, so the seed's text is kept as a custom expression.
                index = m_sepcomboboxNamedExpression.Items.Count - 1;
                m_currentExpressionInfo = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];
                m_currentCustomExpression = outputFileNameExpression.Expression;
            }
            else
            {
                PrintDefNameExpression printDefNameExpression = m_seedExpression as PrintDefNameExpression;

                if (printDefNameExpression.ExpressionType == ExpressionType.Specify)
                {
                    index = m_sepcomboboxNamedExpression.Items.Count - 1;
                    m_currentExpressionInfo = (ExpressionInfo) m_sepcomboboxNamedExpression.Items [index];
                    m_currentCustomExpression = printDefNameExpression.Expression;

                    return index;
                }

                // Check if it's a standard expression first
                index = 0;
                while (index < m_sepcomboboxNamedExpression.Items.Count)
                {
                    ExpressionInfo current = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];

                    // Same matching order as the output file name branch, but against the print
                    // definition standard values.
                    if (printDefNameExpression.StandardExpression == current.StandardPrintDefExpression
                            && printDefNameExpression.StandardExpression != StandardPrintDefNameExpression.None)
                    {
                        m_currentExpressionInfo = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];
                        return index;
                    }

                    ExpressionType exprType = MapExpressionInfoTypeToExpressionType (current);

                    if (printDefNameExpression.ExpressionType == exprType &&
                        ! string.IsNullOrEmpty (printDefNameExpression.ExpressionName) &&
                        ! string.IsNullOrEmpty (current.NamedExpressionName) &&
                        ! string.IsNullOrEmpty (current.NamedExpressionLabel) &&
                        String.Compare(printDefNameExpression.ExpressionName, current.NamedExpressionName, false) == 0)
                    {
                        m_currentExpressionInfo = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];
                        return index;
                    }

                    ++index;
                }

                index = m_sepcomboboxNamedExpression.Items.Count - 1;
                m_currentExpressionInfo = (ExpressionInfo)m_sepcomboboxNamedExpression.Items[index];
                m_currentCustomExpression = printDefNameExpression.Expression;
            }
            return index;
        }

        /// <summary>
        /// The order matters. The list must exist before an index can be looked up, and the lookup
        /// sets m_currentExpressionInfo, which UpdateExpressionControl needs. Notifications stay
        /// suppressed throughout, so setting SelectedIndex does not run the selection handler in
        /// the middle of loading.
        /// </summary>
        private void GetDialogData()
        {
            m_ignoreNotifications = true;
            PopulateNamedExpressionList();
            m_sepcomboboxNamedExpression.SelectedIndex = GetExpressionNameIndex();
            UpdateExpressionControl();
            m_ignoreNotifications = false;
        }

        #endregion

        /// <summary>
        /// Reads from the separator combo box whatever the sender is. It only refreshes when the
        /// selected entry differs from the current one, and it pushes the new text to an open
        /// preview.
        /// </summary>
        private void comboboxNamedExpression_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications)
                return;

            ExpressionInfo newExpressionInfo = (ExpressionInfo) m_sepcomboboxNamedExpression.SelectedItem;
            if (! newExpressionInfo.Equals (m_currentExpressionInfo))
            {
                m_currentExpressionInfo = newExpressionInfo;
                UpdateExpressionControl ();

                if (m_previewNamesDialog != null)
                    m_previewNamesDialog.UpdateNames (m_textboxExpression.Text);
            }
        }

        /// <summary>
        /// The preview is refreshed when focus leaves the text box, not on every keystroke.
        /// </summary>
        private void textboxExpression_Leave(object sender, EventArgs e)
        {
            // If there is a Names Preview window open, update its content.
            if (m_previewNamesDialog != null)
                m_previewNamesDialog.UpdateNames (m_textboxExpression.Text);
        }

        private void textboxExpression_TextChanged(object sender, EventArgs e)
        {
            SetStateOkButton();
        }

        /// <summary>
        /// Detaches from the closed preview and forgets it, so a new preview can be opened with the
        /// re-enabled button.
        /// </summary>
        public void SubDialogClosedHandler (Object sender, System.EventArgs e)
        {
            if (sender is FilenamesPreviewDialog)
            {
                m_previewNamesDialog.DialogClosedEvent -= new EventHandler (SubDialogClosedHandler);
                m_previewNamesDialog = null;
                m_btnPreviewNames.Enabled = true;
            }
        }           

        /// <summary>
        /// Closes an open preview with this dialog, however it ends.
        /// </summary>
        protected override void OnFormClosed (FormClosedEventArgs e)
        {
            if (m_previewNamesDialog != null)
                m_previewNamesDialog.Close ();
            base.OnFormClosed (e);
        }

        /// <summary>
        /// The definitions previewed depend on m_range. Document range takes every definition under
        /// the tree root. Otherwise the scope follows the active view: the tree view's target node,
        /// or the list view, which is told whether anything is selected.
        /// </summary>
        private void btnPreviewNames_Click(object sender, EventArgs e)
        {
            // What definitions are we previewing output names for ?
            ICollection<IPrintDefinition> printDefs = null;

            AppTreeView appTreeView = AppTreeView.GetInstance();
            AppListView appListView = AppListView.GetInstance();

            if (m_range == Range.Document)
            {
                printDefs = appTreeView.GetPrintDefinitions(appTreeView.RootNode, true);
            }
            else
            {
                if (App.Form.ActiveView is AppTreeView)
                    printDefs = appTreeView.GetPrintDefinitions(appTreeView.TargetNode, true);
                else
                    printDefs = appListView.GetPrintDefinitions((appListView.SelectedItems.Count > 0));
            }

            // The preview is modeless and owned by this dialog. Its button stays disabled until
            // the preview reports that it closed, so only one preview is open at a time.
            m_previewNamesDialog = new FilenamesPreviewDialog(m_dialogMode, printDefs, m_textboxExpression.Text);
            m_previewNamesDialog.Owner = this;
            m_previewNamesDialog.StartPosition = FormStartPosition.CenterParent;
            m_previewNamesDialog.DialogClosedEvent += new EventHandler (SubDialogClosedHandler);
            m_previewNamesDialog.CurrentPrinter = m_printer;
            m_previewNamesDialog.Show();
            m_btnPreviewNames.Enabled = false;
        }

        /// <summary>
        /// OK is enabled only when the text contains something other than whitespace. For example,
        /// "   " trims to length 0, so OK stays disabled.
        /// </summary>
        private void SetStateOkButton()
        {
            if (m_textboxExpression.Text.Length == 0)
            {
                m_btnOK.Enabled = false;
            }
            else
            {
                string currentExpression = m_textboxExpression.Text.Trim();
                m_btnOK.Enabled = currentExpression.Length > 0;
            }
        }

        /// <summary>
        /// Runs before the dialog closes with OK. When the box is checked, it writes the new
        /// expression into the print set as the default print definition name expression.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (m_checkboxSetAsDefaultPrintDefName.Checked)
                m_printSet.PrintDefNameExpression = NameExpression as PrintDefNameExpression;
        }

        /// <summary>
        /// Only the custom entry lets the user type. Standard and named entries show their text
        /// read-only, with a different label.
        /// </summary>
        private void SetStateExpressionControl()
        {
            if (m_currentExpressionInfo == null)
                return;

            if (m_currentExpressionInfo.Type == ExpressionInfoType.Custom)
            {
                m_labelExpression.Text = LocalizableStrings.LABEL_ExpressionLabelSpecify;
                m_textboxExpression.ReadOnly = false;
            }
            else
            {
                m_labelExpression.Text = LocalizableStrings.LABEL_ExpressionLabelDefault;
                m_textboxExpression.ReadOnly = true;
            }
        }

        #region Expression region

        /// <summary>
        /// Fills the text box for the current entry, then updates the read-only state and the OK
        /// button. The text shown before the change is saved first, because the custom branch may
        /// keep it.
        /// </summary>
        private void UpdateExpressionControl()
        {
            if (m_currentExpressionInfo == null)
                return;

            string currentExpression = m_textboxExpression.Text;

            if (m_currentExpressionInfo.Type == ExpressionInfoType.StandardOutputFileNameExpression)
                m_textboxExpression.Text = OutputFileNameExpression.GetStandardExpression (m_currentExpressionInfo.StandardOutputFilenameExpression);
            else if (m_currentExpressionInfo.Type == ExpressionInfoType.StandardPrintDefNameExpression)
                m_textboxExpression.Text = PrintDefNameExpression.GetStandardExpression (m_currentExpressionInfo.StandardPrintDefExpression);
            else if (m_currentExpressionInfo.Type == ExpressionInfoType.NamedExpression)
            {
                // A named entry shows the stored expression looked up by name. If the lookup fails
                // and the seed is Named, the seed's own text is shown instead; otherwise the text
                // is left unchanged.
                NamedExpression namedExpression = NamedExpressionManager.GetExpressionByName (m_currentExpressionInfo.NamedExpressionName);
                if (namedExpression != null)
                    m_textboxExpression.Text = namedExpression.Expression;
                else if (m_seedExpression.ExpressionType == ExpressionType.Named)
                    m_textboxExpression.Text = m_seedExpression.Expression;
            }
            else if (m_currentExpressionInfo.Type == ExpressionInfoType.Custom)
            {
                // With no custom text from the seed, the text of the previously shown entry stays
                // in the box as a starting point. For example, switching from a standard entry to
                // custom leaves that standard text editable.
                if (string.IsNullOrEmpty (m_currentCustomExpression) == true)
                    m_textboxExpression.Text = currentExpression;
                else
                    m_textboxExpression.Text = m_currentCustomExpression;
            }
            SetStateExpressionControl();
            SetStateOkButton();
        }

        #endregion

        #region Named expressions

        /// <summary>
        /// Rebuilds the list in a fixed order: the standard entries for the mode, then the named
        /// expressions, then the custom entry last. GetExpressionNameIndex depends on that custom
        /// entry being last.
        /// </summary>
        private void PopulateNamedExpressionList ()
        {
            // Clear the content of the ComboBox
            m_sepcomboboxNamedExpression.Items.Clear();

            ExpressionInfo info;
            if (m_dialogMode == NameExpressionDialogMode.OutputFileName)
            {
                // First, generate the standard expressions
                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentName;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentNameRunNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentPath;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentPathRunNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.ProjectName;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.ProjectNameRunNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.WorkspaceName;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.WorkspaceNameRunNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.WorkspacePath;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentNameExtension;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentPathExtension;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.WorkspacePathExtension;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.WorkspacePathRunNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.WorkspacePathRunNumberExtension;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.ConfigurationFolder;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.ConfigurationFolderRunNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.RunNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentHighVersionNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentLowVersionNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentMajorReleaseNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardOutputFileNameExpression);
                info.StandardOutputFilenameExpression = StandardOutputFileNameExpression.DocumentMinorReleaseNumber;
                m_sepcomboboxNamedExpression.Items.Add (info);
            }
            else
            {
                // Print definition modes offer a shorter set of standard expressions than output
                // file names.
                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.DocumentName;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.DocumentNameExtension;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.DocumentPath;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.DocumentPathExtension;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.ProjectName;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.WorkspaceName;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.WorkspacePath;
                m_sepcomboboxNamedExpression.Items.Add (info);

                info = new ExpressionInfo (ExpressionInfoType.StandardPrintDefNameExpression);
                info.StandardPrintDefExpression = StandardPrintDefNameExpression.WorkspacePathExtension;
                m_sepcomboboxNamedExpression.Items.Add (info);
            }

            // List named expressions
            StringCollection filterList = NamedExpressionManager.LoadNamedExpressions(true);
            List<ExpressionInfo> expressionInfoList = new List<ExpressionInfo>();

            // The separator before named expressions is added only when some named expressions
            // were loaded. The separator before the custom entry is always added.
            if (filterList != null && filterList.Count > 0)
            {
                m_sepcomboboxNamedExpression.AddSeparator(); // after the standard expressions.
                List<string> labelList = new List<string>(); // used to keep track of the expressions to eliminate dup names

                foreach (string name in filterList)
                {
                    NamedExpression namedExpression = NamedExpressionManager.GetExpressionByName(name);

                    if (namedExpression != null)
                    {
                        // A named expression appears only if it carries the "PrintSet" keyword.
                        // Names that cannot be looked up are skipped.
                        StringCollection keywords = namedExpression.Keywords;

                        // Only named expressions flagged for print sets are listed.
                        if (!keywords.Contains("PrintSet"))
                            continue;

                        // Check if we already have an entry for this label
                        // We don't allow two named expressions with the same label in a given scope.
                        string label = labelList.Find (s => String.Compare (namedExpression.Label, s, false) == 0);

                        // Labels are compared case-sensitively, and the first expression with a
                        // given label wins. Later ones with the same label are skipped.
                        if (label != null)
                            continue;
                    }
                    else
                        continue;

                    // The entry keeps the name for matching and lookup, and the label for display.
                    info = new ExpressionInfo(ExpressionInfoType.NamedExpression);
                    info.NamedExpressionName = name;
                    info.NamedExpressionLabel = namedExpression.Label;
                    m_sepcomboboxNamedExpression.Items.Add (info);
                    expressionInfoList.Add (info);
                    labelList.Add (namedExpression.Label);
                }
                labelList.Clear();
            }
            expressionInfoList.Clear();

            m_sepcomboboxNamedExpression.AddSeparator();

            //Add "custom expression" - ends up setting as current selection if no selection set.
            info = new ExpressionInfo(ExpressionInfoType.Custom);
            m_sepcomboboxNamedExpression.Items.Add(info);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Releases the designer container's components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their text, positions and sizes from the form's
        /// resources. Both combo boxes feed comboboxNamedExpression_SelectedIndexChanged, OK and
        /// Cancel close the dialog through their DialogResult values, and Load triggers
        /// NamedExpressionDialog_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NameExpressionDialog));
            m_labelSelectNameExpression = new Label();
            m_comboboxNamedExpression = new ComboBox();
            m_textboxExpression = new TextBox();
            m_labelExpression = new Label();
            m_btnCancel = new Button();
            m_btnOK = new Button();
            m_checkboxSetAsDefaultPrintDefName = new CheckBox();
            m_btnPreviewNames = new Button();
            m_sepcomboboxNamedExpression = new SeparatorComboBox();
            this.SuspendLayout();
            // 
            // m_labelSelectNameExpression
            // 
            resources.ApplyResources(m_labelSelectNameExpression, "m_labelSelectNameExpression");
            m_labelSelectNameExpression.Name = "m_labelSelectNameExpression";
            // 
            // m_comboboxNamedExpression
            // 
            resources.ApplyResources(m_comboboxNamedExpression, "m_comboboxNamedExpression");
            m_comboboxNamedExpression.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboboxNamedExpression.FormattingEnabled = true;
            m_comboboxNamedExpression.Name = "m_comboboxNamedExpression";
            m_comboboxNamedExpression.SelectedIndexChanged += new EventHandler(comboboxNamedExpression_SelectedIndexChanged);
            // 
            // m_textboxExpression
            // 
            resources.ApplyResources(m_textboxExpression, "m_textboxExpression");
            m_textboxExpression.Name = "m_textboxExpression";
            m_textboxExpression.Leave += new EventHandler(textboxExpression_Leave);
            m_textboxExpression.TextChanged += new EventHandler(textboxExpression_TextChanged);
            // 
            // m_labelExpression
            // 
            resources.ApplyResources(m_labelExpression, "m_labelExpression");
            m_labelExpression.Name = "m_labelExpression";
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(m_btnCancel, "m_btnCancel");
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnOK
            // 
            resources.ApplyResources(m_btnOK, "m_btnOK");
            m_btnOK.DialogResult = DialogResult.OK;
            m_btnOK.Name = "m_btnOK";
            m_btnOK.UseVisualStyleBackColor = true;
            m_btnOK.Click += new EventHandler(btnOk_Click);
            // 
            // m_checkboxSetAsDefaultPrintDefName
            // 
            resources.ApplyResources(m_checkboxSetAsDefaultPrintDefName, "m_checkboxSetAsDefaultPrintDefName");
            m_checkboxSetAsDefaultPrintDefName.Name = "m_checkboxSetAsDefaultPrintDefName";
            m_checkboxSetAsDefaultPrintDefName.UseVisualStyleBackColor = true;
            // 
            // m_btnPreviewNames
            // 
            resources.ApplyResources(m_btnPreviewNames, "m_btnPreviewNames");
            m_btnPreviewNames.Name = "m_btnPreviewNames";
            m_btnPreviewNames.UseVisualStyleBackColor = true;
            m_btnPreviewNames.Click += new EventHandler(btnPreviewNames_Click);
            // 
            // m_sepcomboboxNamedExpression
            // 
            resources.ApplyResources(m_sepcomboboxNamedExpression, "m_sepcomboboxNamedExpression");
            m_sepcomboboxNamedExpression.DrawMode = DrawMode.OwnerDrawVariable;
            m_sepcomboboxNamedExpression.DropDownHeight = 206;
            m_sepcomboboxNamedExpression.DropDownStyle = ComboBoxStyle.DropDownList;
            m_sepcomboboxNamedExpression.FormattingEnabled = true;
            m_sepcomboboxNamedExpression.Name = "m_sepcomboboxNamedExpression";
            m_sepcomboboxNamedExpression.SeparatorColor = Color.Silver;
            m_sepcomboboxNamedExpression.SeparatorHeight = 1;
            m_sepcomboboxNamedExpression.SeparatorMargin = 1;
            m_sepcomboboxNamedExpression.SeparatorStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            m_sepcomboboxNamedExpression.SelectedIndexChanged += new EventHandler(comboboxNamedExpression_SelectedIndexChanged);
            // 
            // NameExpressionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(m_btnPreviewNames);
            this.Controls.Add(m_sepcomboboxNamedExpression);
            this.Controls.Add(m_checkboxSetAsDefaultPrintDefName);
            this.Controls.Add(m_btnOK);
            this.Controls.Add(m_btnCancel);
            this.Controls.Add(m_labelExpression);
            this.Controls.Add(m_textboxExpression);
            this.Controls.Add(m_comboboxNamedExpression);
            this.Controls.Add(m_labelSelectNameExpression);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NameExpressionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(NamedExpressionDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
