namespace Bentley.Rules.UI
{
    partial class RuleEditorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleEditorControl));
            this.m_ruleEditorSplitter = new System.Windows.Forms.SplitContainer();
            this.m_ruleSetAndRulesTable = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_ruleSetComboBox = new System.Windows.Forms.ComboBox();
            this.m_ruleSetComboBoxLabel = new System.Windows.Forms.Label();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.m_rulesToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.m_ruleListView = new Bentley.Rules.UI.NoCheckOnDoubleClickListView();
            this.m_ruleListViewHeader = new System.Windows.Forms.ColumnHeader();
            this.m_ruleListViewToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_newRuleSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.m_newFromTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newEmptyRuleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_newFromTemplateButton = new System.Windows.Forms.ToolStripButton();
            this.m_newRuleButton = new System.Windows.Forms.ToolStripButton();
            this.m_duplicateRuleSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.m_copyToRuleSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_duplicateRuleButton = new System.Windows.Forms.ToolStripButton();
            this.m_editRuleButton = new System.Windows.Forms.ToolStripButton();
            this.m_deleteRuleButton = new System.Windows.Forms.ToolStripButton();
            this.m_moveRuleDownButton = new System.Windows.Forms.ToolStripButton();
            this.m_moveRuleUpButton = new System.Windows.Forms.ToolStripButton();
            this.m_ruleViewReplaceControl1 = new Bentley.Rules.UI.RuleViewReplaceControl();
            this.m_ruleEditorSplitter.Panel1.SuspendLayout();
            this.m_ruleEditorSplitter.Panel2.SuspendLayout();
            this.m_ruleEditorSplitter.SuspendLayout();
            this.m_ruleSetAndRulesTable.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.m_rulesToolStripContainer.ContentPanel.SuspendLayout();
            this.m_rulesToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.m_rulesToolStripContainer.SuspendLayout();
            this.m_ruleListViewToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ruleEditorSplitter
            // 
            resources.ApplyResources(this.m_ruleEditorSplitter, "m_ruleEditorSplitter");
            this.m_ruleEditorSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_ruleEditorSplitter.Name = "m_ruleEditorSplitter";
            // 
            // m_ruleEditorSplitter.Panel1
            // 
            this.m_ruleEditorSplitter.Panel1.Controls.Add(this.m_ruleSetAndRulesTable);
            // 
            // m_ruleEditorSplitter.Panel2
            // 
            this.m_ruleEditorSplitter.Panel2.Controls.Add(this.m_ruleViewReplaceControl1);
            // 
            // m_ruleSetAndRulesTable
            // 
            resources.ApplyResources(this.m_ruleSetAndRulesTable, "m_ruleSetAndRulesTable");
            this.m_ruleSetAndRulesTable.Controls.Add(this.panel1, 0, 0);
            this.m_ruleSetAndRulesTable.Controls.Add(this.m_rulesToolStripContainer, 0, 1);
            this.m_ruleSetAndRulesTable.Name = "m_ruleSetAndRulesTable";
            this.m_ruleSetAndRulesTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_ruleSetAndRulesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.m_ruleSetAndRulesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_ruleSetComboBox);
            this.panel1.Controls.Add(this.m_ruleSetComboBoxLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_ruleSetComboBox
            // 
            this.m_ruleSetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ruleSetComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_ruleSetComboBox, "m_ruleSetComboBox");
            this.m_ruleSetComboBox.Name = "m_ruleSetComboBox";
            this.m_ruleSetComboBox.SelectionChangeCommitted += new System.EventHandler(this.m_ruleSetComboBox_SelectionChangeCommitted);
            // 
            // m_ruleSetComboBoxLabel
            // 
            resources.ApplyResources(this.m_ruleSetComboBoxLabel, "m_ruleSetComboBoxLabel");
            this.m_ruleSetComboBoxLabel.Name = "m_ruleSetComboBoxLabel";
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.RightToolStripPanel
            // 
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            // 
            // m_rulesToolStripContainer
            // 
            // 
            // m_rulesToolStripContainer.BottomToolStripPanel
            // 
            this.m_rulesToolStripContainer.BottomToolStripPanelVisible = false;
            // 
            // m_rulesToolStripContainer.ContentPanel
            // 
            this.m_rulesToolStripContainer.ContentPanel.Controls.Add(this.m_ruleListView);
            resources.ApplyResources(this.m_rulesToolStripContainer.ContentPanel, "m_rulesToolStripContainer.ContentPanel");
            resources.ApplyResources(this.m_rulesToolStripContainer, "m_rulesToolStripContainer");
            // 
            // m_rulesToolStripContainer.LeftToolStripPanel
            // 
            this.m_rulesToolStripContainer.LeftToolStripPanelVisible = false;
            this.m_rulesToolStripContainer.Name = "m_rulesToolStripContainer";
            // 
            // m_rulesToolStripContainer.RightToolStripPanel
            // 
            this.m_rulesToolStripContainer.RightToolStripPanelVisible = false;
            // 
            // m_rulesToolStripContainer.TopToolStripPanel
            // 
            this.m_rulesToolStripContainer.TopToolStripPanel.Controls.Add(this.m_ruleListViewToolStrip);
            // 
            // m_ruleListView
            // 
            this.m_ruleListView.CheckBoxes = true;
            this.m_ruleListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ruleListViewHeader});
            resources.ApplyResources(this.m_ruleListView, "m_ruleListView");
            this.m_ruleListView.FullRowSelect = true;
            this.m_ruleListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_ruleListView.HideSelection = false;
            this.m_ruleListView.LabelEdit = true;
            this.m_ruleListView.MultiSelect = false;
            this.m_ruleListView.Name = "m_ruleListView";
            this.m_ruleListView.ShowItemToolTips = true;
            this.m_ruleListView.UseCompatibleStateImageBehavior = false;
            this.m_ruleListView.View = System.Windows.Forms.View.Details;
            this.m_ruleListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_ruleListView_AfterLabelEdit);
            this.m_ruleListView.SelectedIndexChanged += new System.EventHandler(this.m_ruleListView_SelectedIndexChanged);
            this.m_ruleListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_ruleListView_ItemCheck);
            this.m_ruleListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_ruleListView_MouseDoubleClick);
            this.m_ruleListView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_ruleListView_BeforeLabelEdit);
            this.m_ruleListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_ruleListView_KeyDown);
            // 
            // m_ruleListViewHeader
            // 
            resources.ApplyResources(this.m_ruleListViewHeader, "m_ruleListViewHeader");
            // 
            // m_ruleListViewToolStrip
            // 
            resources.ApplyResources(this.m_ruleListViewToolStrip, "m_ruleListViewToolStrip");
            this.m_ruleListViewToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_ruleListViewToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_newRuleSplitButton,
            this.m_newFromTemplateButton,
            this.m_newRuleButton,
            this.m_duplicateRuleSplitButton,
            this.m_duplicateRuleButton,
            this.m_editRuleButton,
            this.m_deleteRuleButton,
            this.m_moveRuleDownButton,
            this.m_moveRuleUpButton});
            this.m_ruleListViewToolStrip.Name = "m_ruleListViewToolStrip";
            this.m_ruleListViewToolStrip.Stretch = true;
            // 
            // m_newRuleSplitButton
            // 
            this.m_newRuleSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_newFromTemplateToolStripMenuItem,
            this.newEmptyRuleToolStripMenuItem});
            resources.ApplyResources(this.m_newRuleSplitButton, "m_newRuleSplitButton");
            this.m_newRuleSplitButton.Name = "m_newRuleSplitButton";
            this.m_newRuleSplitButton.ButtonClick += new System.EventHandler(this.m_newFromTemplateButton_Click);
            // 
            // m_newFromTemplateToolStripMenuItem
            // 
            this.m_newFromTemplateToolStripMenuItem.AutoToolTip = true;
            resources.ApplyResources(this.m_newFromTemplateToolStripMenuItem, "m_newFromTemplateToolStripMenuItem");
            this.m_newFromTemplateToolStripMenuItem.Name = "m_newFromTemplateToolStripMenuItem";
            this.m_newFromTemplateToolStripMenuItem.Click += new System.EventHandler(this.m_newFromTemplateButton_Click);
            // 
            // newEmptyRuleToolStripMenuItem
            // 
            resources.ApplyResources(this.newEmptyRuleToolStripMenuItem, "newEmptyRuleToolStripMenuItem");
            this.newEmptyRuleToolStripMenuItem.Name = "newEmptyRuleToolStripMenuItem";
            this.newEmptyRuleToolStripMenuItem.Click += new System.EventHandler(this.m_newRuleButton_ButtonClick);
            // 
            // m_newFromTemplateButton
            // 
            resources.ApplyResources(this.m_newFromTemplateButton, "m_newFromTemplateButton");
            this.m_newFromTemplateButton.Name = "m_newFromTemplateButton";
            this.m_newFromTemplateButton.Click += new System.EventHandler(this.m_newFromTemplateButton_Click);
            // 
            // m_newRuleButton
            // 
            resources.ApplyResources(this.m_newRuleButton, "m_newRuleButton");
            this.m_newRuleButton.Name = "m_newRuleButton";
            this.m_newRuleButton.Click += new System.EventHandler(this.m_newRuleButton_ButtonClick);
            // 
            // m_duplicateRuleSplitButton
            // 
            this.m_duplicateRuleSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_copyToRuleSetToolStripMenuItem});
            resources.ApplyResources(this.m_duplicateRuleSplitButton, "m_duplicateRuleSplitButton");
            this.m_duplicateRuleSplitButton.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.m_duplicateRuleSplitButton.Name = "m_duplicateRuleSplitButton";
            this.m_duplicateRuleSplitButton.ButtonClick += new System.EventHandler(this.m_duplicateRuleButton_ButtonClick);
            this.m_duplicateRuleSplitButton.DropDownOpening += new System.EventHandler(this.m_copyToRuleSetToolStripMenu_DropDownOpening);
            // 
            // m_copyToRuleSetToolStripMenuItem
            // 
            this.m_copyToRuleSetToolStripMenuItem.AutoToolTip = true;
            resources.ApplyResources(this.m_copyToRuleSetToolStripMenuItem, "m_copyToRuleSetToolStripMenuItem");
            this.m_copyToRuleSetToolStripMenuItem.Name = "m_copyToRuleSetToolStripMenuItem";
            this.m_copyToRuleSetToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.m_copyToRuleSetToolStripMenuItem_DropDownItemClicked);
            // 
            // m_duplicateRuleButton
            // 
            resources.ApplyResources(this.m_duplicateRuleButton, "m_duplicateRuleButton");
            this.m_duplicateRuleButton.Name = "m_duplicateRuleButton";
            this.m_duplicateRuleButton.Click += new System.EventHandler(this.m_duplicateRuleButton_ButtonClick);
            // 
            // m_editRuleButton
            // 
            resources.ApplyResources(this.m_editRuleButton, "m_editRuleButton");
            this.m_editRuleButton.Name = "m_editRuleButton";
            this.m_editRuleButton.Click += new System.EventHandler(this.m_editRuleButton_Click);
            // 
            // m_deleteRuleButton
            // 
            resources.ApplyResources(this.m_deleteRuleButton, "m_deleteRuleButton");
            this.m_deleteRuleButton.Name = "m_deleteRuleButton";
            this.m_deleteRuleButton.Click += new System.EventHandler(this.m_deleteRuleButton_Click);
            // 
            // m_moveRuleDownButton
            // 
            this.m_moveRuleDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.m_moveRuleDownButton, "m_moveRuleDownButton");
            this.m_moveRuleDownButton.Name = "m_moveRuleDownButton";
            this.m_moveRuleDownButton.Click += new System.EventHandler(this.m_moveRuleDownButton_Click);
            // 
            // m_moveRuleUpButton
            // 
            this.m_moveRuleUpButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.m_moveRuleUpButton, "m_moveRuleUpButton");
            this.m_moveRuleUpButton.Name = "m_moveRuleUpButton";
            this.m_moveRuleUpButton.Click += new System.EventHandler(this.m_moveRuleUpButton_Click);
            // 
            // m_ruleViewReplaceControl1
            // 
            resources.ApplyResources(this.m_ruleViewReplaceControl1, "m_ruleViewReplaceControl1");
            this.m_ruleViewReplaceControl1.ForceReadOnly = false;
            this.m_ruleViewReplaceControl1.MinimumSize = new System.Drawing.Size(300, 75);
            this.m_ruleViewReplaceControl1.Name = "m_ruleViewReplaceControl1";
            // 
            // RuleEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ruleEditorSplitter);
            this.Controls.Add(this.toolStripContainer1);
            this.MinimumSize = new System.Drawing.Size(300, 400);
            this.Name = "RuleEditorControl";
            this.Load += new System.EventHandler(this.Form_Load);
            this.m_ruleEditorSplitter.Panel1.ResumeLayout(false);
            this.m_ruleEditorSplitter.Panel2.ResumeLayout(false);
            this.m_ruleEditorSplitter.Panel2.PerformLayout();
            this.m_ruleEditorSplitter.ResumeLayout(false);
            this.m_ruleSetAndRulesTable.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.m_rulesToolStripContainer.ContentPanel.ResumeLayout(false);
            this.m_rulesToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.m_rulesToolStripContainer.TopToolStripPanel.PerformLayout();
            this.m_rulesToolStripContainer.ResumeLayout(false);
            this.m_rulesToolStripContainer.PerformLayout();
            this.m_ruleListViewToolStrip.ResumeLayout(false);
            this.m_ruleListViewToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer m_ruleEditorSplitter;
        private System.Windows.Forms.TableLayoutPanel m_ruleSetAndRulesTable;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_ruleSetComboBoxLabel;
        private System.Windows.Forms.ComboBox m_ruleSetComboBox;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripContainer m_rulesToolStripContainer;
        private System.Windows.Forms.ToolStrip m_ruleListViewToolStrip;
        private System.Windows.Forms.ToolStripButton m_newFromTemplateButton;
        private RuleViewReplaceControl m_ruleViewReplaceControl1;
        private System.Windows.Forms.ToolStripSplitButton m_newRuleSplitButton;
        private System.Windows.Forms.ToolStripMenuItem m_newFromTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton m_editRuleButton;
        private System.Windows.Forms.ToolStripSplitButton m_duplicateRuleSplitButton;
        private System.Windows.Forms.ToolStripMenuItem m_copyToRuleSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton m_deleteRuleButton;
        private System.Windows.Forms.ToolStripButton m_moveRuleDownButton;
        private System.Windows.Forms.ToolStripButton m_moveRuleUpButton;
        private System.Windows.Forms.ToolStripButton m_duplicateRuleButton;
        private NoCheckOnDoubleClickListView m_ruleListView;
        private System.Windows.Forms.ColumnHeader m_ruleListViewHeader;
        private System.Windows.Forms.ToolStripMenuItem newEmptyRuleToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton m_newRuleButton;
    }
}
