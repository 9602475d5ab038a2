/*
 * Shows named expressions in a sorted, owner-drawn list and edits the selected one through name,
 * label, description, keyword and expression-builder controls. Toolbar and menu actions cover new,
 * copy, delete, save, reload, XML import and export, reports and keyword editing. HandleDialogLoad
 * fills the list through ReloadExpressionsFromFile and LoadExpressionsFromFile, honouring the
 * keyword filter. Selecting an item calls LoadEditComponents, which sets m_ignoreChanges while it
 * fills the editors; the edit handlers then write into the item's NamedExpression and set IsDirty.
 * SynchButtons recomputes enabled states after each change, and SaveUnsavedChanges writes dirty
 * items before a reload and on closing.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Bentley.Interop.MicroStationDGN;
using Font = System.Drawing.Font;

using Bentley.ECObjects.Expressions;
using Bentley.ECObjects.UI;

using Bentley.UI.Controls.WinForms;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Interop;

using Bentley.MicroStation.WinForms;

using Bentley.ResourceManagement;

using Bentley.General.Switchboard;

using Bentley.Globalization;

namespace Bentley.Expressions
    {
    /// <summary>
    /// Displays and modifies a list of named expressions.
    /// </summary>
    ///
    public class NamedExpressionDialog : Adapter
        {
        /// <summary>
        /// Creates a <see cref="NamedExpressionDialog"/>.
        /// </summary>
        ///
        public NamedExpressionDialog ()
            {
            // Starts false and becomes true only when the active model is writable and
            // FileSupportsNamedExpressions accepts IntPtr.Zero. It seeds the New, Report
            // Expressions and Edit Keywords enabled states below until SynchButtons first runs.
            bool activeFileSupportsExpressions = false;

            if (!SessionSymbols.IsActiveModelReadOnly () && NamedExpressionManager.FileSupportsNamedExpressions (IntPtr.Zero))
                activeFileSupportsExpressions = true;

            // Every m_ control field is null until InitializeComponent runs, so this must come
            // before any control is touched below.
            InitializeComponent ();

            this.MaximizeBox     = false;
            m_KeywordFilterComboBox.ToolTipText = GetLocalizedString ("LABEL_FilterExpressions");

            // With CheckOnClick a single click toggles a keyword, raising ItemCheck and so
            // HandleKeywordChecked.
            m_KeywordCheckedListBox.CheckOnClick = true;

            // The filter combo is filled and set to index 0 before any handler is attached further
            // down. This first selection therefore does not reach HandleFilterChanged, and the
            // expression list is loaded later, in HandleDialogLoad.
            LoadKeywordsFromFile ();

            // Each toolbar image comes from GetIconBitmapByName at 16x16; the image stays null
            // when that helper returns null.
            m_NewExpressionToolStripButton.Image    = GetIconBitmapByName("New", new System.Drawing.Size(16, 16));
            m_DeleteExpressionToolStripButton.Image = GetIconBitmapByName("Delete", new System.Drawing.Size(16, 16));
            m_SaveExpressionToolStripButton.Image   = GetIconBitmapByName("Save", new System.Drawing.Size(16, 16));
            m_CopyExpressionButton.Image            = GetIconBitmapByName("ClipboardCopy", new System.Drawing.Size(16, 16));
            m_ReloadExpressionButton.Image          = GetIconBitmapByName("ReloadReference", new System.Drawing.Size(16, 16));

            // Load fills the file combo and the expression list, Closing offers to save pending
            // edits, and HandleDestroyed clears the evaluator's EditDialog reference.
            Load               += new EventHandler (HandleDialogLoad);
            HandleDestroyed    += new EventHandler (HandleDialogDestroyed);
            Closing            += new CancelEventHandler (HandleDialogClosing);

            m_KeywordFilterComboBox.SelectedIndexChanged    += new EventHandler (HandleFilterChanged);
            m_NamedExpressionsListBox.SelectedIndexChanged  += new EventHandler (HandleNamedExpressionsSelectedIndexChanged);

            // Name, label and description share HandleValueChanged, which tells them apart by
            // sender. The name box also commits or restores its text on Leave.
            m_LabelTextBox.TextChanged        += new EventHandler (HandleValueChanged);
            m_NameTextBox.TextChanged         += new EventHandler (HandleValueChanged);
            m_NameTextBox.Leave               += new EventHandler (HandleNameTextBoxLeave);
            m_DescriptionTextBox.TextChanged  += new EventHandler (HandleValueChanged);

            m_KeywordCheckedListBox.ItemCheck += new ItemCheckEventHandler (HandleKeywordChecked);

            m_NamedExpressionsListBox.Resize += new EventHandler (HandleNamedExpressionsListBoxResize);

            // All five toolbar buttons route through HandleButtonClick, which dispatches on
            // sender.
            m_SaveExpressionToolStripButton.Click   += new EventHandler (HandleButtonClick);
            m_DeleteExpressionToolStripButton.Click += new EventHandler (HandleButtonClick);
            m_NewExpressionToolStripButton.Click    += new EventHandler (HandleButtonClick);
            m_CopyExpressionButton.Click            += new EventHandler (HandleButtonClick);
            m_ReloadExpressionButton.Click          += new EventHandler (HandleButtonClick);

            // The builder uses the evaluator's symbol manager. Its ExpressionDataChanged event
            // copies the expression text and required symbol sets back into the selected item.
            expressionBuilder.ExpressionDataChanged += new System.EventHandler<System.EventArgs> (HandleExpressionDataChanged);
            expressionBuilder.SymbolManager          = ExpressionEvaluator.Instance.SymbolManager;

            // All menu items route through HandleMenuItemClick, which also dispatches on sender.
            m_ImportXMLMenuItem.Click           += new EventHandler (HandleMenuItemClick);
            m_ExportXMLMenuItem.Click           += new EventHandler (HandleMenuItemClick);
            m_EditKeywordsMenuItem.Click        += new EventHandler (HandleMenuItemClick);
            m_ReportSymbolsMenuItem.Click       += new EventHandler (HandleMenuItemClick);
            m_ReportExpressionsMenuItem.Click   += new EventHandler (HandleMenuItemClick);

            // Owner drawing lets HandleListBoxDrawItem show item state: blue for new or dirty
            // items and bold for editable ones.
            m_NamedExpressionsListBox.DrawMode  = DrawMode.OwnerDrawFixed;
            m_NamedExpressionsListBox.DrawItem += new DrawItemEventHandler (HandleListBoxDrawItem);

            // Copy stays off until SynchButtons sees exactly one selected item.
            m_CopyExpressionButton.Enabled          = false;
            m_NewExpressionToolStripButton.Enabled  = activeFileSupportsExpressions;
            m_ReportExpressionsMenuItem.Enabled     = activeFileSupportsExpressions;
            m_EditKeywordsMenuItem.Enabled          = activeFileSupportsExpressions;

            // Registers the dialog as a top-level form of the evaluator application, using the
            // string NamedExpression_Dialog.
            AttachAsTopLevelForm (ExpressionEvaluatorApp.Instance, true, "NamedExpression_Dialog");

            // Help information comes from the expanded values of two configuration variables.
            SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_NAMEDEXPRESSIONS"));
            }

        #region PInvoke

        /// <summary>
        /// Sends a message to a window.
        /// </summary>
        /// <param name="hWnd">Handle to the window that will receive the message.</param>
        /// <param name="msg">The message being sent.</param>
        /// <param name="wParam">Any additional information required by the specific message.</param>
        /// <param name="lParam">Any additional information required by the specific message.</param>
        /// <returns>Returns a value that depends on the message being sent.</returns>
        [System.Runtime.InteropServices.DllImport ("user32.dll", EntryPoint="SendMessage")]
        public static extern IntPtr SendMessage (IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        #endregion

        #region Private Fields

        /// <summary>
        /// Set true by each ReloadExpressionsFromFile and cleared after the closing-time save, so
        /// HandleDialogClosing prompts at most once until the next reload. Outside code can also
        /// change it through AllowSaveOnDialogClose.
        /// </summary>
        private bool m_AllowSaveOnDialogClose = true;

        /// <summary>
        /// Disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer m_MainSplitContainer;
        private System.Windows.Forms.ComboBox m_FileComboBox;
        private System.Windows.Forms.Panel m_MainTopPanel;
        private System.Windows.Forms.Panel m_MainBottomPanel;
        private System.Windows.Forms.Panel m_ExpressionPanel;
        private System.Windows.Forms.Label m_FileNameLabel;
        private System.Windows.Forms.GroupBox m_NamedExpressionGroupBox;
        private System.Windows.Forms.Panel m_RightTopPanel;
        private System.Windows.Forms.Label m_NameLabel;
        private System.Windows.Forms.Label m_DescriptionLabel;
        private System.Windows.Forms.TextBox m_NameTextBox;
        private System.Windows.Forms.TextBox m_DescriptionTextBox;
        private Bentley.UI.Controls.WinForms.BentleyMenuStrip m_MainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_ImportXMLMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_ExportXMLMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_EditKeywordsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_UtilitiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_EditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_ReportSymbolsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_ReportExpressionsMenuItem;
        /// <summary>
        /// Holds ExpressionEditData items. The list is sorted, so indices follow display order, not
        /// insertion order.
        /// </summary>
        private System.Windows.Forms.ListBox m_NamedExpressionsListBox;
        private System.Windows.Forms.Label m_KeywordsLabel;
        /// <summary>
        /// Holds NamedExpressionKeyword objects taken from the filter combo, plus plain strings for
        /// keywords the expression uses that the combo does not list. Code that reads this list
        /// handles both item types.
        /// </summary>
        private System.Windows.Forms.CheckedListBox m_KeywordCheckedListBox;
        private System.Windows.Forms.TextBox m_LabelTextBox;
        private System.Windows.Forms.Label m_LabelLabel;
        private System.Windows.Forms.Panel m_SplitterPanel;
        private Bentley.UI.Controls.WinForms.ToolBoxToolStrip m_FilterToolStrip;
        private System.Windows.Forms.ToolStripButton m_NewExpressionToolStripButton;
        private System.Windows.Forms.ToolStripButton m_DeleteExpressionToolStripButton;
        private System.Windows.Forms.ToolStripButton m_SaveExpressionToolStripButton;
        /// <summary>
        /// Index 0 is the all-expressions entry with a null tag; each later entry carries its
        /// NamedExpressionKeyword in Tag. LoadExpressionsFromFile treats index 0 as no filter.
        /// </summary>
        internal Bentley.UI.Controls.WinForms.IconToolStripComboBox m_KeywordFilterComboBox;
        private System.Windows.Forms.ToolStripButton m_CopyExpressionButton;
        private System.Windows.Forms.ToolStripButton m_ReloadExpressionButton;
        private System.Windows.Forms.Panel m_RightBottomPanel;
        /// <summary>
        /// Edits the expression text and its required symbol sets; SynchButtons drives its
        /// DataIsReadOnly flag.
        /// </summary>
        private Bentley.ECObjects.UI.ExpressionBuilder expressionBuilder;

        #endregion
    
        #region Helper Methods

        /// <summary>
        /// Builds a bitmap for a named icon. An empty name returns null at once, and a null name
        /// throws on the Length check. The icon form is tried before the bitmap so transparency is
        /// kept. The wrapper icon is disposed before returning, so callers receive only the
        /// converted bitmap.
        /// </summary>
        internal static Bitmap GetIconBitmapByName (string name, System.Drawing.Size iconSize)
            {
            if (name.Length < 1)
                return null;

            Bitmap bitmap = null;

            // Attempt to load the icon from the current resource file...
            //
            Bentley.MicroStation.WinForms.Icon     icon = new Bentley.MicroStation.WinForms.Icon (name, IconType.CursorStyle, IconStyle.None, ColorIndex.Default, ref iconSize);

            if (null != icon)
                {
                // Attempt to get icon first, so we get transparency...
                //
                System.Drawing.Icon  icon32x32 = icon.GetIcon ();

                // Falls back to GetBitmap when GetIcon returns null.
                if (null != icon32x32)
                    {
                    bitmap = icon32x32.ToBitmap ();
                    }
                else
                    bitmap = icon.GetBitmap ();

                icon.Dispose ();
                }

            return bitmap;
            }

        /// <summary>
        /// Recomputes every enabled state from three inputs: the item being edited, the active
        /// model's read-only flag, and whether the active file supports named expressions. A null
        /// editData disables every field editor. It is called after each edit, load and save, so a
        /// new enabling condition belongs here.
        /// </summary>
        private void SynchButtons (ExpressionEditData editData)
            {
            bool expressionIsEditable           = false;
            bool activeFileSupportsExpressions  = NamedExpressionManager.FileSupportsNamedExpressions (IntPtr.Zero);

            // An item is editable only when it is not read-only and the file supports expressions;
            // without an item the flag stays false.
            if (null != editData)
                expressionIsEditable = editData.IsReadonly ? false : activeFileSupportsExpressions;

            // Adds the model read-only check on top. For example, a writable item in a read-only
            // model gives expressionIsEditable true but this flag false, so the fields, keyword
            // list and builder lock.
            bool expressionAndFileAreWriteable  = SessionSymbols.IsActiveModelReadOnly () || !activeFileSupportsExpressions ? false : expressionIsEditable;

            m_NewExpressionToolStripButton.Enabled  = SessionSymbols.IsActiveModelReadOnly () ? false : activeFileSupportsExpressions;
            m_ReportExpressionsMenuItem.Enabled     = expressionAndFileAreWriteable;
            m_EditKeywordsMenuItem.Enabled          = expressionAndFileAreWriteable;
            // The name and label boxes need a selected item and the full writable condition; the
            // keywords and description below follow the same rule.
            m_NameTextBox.Enabled = m_LabelTextBox.Enabled  = null == editData ? false : expressionAndFileAreWriteable;

            m_KeywordCheckedListBox.Enabled = m_DescriptionTextBox.Enabled  = null == editData ? false : expressionAndFileAreWriteable;
            // The short-circuit order matters. editData.IsDirty is read only after
            // expressionIsEditable is true, which requires a non-null editData. Save also needs a
            // non-empty name and a non-empty expression text.
            m_SaveExpressionToolStripButton.Enabled = expressionIsEditable && editData.IsDirty && (editData.Expression.Name.Length > 0 && editData.Expression.Expression.Length > 0);
            m_DeleteExpressionToolStripButton.Enabled = expressionIsEditable;
            // Reload applies only to stored items with edits, since a new item has nothing to
            // reload from.
            m_ReloadExpressionButton.Enabled = (editData != null) && (editData.IsDirty && !editData.IsNew);

            // Copy needs exactly one selection, a writable model, and a file that supports
            // expressions.
            if (1 == m_NamedExpressionsListBox.SelectedItems.Count)
                m_CopyExpressionButton.Enabled  = SessionSymbols.IsActiveModelReadOnly () ? false : activeFileSupportsExpressions;
            else
                m_CopyExpressionButton.Enabled  = false;

            // The builder follows the same writable rule as the text fields, then refreshes its
            // own buttons.
            expressionBuilder.DataIsReadOnly = !expressionAndFileAreWriteable;
            expressionBuilder.SynchButtons ();
            }
    
        /// <summary>
        /// Checks without regard to case against both each item's stored Name and its edited
        /// Expression.Name, so a name held by an unsaved rename also counts as taken. Every item
        /// must be an ExpressionEditData, or the foreach cast throws.
        /// </summary>
        private bool NameAlreadyExist (string name, ListBox.ObjectCollection collection)
            {
            foreach (ExpressionEditData  obj in collection)
                {
                if (string.Compare (obj.Name, name, true) == 0)
                    return true;

                if (string.Compare (obj.Expression.Name, name, true) == 0)
                    return true;
                }

            return false;
            }

        /// <summary>
        /// Returns baseName if it is free, else the first free baseName(n), counting n up from 1.
        /// For example, with base New and items New and new(1) present: New is taken, and New(1)
        /// matches new(1) without regard to case, so New(2) is returned.
        /// </summary>
        private string GetNextAvailableName (string baseName, ListBox.ObjectCollection collection)
            {
            if (collection.Count < 1)
                return baseName;

            if (!NameAlreadyExist (baseName, collection))
                return baseName;

            string  newName = baseName;

            for (System.Int16 i = 1; i < 10000; i++)
                {
                newName = String.Format ("{0}({1})", baseName, i.ToString ());

                if (!NameAlreadyExist (newName, collection))
                    break;
                }

            return newName;
            }

        #endregion

        #region Event Listeners

        /// <summary>
        /// Set while code fills the editors. It stops TextChanged, ItemCheck and builder change
        /// events from marking the item dirty or writing back half-loaded values.
        /// </summary>
        private bool m_ignoreChanges = false;

        /// <summary>
        /// Rebuilds the selected expression's keyword list from the whole checked list. ItemCheck
        /// fires before the check state changes, so the toggled entry is read from e.NewValue while
        /// every other entry uses GetItemChecked. Each raised ItemCheck marks the item dirty, even
        /// when the resulting keyword set is unchanged.
        /// </summary>
        private void HandleKeywordChecked (object sender, ItemCheckEventArgs e)
            {
            if (m_ignoreChanges)
                return;

            ExpressionEditData  editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;

            if (null == editData)
                return;

            NamedExpression  expression = editData.Expression;

            editData.IsDirty = true;
            // The list is cleared and rebuilt rather than patched, so its order follows the
            // checked list's sorted order.
            expression.Keywords.Clear ();

            for (int i = 0; i < m_KeywordCheckedListBox.Items.Count; i++)
                {
                if ((i != e.Index && m_KeywordCheckedListBox.GetItemChecked (i)) || (i == e.Index && CheckState.Checked == e.NewValue))
                    {
                    string  keywordName;
                    object  item = m_KeywordCheckedListBox.Items[i];

                    // Keyword objects supply their Name; keywords missing from the filter combo
                    // were added as plain strings.
                    if (item is NamedExpressionKeyword)
                        keywordName = (item as NamedExpressionKeyword).Name;
                    else
                        keywordName = item as string;

                    // Skips a name already added, so the rebuilt list holds each name once.
                    if (!expression.Keywords.Contains (keywordName))
                        expression.Keywords.Add (keywordName);
                    }
                }

            // Refreshes Save so a keyword change alone can enable it.
            SynchButtons (editData);
            }

        /// <summary>
        /// Any change of keyword filter rebuilds the list through ReloadExpressionsFromFile. That
        /// call first offers to save pending edits, because the rebuild creates fresh items and the
        /// old ones, with their edits, are dropped.
        /// </summary>
        private void HandleFilterChanged (object sender, EventArgs e)
            {
            ReloadExpressionsFromFile ();
            }

        /// <summary>
        /// Commits the name when focus leaves the name box. An empty name is not kept: the box and
        /// the expression both revert to editData.Name, the name last stored. m_ignoreChanges is
        /// set so the revert does not re-enter HandleValueChanged. For example, if the stored name
        /// is Width and the user clears the box and tabs out, both become Width again.
        /// </summary>
        private void HandleNameTextBoxLeave (object sender, EventArgs e)
            {
            ExpressionEditData  editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;

            if (null == editData)
                return;

            // A clean item needs no commit here.
            if (editData.IsDirty)
                {
                // Don't allow the name to lose focus without a value, and restore its original
                // value allowing the user to enter a valid one.
                //
                if (string.IsNullOrEmpty (m_NameTextBox.Text))
                    {
                    m_ignoreChanges = true;
                    m_NameTextBox.Text = editData.Expression.Name = editData.Name;
                    m_ignoreChanges = false;
                    }
                else
                    editData.Expression.Name = m_NameTextBox.Text;

                // Repaints the list so the drawn text and colour reflect the change.
                m_NamedExpressionsListBox.Invalidate ();
                }
            }

        /// <summary>
        /// Copies a changed name, label or description from its text box into the selected item's
        /// NamedExpression. The item is marked dirty only when the value actually differs. The name
        /// check is a separate if, not part of the else-if chain below; for the name box the later
        /// checks simply do not match.
        /// </summary>
        private void HandleValueChanged (object sender, EventArgs e)
            {
            if (m_ignoreChanges)
                return;

            ExpressionEditData  editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;

            if (null == editData)
                return;

            NamedExpression     expression = editData.Expression;

            if (sender == m_NameTextBox)
                {
                // String Equals is case-sensitive, so changing only the case still counts as an
                // edit.
                if (!expression.Name.Equals (m_NameTextBox.Text))
                    {
                    editData.Expression.Name = m_NameTextBox.Text;
                    editData.IsDirty = true;
                    m_NamedExpressionsListBox.Invalidate ();
                    }
                }

            if (sender == m_LabelTextBox)
                {
                if (!expression.Label.Equals (m_LabelTextBox.Text))
                    {
                    expression.Label = m_LabelTextBox.Text;
                    editData.IsDirty = true;
                    }
                }
            else if (sender == m_DescriptionTextBox)
                {
                if (!expression.Description.Equals (m_DescriptionTextBox.Text))
                    {
                    expression.Description = m_DescriptionTextBox.Text;
                    editData.IsDirty = true;
                    }
                }

            // Runs even when nothing changed, so Save always reflects the current dirty flag.
            SynchButtons (editData);
            }

        #endregion

        #region Loading Methods

        /// <summary>
        /// Routes dialog text through the evaluator's localized resources.
        /// </summary>
        private string GetLocalizedString (string key)
            {
            return ExpressionEvaluator.GetLocalizedString (key);
            }

        /// <summary>
        /// Adds the one entry the file combo gets. ReloadExpressionsFromFile selects index 0 and
        /// needs that entry present, so this must run first, as HandleDialogLoad does.
        /// </summary>
        private void LoadFileCombo ()
            {
            m_FileComboBox.Items.Add (GetLocalizedString ("LABEL_ActiveFile"));
            }

        /// <summary>
        /// Replaces the list with fresh ExpressionEditData items. Writable specs come from
        /// LoadNamedExpressionSpecs(false), then specs from
        /// LoadNamedExpressionSpecsFromDgnlibs(true) are added and marked IsReadonly. The editors
        /// are cleared first so they never show an item that is gone. Items lacking the selected
        /// filter keyword are skipped. Because the list box is sorted, the two groups mix in name
        /// order.
        /// </summary>
        private void LoadExpressionsFromFile (object selectedFile)
            {
            m_NamedExpressionsListBox.Items.Clear ();

            LoadEditComponents (null);

            // Load not-readonly named expressions first...
            //
            System.Collections.Generic.List<NamedExpressionLookupSpec>  specList = NamedExpressionManager.LoadNamedExpressionSpecs (false);

            foreach (NamedExpressionLookupSpec spec in specList)
                {
                ExpressionEditData  dataItem = new ExpressionEditData (spec.Name, spec.Filename);

                // Index 0 is the all-expressions entry, so nothing is filtered there. For example,
                // with keyword Markup selected, a spec whose keywords are Tool and File is
                // skipped.
                if (m_KeywordFilterComboBox.SelectedIndex != 0)
                    {
                    object      selectedItem = m_KeywordFilterComboBox.Items[m_KeywordFilterComboBox.SelectedIndex];

                    if (selectedItem is IconComboItem)
                        {
                        IconComboItem   iconComboItem = selectedItem as IconComboItem;

                        if (null != iconComboItem.Tag)
                            {
                            NamedExpressionKeyword  keyword = iconComboItem.Tag as NamedExpressionKeyword;

                            if (null != keyword && !dataItem.Expression.Keywords.Contains (keyword.Name))
                                continue;
                            }
                        }
                    }

                m_NamedExpressionsListBox.Items.Add (dataItem);
                }

            // Load readonly expressions from dgnlibs...
            //
            specList = NamedExpressionManager.LoadNamedExpressionSpecsFromDgnlibs (true);

            foreach (NamedExpressionLookupSpec spec in specList)
                {
                ExpressionEditData  dataItem = new ExpressionEditData (spec.Name, spec.Filename);

                // The read-only mark makes SynchButtons lock the editors and makes the list draw
                // the row without bold.
                dataItem.IsReadonly = true;

                if (m_KeywordFilterComboBox.SelectedIndex != 0)
                    {
                    object      selectedItem = m_KeywordFilterComboBox.Items[m_KeywordFilterComboBox.SelectedIndex];

                    if (selectedItem is IconComboItem)
                        {
                        IconComboItem   iconComboItem = selectedItem as IconComboItem;

                        if (null != iconComboItem.Tag)
                            {
                            NamedExpressionKeyword  keyword = iconComboItem.Tag as NamedExpressionKeyword;

                            if (null != keyword && !dataItem.Expression.Keywords.Contains (keyword.Name))
                                continue;
                            }
                        }
                    }

                m_NamedExpressionsListBox.Items.Add (dataItem);
                }
            }
        
        /// <summary>
        /// Writes each of nine built-in keywords that LoadKeywords does not already return, with a
        /// localized label and description. All writes share one UndoMark, and Modified is set only
        /// when something is written, so with all nine present nothing is stored. The name checks
        /// use StringCollection.Contains, which is case-sensitive.
        /// </summary>
        private void EnsureDefaultKeywordsExist ()
            {
            StringCollection    keywordNameList = NamedExpressionManager.LoadKeywords (false);

            // Ensure a default set of Keywords is available...
            //
            // Do this operation undoable, so that way File Open/New operations don't get recorded
            // while writting data to the standard lib.
            //
            UndoMark  undoMark = new UndoMark (ExpressionEvaluator.GetLocalizedString("UNDO_CreateDefaultKeywords"), false);

            // Each default keyword follows the same pattern: check by name, write through
            // SaveToMasterFile, flag the undo mark.
            if (!keywordNameList.Contains ("Annotation"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("Annotation", GetLocalizedString ("LABEL_Annotation"), GetLocalizedString ("DESCRIPTON_Annotation"), "PlaceText");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            if (!keywordNameList.Contains ("Element"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("Element", GetLocalizedString ("LABEL_Element"), GetLocalizedString ("DESCRIPTON_Element"), "PlaceLine");

                undoMark.Modified = true;
                NamedExpressionManager.SaveToMasterFile (keyword);
                }

            if (!keywordNameList.Contains ("File"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("File", GetLocalizedString ("LABEL_File"), GetLocalizedString ("DESCRIPTON_File"), "File");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            if (!keywordNameList.Contains ("Markup"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("Markup", GetLocalizedString ("LABEL_Markup"), GetLocalizedString ("DESCRIPTON_Markup"), "MarkupDialog");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            if (!keywordNameList.Contains ("Model"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("Model", GetLocalizedString ("LABEL_Model"), GetLocalizedString ("DESCRIPTON_Model"), "DesignModel");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            if (!keywordNameList.Contains ("PrintSet"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("PrintSet", GetLocalizedString ("LABEL_PrintSet"), GetLocalizedString ("DESCRIPTON_PrintSet"), "Printer");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            if (!keywordNameList.Contains ("Task"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("Task", GetLocalizedString ("LABEL_Task"), GetLocalizedString ("DESCRIPTON_Task"), "Task");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            if (!keywordNameList.Contains ("Tool"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("Tool", GetLocalizedString ("LABEL_Tool"), GetLocalizedString ("DESCRIPTON_Tool"), "Tool");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            if (!keywordNameList.Contains ("UserInterface"))
                {
                NamedExpressionKeyword  keyword = new NamedExpressionKeyword ("UserInterface", GetLocalizedString ("LABEL_UserInterface"), GetLocalizedString ("DESCRIPTON_UserInterface"), "Toolbox");

                NamedExpressionManager.SaveToMasterFile (keyword);
                undoMark.Modified = true;
                }

            undoMark.Clear ();
            }

        /// <summary>
        /// Rebuilds the keyword filter combo: the all-expressions entry first, then one entry per
        /// stored keyword, tagged with its NamedExpressionKeyword. Default keywords are ensured
        /// before the list is read, so they appear even in a file that had none. Names for which
        /// GetKeywordByName returns null get no entry.
        /// </summary>
        private void LoadKeywordsFromFile ()
            {
            // BeginUpdate and EndUpdate bracket the rebuild so the combo repaints once.
            m_KeywordFilterComboBox.BeginUpdate ();
            m_KeywordFilterComboBox.Items.Clear ();

            Image  drawingBitmap = GetIconBitmapByName ("GlobalDisplay", new System.Drawing.Size (16, 16));

            m_KeywordFilterComboBox.Items.Add (new IconComboItem (GetLocalizedString ("LABEL_AllExpressions"), 0, drawingBitmap, null));

            EnsureDefaultKeywordsExist ();

            // Get the internal keywords...
            //
            StringCollection    keywordNameList = NamedExpressionManager.LoadKeywords (false);

            // Stored keyword names drive the entries; each name is resolved to its keyword object
            // for its icon and tag.
            foreach (string keywordName in keywordNameList)
                {
                NamedExpressionKeyword  keyword = NamedExpressionManager.GetKeywordByName (keywordName);

                if (null != keyword)
                    {
                    drawingBitmap = GetIconBitmapByName (keyword.IconName, new System.Drawing.Size (16, 16));

                    m_KeywordFilterComboBox.Items.Add (new IconComboItem (keyword.Name, 0, drawingBitmap, keyword));
                    }
                }

            m_KeywordFilterComboBox.EndUpdate ();

            // Resets the filter to all expressions, so a rebuild through Edit Keywords also drops
            // any filter the user had picked.
            m_KeywordFilterComboBox.SelectedIndex = 0;
            }

        /// <summary>
        /// Refreshes the list from storage. Pending edits are offered for saving first, because
        /// LoadExpressionsFromFile discards the current items. Export is enabled only when exports
        /// are allowed and the file supports expressions; Import also needs a writable model. The
        /// method then re-arms the closing-time save.
        /// </summary>
        internal void ReloadExpressionsFromFile ()
            {
            // If we have any unsaved changes, save them now...
            //
            SaveUnsavedChanges (false);

            // Needs the entry LoadFileCombo adds; on an empty combo setting this index throws.
            m_FileComboBox.SelectedIndex = 0;

            bool    fileSupportsExpressions = NamedExpressionManager.FileSupportsNamedExpressions (IntPtr.Zero);

            m_ExportXMLMenuItem.Enabled = (true == NamedExpressionManager.AllowExpressionExports (IntPtr.Zero)) ? fileSupportsExpressions : false;
            // Import changes the file, so a read-only model disables it even when the file
            // supports expressions.
            m_ImportXMLMenuItem.Enabled = SessionSymbols.IsActiveModelReadOnly () ? false : fileSupportsExpressions;

            LoadExpressionsFromFile (m_FileComboBox.SelectedItem);

            m_AllowSaveOnDialogClose = true;
            }
    
        /// <summary>
        /// Order matters: the file combo must have its entry before ReloadExpressionsFromFile
        /// selects index 0.
        /// </summary>
        private void HandleDialogLoad (object sender, EventArgs e)
            {
            LoadFileCombo ();
            ReloadExpressionsFromFile ();
            }

        /// <summary>
        /// Each SetItemChecked raises ItemCheck. Unless m_ignoreChanges is set,
        /// HandleKeywordChecked then marks the selected expression dirty.
        /// </summary>
        private void ClearKeywordSelection ()
            {
            for (int i = 0; i < m_KeywordCheckedListBox.Items.Count; i++)
                m_KeywordCheckedListBox.SetItemChecked (i, false);
            }

        /// <summary>
        /// Returns the index of the first entry whose name matches without regard to case under the
        /// current culture, for keyword objects and plain strings alike. Returns -1 when nothing
        /// matches.
        /// </summary>
        private int FindKeywordToCheck (string keyword)
            {
            for (int i = 0; i < m_KeywordCheckedListBox.Items.Count; i++)
                {
                object  item = m_KeywordCheckedListBox.Items[i];

                if (item is NamedExpressionKeyword)
                    {
                    if (keyword.Equals ((item as NamedExpressionKeyword).Name, StringComparison.CurrentCultureIgnoreCase))
                        return i;
                    }
                else if (keyword.Equals (item as string, StringComparison.CurrentCultureIgnoreCase))
                    return i;
                }

            return -1;
            }

        /// <summary>
        /// Fills the checked list with every keyword from the filter combo, then checks the
        /// expression's keywords. A keyword not found is added as a checked plain string, so it
        /// stays visible and survives the next rebuild in HandleKeywordChecked. With null, every
        /// keyword shows unchecked.
        /// </summary>
        private void LoadKeywordCheckedListBox (Bentley.Internal.MicroStation.NamedExpression namedExpression)
            {
            m_KeywordCheckedListBox.Items.Clear ();

            // Add internal keywords as a list, so we can differentiate them by CheckListBox color...
            //
            foreach (object item in m_KeywordFilterComboBox.Items)
                {
                if (item is IconComboItem)
                    {
                    IconComboItem   comboItem = item as IconComboItem;

                    // Only tagged entries are keywords; the all-expressions entry has a null tag
                    // and is left out.
                    if (null != comboItem.Tag && comboItem.Tag is NamedExpressionKeyword)
                        m_KeywordCheckedListBox.Items.Add (comboItem.Tag);
                    }
                }

            if (null != namedExpression)
                {
                foreach (string keyword in namedExpression.Keywords)
                    {
                    int     index = this.FindKeywordToCheck (keyword);

                    // An unknown keyword is appended already checked instead of being dropped.
                    if (-1 == index)
                        {
                        m_KeywordCheckedListBox.Items.Add (keyword, true);
                        }
                    else
                        m_KeywordCheckedListBox.SetItemChecked (index, true);
                    }
                }
            }
    
        /// <summary>
        /// Refreshes the builder's symbol list without reloading any expressions.
        /// </summary>
        public void UpdateAvailableSymbols ()
            {
            expressionBuilder.RefreshAvailableSymbols ();
            }

        /// <summary>
        /// Pushes one item into the editors, or clears them for null. m_ignoreChanges is set so the
        /// TextChanged, ItemCheck and builder handlers ignore these writes and the item is not
        /// marked dirty. The flag is reset before SynchButtons, which must see the loaded state.
        /// </summary>
        private void LoadEditComponents (ExpressionEditData editData)
            {
            m_ignoreChanges = true;

            NamedExpression namedExpression = null;
            if (null != editData)
                namedExpression = editData.Expression;

            LoadKeywordCheckedListBox (namedExpression);

            if (null == namedExpression)
                {
                m_NameTextBox.Clear ();
                m_LabelTextBox.Clear ();
                m_DescriptionTextBox.Clear ();

                expressionBuilder.Expression = string.Empty;
                expressionBuilder.SetRequiredSymbolSets (null);
                }
            else
                {
                m_NameTextBox.Text        = namedExpression.Name;
                m_LabelTextBox.Text       = namedExpression.Label;
                m_DescriptionTextBox.Text = namedExpression.Description;

                expressionBuilder.Expression = namedExpression.Expression;

                // Required symbol sets are copied into a string array for the builder; an empty
                // set is passed as null, the same as the cleared case.
                if (namedExpression.RequiredSymbolSets.Count > 0)
                    {
                    string[]    requiredSymbolSetsArray = new string[namedExpression.RequiredSymbolSets.Count];

                    namedExpression.RequiredSymbolSets.CopyTo (requiredSymbolSetsArray, 0);

                    expressionBuilder.SetRequiredSymbolSets (requiredSymbolSetsArray);
                    }
                else
                    expressionBuilder.SetRequiredSymbolSets (null);
                }

            m_ignoreChanges = false;

            SynchButtons (editData);
            }
    
        /// <summary>
        /// Loads the newly selected item into the editors. A change to no selection (index -1)
        /// leaves the editors alone. Code that clears the selection calls LoadEditComponents(null)
        /// itself, as ProcessDeleteEditData and ClearExpressionList do.
        /// </summary>
        private void HandleNamedExpressionsSelectedIndexChanged (object sender, EventArgs e)
            {
            if (m_NamedExpressionsListBox.SelectedIndex >= 0)
                {
                ExpressionEditData  editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;
                LoadEditComponents (editData);
                }
            }
        
        /// <summary>
        /// Turns off refresh processing first. Then, if the save has not run since the last reload,
        /// offers to save pending edits and clears the flag so a repeated Closing does not prompt
        /// again. Answering No skips the save and the dialog still closes, since e.Cancel is never
        /// set.
        /// </summary>
        private void HandleDialogClosing (object sender, CancelEventArgs e)
            {
            ExpressionEvaluatorApp.Instance.EnableNamedExpressionDialogRefreshProcessing (false);

            if (m_AllowSaveOnDialogClose)
                {
                SaveUnsavedChanges (false);
                m_AllowSaveOnDialogClose = false;
                }
            }

        /// <summary>
        /// Drops the evaluator's EditDialog reference once the window handle is gone.
        /// </summary>
        private void HandleDialogDestroyed (object sender, EventArgs e)
            {
            ExpressionEvaluator.Instance.EditDialog = null;
            }

        /// <summary>
        /// Empties the list and editors without offering to save, so pending edits are discarded.
        /// </summary>
        internal void ClearExpressionList ()
            {
            m_NamedExpressionsListBox.SelectedItem      = null;
            m_NamedExpressionsListBox.Items.Clear ();

            LoadEditComponents (null);
            }

        public bool AllowSaveOnDialogClose
            {
            get { return m_AllowSaveOnDialogClose; }
            set { m_AllowSaveOnDialogClose = value; }
            }

        /// <summary>
        /// Writes every dirty item that has both a name and an expression text. A single Yes/No
        /// prompt is shown just before the first such write, and answering No returns with nothing
        /// written. needsConfirmation records that the prompt was answered Yes. A write that
        /// returns non-zero leaves that item dirty. With refreshListIfSaved, the list repaints only
        /// when the prompt was shown.
        /// </summary>
        internal void SaveUnsavedChanges (bool refreshListIfSaved)
            {
            // An empty list has nothing to save and never prompts.
            if (m_NamedExpressionsListBox.Items.Count < 1)
                return;

            bool        needsConfirmation = false;

            // One undo mark spans every write in this pass; each successful write sets Modified.
            UndoMark  undoMark = new UndoMark (ExpressionEvaluator.GetLocalizedString ("UNDO_SaveExpression"), false);

            foreach (ExpressionEditData editData in m_NamedExpressionsListBox.Items)
                {
                if (editData.IsDirty && editData.Expression.Name.Length > 0 && editData.Expression.Expression.Length > 0)
                    {
                    // Provide an opportunity to cancel saving changes before writing any of them.
                    //
                    if (!needsConfirmation)
                        {
                        if (DialogResult.Yes != MessageBox.Show (GetLocalizedString ("PROMPT_SaveChanges"),
                                                    GetLocalizedString ("TITLE_SaveNamedExpressions"),
                                                    MessageBoxButtons.YesNo))
                            {
                            // Returning here writes nothing and leaves every item dirty.
                            return;
                            }

                        needsConfirmation = true;
                        }

                    // A zero result means the write succeeded. A renamed item has its old stored
                    // entry deleted: for example, stored Width edited to Width2 writes Width2,
                    // deletes Width, then sets Name to Width2.
                    if (0 == NamedExpressionManager.SaveToMasterFile (editData.Expression))
                        {
                        if (!string.Equals (editData.Name, editData.Expression.Name))
                            NamedExpressionManager.DeleteExpressionByName (editData.Name);

                        undoMark.Modified   = true;
                        editData.Name       = editData.Expression.Name;
                        editData.IsDirty    = false;
                        editData.IsNew      = false;
                        }
                    }
                }

            undoMark.Clear ();

            if (needsConfirmation)
                {
                if (refreshListIfSaved)
                    m_NamedExpressionsListBox.Refresh ();
                }
            }

        #endregion

        #region UI Event Handlers

        /// <summary>
        /// Dispatches toolbar clicks by sender. Save writes only the selected item, without the
        /// prompt SaveUnsavedChanges uses, and relies on SynchButtons to keep the button off for
        /// empty names or expressions.
        /// </summary>
        private void HandleButtonClick (object sender, EventArgs e)
            {
            if (sender == m_SaveExpressionToolStripButton)
                {
                ExpressionEditData     editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;

                // The Save branch returns for read-only items before any write.
                if (null == editData || editData.IsReadonly)
                    return;

                UndoMark  undoMark = new UndoMark (ExpressionEvaluator.GetLocalizedString ("UNDO_SaveExpression"), false);

                // Same success path as SaveUnsavedChanges: a zero result clears the flags and
                // removes the entry under a replaced name.
                if (0 == NamedExpressionManager.SaveToMasterFile (editData.Expression))
                    {
                    if (!string.Equals (editData.Name, editData.Expression.Name))
                        NamedExpressionManager.DeleteExpressionByName (editData.Name);

                    undoMark.Modified   = true;
                    editData.Name       = editData.Expression.Name;
                    editData.IsDirty    = false;
                    editData.IsNew      = false;

                    SynchButtons (editData);
                    // Refresh repaints so the item loses its blue new or dirty colouring.
                    m_NamedExpressionsListBox.Refresh ();
                    }

                undoMark.Clear ();
                }
            else if (sender == m_DeleteExpressionToolStripButton)
                {
                // Delete ignores read-only items and hands others to ProcessDeleteEditData.
                ExpressionEditData     editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;

                if (null == editData || editData.IsReadonly)
                    return;

                ProcessDeleteEditData (editData);
                }
            else if (sender == m_NewExpressionToolStripButton)
                {
                // New picks a free name from the localized base label. Selecting the added item
                // loads it into the editors through HandleNamedExpressionsSelectedIndexChanged.
                string  newExpressionName = GetNextAvailableName (GetLocalizedString ("LABEL_New"), m_NamedExpressionsListBox.Items);
                ExpressionEditData  editData = ExpressionEditData.CreateNew (newExpressionName);

                m_NamedExpressionsListBox.Items.Add (editData);
                m_NamedExpressionsListBox.SelectedItem = editData;
                }
            else if (sender == m_CopyExpressionButton)
                {
                // Copy works from exactly one selected item. The copy gets a free name derived
                // from the source, for example Width(1) from Width if that name is unused.
                if (1 != m_NamedExpressionsListBox.SelectedItems.Count)
                    return;

                ExpressionEditData  selectedEditData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;
                string              newExpressionName = GetNextAvailableName (selectedEditData.Expression.Name, m_NamedExpressionsListBox.Items);
                ExpressionEditData  editData = new ExpressionEditData (newExpressionName);
                NamedExpression     namedExpression = new NamedExpression (newExpressionName,
                                                                            selectedEditData.Expression.Label,
                                                                            selectedEditData.Expression.Description,
                                                                            selectedEditData.Expression.Expression,
                                                                            selectedEditData.Expression.RequiredSymbolSets,
                                                                            selectedEditData.Expression.Keywords);

                // The copy starts as new and dirty, so it draws blue and is written by Save or by
                // the closing prompt.
                editData.Expression = namedExpression;
                editData.IsNew      = true;
                editData.IsDirty    = true;

                m_NamedExpressionsListBox.Items.Add (editData);
                m_NamedExpressionsListBox.SelectedItem = editData;
                }
            else if (sender == m_ReloadExpressionButton)
                {
                if (1 != m_NamedExpressionsListBox.SelectedItems.Count)
                    return;

                ExpressionEditData  editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;

                // Reload reads the item by its stored name and file and skips read-only and new
                // items. If nothing comes back, the edits stay, but the item is still redrawn and
                // reloaded into the editors.
                if (editData.IsReadonly || editData.IsNew)
                    return;

                Bentley.Internal.MicroStation.NamedExpression   freshData = NamedExpressionManager.GetExpressionFromDgnlibFile (editData.Name, editData.Filename, true);

                if (null != freshData)
                    {
                    editData.Expression = freshData;
                    editData.IsDirty    = false;
                    editData.IsNew      = false;
                    }

                m_NamedExpressionsListBox.Invalidate ();
                LoadEditComponents (editData);
                }
            }

        /// <summary>
        /// Removes an item from storage and from the list. A new item was never stored, so it is
        /// only dropped from the list. A stored one is deleted by its stored Name, not the edited
        /// Expression.Name, and stays listed if the delete returns non-zero.
        /// </summary>
        private void ProcessDeleteEditData (ExpressionEditData selectedEditData)
            {
            bool    deleteEditData = false;

            UndoMark  undoMark = new UndoMark (ExpressionEvaluator.GetLocalizedString ("UNDO_DeleteExpression"), false);

            if (selectedEditData.IsNew)
                {
                deleteEditData = true;
                }
            else if (0 == NamedExpressionManager.DeleteExpressionByName (selectedEditData.Name))
                {
                undoMark.Modified = true;
                deleteEditData = true;
                }

            undoMark.Clear ();

            if (deleteEditData)
                {
                int     savedSelectedIndex = m_NamedExpressionsListBox.SelectedIndex;

                m_NamedExpressionsListBox.Items.Remove (selectedEditData);

                // Example: with three items, deleting the last (index 2) leaves two, and 2 >= 2,
                // so the editors clear and nothing is selected. Deleting index 0 of three selects
                // the new index 0, which loads through the selection handler.
                if (savedSelectedIndex >= m_NamedExpressionsListBox.Items.Count)
                    {
                    LoadEditComponents (null);
                    m_NamedExpressionsListBox.SelectedItem = null;
                    }
                else
                    m_NamedExpressionsListBox.SelectedIndex = savedSelectedIndex;
                }
            }

        /// <summary>
        /// Dispatches menu clicks by sender: XML import and export, the two reports, and keyword
        /// editing.
        /// </summary>
        private void HandleMenuItemClick (object sender, EventArgs e)
            {
            // Import asks for an existing XML file through the document dialog and passes its path
            // to LoadXmlFile; a null document does nothing.
            if (sender == m_ImportXMLMenuItem)
                {
                // These XML files typically do not have any model data associated with them
                // and making them Reference Functioning causes a VerifyModels error
                //
                using (Bentley.Internal.MicroStation.MSDocumentOpenDialogParams    dialogParams = new MSDocumentOpenDialogParams ())
                    {
                    dialogParams.SetDialogTitle             (ExpressionEvaluator.GetLocalizedString ("TITLE_ImportNamedExpressions"));
                    dialogParams.SetOpenCreate              (FileListAttr.OpenDialog | FileListAttr.Create | FileListAttr.UseThumbnails);
                    dialogParams.SetFilterInfoString        ("*.xml," + ExpressionEvaluator.GetLocalizedString ("FILTER_XMLFiles"));
                    dialogParams.SetPreIncludeCADFileOpenFilters (false);
                    dialogParams.SetDefaultFilter           (".xml");
                    dialogParams.SetSuggestedFileName       ("");
                    dialogParams.SetDefFileId               (-324);
        
                    using (Bentley.Internal.MicroStation.MSDocument  xmlDocument = Bentley.Internal.MicroStation.MSDocumentManager.GetInstance ().OpenDocumentDialog (dialogParams,
                                                                        FileListAttr.Existing,
                                                                        Bentley.Internal.MicroStation.MSDocumentOpenMode.Normal))
                        {
                        if (null != xmlDocument)
                            ExpressionEvaluator.LoadXmlFile (xmlDocument.GetFileName ());
                        }
                    }
                }
            else if (sender == m_ExportXMLMenuItem)
                {
                // These XML files typically do not have any model data associated with them
                // and making them Reference Functioning causes a VerifyModels error
                //
                string  suggestedFileName = Path.ChangeExtension (Bentley.Internal.MicroStation.Session.Instance.GetMasterFileName (), ".xml");

                using (Bentley.Internal.MicroStation.MSDocumentOpenDialogParams    dialogParams = new Bentley.Internal.MicroStation.MSDocumentOpenDialogParams ())
                    {
                    dialogParams.SetDialogTitle             (GetLocalizedString ("TITLE_ExportNamedExpressions"));
                    dialogParams.SetOpenCreate              (FileListAttr.OpenDialog | FileListAttr.Create | FileListAttr.UseThumbnails);
                    dialogParams.SetFilterInfoString        ("*.xml," + ExpressionEvaluator.GetLocalizedString ("FILTER_XMLFiles"));
                    dialogParams.SetPreIncludeCADFileOpenFilters (false);
                    dialogParams.SetDefaultFilter           (".xml");
                    dialogParams.SetSuggestedFileName       (suggestedFileName);
                    dialogParams.SetDefFileId               (-324);
        
                    using (Bentley.Internal.MicroStation.MSDocument  xmlDocument = Bentley.Internal.MicroStation.MSDocumentManager.GetInstance ().CreateNewDocumentDialog (dialogParams, MSDocumentCreateOptions.ReferenceFile))
                        {
                        if (null != xmlDocument)
                            {
                            string  fileName = xmlDocument.GetFileName ();

                            // With an empty file name, nothing is exported and OnNewFileCreated is
                            // not called.
                            if (!string.IsNullOrEmpty (fileName))
                                {
                                ExpressionEvaluator.ExportXmlFile (fileName);
                                xmlDocument.OnNewFileCreated ();
                                }
                            }
                        }
                    }
                }
            else if (sender == m_ReportSymbolsMenuItem)
                {
                // The symbol report goes to expression_symbols.html in the user's temporary
                // folder, with no dialog.
                string  filePath = Path.Combine (StandardFileLocations.LocalUserTemporaryPath, "expression_symbols.html");

                ExpressionEvaluator.ReportSymbols (filePath);
                }
            else if (sender == m_ReportExpressionsMenuItem)
                {
                // The expression report mirrors export: a suggested .html name, a create dialog,
                // then ReportExpressions and OnNewFileCreated only for a non-empty path.
                string  suggestedFileName = Path.ChangeExtension (Bentley.Internal.MicroStation.Session.Instance.GetMasterFileName (), ".html");

                using (Bentley.Internal.MicroStation.MSDocumentOpenDialogParams    dialogParams = new MSDocumentOpenDialogParams ())
                    {
                    dialogParams.SetDialogTitle             (GetLocalizedString ("TITLE_ReportAvailableExpressionSymbols"));
                    dialogParams.SetOpenCreate              (FileListAttr.OpenDialog | FileListAttr.Create | FileListAttr.UseThumbnails);
                    dialogParams.SetFilterInfoString        ("*.html," + GetLocalizedString ("FILTER_HTMLFiles"));
                    dialogParams.SetPreIncludeCADFileOpenFilters (false);
                    dialogParams.SetDefaultFilter           (".html");
                    dialogParams.SetSuggestedFileName       (suggestedFileName);
                    dialogParams.SetDefFileId               (-324);
        
                    using (Bentley.Internal.MicroStation.MSDocument  htmlDocument = Bentley.Internal.MicroStation.MSDocumentManager.GetInstance ().CreateNewDocumentDialog (dialogParams, MSDocumentCreateOptions.ReferenceFile))
                        {
                        if (null != htmlDocument)
                            {
                            string  fileName = htmlDocument.GetFileName ();

                            if (!string.IsNullOrEmpty (fileName))
                                {
                                ExpressionEvaluator.ReportExpressions (fileName);
                                htmlDocument.OnNewFileCreated ();
                                }
                            }
                        }
                    }
                }
            else if (sender == m_EditKeywordsMenuItem)
                {
                // Keyword editing is modal. On OK the changes are saved, the filter combo is
                // rebuilt, and the checked list is rebuilt for the selected item. The dialog is
                // detached before disposal whether or not OK was pressed.
                using (KeywordDialog    keywordDialog = new KeywordDialog (this))
                    {
                    keywordDialog.AttachAsTopLevelForm (ExpressionEvaluatorApp.Instance, true, "NamedExpressionKeyword_Dialog");
                    keywordDialog.ShowIcon = false;
                    keywordDialog.MinimizeBox = false;
                    keywordDialog.MaximizeBox = false;
                    keywordDialog.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_NAMEDEXPRESSIONKEYWORDS"));

                    if (DialogResult.OK == keywordDialog.ShowDialog (this))
                        {
                        // If accepted, save changes, reload
                        keywordDialog.SaveChanges ();

                        LoadKeywordsFromFile ();

                        ExpressionEditData  selectedEditData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;
                        if (null != selectedEditData)
                            LoadKeywordCheckedListBox (selectedEditData.Expression);
                        else
                            LoadKeywordCheckedListBox (null);
                        }

                    keywordDialog.DetachFromMicroStation ();
                    }
                }
            }

        /// <summary>
        /// Draws one list row. Selected new or dirty rows get a blue fill with highlight text;
        /// selected clean rows use the normal selection background. Unselected rows use the normal
        /// background, with blue text when new or dirty and black otherwise.
        /// </summary>
        private void HandleListBoxDrawItem (object sender, DrawItemEventArgs e)
            {
            // Index is -1 when there is no item to draw.
            if (e.Index < 0)
                return;

            // Need to reset the DrawMode property if a Reference is set that a Custom control in MonikerControl
            // and this is a shared reference.
            //
            m_NamedExpressionsListBox.DrawMode = DrawMode.OwnerDrawFixed;

            Brush                       drawBrush = Brushes.Black;
            ExpressionEditData          editData = m_NamedExpressionsListBox.Items[e.Index] as ExpressionEditData;
            Font                        drawFont = e.Font;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                drawBrush = SystemBrushes.HighlightText;

                if (editData.IsNew || editData.IsDirty)
                    e.Graphics.FillRectangle (Brushes.Blue, e.Bounds);
                else
                    e.DrawBackground ();
                }
            else
                {
                e.DrawBackground ();

                if (editData.IsNew || editData.IsDirty)
                    drawBrush = Brushes.Blue;
                else
                    drawBrush = Brushes.Black;
                }

            // Read-only rows keep the list font; editable rows get a bold copy of it.
            if (!editData.IsReadonly)
                drawFont = new Font (e.Font, FontStyle.Bold);

            // The text comes from the item's ToString and is drawn within the row bounds.
            e.Graphics.DrawString (editData.ToString (), drawFont, drawBrush, (System.Drawing.RectangleF)e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle ();
            }

        /// <summary>
        /// Keeps the filter combo as wide as the expression list.
        /// </summary>
        private void HandleNamedExpressionsListBoxResize (object sender, EventArgs e)
            {
            m_KeywordFilterComboBox.Width = m_NamedExpressionsListBox.Width;
            }

        /// <summary>
        /// Copies the builder's expression text and required symbol sets into the selected item,
        /// marking it dirty only when either differs. The set comparison is ordered: A,B against
        /// B,A counts as a change and replaces the item's sets with the builder's.
        /// </summary>
        private void HandleExpressionDataChanged (object sender, EventArgs e)
            {
            if (m_ignoreChanges)
                return;

            ExpressionEditData  editData = m_NamedExpressionsListBox.SelectedItem as ExpressionEditData;

            if (null == editData)
                return;

            NamedExpression     expression = editData.Expression;

            // String Equals here is ordinal, so an edit that only changes case counts.
            if (!expression.Expression.Equals (expressionBuilder.Expression))
                {
                expression.Expression   = expressionBuilder.Expression;
                editData.IsDirty        = true;
                }

            // The symbol sets are replaced only when they differ from the builder's.
            if (!editData.Expression.RequiredSymbolSets.Cast<string> ().SequenceEqual (expressionBuilder.RequiredSymbolSets.Cast<string> ()))
                {
                editData.Expression.RequiredSymbolSets.Clear ();
                editData.IsDirty = true;

                // An empty builder set leaves the item's sets cleared.
                if (expressionBuilder.RequiredSymbolSets.Count > 0)
                    {
                    string  []requiredSymbolSetsArray = new string[expressionBuilder.RequiredSymbolSets.Count];

                    expressionBuilder.RequiredSymbolSets.CopyTo (requiredSymbolSetsArray, 0);

                    editData.Expression.RequiredSymbolSets.AddRange (requiredSymbolSetsArray);
                    }
                }

            SynchButtons (editData);
            }

        #endregion

        #region Designer Code

        /// <summary>
        /// Releases the designer components, then the base form.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose ();

            base.Dispose (disposing);
            }

        /// <summary>
        /// Builds the controls, nests the panels, fills the menus and tool strip, and applies
        /// localized resources, with layout suspended until the end.
        /// </summary>
        private void InitializeComponent ()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (NamedExpressionDialog));
            this.m_MainSplitContainer = new System.Windows.Forms.SplitContainer ();
            this.m_NamedExpressionsListBox = new System.Windows.Forms.ListBox ();
            this.m_ExpressionPanel = new System.Windows.Forms.Panel ();
            this.m_NamedExpressionGroupBox = new System.Windows.Forms.GroupBox ();
            this.m_RightTopPanel = new System.Windows.Forms.Panel ();
            this.m_LabelTextBox = new System.Windows.Forms.TextBox ();
            this.m_LabelLabel = new System.Windows.Forms.Label ();
            this.m_KeywordsLabel = new System.Windows.Forms.Label ();
            this.m_KeywordCheckedListBox = new System.Windows.Forms.CheckedListBox ();
            this.m_NameLabel = new System.Windows.Forms.Label ();
            this.m_DescriptionLabel = new System.Windows.Forms.Label ();
            this.m_NameTextBox = new System.Windows.Forms.TextBox ();
            this.m_DescriptionTextBox = new System.Windows.Forms.TextBox ();
            this.m_FileNameLabel = new System.Windows.Forms.Label ();
            this.m_FileComboBox = new System.Windows.Forms.ComboBox ();
            this.m_MainBottomPanel = new System.Windows.Forms.Panel ();
            this.m_SplitterPanel = new System.Windows.Forms.Panel ();
            this.m_FilterToolStrip = new Bentley.UI.Controls.WinForms.ToolBoxToolStrip ();
            this.m_KeywordFilterComboBox = new Bentley.UI.Controls.WinForms.IconToolStripComboBox ();
            this.m_NewExpressionToolStripButton = new System.Windows.Forms.ToolStripButton ();
            this.m_CopyExpressionButton = new System.Windows.Forms.ToolStripButton ();
            this.m_DeleteExpressionToolStripButton = new System.Windows.Forms.ToolStripButton ();
            this.m_SaveExpressionToolStripButton = new System.Windows.Forms.ToolStripButton ();
            this.m_ReloadExpressionButton = new System.Windows.Forms.ToolStripButton ();
            this.m_MainTopPanel = new System.Windows.Forms.Panel ();
            this.m_MainMenuStrip = new Bentley.UI.Controls.WinForms.BentleyMenuStrip ();
            this.m_FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_ImportXMLMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_ExportXMLMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_EditKeywordsMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_UtilitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_ReportExpressionsMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_ReportSymbolsMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.m_RightBottomPanel = new System.Windows.Forms.Panel ();
            this.expressionBuilder = new Bentley.ECObjects.UI.ExpressionBuilder ();
            this.m_MainSplitContainer.Panel1.SuspendLayout ();
            this.m_MainSplitContainer.Panel2.SuspendLayout ();
            this.m_MainSplitContainer.SuspendLayout ();
            this.m_ExpressionPanel.SuspendLayout ();
            this.m_NamedExpressionGroupBox.SuspendLayout ();
            this.m_RightTopPanel.SuspendLayout ();
            this.m_MainBottomPanel.SuspendLayout ();
            this.m_SplitterPanel.SuspendLayout ();
            this.m_FilterToolStrip.SuspendLayout ();
            this.m_MainTopPanel.SuspendLayout ();
            this.m_MainMenuStrip.SuspendLayout ();
            this.m_RightBottomPanel.SuspendLayout ();
            this.SuspendLayout ();
            //
            // m_MainSplitContainer
            //
            resources.ApplyResources (this.m_MainSplitContainer, "m_MainSplitContainer");
            this.m_MainSplitContainer.Name = "m_MainSplitContainer";
            //
            // m_MainSplitContainer.Panel1
            //
            this.m_MainSplitContainer.Panel1.Controls.Add (this.m_NamedExpressionsListBox);
            resources.ApplyResources (this.m_MainSplitContainer.Panel1, "m_MainSplitContainer.Panel1");
            //
            // m_MainSplitContainer.Panel2
            //
            this.m_MainSplitContainer.Panel2.Controls.Add (this.m_ExpressionPanel);
            //
            // m_NamedExpressionsListBox
            //
            resources.ApplyResources (this.m_NamedExpressionsListBox, "m_NamedExpressionsListBox");
            this.m_NamedExpressionsListBox.FormattingEnabled = true;
            this.m_NamedExpressionsListBox.Name = "m_NamedExpressionsListBox";
            // Sorting sets display order; every index read from this list refers to the sorted
            // order.
            this.m_NamedExpressionsListBox.Sorted = true;
            //
            // m_ExpressionPanel
            //
            resources.ApplyResources (this.m_ExpressionPanel, "m_ExpressionPanel");
            this.m_ExpressionPanel.Controls.Add (this.m_NamedExpressionGroupBox);
            this.m_ExpressionPanel.Name = "m_ExpressionPanel";
            //
            // m_NamedExpressionGroupBox
            //
            resources.ApplyResources (this.m_NamedExpressionGroupBox, "m_NamedExpressionGroupBox");
            this.m_NamedExpressionGroupBox.Controls.Add (this.m_RightBottomPanel);
            this.m_NamedExpressionGroupBox.Controls.Add (this.m_RightTopPanel);
            this.m_NamedExpressionGroupBox.Name = "m_NamedExpressionGroupBox";
            this.m_NamedExpressionGroupBox.TabStop = false;
            //
            // m_RightTopPanel
            //
            this.m_RightTopPanel.Controls.Add (this.m_LabelTextBox);
            this.m_RightTopPanel.Controls.Add (this.m_LabelLabel);
            this.m_RightTopPanel.Controls.Add (this.m_KeywordsLabel);
            this.m_RightTopPanel.Controls.Add (this.m_KeywordCheckedListBox);
            this.m_RightTopPanel.Controls.Add (this.m_NameLabel);
            this.m_RightTopPanel.Controls.Add (this.m_DescriptionLabel);
            this.m_RightTopPanel.Controls.Add (this.m_NameTextBox);
            this.m_RightTopPanel.Controls.Add (this.m_DescriptionTextBox);
            resources.ApplyResources (this.m_RightTopPanel, "m_RightTopPanel");
            this.m_RightTopPanel.Name = "m_RightTopPanel";
            //
            // m_LabelTextBox
            //
            resources.ApplyResources (this.m_LabelTextBox, "m_LabelTextBox");
            this.m_LabelTextBox.Name = "m_LabelTextBox";
            //
            // m_LabelLabel
            //
            resources.ApplyResources (this.m_LabelLabel, "m_LabelLabel");
            this.m_LabelLabel.Name = "m_LabelLabel";
            //
            // m_KeywordsLabel
            //
            resources.ApplyResources (this.m_KeywordsLabel, "m_KeywordsLabel");
            this.m_KeywordsLabel.Name = "m_KeywordsLabel";
            //
            // m_KeywordCheckedListBox
            //
            resources.ApplyResources (this.m_KeywordCheckedListBox, "m_KeywordCheckedListBox");
            this.m_KeywordCheckedListBox.FormattingEnabled = true;
            this.m_KeywordCheckedListBox.MultiColumn = true;
            this.m_KeywordCheckedListBox.Name = "m_KeywordCheckedListBox";
            // Also sorted, so an index from FindKeywordToCheck is valid only until the next
            // insertion.
            this.m_KeywordCheckedListBox.Sorted = true;
            //
            // m_NameLabel
            //
            resources.ApplyResources (this.m_NameLabel, "m_NameLabel");
            this.m_NameLabel.Name = "m_NameLabel";
            //
            // m_DescriptionLabel
            //
            resources.ApplyResources (this.m_DescriptionLabel, "m_DescriptionLabel");
            this.m_DescriptionLabel.Name = "m_DescriptionLabel";
            //
            // m_NameTextBox
            //
            resources.ApplyResources (this.m_NameTextBox, "m_NameTextBox");
            this.m_NameTextBox.Name = "m_NameTextBox";
            //
            // m_DescriptionTextBox
            //
            resources.ApplyResources (this.m_DescriptionTextBox, "m_DescriptionTextBox");
            this.m_DescriptionTextBox.Name = "m_DescriptionTextBox";
            //
            // m_FileNameLabel
            //
            resources.ApplyResources (this.m_FileNameLabel, "m_FileNameLabel");
            this.m_FileNameLabel.Name = "m_FileNameLabel";
            //
            // m_FileComboBox
            //
            resources.ApplyResources (this.m_FileComboBox, "m_FileComboBox");
            this.m_FileComboBox.Name = "m_FileComboBox";
            //
            // m_MainBottomPanel
            //
            resources.ApplyResources (this.m_MainBottomPanel, "m_MainBottomPanel");
            this.m_MainBottomPanel.Controls.Add (this.m_SplitterPanel);
            this.m_MainBottomPanel.Controls.Add (this.m_FilterToolStrip);
            this.m_MainBottomPanel.Name = "m_MainBottomPanel";
            //
            // m_SplitterPanel
            //
            resources.ApplyResources (this.m_SplitterPanel, "m_SplitterPanel");
            this.m_SplitterPanel.Controls.Add (this.m_MainSplitContainer);
            this.m_SplitterPanel.Name = "m_SplitterPanel";
            //
            // m_FilterToolStrip
            //
            this.m_FilterToolStrip.AllowClickThrough = true;
            resources.ApplyResources (this.m_FilterToolStrip, "m_FilterToolStrip");
            this.m_FilterToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            // Tool strip order: filter combo, New, Copy, Delete, Save, Reload.
            this.m_FilterToolStrip.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.m_KeywordFilterComboBox,
                this.m_NewExpressionToolStripButton,
                this.m_CopyExpressionButton,
                this.m_DeleteExpressionToolStripButton,
                this.m_SaveExpressionToolStripButton,
                this.m_ReloadExpressionButton});
            this.m_FilterToolStrip.Name = "m_FilterToolStrip";
            //
            // m_KeywordFilterComboBox
            //
            resources.ApplyResources (this.m_KeywordFilterComboBox, "m_KeywordFilterComboBox");
            this.m_KeywordFilterComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_KeywordFilterComboBox.CurrentItem = null;
            // DropDownList lets the user only pick listed filter entries; no free text can be
            // typed.
            this.m_KeywordFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_KeywordFilterComboBox.Margin = new System.Windows.Forms.Padding (3, 0, 3, 0);
            this.m_KeywordFilterComboBox.Name = "m_KeywordFilterComboBox";
            this.m_KeywordFilterComboBox.Padding = new System.Windows.Forms.Padding (0, 0, 4, 0);
            //
            // m_NewExpressionToolStripButton
            //
            this.m_NewExpressionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources (this.m_NewExpressionToolStripButton, "m_NewExpressionToolStripButton");
            this.m_NewExpressionToolStripButton.Name = "m_NewExpressionToolStripButton";
            //
            // m_CopyExpressionButton
            //
            this.m_CopyExpressionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources (this.m_CopyExpressionButton, "m_CopyExpressionButton");
            this.m_CopyExpressionButton.Name = "m_CopyExpressionButton";
            //
            // m_DeleteExpressionToolStripButton
            //
            this.m_DeleteExpressionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources (this.m_DeleteExpressionToolStripButton, "m_DeleteExpressionToolStripButton");
            this.m_DeleteExpressionToolStripButton.Name = "m_DeleteExpressionToolStripButton";
            //
            // m_SaveExpressionToolStripButton
            //
            this.m_SaveExpressionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources (this.m_SaveExpressionToolStripButton, "m_SaveExpressionToolStripButton");
            this.m_SaveExpressionToolStripButton.Name = "m_SaveExpressionToolStripButton";
            //
            // m_ReloadExpressionButton
            //
            this.m_ReloadExpressionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ReloadExpressionButton.Name = "m_ReloadExpressionButton";
            resources.ApplyResources (this.m_ReloadExpressionButton, "m_ReloadExpressionButton");
            //
            // m_MainTopPanel
            //
            this.m_MainTopPanel.Controls.Add (this.m_MainMenuStrip);
            resources.ApplyResources (this.m_MainTopPanel, "m_MainTopPanel");
            this.m_MainTopPanel.Name = "m_MainTopPanel";
            //
            // m_MainMenuStrip
            //
            this.m_MainMenuStrip.AllowClickThrough = true;
            this.m_MainMenuStrip.BackColor = System.Drawing.SystemColors.MenuBar;
            this.m_MainMenuStrip.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.m_FileToolStripMenuItem,
                this.m_EditToolStripMenuItem,
                this.m_UtilitiesToolStripMenuItem});
            resources.ApplyResources (this.m_MainMenuStrip, "m_MainMenuStrip");
            this.m_MainMenuStrip.Name = "m_MainMenuStrip";
            //
            // m_FileToolStripMenuItem
            //
            this.m_FileToolStripMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.m_ImportXMLMenuItem,
                this.m_ExportXMLMenuItem});
            this.m_FileToolStripMenuItem.Name = "m_FileToolStripMenuItem";
            resources.ApplyResources (this.m_FileToolStripMenuItem, "m_FileToolStripMenuItem");
            //
            // m_ImportXMLMenuItem
            //
            this.m_ImportXMLMenuItem.Name = "m_ImportXMLMenuItem";
            resources.ApplyResources (this.m_ImportXMLMenuItem, "m_ImportXMLMenuItem");
            //
            // m_ExportXMLMenuItem
            //
            this.m_ExportXMLMenuItem.Name = "m_ExportXMLMenuItem";
            resources.ApplyResources (this.m_ExportXMLMenuItem, "m_ExportXMLMenuItem");
            //
            // m_EditToolStripMenuItem
            //
            this.m_EditToolStripMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.m_EditKeywordsMenuItem});
            this.m_EditToolStripMenuItem.Name = "m_EditToolStripMenuItem";
            resources.ApplyResources (this.m_EditToolStripMenuItem, "m_EditToolStripMenuItem");
            //
            // m_EditKeywordsMenuItem
            //
            this.m_EditKeywordsMenuItem.Name = "m_EditKeywordsMenuItem";
            resources.ApplyResources (this.m_EditKeywordsMenuItem, "m_EditKeywordsMenuItem");
            //
            // m_UtilitiesToolStripMenuItem
            //
            this.m_UtilitiesToolStripMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.m_ReportExpressionsMenuItem,
                this.m_ReportSymbolsMenuItem});
            this.m_UtilitiesToolStripMenuItem.Name = "m_UtilitiesToolStripMenuItem";
            resources.ApplyResources (this.m_UtilitiesToolStripMenuItem, "m_UtilitiesToolStripMenuItem");
            //
            // m_ReportExpressionsMenuItem
            //
            this.m_ReportExpressionsMenuItem.Name = "m_ReportExpressionsMenuItem";
            resources.ApplyResources (this.m_ReportExpressionsMenuItem, "m_ReportExpressionsMenuItem");
            //
            // m_ReportSymbolsMenuItem
            //
            this.m_ReportSymbolsMenuItem.Name = "m_ReportSymbolsMenuItem";
            resources.ApplyResources (this.m_ReportSymbolsMenuItem, "m_ReportSymbolsMenuItem");
            //
            // m_RightBottomPanel
            //
            this.m_RightBottomPanel.Controls.Add (this.expressionBuilder);
            resources.ApplyResources (this.m_RightBottomPanel, "m_RightBottomPanel");
            this.m_RightBottomPanel.Name = "m_RightBottomPanel";
            //
            // expressionBuilder
            //
            this.expressionBuilder.ContextObject = null;
            this.expressionBuilder.DataIsReadOnly = false;
            resources.ApplyResources (this.expressionBuilder, "expressionBuilder");
            this.expressionBuilder.EvaluationFailedString = "Can not evaluate expression.";
            this.expressionBuilder.Expression = "";
            this.expressionBuilder.Name = "expressionBuilder";
            // Left null here; the constructor assigns the evaluator's symbol manager after
            // InitializeComponent.
            this.expressionBuilder.SymbolManager = null;
            //
            // NamedExpressionDialog
            //
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.m_MainBottomPanel);
            this.Controls.Add (this.m_MainTopPanel);
            this.MainMenuStrip = this.m_MainMenuStrip;
            this.Name = "NamedExpressionDialog";
            this.m_MainSplitContainer.Panel1.ResumeLayout (false);
            this.m_MainSplitContainer.Panel2.ResumeLayout (false);
            this.m_MainSplitContainer.ResumeLayout (false);
            this.m_ExpressionPanel.ResumeLayout (false);
            this.m_NamedExpressionGroupBox.ResumeLayout (false);
            this.m_RightTopPanel.ResumeLayout (false);
            this.m_RightTopPanel.PerformLayout ();
            this.m_MainBottomPanel.ResumeLayout (false);
            this.m_SplitterPanel.ResumeLayout (false);
            this.m_FilterToolStrip.ResumeLayout (false);
            this.m_FilterToolStrip.PerformLayout ();
            this.m_MainTopPanel.ResumeLayout (false);
            this.m_MainTopPanel.PerformLayout ();
            this.m_MainMenuStrip.ResumeLayout (false);
            this.m_MainMenuStrip.PerformLayout ();
            this.m_RightBottomPanel.ResumeLayout (false);
            this.ResumeLayout (false);
            this.PerformLayout ();
            }

        #endregion
        }
    }
