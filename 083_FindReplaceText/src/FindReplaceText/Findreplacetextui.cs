/*
 * Runs a find-and-replace text dialog that mirrors a native find/replace state and drives it
 * through key-ins. Check boxes, buttons and the zoom track bar turn user actions into key-in
 * strings. Each string is the control's Tag plus its current value, sent through SendKeyin. The
 * find and replace text boxes instead journal their text when they lose focus and record it with a
 * timestamp for autocomplete. In the other direction, the public Update methods read flags at
 * fixed byte offsets of FindReplaceTextApp.Application.State and copy them into the controls. The
 * class also acts as its own comparer, so the string history can be written newest first as XML by
 * GetNewAutoCompleteData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;

using Bentley.MicroStation.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;


namespace FindReplaceText
{
    public partial class Findreplacetextui : Adapter, IComparer<KeyValuePair<string, DateTime>>
    {
        #region Member variables

        /// <summary>
        /// Autocomplete lists bound to the find and replace text boxes; entries are only ever
        /// added, never removed.
        /// </summary>
        private AutoCompleteStringCollection findStringSource;
        private AutoCompleteStringCollection replaceStringSource;
        /// <summary>
        /// Each map goes from an entered string to the time it was last used. A key's presence
        /// decides whether the string still has to be added to the matching autocomplete list, so
        /// that list gets no duplicates.
        /// </summary>
        private Dictionary<string, DateTime> m_FindData;
        private Dictionary<string, DateTime> m_ReplaceData;
        /// <summary>
        /// Set to false while UpdateFenceState assigns fenceComboBox.SelectedIndex, so that the
        /// programmatic change does not write the fence locks back through
        /// fenceComboBoxSelectedIndexChanged.
        /// </summary>
        private bool m_modifyFenceState;
        private bool m_initDone;

        private System.Windows.Forms.TextBox replaceComboBox;
        private System.Windows.Forms.TextBox findComboBox;
        private Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel findOptionsGroupPanel;
        private System.Windows.Forms.CheckBox inCellsCheckBox;
        private System.Windows.Forms.CheckBox regexCheckBox;
        private System.Windows.Forms.CheckBox wholeWordsCheckBox;
        private System.Windows.Forms.CheckBox matchCaseCheckBox;
        private Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel navOptionsGroupPanel;
        private System.Windows.Forms.CheckBox animateCheckBox;
        private System.Windows.Forms.CheckBox rotateCheckBox;
        private System.Windows.Forms.CheckBox zoomCheckBox;
        private System.Windows.Forms.TrackBar zoomTrackBar;
        private System.Windows.Forms.Button findRegexButton;
        private System.Windows.Forms.Label replaceLabel;
        private System.Windows.Forms.Label findLabel;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel findTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel replaceTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel findOptionsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel navTableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel zoomFlowLayoutPanel;
        private System.Windows.Forms.CheckBox fenceCheckBox;
        private System.Windows.Forms.ComboBox fenceComboBox;
        private System.Windows.Forms.TableLayoutPanel btnTableLayoutPanel;
        private System.Windows.Forms.Button changeAllButton;
        private System.Windows.Forms.Button pickButton;
        private System.Windows.Forms.Button replaceButton;
        private System.Windows.Forms.Button findButton;
        private System.ComponentModel.Container components;

        #endregion

        #region Constructor


        /// <summary>
        /// Builds the controls, then sets the read-only layout and fence state from the host before
        /// the dialog is shown. Any exception leaves allocSucceeded false, so the finally block
        /// disposes the base before the exception propagates.
        /// </summary>
        public unsafe Findreplacetextui()
        {
            m_modifyFenceState = true;
            m_initDone = false;
            bool allocSucceeded = false;
            try
            {
                // The collections must exist before InitializeComponent runs, because it binds the
                // autocomplete sources to the text boxes.
                findStringSource = new AutoCompleteStringCollection();
                replaceStringSource = new AutoCompleteStringCollection();
                m_FindData = new Dictionary<string, DateTime>();
                m_ReplaceData = new Dictionary<string, DateTime>();

                InitializeComponent();

                // needed to get around nested controls
                zoomTrackBar.Minimum = 2;
                zoomTrackBar.Maximum = 128;

                // The dialog goes to read-only mode if any of these is true: the product ID is one
                // of the three listed values, the feature aspect check returns nonzero, or the
                // active model reports read-only.
                int productID = Module1.mdlVersion_getProductID();
                if (productID == 0x96 || productID == 0x64 ||
                   productID == 0xa0 ||
                   (0 != Module1.featureAspect_isAllowed(701540893)) ||
                   (1 == Module1.mdlModelRef_isReadOnly(Module1.mdlModelRef_getActive())))
                {
                    UpdateReadOnlyState(true);
                }
                // Fence options are enabled only when the active fence manager has a fence.
                UpdateFenceState(Module1.HasActiveFence(Module1.GetActiveFenceManager()));

                // Set up resizing setup
                this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.AutoSize = true;

                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;

                allocSucceeded = true;
            }
            finally
            {
                 // Reached with allocSucceeded still false only when an exception left the try
                 // block early.
                 if (!allocSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }

        #endregion

        #region IComparer<KeyValuePair<string, DateTime>> Members

        /// <summary>
        /// The arguments are reversed, so sorting puts the newest timestamp first. For example, a
        /// 10:00 entry compared with a 09:00 entry returns a negative value and sorts before it.
        /// </summary>
        public virtual int Compare(KeyValuePair<string, DateTime> lhs, KeyValuePair<string, DateTime> rhs)
        {
            DateTime lhsValue = lhs.Value;
            return DateTime.Compare(rhs.Value, lhsValue);
        }

        #endregion

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Findreplacetextui));
            this.replaceComboBox = new System.Windows.Forms.TextBox();
            this.findComboBox = new System.Windows.Forms.TextBox();
            this.findOptionsGroupPanel = new Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel();
            this.findOptionsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.inCellsCheckBox = new System.Windows.Forms.CheckBox();
            this.wholeWordsCheckBox = new System.Windows.Forms.CheckBox();
            this.matchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.regexCheckBox = new System.Windows.Forms.CheckBox();
            this.fenceCheckBox = new System.Windows.Forms.CheckBox();
            this.fenceComboBox = new System.Windows.Forms.ComboBox();
            this.navOptionsGroupPanel = new Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel();
            this.navTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.animateCheckBox = new System.Windows.Forms.CheckBox();
            this.rotateCheckBox = new System.Windows.Forms.CheckBox();
            this.zoomFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.zoomCheckBox = new System.Windows.Forms.CheckBox();
            this.zoomTrackBar = new System.Windows.Forms.TrackBar();
            this.findRegexButton = new System.Windows.Forms.Button();
            this.replaceLabel = new System.Windows.Forms.Label();
            this.findLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.findTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.replaceTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.replaceButton = new System.Windows.Forms.Button();
            this.findButton = new System.Windows.Forms.Button();
            this.pickButton = new System.Windows.Forms.Button();
            this.changeAllButton = new System.Windows.Forms.Button();
            this.btnTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.findOptionsGroupPanel.SuspendLayout();
            this.findOptionsTableLayoutPanel.SuspendLayout();
            this.navOptionsGroupPanel.SuspendLayout();
            this.navTableLayoutPanel.SuspendLayout();
            this.zoomFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBar)).BeginInit();
            this.mainTableLayoutPanel.SuspendLayout();
            this.findTableLayoutPanel.SuspendLayout();
            this.replaceTableLayoutPanel.SuspendLayout();
            this.btnTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // replaceComboBox
            // 
            this.replaceComboBox.AcceptsTab = false;
            this.replaceComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.replaceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.replaceComboBox.AutoCompleteCustomSource = this.replaceStringSource;
            resources.ApplyResources(this.replaceComboBox, "replaceComboBox");
            this.replaceComboBox.Name = "replaceComboBox";
            this.replaceComboBox.Tag = "FIND DIALOG REPLACESTRING ";
            this.replaceComboBox.LostFocus += new System.EventHandler(this.TextBoxValidated);
            this.replaceComboBox.TextChanged += new System.EventHandler(this.ReplaceTextChanged);
            // 
            // findComboBox
            // 
            this.findComboBox.AcceptsTab = false;
            this.findComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.findComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.findComboBox.AutoCompleteCustomSource = this.findStringSource;
            resources.ApplyResources(this.findComboBox, "findComboBox");
            this.findComboBox.Name = "findComboBox";
            this.findComboBox.Tag = "FIND DIALOG SEARCHSTRING ";
            this.findComboBox.LostFocus += new System.EventHandler(this.TextBoxValidated);
            this.findComboBox.TextChanged += new System.EventHandler(this.FindTextChanged);
            // 
            // findOptionsGroupPanel
            // 
            resources.ApplyResources(this.findOptionsGroupPanel, "findOptionsGroupPanel");
            this.mainTableLayoutPanel.SetColumnSpan(this.findOptionsGroupPanel, 2);
            this.findOptionsGroupPanel.ContentPanel.RecolorChildren = false;
            this.findOptionsGroupPanel.ContentPanel.Controls.Add(this.findOptionsTableLayoutPanel);
            this.findOptionsGroupPanel.Renderer = new Bentley.UI.Controls.WinForms.GroupPanel.MinimalGroupBoxRenderer();
            this.findOptionsGroupPanel.Name = "findOptionsGroupPanel";
            this.findOptionsGroupPanel.Title = resources.GetString("findOptionsLabel");
            // 
            // findOptionsTableLayoutPanel
            // 
            resources.ApplyResources(this.findOptionsTableLayoutPanel, "findOptionsTableLayoutPanel");
            this.findOptionsTableLayoutPanel.Controls.Add(this.inCellsCheckBox, 1, 1);
            this.findOptionsTableLayoutPanel.Controls.Add(this.wholeWordsCheckBox, 1, 0);
            this.findOptionsTableLayoutPanel.Controls.Add(this.matchCaseCheckBox, 0, 0);
            this.findOptionsTableLayoutPanel.Controls.Add(this.regexCheckBox, 0, 1);
            this.findOptionsTableLayoutPanel.Controls.Add(this.fenceCheckBox, 0, 2);
            this.findOptionsTableLayoutPanel.Controls.Add(this.fenceComboBox, 1, 2);
            this.findOptionsTableLayoutPanel.Name = "findOptionsTableLayoutPanel";
            // 
            // inCellsCheckBox
            // 
            resources.ApplyResources(this.inCellsCheckBox, "inCellsCheckBox");
            this.inCellsCheckBox.Name = "inCellsCheckBox";
            this.inCellsCheckBox.Tag = "FIND DIALOG SEARCHINCELLS ";
            this.inCellsCheckBox.UseVisualStyleBackColor = true;
            this.inCellsCheckBox.CheckedChanged += new System.EventHandler(this.CheckBoxClick);
            // 
            // wholeWordsCheckBox
            // 
            resources.ApplyResources(this.wholeWordsCheckBox, "wholeWordsCheckBox");
            this.wholeWordsCheckBox.Name = "wholeWordsCheckBox";
            this.wholeWordsCheckBox.Tag = "FIND DIALOG WHOLEWORDS ";
            this.wholeWordsCheckBox.UseVisualStyleBackColor = true;
            this.wholeWordsCheckBox.CheckedChanged += new System.EventHandler(this.CheckBoxClick);
            // 
            // matchCaseCheckBox
            // 
            resources.ApplyResources(this.matchCaseCheckBox, "matchCaseCheckBox");
            this.matchCaseCheckBox.Name = "matchCaseCheckBox";
            this.matchCaseCheckBox.Tag = "FIND DIALOG MATCHCASE ";
            this.matchCaseCheckBox.UseVisualStyleBackColor = true;
            this.matchCaseCheckBox.CheckedChanged += new System.EventHandler(this.CheckBoxClick);
            // 
            // regexCheckBox
            // 
            resources.ApplyResources(this.regexCheckBox, "regexCheckBox");
            this.regexCheckBox.Name = "regexCheckBox";
            this.regexCheckBox.Tag = "FIND DIALOG REGEX ";
            this.regexCheckBox.UseVisualStyleBackColor = true;
            this.regexCheckBox.CheckedChanged += new System.EventHandler(this.RegexCheckBoxClick);
            // 
            // fenceCheckBox
            // 
            resources.ApplyResources(this.fenceCheckBox, "fenceCheckBox");
            this.fenceCheckBox.Name = "fenceCheckBox";
            this.fenceCheckBox.Tag = "FIND DIALOG SEARCHINSIDEFENCE ";
            this.fenceCheckBox.UseVisualStyleBackColor = true;
            this.fenceCheckBox.CheckedChanged += new System.EventHandler(this.FenceCheckBoxClick);
            // 
            // fenceComboBox
            // 
            this.fenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.fenceComboBox, "fenceComboBox");
            this.fenceComboBox.FormattingEnabled = true;
            this.fenceComboBox.Items.AddRange(new object[] {
            resources.GetString("fenceComboBox.Items"),
            resources.GetString("fenceComboBox.Items1"),
            resources.GetString("fenceComboBox.Items2"),
            resources.GetString("fenceComboBox.Items3")});
            this.fenceComboBox.Name = "fenceComboBox";
            this.fenceComboBox.SelectedIndexChanged += new System.EventHandler(this.fenceComboBoxSelectedIndexChanged);
            // 
            // navOptionsGroupPanel
            // 
            resources.ApplyResources(this.navOptionsGroupPanel, "navOptionsGroupPanel");
            this.mainTableLayoutPanel.SetColumnSpan(this.navOptionsGroupPanel, 2);
            this.navOptionsGroupPanel.ContentPanel.RecolorChildren = false;
            this.navOptionsGroupPanel.ContentPanel.Controls.Add(this.navTableLayoutPanel);
            this.navOptionsGroupPanel.Name = "navOptionsGroupPanel";
            this.navOptionsGroupPanel.Renderer = new Bentley.UI.Controls.WinForms.GroupPanel.MinimalGroupBoxRenderer();
            this.navOptionsGroupPanel.Title = resources.GetString("viewOptionsLabel");
            // 
            // navTableLayoutPanel
            // 
            resources.ApplyResources(this.navTableLayoutPanel, "navTableLayoutPanel");
            this.navTableLayoutPanel.Controls.Add(this.animateCheckBox, 0, 0);
            this.navTableLayoutPanel.Controls.Add(this.rotateCheckBox, 1, 0);
            this.navTableLayoutPanel.Controls.Add(this.zoomFlowLayoutPanel, 0, 1);
            this.navTableLayoutPanel.Name = "navTableLayoutPanel";
            this.navTableLayoutPanel.TabStop = true;
            // 
            // animateCheckBox
            // 
            resources.ApplyResources(this.animateCheckBox, "animateCheckBox");
            this.animateCheckBox.Name = "animateCheckBox";
            this.animateCheckBox.Tag = "FIND DIALOG PAN ";
            this.animateCheckBox.UseVisualStyleBackColor = true;
            this.animateCheckBox.CheckedChanged += new System.EventHandler(this.CheckBoxClick);
            // 
            // rotateCheckBox
            // 
            resources.ApplyResources(this.rotateCheckBox, "rotateCheckBox");
            this.rotateCheckBox.Name = "rotateCheckBox";
            this.rotateCheckBox.Tag = "FIND DIALOG ROTATE ";
            this.rotateCheckBox.UseVisualStyleBackColor = true;
            this.rotateCheckBox.CheckedChanged += new System.EventHandler(this.CheckBoxClick);
            // 
            // zoomFlowLayoutPanel
            // 
            this.navTableLayoutPanel.SetColumnSpan(this.zoomFlowLayoutPanel, 2);
            this.zoomFlowLayoutPanel.Controls.Add(this.zoomCheckBox);
            this.zoomFlowLayoutPanel.Controls.Add(this.zoomTrackBar);
            resources.ApplyResources(this.zoomFlowLayoutPanel, "zoomFlowLayoutPanel");
            this.zoomFlowLayoutPanel.Name = "zoomFlowLayoutPanel";
            this.zoomFlowLayoutPanel.TabStop = true;
            // 
            // zoomCheckBox
            // 
            resources.ApplyResources(this.zoomCheckBox, "zoomCheckBox");
            this.zoomCheckBox.Name = "zoomCheckBox";
            this.zoomCheckBox.Tag = "FIND DIALOG ZOOM ";
            this.zoomCheckBox.UseVisualStyleBackColor = true;
            this.zoomCheckBox.CheckedChanged += new System.EventHandler(this.ZoomCheckBoxClick);
            // 
            // zoomTrackBar
            // 
            resources.ApplyResources(this.zoomTrackBar, "zoomTrackBar");
            this.zoomTrackBar.LargeChange = 8;
            this.zoomTrackBar.Name = "zoomTrackBar";
            this.zoomTrackBar.SmallChange = 1;
            this.zoomTrackBar.Tag = "FIND DIALOG ZOOMLEVEL ";
            this.zoomTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.zoomTrackBar.ValueChanged += new System.EventHandler(this.TrackBarScroll);
            // 
            // findRegexButton
            // 
            resources.ApplyResources(this.findRegexButton, "findRegexButton");
            this.findRegexButton.Name = "findRegexButton";
            this.findRegexButton.UseVisualStyleBackColor = true;
            this.findRegexButton.Click += new System.EventHandler(this.FindRegexButtonClick);
            // 
            // replaceLabel
            // 
            resources.ApplyResources(this.replaceLabel, "replaceLabel");
            this.replaceLabel.Name = "replaceLabel";
            // 
            // findLabel
            // 
            resources.ApplyResources(this.findLabel, "findLabel");
            this.findLabel.Name = "findLabel";
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.findLabel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.findTableLayoutPanel, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.replaceLabel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.replaceTableLayoutPanel, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.findOptionsGroupPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.navOptionsGroupPanel, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.btnTableLayoutPanel, 0, 4);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // findTableLayoutPanel
            // 
            resources.ApplyResources(this.findTableLayoutPanel, "findTableLayoutPanel");
            this.findTableLayoutPanel.Controls.Add(this.findComboBox, 0, 0);
            this.findTableLayoutPanel.Controls.Add(this.findRegexButton, 1, 0);
            this.findTableLayoutPanel.MinimumSize = new System.Drawing.Size(240, 24);
            this.findTableLayoutPanel.Name = "findTableLayoutPanel";
            // 
            // replaceTableLayoutPanel
            // 
            resources.ApplyResources(this.replaceTableLayoutPanel, "replaceTableLayoutPanel");
            this.replaceTableLayoutPanel.Controls.Add(this.replaceComboBox, 0, 0);
            this.replaceTableLayoutPanel.MinimumSize = new System.Drawing.Size(240, 24);
            this.replaceTableLayoutPanel.Name = "replaceTableLayoutPanel";
            // 
            // replaceButton
            // 
            resources.ApplyResources(this.replaceButton, "replaceButton");
            this.replaceButton.MinimumSize = new System.Drawing.Size(74, 24);
            this.replaceButton.Name = "replaceButton";
            this.replaceButton.Tag = "CHANGE TEXT CHANGE";
            this.replaceButton.UseVisualStyleBackColor = true;
            this.replaceButton.Click += new System.EventHandler(this.CommandControlAction);
            // 
            // findButton
            // 
            resources.ApplyResources(this.findButton, "findButton");
            this.findButton.MinimumSize = new System.Drawing.Size(74, 24);
            this.findButton.Name = "findButton";
            this.findButton.Tag = "CHANGE TEXT FIND";
            this.findButton.UseVisualStyleBackColor = true;
            this.findButton.Click += new System.EventHandler(this.CommandControlAction);
            // 
            // pickButton
            // 
            resources.ApplyResources(this.pickButton, "pickButton");
            this.pickButton.MinimumSize = new System.Drawing.Size(74, 24);
            this.pickButton.Name = "pickButton";
            this.pickButton.Tag = "CHANGE TEXT SINGLE";
            this.pickButton.UseVisualStyleBackColor = true;
            this.pickButton.Click += new System.EventHandler(this.CommandControlAction);
            // 
            // changeAllButton
            // 
            resources.ApplyResources(this.changeAllButton, "changeAllButton");
            this.changeAllButton.MinimumSize = new System.Drawing.Size(74, 24);
            this.changeAllButton.Name = "changeAllButton";
            this.changeAllButton.Tag = "CHANGE TEXT ALLFILTERED";
            this.changeAllButton.UseVisualStyleBackColor = true;
            this.changeAllButton.Click += new System.EventHandler(this.CommandControlAction);
            // 
            // btnTableLayoutPanel
            // 
            resources.ApplyResources(this.btnTableLayoutPanel, "btnTableLayoutPanel");
            this.mainTableLayoutPanel.SetColumnSpan(this.btnTableLayoutPanel, 2);
            this.btnTableLayoutPanel.Controls.Add(this.changeAllButton, 2, 0);
            this.btnTableLayoutPanel.Controls.Add(this.pickButton, 3, 0);
            this.btnTableLayoutPanel.Controls.Add(this.replaceButton, 1, 0);
            this.btnTableLayoutPanel.Controls.Add(this.findButton, 0, 0);
            this.btnTableLayoutPanel.Name = "btnTableLayoutPanel";
            // 
            // Findreplacetextui
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "Findreplacetextui";
            this.AcceptButton = this.findButton;
            this.findOptionsGroupPanel.ResumeLayout(false);
            this.findOptionsGroupPanel.PerformLayout();
            this.findOptionsTableLayoutPanel.ResumeLayout(false);
            this.findOptionsTableLayoutPanel.PerformLayout();
            this.navOptionsGroupPanel.ResumeLayout(false);
            this.navOptionsGroupPanel.PerformLayout();
            this.navTableLayoutPanel.ResumeLayout(false);
            this.navTableLayoutPanel.PerformLayout();
            this.zoomFlowLayoutPanel.ResumeLayout(false);
            this.zoomFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBar)).EndInit();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.findTableLayoutPanel.ResumeLayout(false);
            this.replaceTableLayoutPanel.ResumeLayout(false);
            this.btnTableLayoutPanel.ResumeLayout(false);
            this.btnTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private functions

        
        // Safely clean up managed code objects
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finally block makes sure base disposal runs even if disposing the component
            // container throws.
            if (disposing)
            {
                try
                {
                    if (components != null) components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// Returns false and leaves strOut unchanged when the sender is not a TextBox. Otherwise it
        /// sets strOut to the box text and journals the Tag followed by that text, for example
        /// "FIND DIALOG SEARCHSTRING abc".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool JournalKeyInAndGetStringFromComboBox(ref string strOut, object sender)
        { 
            TextBox box = sender as TextBox;
            if (null == box)
            {
                return false;
            }
            sbyte* psKeyin;
            string boxText = box.Text;
            strOut = boxText;
            // The key-in is copied into an unmanaged ANSI buffer, which is freed as soon as the
            // journal call returns.
            IntPtr keyinBuffer = Marshal.StringToHGlobalAnsi((box.Tag as string) + boxText);
            psKeyin = (sbyte*)keyinBuffer.ToPointer();
            Module1.mdlSystem_journalKeyin(psKeyin);
            IntPtr bufferToFree = new IntPtr(psKeyin);
            Marshal.FreeHGlobal(bufferToFree);
            return true;
        }

        /// <summary>
        /// Builds one regex helper menu entry. The Tag holds the token that RegexItemClick appends
        /// to the find box.
        /// </summary>
        private ToolStripMenuItem GetRegexMenuItem(string name, string regexVal)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(name);
            item.Tag = regexVal;
            item.Click += new EventHandler(RegexItemClick);
            return item;
        }

        // add entry if enter has been pressed or on loss of focus and create journal
        private void TextBoxValidated(object sender, EventArgs ev)
        {
            // Runs on LostFocus for both text boxes. An empty entry is stored as well, but
            // SerializeData skips empty keys when writing the history.
            string enteredText = string.Empty;
            if (JournalKeyInAndGetStringFromComboBox(ref enteredText, sender))
            {
                Dictionary<string, DateTime> newData;
                TextBox box = sender as TextBox;
                if (null != box)
                {
                    if (findComboBox == box)
                    {
                        newData = m_FindData;
                    }
                    else
                    {
                        newData = m_ReplaceData;
                    }

                    // Only a string not seen before goes to the autocomplete list. A repeated
                    // string just has its timestamp refreshed, which moves it up in the
                    // newest-first history.
                    if (!newData.ContainsKey(enteredText))
                    {
                        box.AutoCompleteCustomSource.Add(enteredText);
                    }
                    DateTime now = DateTime.Now;
                    newData[enteredText] = now;
                }
            }
        }
 
        /// <summary>
        /// Used by the find, replace, pick and change-all buttons. Each Tag is a complete key-in
        /// such as "CHANGE TEXT FIND", sent unchanged.
        /// </summary>
        private void CommandControlAction(object sender, EventArgs ev)
        {
            Control control = sender as Control;
            if (null != control)
            {
                string keyIn = control.Tag as string;
                SendKeyin(keyIn);
            }
        }

        // Keyin associated with checkbox and Exec()
        private void CheckBoxClick(object sender, EventArgs ev)
        {
            CheckBox checkBox = sender as CheckBox;
            if (null != checkBox)
            {
                // The bool formats as True or False, so a checked match-case box sends "FIND
                // DIALOG MATCHCASE True". The trailing space in each Tag separates the word from
                // the value.
                string keyIn = (checkBox.Tag as string) + checkBox.Checked;
                SendKeyin(keyIn);
            }
        }

        /// <summary>
        /// The regex helper button is usable only while regular expressions are on. The key-in is
        /// then sent as for any other check box.
        /// </summary>
        private void RegexCheckBoxClick(object sender, EventArgs ev)
        {
            CheckBox checkBox = sender as CheckBox;
            if (null != checkBox)
            {
                bool visible = checkBox.Checked;
                findRegexButton.Enabled = visible;
                CheckBoxClick(sender, ev);
            }
        }
 
        /// <summary>
        /// The fence mode combo is enabled only if the box is checked and a fence currently exists.
        /// The key-in is sent either way.
        /// </summary>
        private unsafe void FenceCheckBoxClick(object sender, EventArgs ev)
        {
            CheckBox checkBox = sender as CheckBox;
            if (null != checkBox)
            {
                int canEnable;
                if (checkBox.Checked && Module1.HasActiveFence(Module1.GetActiveFenceManager()))
                {
                    canEnable = 1;
                }
                else
                {
                    canEnable = 0;
                }
                fenceComboBox.Enabled = canEnable != 0;
                CheckBoxClick(sender, ev);
            }
        } 
    
        /// <summary>
        /// The zoom track bar is enabled only while zoom is checked.
        /// </summary>
        private void ZoomCheckBoxClick(object sender, EventArgs ev)
        {
            CheckBox checkBox = sender as CheckBox;
            if (null != checkBox)
            {
                bool visible = checkBox.Checked;
                zoomTrackBar.Enabled = visible;
                CheckBoxClick(sender, ev);
            }
        }
  
        private void TrackBarScroll(object sender, EventArgs ev)
        {
            TrackBar tracker = sender as TrackBar;
            if (null != tracker)
            {
                // ValueChanged fires for every step, so moving from 15 to 16 sends "FIND DIALOG
                // ZOOMLEVEL 16".
                string keyIn = (tracker.Tag as string) + tracker.Value;
                SendKeyin(keyIn);
            }
        }                        
   
        /// <summary>
        /// Sends a key-in to the host through an unmanaged ANSI copy of the string, which is freed
        /// once the call returns.
        /// </summary>
        private unsafe void SendKeyin(string keyIn)
        {
            sbyte* psKeyin;
            IntPtr keyinBuffer = Marshal.StringToHGlobalAnsi(keyIn);
            psKeyin = (sbyte*)keyinBuffer.ToPointer();
            Module1.mdlInput_sendKeyinExtended(psKeyin, 1, 0, 0, 403, 0, 1);
            IntPtr bufferToFree = new IntPtr(psKeyin);
            Marshal.FreeHGlobal(bufferToFree);
        }

        /// <summary>
        /// Builds a fresh context menu on each click, with localized labels from the resources, and
        /// shows it 5 pixels to the right of the button's edge.
        /// </summary>
        private void FindRegexButtonClick(object sender, EventArgs ev)
        {
            Button button = sender as Button;
            if (null != button)
            {
                ComponentResourceManager rm = new ComponentResourceManager(typeof(Findreplacetextui));
                ContextMenuStrip regexMenu = new ContextMenuStrip();
                
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexSingleChar"), "."));
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexZeroOrMore"), "*"));
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexOneOrMore"), "+")); 
                regexMenu.Items.Add(new ToolStripSeparator());
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexBeginningOfLine"), "^"));
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexEndOfLine"), "$"));
                regexMenu.Items.Add(new ToolStripSeparator()); 
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexCharacterInSet"), "[]"));
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexCharacterRange"), "-"));
                regexMenu.Items.Add(new ToolStripSeparator());
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexAlphabeticChar"), ":a"));
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexDigit"), ":d"));
                regexMenu.Items.Add(GetRegexMenuItem(rm.GetString("RegexAlphaNumeric"), ":n"));
 
                // The menu opens just past the right edge of the button. For example, an 80-pixel
                // button gives a point of (85, 0).
                Point visiblePoint = new Point(button.Width + 5, 0);
                regexMenu.Show(button, visiblePoint);
            }
        }
        
        private void RegexItemClick(object sender, EventArgs ev)
        {
            ToolStripMenuItem Item = sender as ToolStripMenuItem;
            if (null != Item)
            {
                // The token goes at the end of the current find text, and focus returns to the box
                // so typing can continue.
                findComboBox.AppendText(Item.Tag as string);
                findComboBox.Focus();
            }
        }
        
        private void fenceComboBoxSelectedIndexChanged(object sender, EventArgs ev)
        {
            // Skipped while UpdateFenceState is syncing the combo from the host.
            if (m_modifyFenceState)
            {
                ComboBox combo = sender as ComboBox;
                if (null != combo)
                {
                    int index = combo.SelectedIndex;
                    // Bit 1 of the index sets the lock at 513 and bit 0 sets the lock at 511. For
                    // example, index 2 turns 513 on and 511 off. This is the same encoding
                    // UpdateFenceState uses in reverse.
                    switch (index)
                    {
                    case 0:
                        Module1.mdlParams_setLock(0, 513);
                        Module1.mdlParams_setLock(0, 511);
                        break;
                    case 1:
                        Module1.mdlParams_setLock(0, 513);
                        Module1.mdlParams_setLock(1, 511);
                        break;
                    case 2:
                        Module1.mdlParams_setLock(1, 513);
                        Module1.mdlParams_setLock(0, 511);
                        break;
                    case 3:
                        Module1.mdlParams_setLock(1, 513);
                        Module1.mdlParams_setLock(1, 511);
                        break;
                    default:
                        break;
                    }
                    // Whichever index is chosen, including one outside 0 to 3, the lock at 512 is
                    // cleared.
                    Module1.mdlParams_setLock(0, 512);
                }
            }
        }
        #endregion

        #region IFindreplaceui methods

        // Refresh checkbox representing current value
        private void UpdateCheckBoxState(CheckBox chkBox, [MarshalAs(UnmanagedType.U1)] bool state)
        {
            // Assigning only on a real change avoids raising CheckedChanged, which would send a
            // key-in straight back to the host.
            if (chkBox.Checked != state)
            {
                chkBox.Checked = state;
            }
        }

        // Builds the XML autocomplete history of find and replace strings
        public string GetNewAutoCompleteData()
        {
            // Writes a standalone document whose AutoCompleteHistory root carries Version 2. It
            // holds a Find element and a Replace element, each filled by SerializeData.
            XmlWriter writer;
            StringBuilder builder1 = new StringBuilder();
            writer = XmlWriter.Create(builder1);
            writer.WriteStartDocument(true);
            writer.WriteDocType("AutoCompleteHistory", null, null, null);
            writer.WriteStartElement("AutoCompleteHistory");
            int version = 2;
            writer.WriteAttributeString("Version", version.ToString());
            writer.WriteStartElement("Find");
            writer.WriteAttributeString("ID", "Find");
            SerializeData(writer, m_FindData);
            writer.WriteEndElement();
            writer.WriteStartElement("Replace");
            writer.WriteAttributeString("ID", "Replace");
            SerializeData(writer, m_ReplaceData);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
            return builder1.ToString();
        }

        // for change text command
        public void SetReplaceButtonState([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            replaceButton.Enabled = enable;
        }
        
        // Updates UI state of fence (changes if found within fence)
        public unsafe void UpdateFenceState([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            // When the fence is unavailable, the fence check box takes its value from the byte at
            // offset 0x4f of the shared state. A change in value raises CheckedChanged, which
            // sends the fence key-in.
            fenceCheckBox.Enabled = enable;
            Bentley.Ustn.IFenceManager* pManager;
            if (!enable)
            {
                FindReplaceMgr* state = FindReplaceTextApp.Application.State;
                fenceCheckBox.Checked = *((byte*)state + 0x4f) != 0;
            }
            fenceComboBox.Enabled = enable && fenceCheckBox.Checked;
            pManager = Module1.GetActiveFenceManager();
            // The combo index is 2 times the primary lock plus the secondary lock. A set clip lock
            // forces the secondary part to 0, so void and overlap locks with clip on give index 2.
            bool primaryLock = Module1.GetFenceVoidLock(pManager);
            bool secondaryLock = Module1.GetFenceOverlapLock(pManager);
            if (Module1.GetFenceClipLock(pManager))
            {
                secondaryLock = false;
            }
            // The index assignments below would otherwise trigger
            // fenceComboBoxSelectedIndexChanged and write the locks straight back.
            m_modifyFenceState = false;
            if (primaryLock)
            {
                if (secondaryLock)
                {
                    fenceComboBox.SelectedIndex = 3;
                }
                else
                {
                    fenceComboBox.SelectedIndex = 2;
                }
            }
            else if (secondaryLock)
            {
                fenceComboBox.SelectedIndex = 1;
            }
            else
            {
                fenceComboBox.SelectedIndex = 0;
            }
            m_modifyFenceState = true;
        }

        /// <summary>
        /// Adds a host-supplied string to the replace history in the same way a typed one is added
        /// on LostFocus, but nothing is journaled.
        /// </summary>
        public void SetReplaceText(string str)
        {
            replaceComboBox.Text = str;
            if (!m_ReplaceData.ContainsKey(str))
            {
                replaceStringSource.Add(str);
            }
            DateTime now = DateTime.Now;
            m_ReplaceData[str] = now;
            replaceComboBox.Text = str;
        }

        /// <summary>
        /// Reports false only when the group panel is collapsed into its title bar.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFindOptionsVisible()
        {
            bool flag;
            if (GroupDisplayState.InTitleBar == findOptionsGroupPanel.DisplayState)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsViewOptionsVisible()
        {
            bool flag;
            if (GroupDisplayState.InTitleBar == navOptionsGroupPanel.DisplayState)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }
        
        // disables or enables change only features
        public void UpdateReadOnlyState([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            // A true argument hides and disables every replace-related control and sets the
            // read-only title. False restores them and sets the read-write title.
            string title;
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Findreplacetextui));
            replaceLabel.Enabled = !enable;
            replaceLabel.Visible = !enable;
            replaceTableLayoutPanel.Enabled = !enable;
            replaceTableLayoutPanel.Visible = !enable;
            pickButton.Enabled = !enable;
            pickButton.Visible = !enable;
            changeAllButton.Enabled = !enable;
            changeAllButton.Visible = !enable;
            replaceButton.Enabled = !enable;
            replaceButton.Visible = !enable;
            if (enable)
            {
                title = manager.GetString("ReadOnlyTitle");
            }
            else
            {
                title = manager.GetString("ReadWriteTitle");
            }
            this.Text = title;
        }

        // Updates main dialog state of regex
        public unsafe void UpdateRegularExpression()
        {
            // Each Update method below does nothing when the shared state pointer is null.
            // Otherwise it reads a one-byte flag at a fixed offset, and any nonzero byte counts as
            // true.
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                UpdateCheckBoxState(regexCheckBox, *((byte*)ptr + 16) != 0);
                // Kept in step with the regex box directly, because UpdateCheckBoxState raises no
                // event when the box already has the right value.
                findRegexButton.Enabled = *((byte*)ptr + 16) != 0;
            }
        }

        // Updates main dialog state of match case
        public unsafe void UpdateMatchCase()
        {
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                UpdateCheckBoxState(matchCaseCheckBox, *((byte*)ptr + 17) != 0);
            }
        }
        
        // Updates main dialog state of search for whole words
        public unsafe void UpdateSearchWholeWords()
        {
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                UpdateCheckBoxState(wholeWordsCheckBox, *((byte*)ptr + 18) != 0);
            }
        }
        
        // Updates main dialog state of search in cell sub graphics 
        public unsafe void UpdateInCells()
        {
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                UpdateCheckBoxState(inCellsCheckBox, *((byte*)ptr + 19) != 0);
            }
        }                
            
        // Updates main dialog state of rotate view
        public unsafe void UpdateRotateView()
        {
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                UpdateCheckBoxState(rotateCheckBox, *((byte*)ptr + 0x4c) != 0);
            }
        }
        
        // Updates main dialog state of animate view
        public unsafe void UpdateAnimateView()
        {
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                UpdateCheckBoxState(animateCheckBox, *((byte*)ptr + 0x4d) != 0);
            }
        }

        // Updates main dialog state of zoom view
        public unsafe void UpdateZoomToView()
        {
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                UpdateCheckBoxState(zoomCheckBox, *((byte*)ptr + 0x4e) != 0);
            }
        }

         // updates zoom factor on main dialog
        public unsafe void UpdateZoomFactor()
        {
            FindReplaceMgr* ptr = FindReplaceTextApp.Application.State;
            if (null != ptr)
            {
                // Reads a double at offset 80 and truncates it, so 16.7 becomes 16. Only values
                // from 3 to 127 are applied, and an unchanged value is skipped so ValueChanged
                // does not resend the key-in.
                int factor = (int)(*(double*)((byte*)ptr + 80));
                if ((factor != zoomTrackBar.Value) && factor >= 3 && factor <= 127)
                {
                    zoomTrackBar.Value = factor;
                }
            }
        }

        #endregion

        #region private data

        /// <summary>
        /// Copies the pairs and sorts them newest first with this class's Compare. Each non-empty
        /// key is then written as an entry holding CDATA TimeStamp and Value elements. The
        /// timestamp uses DateTime.ToString with the current culture.
        /// </summary>
        private void SerializeData(XmlWriter writer, Dictionary<string, DateTime> dict)
        {
            KeyValuePair<string, DateTime>[] array = new KeyValuePair<string, DateTime>[dict.Count];
            ((ICollection<KeyValuePair<string, DateTime>>)dict).CopyTo(array, 0);
            Array.Sort(array, this);
            int written = 0;
            int index = 0;
            if (0 < array.Length)
            {
                do
                {
                    string key;
                    KeyValuePair<string, DateTime> pair = array[index];
                    // The check runs before each write, so at most 1001 entries are written. Empty
                    // keys are skipped and do not count toward that limit.
                    if (written > 1000)
                    {
                        break;
                    }
                    key = pair.Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        writer.WriteStartElement("entry");
                        writer.WriteStartElement("TimeStamp");
                        DateTime time = pair.Value;
                        writer.WriteCData(time.ToString());
                        writer.WriteEndElement();
                        writer.WriteStartElement("Value");
                        writer.WriteCData(key);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        written += 1;
                    }
                    index += 1;
                }
                while (index < array.Length);
            }
        }

        #endregion
    }    
}
