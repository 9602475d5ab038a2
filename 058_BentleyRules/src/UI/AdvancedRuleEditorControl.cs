/*
 * Hosts a WinForms editor for a single ECRule across three tabs: conditions and actions with a
 * validation pane, description and parameters, and options for execution flags, priority,
 * read-only state and context strings. Most editor state lives in m_editorConfiguration, which
 * holds the rule and the condition and action snippet lists. The constructor,
 * SetEditorConfiguration, the Rule setter and the AddConditionsAndActionsFrom methods change that
 * configuration and then call InitializeEditor, which parses the rule, fills every control and
 * ends with RefreshUI. RefreshUI pushes the rule only into the selected tab, and each tab switch
 * calls it again. Control event handlers write user edits straight back into the rule, and
 * validation results from the rule view are shown in the message box and passed on through
 * RuleValidationEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.Activities.Rules;

using Bentley.ECObjects.Instance;
using Bentley.Exceptions;
using Bentley.Rules.UI;

namespace Bentley.Rules.UI
    {
    /// <summary>
    /// Provides an advanced ECRule editor
    /// </summary>
    public class AdvancedRuleEditorControl : UserControl
        {
        /// <summary>
        /// Holds the rule being edited, the snippet lists and the display switches;
        /// InitializeEditor reads all of its settings, so any code that replaces or changes it must
        /// call InitializeEditor for the controls to follow.
        /// </summary>
        private AdvancedRuleEditorConfiguration m_editorConfiguration = new AdvancedRuleEditorConfiguration();
        /// <summary>
        /// Latest validation result from the rule view control, replaced on each
        /// RuleValidationEvent it raises; until then it is the empty instance created here.
        /// </summary>
        private ECRuleValidationInformation     m_ruleValidationInfo = new ECRuleValidationInformation();

        /// <summary>
        /// Set while this control pushes the rule into m_ruleDescriptionControl, so that the
        /// description control's TextChanged event does not push the rule back into the rule view.
        /// </summary>
        private bool                            m_settingRuleDescriptionControl = false;
        /// <summary>
        /// Set while this control pushes the rule into m_ruleViewEditControl, so that its
        /// RuleChangedEvent does not push the rule back into the description control; together the
        /// two flags stop the pair from updating each other in a loop.
        /// </summary>
        private bool                            m_settingRuleViewEditControl    = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl m_tabContainer;
        private System.Windows.Forms.TabPage m_conditionsTab;
        private System.Windows.Forms.Label m_ruleNameLabel;
        private System.Windows.Forms.TextBox m_ruleNameTextBox;
        private System.Windows.Forms.TabPage m_replacementsAndDescriptionTab;
        private System.Windows.Forms.TabPage m_optionsTab;
        private System.Windows.Forms.SplitContainer m_replacementAndDescriptionSplitContainer;
        private System.Windows.Forms.GroupBox m_ruleExecutionOptions;
        private System.Windows.Forms.CheckBox m_reexecuteRuleCheckBox;
        private System.Windows.Forms.Label m_priorityUpDownLabel;
        private System.Windows.Forms.NumericUpDown m_rulePriorityNumericUpDown;
        private System.Windows.Forms.CheckBox m_activeCheckBox;
        private System.Windows.Forms.GroupBox m_editingOptionsGroupBox;
        private System.Windows.Forms.CheckBox m_readOnlyCheckBox;
        private RuleDescriptionControl m_ruleDescriptionControl;
        private System.Windows.Forms.GroupBox m_contextGroupBox;
        private System.Windows.Forms.ToolStrip m_contextToolStrip;
        private System.Windows.Forms.ToolStripComboBox m_contextDropDownButton;
        private System.Windows.Forms.ToolStripButton m_contextDeleteTooStripButton;
        private System.Windows.Forms.ToolStripButton m_contextAddButton;
        private System.Windows.Forms.ListBox m_contextListBox;
        /// <summary>
        /// Sits in the same split panel as m_ruleParameterEditor; nothing outside
        /// InitializeComponent uses it.
        /// </summary>
        private Bentley.EC.Controls.ECGridControl m_parameterGrid;
        private RuleViewEditControl m_ruleViewEditControl;
        private System.Windows.Forms.SplitContainer m_ruleEditAndValidationSplitContainer;
        private System.Windows.Forms.RichTextBox m_validationMessageRichTextBox;
        private RuleParameterEditor m_ruleParameterEditor;

        /*---------------------------------------------------------------------------------**//**
        * Creates an editor with a blank rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public AdvancedRuleEditorControl()
            {
            // Leaves m_editorConfiguration at its defaults and does not call InitializeEditor, so
            // the controls stay as the designer set them until a rule or configuration is given.
            InitializeComponent();
            }

        /*---------------------------------------------------------------------------------**//**
        * Creates an editor with a starting rule and lists of snippets that can be added to the rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public AdvancedRuleEditorControl(ECRule startingRule, IEnumerable<IECNamedValueContainer> conditionStatements, IEnumerable<IECNamedValueContainer> actionStatements)
            {
            // Must run before anything else because InitializeEditor, called at the end, writes
            // into the controls created here.
            InitializeComponent();

            if (null == startingRule)
                throw ThrowingPolicy.Apply(new ArgumentNullException("startingRule"));

            if (null != startingRule)
                m_editorConfiguration.Rule = new ECRule(startingRule.ConstructRuleInstance());

            if (null != conditionStatements)
                {
                // A property cannot be passed by ref, so the configuration's list is taken into a
                // local that refers to the same list object.
                var list = m_editorConfiguration.ConditionSnippets;
                ConvertContainersAndAddToList(conditionStatements, ref list); 
                }

            if (null != actionStatements)
                {
                var list = m_editorConfiguration.ActionSnippets;
                ConvertContainersAndAddToList(actionStatements, ref list);
                }

            // Runs once after both snippet lists are filled, which is why the conversion adds
            // snippets without refreshing.
            InitializeEditor();
            }

        /*---------------------------------------------------------------------------------**//**
        * Converts a list of IECNamedValueContainers into SnippetStatements and adds them to the
        * list provided.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void ConvertContainersAndAddToList(IEnumerable<IECNamedValueContainer> containers, ref List<SnippetStatement> listToPopulate)
            {
            // Each container is wrapped in a new SnippetStatement and added with refreshUI set to
            // false; the caller refreshes once afterwards.
            SnippetStatement tempStatement;
            foreach (var container in containers)
                {
                tempStatement = new SnippetStatement(container);
                AddSnippetToList(tempStatement, ref listToPopulate, false);
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Sets the configuration settings which determine how the editor will act. The given
        * configuration will be deep copied in order to prevent changes to the passed in object
        * from changing the configuration state of the editor without a call to this method.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void SetEditorConfiguration(AdvancedRuleEditorConfiguration configuration)
            {
            if (null == configuration)
                throw ThrowingPolicy.Apply(new ArgumentNullException("configuration"));

            // Replaces the whole configuration, including the rule and both snippet lists, so
            // snippets added earlier through AddCondition or AddAction are dropped unless the new
            // configuration has them.
            m_editorConfiguration = new AdvancedRuleEditorConfiguration(configuration, true, true);
            InitializeEditor();
            }

        /*---------------------------------------------------------------------------------**//**
        * Initializes the controls with the information from the current editor configuration
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void InitializeEditor()
            {
            // With a rule present, its parts are parsed into the configuration's condition and
            // action lists and its allowed context strings, so they show up as snippets that can
            // be reused.
            if (null != m_editorConfiguration.Rule)
                {
                var conditionList  = m_editorConfiguration.ConditionSnippets;
                var actionList     = m_editorConfiguration.ActionSnippets;
                var contextStrings = m_editorConfiguration.AllowableContextStrings; 

                RuleEditorHelper.ParseRuleIntoComponents(   m_editorConfiguration.Rule, 
                                                            ref conditionList,
                                                            ref actionList,
                                                            ref actionList,
                                                            ref contextStrings);
                }
            else
                m_editorConfiguration.Rule = new ECRule(LocalizedStrings.UntitledRule);


            // Setting the text raises TextChanged, whose handler writes the same name back into
            // the rule.
            m_ruleNameTextBox.Text = m_editorConfiguration.Rule.Name;
            m_ruleDescriptionControl.SetRule(m_editorConfiguration.Rule, true, false);
            m_ruleParameterEditor.SetRule(m_editorConfiguration.Rule);
            m_ruleParameterEditor.ShowParameterContextString = m_editorConfiguration.ShowParameterContextString ;

            // The sections, validator and options are given to the rule view before the snippets
            // are added, so the view already has its settings when the lists arrive.
            m_ruleViewEditControl.RuleSectionsToShow = m_editorConfiguration.RuleSectionsToShow;
            m_ruleViewEditControl.RuleValidator      = m_editorConfiguration.RuleValidator;
            m_ruleViewEditControl.RuleOptions        = m_editorConfiguration.RuleOptions;
            m_ruleViewEditControl.AddConditionSnippets(m_editorConfiguration.ConditionSnippets);
            m_ruleViewEditControl.AddActionSnippets(m_editorConfiguration.ActionSnippets);

            //Always set the control to be visible/invisible regardless of whether or not we want it to
            //be visible because we have introduced the RuleOptions property.
            m_reexecuteRuleCheckBox.Visible = m_editorConfiguration.ShowAllowChainingCheckBox;
            // The read-only check box is hidden by hiding its whole group box, while the chaining
            // check box is hidden on its own inside the execution options group.
            m_editingOptionsGroupBox.Visible = m_editorConfiguration.ShowReadOnlyCheckBox;

            // Setting Checked raises CheckedChanged only when the state changes, and each handler
            // just writes the same value back into the rule.
            m_reexecuteRuleCheckBox.Checked = m_editorConfiguration.Rule.Reevaluate;
            m_activeCheckBox.Checked        = m_editorConfiguration.Rule.Active;
            m_readOnlyCheckBox.Checked      = m_editorConfiguration.Rule.ReadOnly;

            // A priority outside the control's range is not applied; for example a priority of
            // 20000 is above the maximum of 10000 set in InitializeComponent, so the control keeps
            // its previous value while the rule keeps 20000.
            if (m_rulePriorityNumericUpDown.Maximum >= m_editorConfiguration.Rule.Priority && m_rulePriorityNumericUpDown.Minimum <= m_editorConfiguration.Rule.Priority)
                m_rulePriorityNumericUpDown.Value       = m_editorConfiguration.Rule.Priority;

            // Context setup and the tab refresh come last, after every rule field has been put
            // into the controls.
            SetupRuleContext();
            RefreshUI();
            }

        /*---------------------------------------------------------------------------------**//**
        * Sets controls and data related to the rule context.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void SetupRuleContext()
            {
            // Hiding the group box hides both the context list and its tool strip.
            m_contextGroupBox.Visible = m_editorConfiguration.ShowContextEditor;
            // Cleared before refilling because InitializeEditor can run many times on one control,
            // and the old entries would otherwise pile up.
            m_contextDropDownButton.Items.Clear();

            foreach (var context in m_editorConfiguration.AllowableContextStrings)
                m_contextDropDownButton.Items.Add(context);

            // Editing stays on unless there are no allowed strings and custom strings are not
            // allowed. For example, zero allowed strings with custom strings allowed shows the
            // enter prompt, two allowed strings without custom strings shows the select prompt,
            // and zero allowed strings without custom strings hides the drop-down and the add
            // button.
            bool enableContextEditing = true;
            if (0 == m_contextDropDownButton.Items.Count)
                {
                if (m_editorConfiguration.AllowCustomContextStrings)
                    m_contextDropDownButton.Text = LocalizedStrings.EnterContext;
                else
                    enableContextEditing = false;
                }
            else
                {
                if (m_editorConfiguration.AllowCustomContextStrings)
                    m_contextDropDownButton.Text = LocalizedStrings.SelectOrEnterContext;
                else
                    m_contextDropDownButton.Text = LocalizedStrings.SelectContext;
                }

            m_contextDropDownButton.Visible = enableContextEditing;
            m_contextDropDownButton.Enabled = enableContextEditing;
            m_contextAddButton.Visible = enableContextEditing;

            // The list box is rebuilt from the rule's own Context collection, which the add and
            // delete buttons keep in step with it.
            m_contextListBox.Items.Clear();
            foreach (var context in m_editorConfiguration.Rule.Context)
                m_contextListBox.Items.Add(context);
            }

        /*---------------------------------------------------------------------------------**//**
        * Takes a rule and adds its conditions and actions to the configuration's lists.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void AddConditionsAndActionsFromRule(ECRule rule)
            {
            if (null == rule)
                throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));

            // The configuration is passed by ref, so the static helper can change or replace it;
            // InitializeEditor then parses the rule again and refills the controls.
            AdvancedRuleEditorConfiguration.AddRuleComponentsToConfiguration(rule, ref m_editorConfiguration);
            InitializeEditor();
            }

        /*---------------------------------------------------------------------------------**//**
        * Adds the contents of a rule set to the configuration's snippets which can be added to an
        * existing rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void AddConditionsAndActionsFromRuleSet(ECRuleSet ruleSet)
            {
            // The null check for ruleSet is done inside the helper, which throws before anything
            // is added.
            AddRuleComponentsToConfiguration(ruleSet);
            InitializeEditor();
            }

        /*---------------------------------------------------------------------------------**//**
        * Takes the given ruleset and adds the components of each of its rules to the
        * configuration. The rule set must not be null.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void AddRuleComponentsToConfiguration(ECRuleSet ruleSet)
            {
            // Does not refresh the controls; every public caller calls InitializeEditor once after
            // all rules are added.
            if (null == ruleSet)
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));

            // Each rule's components go into the same configuration in the order the rule set
            // lists them.
            foreach (ECRule rule in ruleSet.Rules)
                AdvancedRuleEditorConfiguration.AddRuleComponentsToConfiguration(rule, ref m_editorConfiguration);
            }

        /*---------------------------------------------------------------------------------**//**
        * Adds the conditions and activities from a set of rule sets to the configuration's snippets
        * which can be added to an existing rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void AddConditionsAndActionsFromRuleSets(IEnumerable<ECRuleSet> ruleSets)
            {
            // Only the sequence itself is checked here; a null rule set inside it throws from the
            // helper after the earlier sets were already added, and InitializeEditor is then not
            // reached.
            if (null == ruleSets)
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSets"));

            // All rule sets are merged first and the editor is reinitialized only once, at the
            // end.
            foreach (ECRuleSet ruleSet in ruleSets)
                AddRuleComponentsToConfiguration(ruleSet);

            InitializeEditor();
            }

        /*---------------------------------------------------------------------------------**//**
        * Adds a condition to the configuration's conditions which can be added to an existing
        * rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void AddCondition(SnippetStatement condition)
            {
            // No null check is made here; AddSnippetToList calls Duplicate on the snippet, so a
            // null condition fails there.
            var list = m_editorConfiguration.ConditionSnippets;
            AddSnippetToList(condition, ref list, true);
            }

        /*---------------------------------------------------------------------------------**//**
        * Adds an action to the configuration's actions which can be added to an existing rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void AddAction(SnippetStatement action)
            {
            // Same path as AddCondition, but the snippet goes into the action list.
            var list = m_editorConfiguration.ActionSnippets;
            AddSnippetToList(action, ref list, true);
            }

        /*---------------------------------------------------------------------------------**//**
        * Duplicates a given snippet copies the snippet to a second list and adds that list to the
        * appropriate set of snippets that can be added to the rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void AddSnippetToList(SnippetStatement snippet, ref List<SnippetStatement> listToPopulate, bool refreshUI)
            {
            //Create a tempList and add the snippet from the parameter to it.
            var tempList = new List<SnippetStatement>();
            // The list holds the result of Duplicate instead of the caller's snippet object.
            tempList.Add(snippet.Duplicate());

            //Append the snippet we created to the list we got from the configuration
            //making sure not to duplicate any parenthesis snippets or any duplicate 
            //statements.
            RuleEditorHelper.AddSnippets(ref listToPopulate, tempList, SnippetParsingOptions.SkipParenthesisSnippets | SnippetParsingOptions.SkipDuplicateSnippets);
            
            // Refreshing only pushes the rule into the selected tab again; the new snippet is not
            // passed to AddConditionSnippets here, since that happens only in InitializeEditor.
            if (refreshUI)
                RefreshUI();
            }

        /*---------------------------------------------------------------------------------**//**
        * First sets the displayed rule of the tab that is active, then refreshes the UI for the
        * tab that has the focus.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void RefreshUI()
            {
            // Only the selected tab is updated, and the options tab needs nothing because its
            // handlers already write into the rule; the other tabs catch up when
            // m_tabContainer_SelectedIndexChanged calls this method again.
            if (m_tabContainer.SelectedTab == m_replacementsAndDescriptionTab)
                {
                m_ruleParameterEditor.SetRule(m_editorConfiguration.Rule);
                }
            else if (m_tabContainer.SelectedTab == m_conditionsTab)
                {
                m_ruleViewEditControl.SetRule(m_editorConfiguration.Rule, false);
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Event raised when the editor validates the rule
        +---------------+---------------+---------------+---------------+---------------+------*/ 
        public event EventHandler<RuleValidationEventArgs> RuleValidationEvent;

        /*---------------------------------------------------------------------------------**//**
        * Handles validation events from m_ruleViewEditControl. Calls any attached delegates for
        * this objects RuleValidationEvent.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_ruleViewEditControl_RuleValidationEvent(object sender, RuleValidationEventArgs e)
            {
            // Stored before anything else, so that subscribers to RuleValidationEvent read the
            // current result through RuleValidationInfo.
            RuleValidationInfo = e.ValidationInfo;

            if (RuleValidationInfo.ValidationSuccessful)
                {
                m_validationMessageRichTextBox.ForeColor = Color.LightGray;
                // A new Font is built from the box's current font with only the style changed,
                // since a Font's style cannot be changed in place.
                m_validationMessageRichTextBox.Font      = new Font(m_validationMessageRichTextBox.Font, FontStyle.Italic);
                m_validationMessageRichTextBox.Text      = LocalizedStrings.ValidRule;
                }
            else
                {
                m_validationMessageRichTextBox.ForeColor = Color.Red;
                m_validationMessageRichTextBox.Font      = new Font(m_validationMessageRichTextBox.Font, FontStyle.Bold);
                m_validationMessageRichTextBox.Text      = e.ValidationInfo.ToString();
                // Focus moves to the message only on failure, so a valid rule does not take focus
                // away from the editor.
                m_validationMessageRichTextBox.Focus();
                }

            // With no subscribers the event field is null, and invoking it would throw.
            if (RuleValidationEvent != null)
                RuleValidationEvent(this, e);
            }

        /*---------------------------------------------------------------------------------**//**
        * Public accessor for the configuration's rule validator on its way into the embeded
        * embedded RuleViewEditControl
        +---------------+---------------+---------------+---------------+---------------+------*/
        public RuleValidation RuleValidator
            {
            get
                {
                // Reads and writes the rule view control directly, not the configuration; the next
                // InitializeEditor call, for example from the Rule setter or
                // SetEditorConfiguration, overwrites a value set here with the configuration's
                // RuleValidator.
                return m_ruleViewEditControl.RuleValidator;
                }
            set
                {
                m_ruleViewEditControl.RuleValidator = value;
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * ECRuleValidationInformation provided by the AdvangedRuleEditor after the Condition/Action
        * editor has validated the current rule.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public ECRuleValidationInformation RuleValidationInfo
            {
            get
                {
                // Holds the result of the most recent validation raised by the rule view; it is
                // not cleared when the rule changes.
                return m_ruleValidationInfo;
                }
            private set
                {
                m_ruleValidationInfo = value;
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Public accessor for the current rule being worked on and displayed in the
        * AdvancedRuleEditor
        +---------------+---------------+---------------+---------------+---------------+------*/
        public ECRule Rule
            {
            get
                {
                // The rule object returned here is the one the handlers keep writing to, so it
                // reflects user edits at once.
                return m_editorConfiguration.Rule;
                }
            set
                {
                // Unlike the constructor, the setter assigns the given object straight to the
                // configuration; null is replaced with a new untitled rule.
                if (null != value)
                    m_editorConfiguration.Rule = value;
                else 
                    m_editorConfiguration.Rule = new ECRule(LocalizedStrings.UntitledRule);

                // Parses the new rule and refills every control, as the constructor does.
                InitializeEditor();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles changes to the tab control selection. Refreshes the UI when the selection
        * changes.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_tabContainer_SelectedIndexChanged(object sender, EventArgs e)
            {
            // A tab that was hidden while the rule changed receives the current rule here when it
            // is shown.
            RefreshUI();
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles TextChanged events from the rulenametextbox by updating the name of the rule in
        * in the editor configuration.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_ruleNameTextBox_TextChanged(object sender, EventArgs e)
            {
            // The rule is renamed on every keystroke; an empty text box gives an empty name.
            m_editorConfiguration.Rule.Name = m_ruleNameTextBox.Text;
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles ValueChanged events from m_rulePriorityNumericUpDown by updating the editor
        * configuration to have the current priority field value
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_rulePriorityNumericUpDown_ValueChanged(object sender, EventArgs e)
            {
            // NumericUpDown holds a decimal, and the int cast drops any fractional part.
            m_editorConfiguration.Rule.Priority = (int)m_rulePriorityNumericUpDown.Value;
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles checkChanged events from m_reexecuteRuleCheckBox by updating the editor
        * configuration to have the revaluate value indicated by m_reexecuteRuleCheckBox
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_reexecuteRule_CheckedChanged(object sender, EventArgs e)
            {
            // Each check box handler writes into the rule at once, so the configuration's rule
            // never falls behind the options tab.
            m_editorConfiguration.Rule.Reevaluate = m_reexecuteRuleCheckBox.Checked;
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles checkChanged events from m_activeCheckBox by updating the editor
        * configuration to have the return value indicated by the check box.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_activeCheckBox_CheckedChanged(object sender, EventArgs e)
            {
            // Updates the rule's Active value as soon as the check box changes.
            m_editorConfiguration.Rule.Active = m_activeCheckBox.Checked;
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles checkChanged events from m_readOnlyCheckBox by updating the editor
        * configuration to have the return value indicated by the check box.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_readOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
            {
            // Only the rule's ReadOnly value changes here; none of the shown code disables the
            // editing controls.
            m_editorConfiguration.Rule.ReadOnly = m_readOnlyCheckBox.Checked;
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles RuleChangedEvents from m_ruleViewEditControl.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_ruleViewEditControl_RuleChangedEvent(object sender, RuleChangedEventArgs e)
            {
            // Ignores changes caused by m_ruleDescriptionControl_TextChanged pushing the rule into
            // this control.
            if (m_settingRuleViewEditControl)
                return;

            // Only changes to conditions, actions or parameter ids refresh the description; other
            // change types leave it as it is.
            if (RuleChangeType.ConditionOrActionsChanged == e.ChangeType || 
                RuleChangeType.ParameterIdsChanged       == e.ChangeType)
                {
                // The flag is set around SetRule so that the TextChanged it raises in the
                // description control is ignored by m_ruleDescriptionControl_TextChanged.
                m_settingRuleDescriptionControl = true;
                m_ruleDescriptionControl.SetRule(m_editorConfiguration.Rule, false, true);
                m_settingRuleDescriptionControl = false;
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles TextChanged events from m_ruleDescriptionControl.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void m_ruleDescriptionControl_TextChanged(object sender, EventArgs e)
            {
            // Returns when the text change came from m_ruleViewEditControl_RuleChangedEvent, which
            // would otherwise push the rule straight back.
            if (m_settingRuleDescriptionControl)
                return;
            
            // The flag makes m_ruleViewEditControl_RuleChangedEvent ignore the change events
            // raised by this SetRule call.
            m_settingRuleViewEditControl = true;
            m_ruleViewEditControl.SetRule(m_editorConfiguration.Rule, false);
            m_settingRuleViewEditControl =false;
            }

        /// <summary>
        /// Adds the drop-down text to both the list box and the rule's Context unless it is the
        /// enter prompt; no check is made for strings already in the list, so the same string can
        /// be added twice.
        /// </summary>
        private void m_contextAddButton_Click(object sender, EventArgs e)
            {
            if (m_contextDropDownButton.Text != LocalizedStrings.EnterContext)
                {
                m_contextListBox.Items.Add(m_contextDropDownButton.Text);
                m_editorConfiguration.Rule.Context.Add(m_contextDropDownButton.Text);
                }
            }

        private void m_contextDeleteTooStripButton_Click(object sender, EventArgs e)
            {
            // The selected items are copied first because removing entries from Items while
            // looping over SelectedItems would change that collection during the loop.
            var items = m_contextListBox.SelectedItems;
            var selectedItems = new List<object>(items.Count);
            foreach (object item in items)
                selectedItems.Add(item);
                

            foreach(object item in selectedItems)
                {
                // The rule's Context is a collection of strings, so each item is removed from it
                // by its ToString value before it is removed from the list box.
                m_editorConfiguration.Rule.Context.Remove(item.ToString());
                m_contextListBox.Items.Remove(item);
                }
            }

        /// <summary>
        /// The delete button is enabled only while at least one context entry is selected.
        /// </summary>
        private void m_contextListBox_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (0 < m_contextListBox.SelectedItems.Count)
                m_contextDeleteTooStripButton.Enabled = true;
            else
                m_contextDeleteTooStripButton.Enabled = false;
            }

        /// <summary>
        /// Wired to both TextUpdate and SelectedIndexChanged in InitializeComponent; the add button
        /// stays disabled while the drop-down shows one of the three prompt texts, so a prompt is
        /// not added as a context.
        /// </summary>
        private void m_contextDropDownButton_TextUpdate(object sender, EventArgs e)
            {
            if (m_contextDropDownButton.Text == LocalizedStrings.EnterContext ||
                m_contextDropDownButton.Text == LocalizedStrings.SelectContext ||
                m_contextDropDownButton.Text == LocalizedStrings.SelectOrEnterContext)
                m_contextAddButton.Enabled = false;
            else
                m_contextAddButton.Enabled = true;
            }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedRuleEditorControl));
            this.m_ruleViewEditControl = new Bentley.Rules.UI.RuleViewEditControl();
            this.m_replacementAndDescriptionSplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_ruleDescriptionControl = new Bentley.Rules.UI.RuleDescriptionControl();
            this.m_ruleParameterEditor = new Bentley.Rules.UI.RuleParameterEditor();
            this.m_parameterGrid = new Bentley.EC.Controls.ECGridControl();
            this.m_tabContainer = new System.Windows.Forms.TabControl();
            this.m_conditionsTab = new System.Windows.Forms.TabPage();
            this.m_ruleEditAndValidationSplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_validationMessageRichTextBox = new System.Windows.Forms.RichTextBox();
            this.m_replacementsAndDescriptionTab = new System.Windows.Forms.TabPage();
            this.m_optionsTab = new System.Windows.Forms.TabPage();
            this.m_contextGroupBox = new System.Windows.Forms.GroupBox();
            this.m_contextListBox = new System.Windows.Forms.ListBox();
            this.m_contextToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_contextDropDownButton = new System.Windows.Forms.ToolStripComboBox();
            this.m_contextDeleteTooStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_contextAddButton = new System.Windows.Forms.ToolStripButton();
            this.m_editingOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_readOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ruleExecutionOptions = new System.Windows.Forms.GroupBox();
            this.m_activeCheckBox = new System.Windows.Forms.CheckBox();
            this.m_priorityUpDownLabel = new System.Windows.Forms.Label();
            this.m_rulePriorityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_reexecuteRuleCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ruleNameLabel = new System.Windows.Forms.Label();
            this.m_ruleNameTextBox = new System.Windows.Forms.TextBox();
            this.m_replacementAndDescriptionSplitContainer.Panel1.SuspendLayout();
            this.m_replacementAndDescriptionSplitContainer.Panel2.SuspendLayout();
            this.m_replacementAndDescriptionSplitContainer.SuspendLayout();
            this.m_tabContainer.SuspendLayout();
            this.m_conditionsTab.SuspendLayout();
            this.m_ruleEditAndValidationSplitContainer.Panel1.SuspendLayout();
            this.m_ruleEditAndValidationSplitContainer.Panel2.SuspendLayout();
            this.m_ruleEditAndValidationSplitContainer.SuspendLayout();
            this.m_replacementsAndDescriptionTab.SuspendLayout();
            this.m_optionsTab.SuspendLayout();
            this.m_contextGroupBox.SuspendLayout();
            this.m_contextToolStrip.SuspendLayout();
            this.m_editingOptionsGroupBox.SuspendLayout();
            this.m_ruleExecutionOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_rulePriorityNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // m_replacementAndDescriptionSplitContainer
            // 
            resources.ApplyResources(this.m_replacementAndDescriptionSplitContainer, "m_replacementAndDescriptionSplitContainer");
            this.m_replacementAndDescriptionSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_replacementAndDescriptionSplitContainer.Name = "m_replacementAndDescriptionSplitContainer";
            // 
            // m_replacementAndDescriptionSplitContainer.Panel1
            // 
            this.m_replacementAndDescriptionSplitContainer.Panel1.Controls.Add(this.m_ruleDescriptionControl);
            // 
            // m_replacementAndDescriptionSplitContainer.Panel2
            // 
            resources.ApplyResources(this.m_replacementAndDescriptionSplitContainer.Panel2, "m_replacementAndDescriptionSplitContainer.Panel2");
            this.m_replacementAndDescriptionSplitContainer.Panel2.Controls.Add(this.m_ruleParameterEditor);
            this.m_replacementAndDescriptionSplitContainer.Panel2.Controls.Add(this.m_parameterGrid);
            // 
            // m_ruleDescriptionControl
            // 
            resources.ApplyResources(this.m_ruleDescriptionControl, "m_ruleDescriptionControl");
            this.m_ruleDescriptionControl.Name = "m_ruleDescriptionControl";
            this.m_ruleDescriptionControl.TextChanged += new System.EventHandler(this.m_ruleDescriptionControl_TextChanged);
            // 
            // m_ruleParameterEditor
            // 
            resources.ApplyResources(this.m_ruleParameterEditor, "m_ruleParameterEditor");
            this.m_ruleParameterEditor.MinimumSize = new System.Drawing.Size(275, 255);
            this.m_ruleParameterEditor.Name = "m_ruleParameterEditor";
            this.m_ruleParameterEditor.ShowParameterContextString = true;
            // 
            // m_parameterGrid
            // 
            resources.ApplyResources(this.m_parameterGrid, "m_parameterGrid");
            this.m_parameterGrid.FilterImage = ((System.Drawing.Image)(resources.GetObject("m_parameterGrid.FilterImage")));
            this.m_parameterGrid.FilterVisible = false;
            this.m_parameterGrid.ModifiedImage = ((System.Drawing.Image)(resources.GetObject("m_parameterGrid.ModifiedImage")));
            this.m_parameterGrid.Name = "m_parameterGrid";
            this.m_parameterGrid.PagingControlVisible = false;
            this.m_parameterGrid.ShowFilterImage = true;
            this.m_parameterGrid.ShowModifiedImage = true;
            this.m_parameterGrid.ShowRowNumbers = false;
            this.m_parameterGrid.TableModel = null;
            // 
            // m_ruleViewEditControl
            // 
            resources.ApplyResources(this.m_ruleViewEditControl, "m_ruleViewEditControl");
            this.m_ruleViewEditControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_ruleViewEditControl.Name = "m_ruleViewEditControl";
            this.m_ruleViewEditControl.RuleChangedEvent += new System.EventHandler<Bentley.Rules.UI.RuleChangedEventArgs>(this.m_ruleViewEditControl_RuleChangedEvent);
            this.m_ruleViewEditControl.RuleValidationEvent += new System.EventHandler<Bentley.Rules.UI.RuleValidationEventArgs>(this.m_ruleViewEditControl_RuleValidationEvent);
            // 
            // m_tabContainer
            // 
            resources.ApplyResources(this.m_tabContainer, "m_tabContainer");
            this.m_tabContainer.Controls.Add(this.m_conditionsTab);
            this.m_tabContainer.Controls.Add(this.m_replacementsAndDescriptionTab);
            this.m_tabContainer.Controls.Add(this.m_optionsTab);
            this.m_tabContainer.Name = "m_tabContainer";
            this.m_tabContainer.SelectedIndex = 0;
            this.m_tabContainer.SelectedIndexChanged += new System.EventHandler(this.m_tabContainer_SelectedIndexChanged);
            // 
            // m_conditionsTab
            // 
            this.m_conditionsTab.Controls.Add(this.m_ruleEditAndValidationSplitContainer);
            resources.ApplyResources(this.m_conditionsTab, "m_conditionsTab");
            this.m_conditionsTab.Name = "m_conditionsTab";
            this.m_conditionsTab.UseVisualStyleBackColor = true;
            // 
            // m_ruleEditAndValidationSplitContainer
            // 
            resources.ApplyResources(this.m_ruleEditAndValidationSplitContainer, "m_ruleEditAndValidationSplitContainer");
            this.m_ruleEditAndValidationSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_ruleEditAndValidationSplitContainer.Name = "m_ruleEditAndValidationSplitContainer";
            // 
            // m_ruleEditAndValidationSplitContainer.Panel1
            // 
            this.m_ruleEditAndValidationSplitContainer.Panel1.Controls.Add(this.m_ruleViewEditControl);
            // 
            // m_ruleEditAndValidationSplitContainer.Panel2
            // 
            this.m_ruleEditAndValidationSplitContainer.Panel2.Controls.Add(this.m_validationMessageRichTextBox);
            // 
            // m_validationMessageRichTextBox
            // 
            resources.ApplyResources(this.m_validationMessageRichTextBox, "m_validationMessageRichTextBox");
            this.m_validationMessageRichTextBox.Name = "m_validationMessageRichTextBox";
            this.m_validationMessageRichTextBox.ReadOnly = true;
            // 
            // m_replacementsAndDescriptionTab
            // 
            this.m_replacementsAndDescriptionTab.Controls.Add(this.m_replacementAndDescriptionSplitContainer);
            resources.ApplyResources(this.m_replacementsAndDescriptionTab, "m_replacementsAndDescriptionTab");
            this.m_replacementsAndDescriptionTab.Name = "m_replacementsAndDescriptionTab";
            this.m_replacementsAndDescriptionTab.UseVisualStyleBackColor = true;
            // 
            // m_optionsTab
            // 
            this.m_optionsTab.Controls.Add(this.m_contextGroupBox);
            this.m_optionsTab.Controls.Add(this.m_editingOptionsGroupBox);
            this.m_optionsTab.Controls.Add(this.m_ruleExecutionOptions);
            resources.ApplyResources(this.m_optionsTab, "m_optionsTab");
            this.m_optionsTab.Name = "m_optionsTab";
            this.m_optionsTab.UseVisualStyleBackColor = true;
            // 
            // m_contextGroupBox
            // 
            resources.ApplyResources(this.m_contextGroupBox, "m_contextGroupBox");
            this.m_contextGroupBox.Controls.Add(this.m_contextListBox);
            this.m_contextGroupBox.Controls.Add(this.m_contextToolStrip);
            this.m_contextGroupBox.Name = "m_contextGroupBox";
            this.m_contextGroupBox.TabStop = false;
            // 
            // m_contextListBox
            // 
            resources.ApplyResources(this.m_contextListBox, "m_contextListBox");
            this.m_contextListBox.FormattingEnabled = true;
            this.m_contextListBox.Name = "m_contextListBox";
            this.m_contextListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_contextListBox.SelectedIndexChanged += new System.EventHandler(this.m_contextListBox_SelectedIndexChanged);
            // 
            // m_contextToolStrip
            // 
            this.m_contextToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_contextDropDownButton,
            this.m_contextDeleteTooStripButton,
            this.m_contextAddButton});
            resources.ApplyResources(this.m_contextToolStrip, "m_contextToolStrip");
            this.m_contextToolStrip.Name = "m_contextToolStrip";
            this.m_contextToolStrip.Stretch = true;
            // 
            // m_contextDropDownButton
            // 
            this.m_contextDropDownButton.DropDownWidth = 150;
            this.m_contextDropDownButton.Name = "m_contextDropDownButton";
            resources.ApplyResources(this.m_contextDropDownButton, "m_contextDropDownButton");
            this.m_contextDropDownButton.SelectedIndexChanged += new System.EventHandler(this.m_contextDropDownButton_TextUpdate);
            this.m_contextDropDownButton.TextUpdate += new System.EventHandler(this.m_contextDropDownButton_TextUpdate);
            // 
            // m_contextDeleteTooStripButton
            // 
            this.m_contextDeleteTooStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.m_contextDeleteTooStripButton, "m_contextDeleteTooStripButton");
            this.m_contextDeleteTooStripButton.Name = "m_contextDeleteTooStripButton";
            this.m_contextDeleteTooStripButton.Click += new System.EventHandler(this.m_contextDeleteTooStripButton_Click);
            // 
            // m_contextAddButton
            // 
            this.m_contextAddButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_contextAddButton, "m_contextAddButton");
            this.m_contextAddButton.Name = "m_contextAddButton";
            this.m_contextAddButton.Click += new System.EventHandler(this.m_contextAddButton_Click);
            // 
            // m_editingOptionsGroupBox
            // 
            resources.ApplyResources(this.m_editingOptionsGroupBox, "m_editingOptionsGroupBox");
            this.m_editingOptionsGroupBox.Controls.Add(this.m_readOnlyCheckBox);
            this.m_editingOptionsGroupBox.Name = "m_editingOptionsGroupBox";
            this.m_editingOptionsGroupBox.TabStop = false;
            // 
            // m_readOnlyCheckBox
            // 
            resources.ApplyResources(this.m_readOnlyCheckBox, "m_readOnlyCheckBox");
            this.m_readOnlyCheckBox.Name = "m_readOnlyCheckBox";
            this.m_readOnlyCheckBox.UseVisualStyleBackColor = true;
            this.m_readOnlyCheckBox.CheckedChanged += new System.EventHandler(this.m_readOnlyCheckBox_CheckedChanged);
            // 
            // m_ruleExecutionOptions
            // 
            resources.ApplyResources(this.m_ruleExecutionOptions, "m_ruleExecutionOptions");
            this.m_ruleExecutionOptions.Controls.Add(this.m_activeCheckBox);
            this.m_ruleExecutionOptions.Controls.Add(this.m_priorityUpDownLabel);
            this.m_ruleExecutionOptions.Controls.Add(this.m_rulePriorityNumericUpDown);
            this.m_ruleExecutionOptions.Controls.Add(this.m_reexecuteRuleCheckBox);
            this.m_ruleExecutionOptions.Name = "m_ruleExecutionOptions";
            this.m_ruleExecutionOptions.TabStop = false;
            // 
            // m_activeCheckBox
            // 
            resources.ApplyResources(this.m_activeCheckBox, "m_activeCheckBox");
            this.m_activeCheckBox.Name = "m_activeCheckBox";
            this.m_activeCheckBox.UseVisualStyleBackColor = true;
            this.m_activeCheckBox.CheckedChanged += new System.EventHandler(this.m_activeCheckBox_CheckedChanged);
            // 
            // m_priorityUpDownLabel
            // 
            resources.ApplyResources(this.m_priorityUpDownLabel, "m_priorityUpDownLabel");
            this.m_priorityUpDownLabel.Name = "m_priorityUpDownLabel";
            // 
            // m_rulePriorityNumericUpDown
            // 
            resources.ApplyResources(this.m_rulePriorityNumericUpDown, "m_rulePriorityNumericUpDown");
            this.m_rulePriorityNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_rulePriorityNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.m_rulePriorityNumericUpDown.Name = "m_rulePriorityNumericUpDown";
            this.m_rulePriorityNumericUpDown.ValueChanged += new System.EventHandler(this.m_rulePriorityNumericUpDown_ValueChanged);
            // 
            // m_reexecuteRuleCheckBox
            // 
            resources.ApplyResources(this.m_reexecuteRuleCheckBox, "m_reexecuteRuleCheckBox");
            this.m_reexecuteRuleCheckBox.Name = "m_reexecuteRuleCheckBox";
            this.m_reexecuteRuleCheckBox.UseVisualStyleBackColor = true;
            this.m_reexecuteRuleCheckBox.CheckedChanged += new System.EventHandler(this.m_reexecuteRule_CheckedChanged);
            // 
            // m_ruleNameLabel
            // 
            resources.ApplyResources(this.m_ruleNameLabel, "m_ruleNameLabel");
            this.m_ruleNameLabel.Name = "m_ruleNameLabel";
            // 
            // m_ruleNameTextBox
            // 
            resources.ApplyResources(this.m_ruleNameTextBox, "m_ruleNameTextBox");
            this.m_ruleNameTextBox.Name = "m_ruleNameTextBox";
            this.m_ruleNameTextBox.TextChanged += new System.EventHandler(this.m_ruleNameTextBox_TextChanged);
            // 
            // AdvancedRuleEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ruleNameTextBox);
            this.Controls.Add(this.m_ruleNameLabel);
            this.Controls.Add(this.m_tabContainer);
            this.MinimumSize = new System.Drawing.Size(425, 525);
            this.Name = "AdvancedRuleEditorControl";
            this.m_replacementAndDescriptionSplitContainer.Panel1.ResumeLayout(false);
            this.m_replacementAndDescriptionSplitContainer.Panel2.ResumeLayout(false);
            this.m_replacementAndDescriptionSplitContainer.ResumeLayout(false);
            this.m_tabContainer.ResumeLayout(false);
            this.m_conditionsTab.ResumeLayout(false);
            this.m_ruleEditAndValidationSplitContainer.Panel1.ResumeLayout(false);
            this.m_ruleEditAndValidationSplitContainer.Panel1.PerformLayout();
            this.m_ruleEditAndValidationSplitContainer.Panel2.ResumeLayout(false);
            this.m_ruleEditAndValidationSplitContainer.ResumeLayout(false);
            this.m_replacementsAndDescriptionTab.ResumeLayout(false);
            this.m_optionsTab.ResumeLayout(false);
            this.m_contextGroupBox.ResumeLayout(false);
            this.m_contextGroupBox.PerformLayout();
            this.m_contextToolStrip.ResumeLayout(false);
            this.m_contextToolStrip.PerformLayout();
            this.m_editingOptionsGroupBox.ResumeLayout(false);
            this.m_editingOptionsGroupBox.PerformLayout();
            this.m_ruleExecutionOptions.ResumeLayout(false);
            this.m_ruleExecutionOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_rulePriorityNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        #endregion

        /// <summary>
        /// Disposes the components container when called from Dispose with a non-null container,
        /// then lets the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }
        }
    }
