/*
 * Lets the user add, rename, relabel, describe, re-icon and delete named-expression keywords,
 * recording each edit on a KeywordEditData wrapper and writing to the file only when SaveChanges
 * runs. The constructor builds wrappers from the parent dialog's keyword filter combo box and
 * fills a sorted, owner-drawn list box with them. Selecting an entry copies its keyword into the
 * edit fields with m_ignoreChanges raised, so only real typing marks the wrapper dirty. After each
 * change SynchButtons recomputes which controls are enabled, including OK. KeywordEditData fetches
 * its keyword by name on first use, unless CreateNew supplied a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.UI.Controls.WinForms;
namespace Bentley.Expressions
{
    /// <summary>
    /// The OK and Cancel buttons only carry a DialogResult; nothing is persisted until a caller
    /// invokes SaveChanges.
    /// </summary>
    public class KeywordDialog : Bentley.MicroStation.WinForms.Adapter
    {
        #region members
        /// <summary>
        /// Read only by LoadKeywords, which takes its keyword list from this dialog's filter combo
        /// box.
        /// </summary>
        private NamedExpressionDialog m_ParentDialog;
        /// <summary>
        /// Holds every wrapper, deleted ones included, so SaveChanges can still see deletions; the
        /// list box shows only the entries that are not deleted.
        /// </summary>
        private List<KeywordEditData> m_keywords = new List<KeywordEditData>();
        /// <summary>
        /// Raised while code fills the text boxes, so the TextChanged events this causes do not
        /// mark an entry dirty.
        /// </summary>
        private bool m_ignoreChanges;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_MainPanel;
        private System.Windows.Forms.SplitContainer m_SplitContainer;
        private System.Windows.Forms.ListBox m_KeyWordListBox;
        private Bentley.UI.Controls.WinForms.ToolBoxToolStrip m_KeyWordToolStrip;
        private System.Windows.Forms.ToolStripButton m_NewKeyTSButton;
        private System.Windows.Forms.ToolStripButton m_DeleteKeyTSButton;
        private System.Windows.Forms.GroupBox KeyWordGroupBox;
        private System.Windows.Forms.Button m_IconBrowse;
        private System.Windows.Forms.PictureBox m_IconPictureBox;
        private System.Windows.Forms.Label m_IconLabel;
        private System.Windows.Forms.TextBox m_DescriptionTextBox;
        private System.Windows.Forms.Label m_DescriptionLabel;
        private System.Windows.Forms.TextBox m_LabelTextBox;
        private System.Windows.Forms.Label m_LabelLabel;
        private System.Windows.Forms.TextBox m_NameTextBox;
        private System.Windows.Forms.Label m_NameLabel;
        private System.Windows.Forms.Panel m_okCancelButtonPanel;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
        #endregion
        /// <summary>
        /// The order matters: controls must exist before the lists load, and the TextChanged
        /// handlers are attached only after loading. SelectedIndexChanged is wired inside
        /// InitializeComponent.
        /// </summary>
        public KeywordDialog(NamedExpressionDialog parentDialog)
        {
            // we don't want to allow edits if it is read-only for some reason.
            bool allowEdits = NamedExpressionManager.FileSupportsNamedExpressions(IntPtr.Zero) && !SessionSymbols.IsActiveModelReadOnly();

            m_ParentDialog = parentDialog;

            InitializeComponent();

            // load keyword
            LoadKeywords();
            LoadKeywordListBox();

            SetLocalizedLabels();

            // Keeps the list side at least 100 pixels and the edit side at least 240 pixels wide
            // while the splitter is dragged.
            this.m_SplitContainer.Panel1MinSize = 100;
            this.m_SplitContainer.Panel2MinSize = 240;

            m_NameTextBox.Leave += new EventHandler(HandleNameTextBoxLeave);
            m_LabelTextBox.TextChanged += new EventHandler(HandleValueChanged);
            m_NameTextBox.TextChanged += new EventHandler(HandleValueChanged);
            m_DescriptionTextBox.TextChanged += new EventHandler(HandleValueChanged);

            m_DeleteKeyTSButton.Click += new EventHandler(HandleButtonClick);
            m_NewKeyTSButton.Click += new EventHandler(HandleButtonClick);
            m_IconBrowse.Click += new EventHandler(HandleButtonClick);

            // Owner drawing lets HandleListBoxDrawItem colour each entry as new, dirty or
            // unchanged.
            m_KeyWordListBox.DrawMode = DrawMode.OwnerDrawFixed;
            m_KeyWordListBox.DrawItem += new DrawItemEventHandler(HandleListBoxDrawItem);

            // load button pictures
            m_NewKeyTSButton.Image = NamedExpressionDialog.GetIconBitmapByName("New", new Size(16, 16));
            m_DeleteKeyTSButton.Image = NamedExpressionDialog.GetIconBitmapByName("Delete", new Size(16, 16));
            m_IconBrowse.Image = NamedExpressionDialog.GetIconBitmapByName("Browse", new Size(16, 16));

            //enable/disable the buttons. This must be done AFTER the buttons have been associated with an image.
            m_NewKeyTSButton.Enabled = allowEdits;
            // Nothing is selected or changed yet, so Delete and OK start disabled; SynchButtons
            // turns them on later.
            m_DeleteKeyTSButton.Enabled = false;
            m_OKButton.Enabled = false;
        }

        /// <summary>
        /// Commits a typed name when focus leaves the name box. HandleValueChanged only updates
        /// editData.Name, so this is where Keyword.Name, the text the list shows, changes. For
        /// example, typing "Doors" over "Door" makes the entry dirty, and leaving the box sets
        /// Keyword.Name to "Doors" before the list is redrawn.
        /// </summary>
        private void HandleNameTextBoxLeave(object sender, EventArgs e)
        {
            KeywordEditData editData;

            editData = m_KeyWordListBox.SelectedItem as KeywordEditData;

            if (null == editData)
                return; // nothing to do 

            // if they edited the keyword under the cursor, update the keyword, list and hilite color.
            if (editData.IsDirty)
            {
                if (String.IsNullOrEmpty(m_NameTextBox.Text))
                { // reset the field to the previous value
                    m_ignoreChanges = true;
                    // An empty name is not accepted. The box and the edit data name both go back to
                    // the committed keyword name, and m_ignoreChanges stops that assignment
                    // from marking the entry dirty again.
                    m_NameTextBox.Text = editData.Name = editData.Keyword.Name;
                    m_ignoreChanges = false;
                }
                else
                {
                    // A non-empty name is copied into the keyword object, and that value is what
                    // SaveChanges writes.
                    editData.Keyword.Name = m_NameTextBox.Text;
                }

                // Refresh the listbox
                this.m_KeyWordListBox.Invalidate();
            }
        }

        // Sets text for tooltips and labels
        private void SetLocalizedLabels()
        {
            // Tooltip text comes from the localized resources through ExpressionEvaluator.
            m_NewKeyTSButton.ToolTipText = GetLocalizedString("LABEL_New");
            m_DeleteKeyTSButton.ToolTipText = GetLocalizedString("LABEL_DeleteSelectedKeyword");
        }

        /// <summary>
        /// Handles the name, label and description textbox change events.
        /// This "TextChanged" event will fire when the Text property of the textbox
        /// is set, even when the text property is set through a call to the Clear() method
        /// or when it is set to empty by LoadEditComponents or LoadKeywordListBox.
        /// 
        /// We do not update and save the keyword here because we don't want to cause
        /// listbox flickering on every key a user types.
        /// </summary>
        private void HandleValueChanged(object sender, EventArgs e)
        {
            KeywordEditData editData;

            if (m_ignoreChanges)
                return;  // do nothing if we are loading the text fields

            // Find which keyword is selected
            editData = m_KeyWordListBox.SelectedItem as KeywordEditData;

            if (null == editData)
                return;  // nothing to do if this keyword is not found

            // The getter loads the keyword by name on first access, so later edits change this
            // same cached object.
            Internal.MicroStation.NamedExpressionKeyword keyword = editData.Keyword;

            // update the name. We don't persist here because doing so loses the original name
            // and causes inconsistencies.
            if (sender == m_NameTextBox)
            {
                // The text is compared with the committed keyword name, not editData.Name. The
                // name goes only into editData.Name here, and HandleNameTextBoxLeave copies it
                // into the keyword later.
                if (!keyword.Name.Equals(m_NameTextBox.Text))
                {
                    editData.Name = m_NameTextBox.Text;
                    editData.IsDirty = true;
                }
            }
            
            // Label and description, unlike the name, are written straight into the keyword object
            // as the user types.
            if (sender == m_LabelTextBox)
            {
                if (!keyword.Label.Equals(m_LabelTextBox.Text))
                {
                    keyword.Label = m_LabelTextBox.Text;
                    editData.IsDirty = true;
                }
            }
            else if (sender == m_DescriptionTextBox)
            {
                if (!keyword.Description.Equals(m_DescriptionTextBox.Text))
                {
                    keyword.Description = m_DescriptionTextBox.Text;
                    editData.IsDirty = true;
                }
            }

            // The OK state depends on all wrappers, so it is recomputed after every accepted edit.
            this.SynchButtons(editData);
        }
        /// <summary>
        /// Delegates to ExpressionEvaluator's resource lookup by key.
        /// </summary>
        private string GetLocalizedString(string key)
        {
            return ExpressionEvaluator.GetLocalizedString(key);
        }
        /// <summary>
        /// Only IconComboItems whose Tag is a NamedExpressionKeyword produce a wrapper, and other
        /// combo items are skipped. The wrapper keeps just the name, so its keyword object is
        /// fetched again by name on first use rather than taken from the Tag.
        /// </summary>
        private void LoadKeywords()
        {
            //Collect editable version of keyword data
            foreach (object o in m_ParentDialog.m_KeywordFilterComboBox.Items)
            {
                if (null != o && o is IconComboItem)
                {
                    IconComboItem item = o as IconComboItem;

                    if (null != item.Tag && item.Tag is NamedExpressionKeyword)
                    {
                        KeywordEditData editData = new KeywordEditData((item.Tag as NamedExpressionKeyword).Name);
                        m_keywords.Add(editData);
                    }
                }
            }
        }
        /// <summary>
        /// BeginUpdate and EndUpdate stop redrawing during the rebuild. The list box is Sorted, so
        /// entries appear ordered by ToString, which is the keyword name.
        /// </summary>
        private void LoadKeywordListBox()
        {
            // refresh list box
            this.m_KeyWordListBox.BeginUpdate();
            this.m_KeyWordListBox.Items.Clear();

            foreach (KeywordEditData editData in m_keywords)
            {
                if (!editData.IsDeleted)
                    m_KeyWordListBox.Items.Add(editData);
            }

            this.m_KeyWordListBox.EndUpdate();
        }
        /// <summary>
        /// Passes null when nothing is selected, which clears the fields and disables the editing
        /// controls.
        /// </summary>
        private void HandleKeywordListBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadEditComponents(m_KeyWordListBox.SelectedItem as KeywordEditData);
        }
        /// <summary>
        /// The fields and Delete need a selection and an editable model in a file that supports
        /// named expressions. New is enabled only when the selected entry is not read-only and the
        /// file supports named expressions.
        /// </summary>
        private void SynchButtons(KeywordEditData editData)
        {
            bool allowEdits = false;
            bool fileSupportsNamedExpressions = NamedExpressionManager.FileSupportsNamedExpressions(IntPtr.Zero);
            bool canEdit = !SessionSymbols.IsActiveModelReadOnly() && fileSupportsNamedExpressions;

            if (null != editData)
                allowEdits = !editData.IsReadonly && fileSupportsNamedExpressions;

            m_NameTextBox.Enabled = m_LabelTextBox.Enabled = (null != editData) ? canEdit : false;
            m_DescriptionTextBox.Enabled = m_IconBrowse.Enabled = (null != editData) ? canEdit : false;
            m_DeleteKeyTSButton.Enabled = (null != editData) ? canEdit : false;
            m_NewKeyTSButton.Enabled = allowEdits;

            // disable OK button by default
            m_OKButton.Enabled = false;

            // Enable OK button if we are dirty
            if (canEdit)   // if file doesn't support NamedExpressions or the model is read-only, OK button must be disabled.
            {
                // Because && binds tighter than ||, an entry turns OK on if it is a deleted
                // pre-existing keyword, or if it is dirty or new with both a non-empty name and
                // label. For example, a new keyword with an empty label alone leaves OK disabled.
                foreach (KeywordEditData ed in m_keywords)
                {
                    if ((ed.IsDeleted && !ed.IsNew) || (ed.IsDirty || ed.IsNew) &&
                        (ed.Keyword.Name.Length > 0 && ed.Keyword.Label.Length > 0))
                    {
                        m_OKButton.Enabled = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Fills the fields from the given entry's keyword, or clears them for null.
        /// m_ignoreChanges is raised for the whole fill, then SynchButtons updates the controls for
        /// the new selection.
        /// </summary>
        private void LoadEditComponents(KeywordEditData editData)
        {
            m_ignoreChanges = true;

            Internal.MicroStation.NamedExpressionKeyword k = null;

            if (null != editData)
                k = editData.Keyword;

            if (null == k)
            {
                m_NameTextBox.Clear();
                m_LabelTextBox.Clear();
                m_DescriptionTextBox.Clear();
                m_IconPictureBox.Image = null;
            }
            else
            {
                m_NameTextBox.Text = k.Name;
                m_LabelTextBox.Text = k.Label;
                m_DescriptionTextBox.Text = k.Description;

                // refresh ICON
                if (String.IsNullOrEmpty(k.IconName))
                    m_IconPictureBox.Image = null;
                else
                    m_IconPictureBox.Image = NamedExpressionDialog.GetIconBitmapByName(k.IconName, new Size(24, 24));
            }

            m_IconPictureBox.Invalidate();

            m_ignoreChanges = false;

            SynchButtons(editData);
        }

        /// <summary>
        /// The comparison ignores case and uses each wrapper's current Name. Deleted keywords are
        /// no longer in the list box, so their names count as free.
        /// </summary>
        private bool NameAlreadyExist(string name, ListBox.ObjectCollection collection)
        {
            foreach(KeywordEditData ed in collection)
            {
                if( String.Compare(ed.Name, name, true) == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds "(n)" counting up from 1 until the name is free. For example, if "New" and "New(1)"
        /// are both listed, the result is "New(2)". If variants up to 9999 are all taken, the last
        /// one tried is returned.
        /// </summary>
        private string GetNextAvailableName(string baseName, ListBox.ObjectCollection collection)
        {
            string retName;
            if(collection.Count < 1)
                return baseName;

            if (!NameAlreadyExist(baseName, collection))
                return baseName;

            retName = baseName;
            for (short index = 1; index < 10000; ++index)
            {
                retName = String.Format("{0}({1})", baseName, index.ToString());
                if (!NameAlreadyExist(retName, collection))
                    break;
            }
            return retName;
        }

        /// <summary>
        /// One handler serves Delete, New and icon Browse, and it tells them apart by sender.
        /// </summary>
        private void HandleButtonClick(object sender, EventArgs e)
        {
            if (sender == m_DeleteKeyTSButton)
            {
                KeywordEditData editData;
                int index;

                editData = m_KeyWordListBox.SelectedItem as KeywordEditData;

                // no selection or is readonly
                if (null == editData || editData.IsReadonly)
                    return;

                // A new keyword was never saved, so dropping it is enough. An existing one is only
                // flagged, so that SaveChanges can delete it.
                if (editData.IsNew)
                {
                    // remove it from the collection
                    m_keywords.Remove(editData);
                }
                else
                    editData.IsDeleted = true;

                // The index is read before removal so the next entry moves into the same slot. For
                // example, deleting index 2 of 3 leaves 2 items, so the selection is cleared and
                // the fields emptied.
                index = m_KeyWordListBox.SelectedIndex;
                m_KeyWordListBox.Items.Remove(editData);

                if (index >= m_KeyWordListBox.Items.Count)
                {
                    LoadEditComponents(null);
                    m_KeyWordListBox.SelectedItem = null;
                }
                else
                    m_KeyWordListBox.SelectedIndex = index;
            }
            else if (sender == m_NewKeyTSButton)
            {
                string name;
                // The default name is made unique among the listed entries before the keyword is
                // created.
                name = GetNextAvailableName(GetLocalizedString("LABEL_New"), m_KeyWordListBox.Items);
                KeywordEditData newKeywordData = KeywordEditData.CreateNew(name);
                m_keywords.Add(newKeywordData);
                m_KeyWordListBox.Items.Add(newKeywordData);
                // Selecting the new entry raises SelectedIndexChanged, which loads it into the
                // fields.
                m_KeyWordListBox.SelectedItem = newKeywordData;
            }
            else if (sender == m_IconBrowse)
            {
                // The icon picker is attached to MicroStation before ShowDialog and detached after
                // it closes; the using block disposes it.
                using (SelectIconDialog iconDlg = new SelectIconDialog(this))
                {
                    iconDlg.AttachAsTopLevelForm(ExpressionEvaluatorApp.Instance, true, "NamedExpressionKeywordIcon_Dialog");

                    iconDlg.ShowIcon = false;
                    iconDlg.MinimizeBox = false;
                    iconDlg.MaximizeBox = false;

                    if (DialogResult.OK == iconDlg.ShowDialog())
                    {
                        KeywordEditData editData;
                        Internal.MicroStation.NamedExpressionKeyword k;

                        // The selection is read only after the picker closes and OK was chosen.
                        editData = m_KeyWordListBox.SelectedItem as KeywordEditData;

                        // if there is no selection...
                        if (null == editData || editData.IsReadonly)
                            return;

                        k = editData.Keyword;
                        k.IconName = iconDlg.SelectedIconName;

                        // set up the new image
                        if (String.IsNullOrEmpty(k.IconName))
                            m_IconPictureBox.Image = null;
                        else
                            m_IconPictureBox.Image = NamedExpressionDialog.GetIconBitmapByName(k.IconName, new Size(24, 24));

                        // invalidate it
                        editData.IsDirty = true;
                        // Changing an icon marks the entry dirty, so OK can turn on even if no
                        // text changed.
                        SynchButtons(editData);
                        m_IconPictureBox.Invalidate();
                    }
                    iconDlg.DetachFromMicroStation();
                }
            }
        }

        /// <summary>
        /// Save any changes the user has made.
        /// </summary>
        internal void SaveChanges()
        {
            // Every write is grouped under one undo mark, and Modified is set whenever anything is
            // deleted or saved.
            UndoMark undo = new UndoMark(ExpressionEvaluator.GetLocalizedString("UNDO_SaveKeywordChanges"), false);
            foreach (KeywordEditData editData in m_keywords)
            {
                if (editData.IsDeleted && !editData.IsNew)
                {
                    // Deletion goes by editData.OriginalName, the name the keyword was loaded with,
                    // so an entry that was renamed and then deleted is looked up under its stored
                    // name.
                    NamedExpressionManager.DeleteKeywordByName(editData.OriginalName);
                    undo.Modified = true;
                }
                else if (editData.IsDirty || editData.IsNew)
                {
                    // A dirty or new entry writes its whole keyword object, including name, label,
                    // description and icon.
                    Internal.MicroStation.NamedExpressionKeyword keyword = editData.Keyword;
                    NamedExpressionManager.SaveToMasterFile(keyword);
                    undo.Modified = true;
                }
            }
            undo.Clear();
        }

        /// <summary>
        /// Centralized drawing code for listboxes to
        /// allow us to set the color based on the type of
        /// NamedExpressionKeyword.
        /// new = blue, dirty = red, normal = black
        /// </summary>
        private void HandleListBoxDrawItem(object sender, DrawItemEventArgs e)
        {
            // The index is -1 when there is no item to draw, for example when an empty list takes
            // focus.
            if (e.Index < 0)
                return;

            m_KeyWordListBox.DrawMode = DrawMode.OwnerDrawFixed;
            Brush brush = Brushes.Black;

            KeywordEditData editData = m_KeyWordListBox.Items[e.Index] as KeywordEditData;

            // A selected entry gets a blue fill if new, red if dirty, or the normal highlight,
            // with highlight-coloured text. An unselected entry keeps the normal background and
            // colours its text instead. New takes precedence over dirty.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                brush = SystemBrushes.HighlightText;
                if (editData.IsNew)
                {
                    e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                }
                else if (editData.IsDirty)
                {
                    e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                }
                else
                {
                    e.DrawBackground();
                }
            }
            else
            {
                e.DrawBackground();
                if (editData.IsNew)
                {
                    brush = Brushes.Blue;
                }
                else if (editData.IsDirty)
                {
                    brush = Brushes.Red;
                }
                else
                {
                    brush = Brushes.Black;
                }
            }
            // ToString gives the committed keyword name, so a rename appears in the list only
            // after the name box loses focus.
            e.Graphics.DrawString(editData.ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

        //<summary>
        //    Clean up any resources being used.
        //    </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer component container only on explicit disposal, not when called
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Layout and text come from the form's resources. SelectedIndexChanged and the OK and
        /// Cancel dialog results are wired here, and the list box is set to Sorted.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeywordDialog));
            this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_KeyWordListBox = new System.Windows.Forms.ListBox();
            this.m_KeyWordToolStrip = new Bentley.UI.Controls.WinForms.ToolBoxToolStrip();
            this.m_NewKeyTSButton = new System.Windows.Forms.ToolStripButton();
            this.m_DeleteKeyTSButton = new System.Windows.Forms.ToolStripButton();
            this.KeyWordGroupBox = new System.Windows.Forms.GroupBox();
            this.m_IconBrowse = new System.Windows.Forms.Button();
            this.m_IconPictureBox = new System.Windows.Forms.PictureBox();
            this.m_IconLabel = new System.Windows.Forms.Label();
            this.m_DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.m_DescriptionLabel = new System.Windows.Forms.Label();
            this.m_LabelTextBox = new System.Windows.Forms.TextBox();
            this.m_LabelLabel = new System.Windows.Forms.Label();
            this.m_NameTextBox = new System.Windows.Forms.TextBox();
            this.m_NameLabel = new System.Windows.Forms.Label();
            this.m_okCancelButtonPanel = new System.Windows.Forms.Panel();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_MainPanel = new System.Windows.Forms.Panel();
            this.m_SplitContainer.Panel1.SuspendLayout();
            this.m_SplitContainer.Panel2.SuspendLayout();
            this.m_SplitContainer.SuspendLayout();
            this.m_KeyWordToolStrip.SuspendLayout();
            this.KeyWordGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_IconPictureBox)).BeginInit();
            this.m_okCancelButtonPanel.SuspendLayout();
            this.m_MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SplitContainer
            // 
            resources.ApplyResources(this.m_SplitContainer, "m_SplitContainer");
            this.m_SplitContainer.MinimumSize = new System.Drawing.Size(360, 200);
            this.m_SplitContainer.Name = "m_SplitContainer";
            // 
            // m_SplitContainer.Panel1
            // 
            this.m_SplitContainer.Panel1.Controls.Add(this.m_KeyWordListBox);
            this.m_SplitContainer.Panel1.Controls.Add(this.m_KeyWordToolStrip);
            resources.ApplyResources(this.m_SplitContainer.Panel1, "m_SplitContainer.Panel1");
            // 
            // m_SplitContainer.Panel2
            // 
            this.m_SplitContainer.Panel2.Controls.Add(this.KeyWordGroupBox);
            this.m_SplitContainer.Panel2.Controls.Add(this.m_okCancelButtonPanel);
            resources.ApplyResources(this.m_SplitContainer.Panel2, "m_SplitContainer.Panel2");
            // 
            // m_KeyWordListBox
            // 
            resources.ApplyResources(this.m_KeyWordListBox, "m_KeyWordListBox");
            this.m_KeyWordListBox.FormattingEnabled = true;
            this.m_KeyWordListBox.Name = "m_KeyWordListBox";
            this.m_KeyWordListBox.Sorted = true;
            this.m_KeyWordListBox.SelectedIndexChanged += new System.EventHandler(this.HandleKeywordListBoxSelectedIndexChanged);
            // 
            // m_KeyWordToolStrip
            // 
            this.m_KeyWordToolStrip.AllowClickThrough = true;
            this.m_KeyWordToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_KeyWordToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_NewKeyTSButton,
            this.m_DeleteKeyTSButton});
            resources.ApplyResources(this.m_KeyWordToolStrip, "m_KeyWordToolStrip");
            this.m_KeyWordToolStrip.Name = "m_KeyWordToolStrip";
            // 
            // m_NewKeyTSButton
            // 
            this.m_NewKeyTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_NewKeyTSButton, "m_NewKeyTSButton");
            this.m_NewKeyTSButton.Name = "m_NewKeyTSButton";
            // 
            // m_DeleteKeyTSButton
            // 
            this.m_DeleteKeyTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_DeleteKeyTSButton, "m_DeleteKeyTSButton");
            this.m_DeleteKeyTSButton.Name = "m_DeleteKeyTSButton";
            // 
            // KeyWordGroupBox
            // 
            resources.ApplyResources(this.KeyWordGroupBox, "KeyWordGroupBox");
            this.KeyWordGroupBox.Controls.Add(this.m_IconBrowse);
            this.KeyWordGroupBox.Controls.Add(this.m_IconPictureBox);
            this.KeyWordGroupBox.Controls.Add(this.m_IconLabel);
            this.KeyWordGroupBox.Controls.Add(this.m_DescriptionTextBox);
            this.KeyWordGroupBox.Controls.Add(this.m_DescriptionLabel);
            this.KeyWordGroupBox.Controls.Add(this.m_LabelTextBox);
            this.KeyWordGroupBox.Controls.Add(this.m_LabelLabel);
            this.KeyWordGroupBox.Controls.Add(this.m_NameTextBox);
            this.KeyWordGroupBox.Controls.Add(this.m_NameLabel);
            this.KeyWordGroupBox.Name = "KeyWordGroupBox";
            this.KeyWordGroupBox.TabStop = false;
            // 
            // m_IconBrowse
            // 
            resources.ApplyResources(this.m_IconBrowse, "m_IconBrowse");
            this.m_IconBrowse.FlatAppearance.BorderSize = 0;
            this.m_IconBrowse.Name = "m_IconBrowse";
            this.m_IconBrowse.UseVisualStyleBackColor = true;
            // 
            // m_IconPictureBox
            // 
            this.m_IconPictureBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.m_IconPictureBox, "m_IconPictureBox");
            this.m_IconPictureBox.Name = "m_IconPictureBox";
            this.m_IconPictureBox.TabStop = false;
            // 
            // m_IconLabel
            // 
            resources.ApplyResources(this.m_IconLabel, "m_IconLabel");
            this.m_IconLabel.Name = "m_IconLabel";
            // 
            // m_DescriptionTextBox
            // 
            resources.ApplyResources(this.m_DescriptionTextBox, "m_DescriptionTextBox");
            this.m_DescriptionTextBox.Name = "m_DescriptionTextBox";
            // 
            // m_DescriptionLabel
            // 
            resources.ApplyResources(this.m_DescriptionLabel, "m_DescriptionLabel");
            this.m_DescriptionLabel.Name = "m_DescriptionLabel";
            // 
            // m_LabelTextBox
            // 
            resources.ApplyResources(this.m_LabelTextBox, "m_LabelTextBox");
            this.m_LabelTextBox.Name = "m_LabelTextBox";
            // 
            // m_LabelLabel
            // 
            resources.ApplyResources(this.m_LabelLabel, "m_LabelLabel");
            this.m_LabelLabel.Name = "m_LabelLabel";
            // 
            // m_NameTextBox
            // 
            resources.ApplyResources(this.m_NameTextBox, "m_NameTextBox");
            this.m_NameTextBox.Name = "m_NameTextBox";
            // 
            // m_NameLabel
            // 
            resources.ApplyResources(this.m_NameLabel, "m_NameLabel");
            this.m_NameLabel.Name = "m_NameLabel";
            // 
            // m_okCancelButtonPanel
            // 
            this.m_okCancelButtonPanel.Controls.Add(this.m_OKButton);
            this.m_okCancelButtonPanel.Controls.Add(this.m_CancelButton);
            resources.ApplyResources(this.m_okCancelButtonPanel, "m_okCancelButtonPanel");
            this.m_okCancelButtonPanel.Name = "m_okCancelButtonPanel";
            // 
            // m_OKButton
            // 
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.UseVisualStyleBackColor = true;
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_MainPanel
            // 
            this.m_MainPanel.Controls.Add(this.m_SplitContainer);
            resources.ApplyResources(this.m_MainPanel, "m_MainPanel");
            this.m_MainPanel.Name = "m_MainPanel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_MainPanel);
            this.Name = "KeywordDialog";
            this.ShowIcon = false;
            this.m_SplitContainer.Panel1.ResumeLayout(false);
            this.m_SplitContainer.Panel1.PerformLayout();
            this.m_SplitContainer.Panel2.ResumeLayout(false);
            this.m_SplitContainer.ResumeLayout(false);
            this.m_KeyWordToolStrip.ResumeLayout(false);
            this.m_KeyWordToolStrip.PerformLayout();
            this.KeyWordGroupBox.ResumeLayout(false);
            this.KeyWordGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_IconPictureBox)).EndInit();
            this.m_okCancelButtonPanel.ResumeLayout(false);
            this.m_MainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Writable keyword data wrapper. We need an independent copy of the keyword
    /// so we can cancel changes that don't get persisted.
    /// </summary>
    class KeywordEditData
    {
        /// <summary>
        /// Set by text, icon and name edits; drives the red colouring and, with IsNew, whether
        /// SaveChanges writes the keyword.
        /// </summary>
        internal bool IsDirty;
        /// <summary>
        /// True only for entries made by CreateNew. Deleting such an entry removes it from the list
        /// instead of flagging it.
        /// </summary>
        internal bool IsNew;
        internal bool IsReadonly;
        /// <summary>
        /// Set only for keywords that already existed, which SaveChanges then deletes by
        /// OriginalName.
        /// </summary>
        internal bool IsDeleted;
        /// <summary>
        /// Follows the typed name and is used for duplicate checks and the first keyword lookup.
        /// OriginalName stays as constructed.
        /// </summary>
        internal string Name;
        internal string OriginalName;
        private Internal.MicroStation.NamedExpressionKeyword m_Keyword;

        /// <summary>
        /// Lazy-loads keyword for this Data instance.
        /// Automatically loads keyword if not already initialized
        /// </summary>
        internal Internal.MicroStation.NamedExpressionKeyword Keyword
        {
            // Looks the keyword up by Name only on first access. If Name is empty, the getter
            // returns null without caching, and LoadEditComponents treats that as no entry.
            get
            {
                if (null == m_Keyword)
                {
                    // no keyword is currently associated
                    if (String.IsNullOrEmpty(Name))
                        return null;

                    m_Keyword = NamedExpressionManager.GetKeywordByName(Name);
                }

                return m_Keyword;
            }
            set
            {
                m_Keyword = value;
            }
        }

        /// <summary>
        /// Both Name and OriginalName start as the given name, so they differ only after editing.
        /// </summary>
        internal KeywordEditData(string name)
        {
            // Make sure these are set to their default values.
            IsDirty = IsNew = IsDeleted = IsReadonly = false;
            Name = name;
            OriginalName = name;
        }

        /// <summary>
        /// Gives the wrapper an in-memory keyword carrying the name, so the getter never looks up a
        /// keyword that the file does not contain.
        /// </summary>
        internal static KeywordEditData CreateNew(string name)
        {
            KeywordEditData editData;

            editData = new KeywordEditData(name);
            editData.IsNew = true;

            Internal.MicroStation.NamedExpressionKeyword k;
            k = new Internal.MicroStation.NamedExpressionKeyword();
            k.Name = name;
            editData.Keyword = k;

            return editData;
        }

        /// <summary>
        /// The list box calls this for sorting and for drawing, so it shows the keyword's committed
        /// name rather than the typed Name.
        /// </summary>
        public override string ToString()
        {
            return Keyword.Name;
        }

     }//class KeywordEditData
}
