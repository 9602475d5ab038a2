using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Workflow.Activities.Rules;
using Bentley.ECObjects.Instance;
using Bentley.Exceptions;
using Bentley.UI.Controls.WinForms;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// A custom windows forms control that allows users to build rule sets (composed of a list of rules).
    /// </summary>
    public partial class RuleEditorControl : UserControl
    {
        //Const window message used to control windows repaints.
        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// Customizable configuration settings for advanced rule editors invoked by this control. Also provides and contains a rule validator for the editors to use.
        /// </summary>
        private AdvancedRuleEditorConfiguration m_advancedEditorConfiguration;

        private ECRule m_selectedRule;
        private int m_selectedIndex;
        private Dictionary<ECRule, AdvancedRuleEditorForm> m_rulesInAdvancedEditors = new Dictionary<ECRule, AdvancedRuleEditorForm>();
        private RuleValidation m_ruleValidation;
        private ECRuleSet m_ruleSet;
        private List<ECRuleSet> m_templateRuleSets = new List<ECRuleSet>();
        private bool m_showRuleSets = true;
        private bool m_showRuleToolStrip = true;
        private bool m_showRuleDeletionWarning = true;
        private bool m_ruleSetEditingEnabled = true;
        private bool m_ruleCreationAndAdvancedEditingEnabled = true;
        private bool m_newRuleFromTemplatesEnabled = true;
        private string m_ruleDeleteWarningText;
        private string m_templatePickerWindowTitle;
        private int m_ruleHeaderWidth;
        private bool m_savedShowCheckBoxesSetting = true;
        private bool m_savedShowToolStripSetting = true;
        private bool m_simplePickerModeEnabled;
        private ToolStripItemDisplayStyle m_ruleToolStripItemDisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

        /// <summary>
        /// Constructs a RuleEditorControl with an empty default rule set and the rule set editing entry in the rule set dropdown.
        /// Call AddRule for each rule you want in the rule set.
        /// </summary>
        public RuleEditorControl()
        {
            InitializeComponent();
            // The default set and the edit entry are added to the combobox.
            InitRuleSets();
        }

        /// <summary>
        /// Constructs a RuleEditorControl whose initial rule set will be built from the rule set instances belonging to the given ECClass.  
        /// </summary>
        /// <param name="ruleSetName">Name given to the initial rule set to be created from the given ECClass. Defaults to the localized default rule set name.</param>
        /// <param name="ruleInstances">IECInstances belonging to an ECClass that defines a set of rules, such as the StandardRules ECClass from the Standard.ecschema defined in "Bentley_Standard_CustomAttributes".</param>
        /// <param name="typeForValidation">The System.Type against which to validate the rules, used for parameter values and property names. Also used to manipulate the xml view of the rules.</param>
        public RuleEditorControl(string ruleSetName, IList<IECInstance> ruleInstances, Type typeForValidation)
        {
            InitializeComponent();
            m_ruleValidation = new RuleValidation(typeForValidation, null);
            if (string.IsNullOrEmpty(ruleSetName))
            {
                ruleSetName = LocalizedStrings.DefaultRuleSetName;
            }
            ECRuleSet ruleSet = new ECRuleSet(ruleSetName, ruleSetName, RuleChainingBehavior.None, ruleInstances);
            InitRuleEditorControl(ruleSet, typeForValidation);
        }

        /// <summary>
        /// Constructs a RuleEditorControl built from the ECRuleSet object that stores the syntax defining a rule set.
        /// </summary>
        /// <param name="ruleSet">An Rule Set, an ECRuleSet with custom control properties surfaced.</param>
        /// <param name="typeForValidation">The System.Type against which to validate the rules, used for parameter values and property names. Also used to manipulate the xml view of the rules.</param>
        public RuleEditorControl(ECRuleSet ruleSet, Type typeForValidation)
        {
            // InitializeComponent runs before InitRuleEditorControl, so AddRulesFromRuleSet runs
            // against controls that have been created.
            InitializeComponent();
            InitRuleEditorControl(ruleSet, typeForValidation);
        }

        /// <summary>
        /// Constructs a RuleEditorControl built from the IECNamedValueContainer that stores the syntax defining a rule set.
        /// </summary>
        /// <param name="ruleSet">Container holding the rule set syntax.</param>
        /// <param name="typeForValidation">The System.Type against which to validate the rules, used for parameter values and property names. Also used to manipulate the xml view of the rules.</param>
        public RuleEditorControl(IECNamedValueContainer ruleSet, Type typeForValidation)
        {
            InitializeComponent();
            ECRuleSet rSet = new ECRuleSet(ruleSet);
            InitRuleEditorControl(rSet, typeForValidation);
        }

        /// <summary>
        /// Common inits from the constructors above.
        /// </summary>
        /// <param name="ruleSet">Rule set syntax.</param>
        /// <param name="typeForValidation">The System.Type against which to validate the rules, used for parameter values and property names. Also used to manipulate the xml view of the rules.</param>
        private void InitRuleEditorControl(ECRuleSet ruleSet, Type typeForValidation)
        {
            if (ruleSet == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));
            }
            if (typeForValidation == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("typeForValidation"));
            }
            m_ruleSet = ruleSet;
            m_ruleValidation = new RuleValidation(typeForValidation, null);
            InitRuleSets();
            AddRulesFromRuleSet(m_ruleSet);
        }

        /// <summary>
        /// Common inits from the constructors: the rule set given, or a default one, is added to the combobox.
        /// </summary>
        private void InitRuleSets()
        {
            if (m_ruleSet == null)
            {
                m_ruleSet = new ECRuleSet(LocalizedStrings.DefaultRuleSetName, LocalizedStrings.DefaultRuleSetName, 
                    RuleChainingBehavior.None, new List<ECRule>());
            }

            // The default set goes in at index 0, with the "edit rule sets" entry after it, so the
            // string entry is always last.
            m_ruleSetComboBox.Items.Insert(0, m_ruleSet);

            m_ruleSetComboBox.SelectedIndex = 0;
            m_ruleSetComboBox.Items.Add(LocalizedStrings.EditRuleSet);
            m_ruleListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            if (m_ruleListView.Columns.Count > 0)
            {
                // The header-only width is saved once, as the lower limit that RefreshControl uses
                // when it sizes the column.
                m_ruleHeaderWidth = m_ruleListView.Columns[0].Width;
            }
        }

        #region dispose


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Editors that are still open are owned here and disposed with the control.
                foreach (AdvancedRuleEditorForm rEditor in m_rulesInAdvancedEditors.Values)
                {
                    rEditor.Dispose();
                }
                m_rulesInAdvancedEditors.Clear();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }

        #endregion

        #region public api

        /// <summary>
        /// Selects and activates the rule with the given name.
        /// </summary>
        /// <param name="ruleName">The given rule name.</param>
        /// <param name="activate">Whether to activate or deactivate the rule.</param>
        /// <returns>Whether the rule exists and the rule was activated or deactivated as requested.</returns>
        public bool ActivateRule(string ruleName, bool activate)
        {
            ListViewItem itemToActivate = SelectRuleItem(ruleName);
            if (itemToActivate == null)
            {
                return false;
            }

            if (itemToActivate.Checked != activate)
            {
                itemToActivate.Checked = activate;
            }

            return (itemToActivate.Checked == activate);
        }

        /// <summary>
        /// Selects the rule with the given name.
        /// </summary>
        /// <param name="ruleName">The given rule name.</param>
        /// <returns>Whether the rule exists and is selected now.</returns>
        public bool SelectRule(string ruleName)
        {
            return (null != this.SelectRuleItem(ruleName));
        }

        /// <summary>
        /// Duplicates the rule with the given name.
        /// </summary>
        /// <param name="ruleName">The given rule name.</param>
        /// <returns>Whether the rule exists and was duplicated.</returns>
        public  bool DuplicateRule(string ruleName)
        {
            ListViewItem selectedItem = SelectRuleItem(ruleName);
            if (selectedItem == null)
            {
                return false;
            }

            DuplicateSelectedRule();
            
            return true;
        }

        /// <summary>
        /// Deletes the passed in rule (by object reference not equality).
        /// Allows access to the DeleteSelectedRule method during execution of the AdvancedRuleEditorForm closed event, etc.
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        internal bool DeleteRule(ECRule rule)
        {
            if (rule == null)
            {
                return false;
            }

            for (int i=0; i<m_ruleListView.Items.Count; i++)
            {
                ListViewItem currItem = m_ruleListView.Items[i];
                ECRule currRule = currItem.Tag as ECRule;
                if (ReferenceEquals(rule, currRule))
                {
                    currItem.Selected = true;
                    this.DeleteSelectedRule(false);
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Deletes the rule with the given name.
        /// </summary>
        /// <param name="ruleName">The given rule name.</param>
        /// <returns>Whether the rule exists and was deleted.</returns>
        public bool DeleteRule(string ruleName)
        {
            ListViewItem selectedItem = SelectRuleItem(ruleName);
            if (selectedItem == null)
            {
                return false;
            }

            DeleteSelectedRule(false);

            return true;
        }

        private ListViewItem SelectRuleItem(string ruleName)
        {
            ListViewItem itemToSelect = FindRuleItem(ruleName);
            if (itemToSelect != null)
            {
                itemToSelect.Selected = true;
            }
            return itemToSelect;
        }

        private ListViewItem FindRuleItem(string ruleName)
        {
            if (string.IsNullOrEmpty(ruleName))
            {
                return null;
            }

            if (m_ruleListView.Items.Count <= 0)
            {
                return null;
            }

            // The search uses prefix matching (isPrefixSearch is false here, which means exact
            // match on the text). The first item from index 0 wins.
            ListViewItem itemToSelect = m_ruleListView.FindItemWithText(ruleName, true, 0, false);
            if (null == itemToSelect)
            {
                // Read-only items show their name plus a suffix, so a lookup by the plain name
                // falls back to the suffixed text.
                ruleName += LocalizedStrings.ReadOnly;
                itemToSelect = m_ruleListView.FindItemWithText(ruleName, true, 0, false);
                if (null == itemToSelect)
                {
                    return null;
                }
            }
            return itemToSelect;
        }

        /// <summary>
        /// Activates or deactivates all rules.
        /// </summary>
        /// <param name="activate">Whether to activate or deactivate the rules.</param>
        public void ActivateAllRules(bool activate)
        {
            foreach (ListViewItem item in this.m_ruleListView.Items)
            {
                if (item.Checked != activate)
                {
                    item.Checked = activate;
                }
            }
        }

        /// <summary>
        /// Selects a rule set to edit by rule set name.
        /// </summary>
        /// <param name="ruleSetName">The name of the rule set to select.</param>
        /// <returns>Whether the named rule set was found and selected or not.</returns>
        public bool SelectRuleSet(string ruleSetName)
        {
            int ruleSetIndex = this.m_ruleSetComboBox.FindString(ruleSetName);
            if (ruleSetIndex < 0)
            {
                return false;
            }

            this.m_ruleSetComboBox.SelectedIndex = ruleSetIndex;
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the
            // handler is called by hand to load the rules.
            this.m_ruleSetComboBox_SelectionChangeCommitted(this, new EventArgs());
            return true;
        }

        /// <summary>
        /// Selects a rule set to edit by list index.
        /// </summary>
        /// <param name="index">The given rule set index.</param>
        /// <returns>Whether the given index was within bounds and selected or not.</returns>
        public bool SelectRuleSet(int index)
        {
            if (index < 0 || index >= this.m_ruleSetComboBox.Items.Count)
            {
                return false;
            }
            this.m_ruleSetComboBox.SelectedIndex = index;
            this.m_ruleSetComboBox_SelectionChangeCommitted(this, new EventArgs());
            return true;
        }

        /// <summary>
        /// Adds the given ECRule to the current ruleset hierarchy and re-populates the rule list.
        /// </summary>
        /// <param name="rule">The ECRule to add.</param>
        public void AddRule(ECRule rule)
        {
            AddRuleToRuleSet(rule, true);
            RepopulateRuleList();
        }

        /// <summary>
        /// Adds the given rule instance to the current ruleset hierarchy and re-populates the rule list.
        /// </summary>
        /// <param name="ruleInstance">The rule instance to add.</param>
        public void AddRule(IECInstance ruleInstance)
        {
            if (ruleInstance == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleInstance"));
            }
            ECRule rule = new ECRule(ruleInstance);
            AddRule(rule);
        }

        /// <summary>
        /// Adds the given rule instances to the current ruleset hierarchy and re-populates the rule list.
        /// </summary>
        /// <param name="ruleInstances">The rule instances to add.</param>
        public void AddRules(IEnumerable<IECInstance> ruleInstances)
        {
            if (ruleInstances == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleInstances"));
            }
            foreach (IECInstance ruleInstance in ruleInstances)
            {
                ECRule rule = new ECRule(ruleInstance);
                AddRuleToRuleSet(rule, true);
            }
            RepopulateRuleList();
        }

        /// <summary>
        /// Adds the given rules to the current ruleset hierarchy and re-populates the rule list.
        /// </summary>
        /// <param name="rules">The rules to add.</param>
        public void AddRules(IEnumerable<ECRule> rules)
        {
            if (rules == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("rules"));
            }
            foreach (ECRule rule in rules)
            {
                AddRuleToRuleSet(rule, true);
            }
            RepopulateRuleList();
        }

        /// <summary>
        /// Creates a new rule from a template rule and adds it to the current ruleset in the rule editor control.
        /// Then the user can edit the rule as they normally would.
        /// </summary>
        /// <param name="templateRuleSetName">The name of the template ECRuleSet containing the template rule.</param>
        /// <param name="templateRuleName">The name of the template rule to use.</param>
        /// <returns>Whether the template rule exists and a new rule was created from it as requested.</returns>
        public bool AddRuleFromTemplate(string templateRuleSetName, string templateRuleName)
        {
            ECRuleSet templateRuleSet;
            if (TryFindTemplateRuleSet(templateRuleSetName, out templateRuleSet))
            {
                ECRule templateRule = templateRuleSet[templateRuleName];
                if (templateRule != null)
                {
                    // A new rule is built from the template's instance, so edits to it never
                    // change the template rule.
                    this.AddRuleFromChildControl(new ECRule(templateRule.ConstructRuleInstance()), true);
                    return true;
                }
            }
            return false;
        }

        private bool TryFindTemplateRuleSet(string templateRuleSetName, out ECRuleSet templateRuleSet)
        {
            foreach (ECRuleSet ruleSet in ECRuleTemplatesEnumerator)
            {
                if (ruleSet != null && ruleSet.Name == templateRuleSetName)
                {
                    templateRuleSet = ruleSet;
                    return true;
                }
            }
            templateRuleSet = null;
            return false;
        }

        private ListViewItem AddRuleToListView(ECRule rule, bool refresh)
        {
            if (rule == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));
            }
            if (String.IsNullOrEmpty(rule.Name))
            {
                rule.Name = LocalizedStrings.DefaultRuleName;
            }
            ListViewItem ruleLine = new ListViewItem(rule.Name);
            ruleLine.Tag = rule;
            ruleLine.Checked = rule.Active;
            if (rule.ReadOnly)
            {
                ruleLine.Text += LocalizedStrings.ReadOnly;
            }
            CheckValidationAndSetValidationFeedback(ref ruleLine, ruleLine.Checked);
            m_ruleListView.Items.Add(ruleLine);
            if (refresh)
            {
                RefreshControl(false);
            }
            return ruleLine;
        }

        private void AddRuleToRuleSet(ECRule rule, bool ruleIsNew)
        {
            if (m_ruleSet == null)
            {
                InitRuleSets();
            }

            // The rule is renamed before it is added, so rule names within m_ruleSet stay unique;
            // FindRuleItem and SelectRule rely on that.
            RenameRuleIfOneWithTheSameNameExistsInTheTargetRuleSet(ref rule, m_ruleSet);
            m_ruleSet.Rules.Add(rule);

            if (ruleIsNew)
            {
                // Each addition is reported with the rule marked new and the currently selected
                // rule set marked changed. This may not be the set the rule went into when
                // m_ruleSet differs from the combobox selection.
                OnRuleOrRuleSetChanged(rule, ChangeStatus.New, SelectedECRuleSet, ChangeStatus.Changed);
            }
        }

        private void AddRulesFromRuleSet(ECRuleSet ruleSet)
        {
             if (ruleSet == null)
             {
                 return;
             }
            
             foreach (ECRule rule in ruleSet.Rules)
             {
                 // A read-only rule set forces every one of its rules to read-only. The flag stays
                 // on the rules afterwards.
                 if (ruleSet.ReadOnly)
                 {
                     rule.ReadOnly = true;
                 }
                 AddRuleToListView(rule, false);
             }
             // The items were just added here, but RepopulateRuleList clears and rebuilds the list
             // from SelectedECRuleSet, so only the combobox selection decides what is shown.
             RepopulateRuleList();
        }
        
        /// <summary>
        /// Adds a rule set to the rule set combobox from an existing instance on an ECClass, such as StandardRules from Standard.ecschema in "Bentley_Standard_CustomAttributes".
        /// </summary>
        /// <param name="ruleSet">The rule set to add.</param>
        public void AddRuleSet(IECNamedValueContainer ruleSet)
        {
            ECRuleSet rSet = new ECRuleSet(ruleSet);
            AddRuleSet(rSet);
        }

        /// <summary>
        /// Adds a rule set to the rule set combobox.
        /// </summary>
        /// <param name="ruleSet">The rule set to add.</param>
        public void AddRuleSet(ECRuleSet ruleSet)
        {
            if (ruleSet == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));
            }
            IList<ECRuleSet> tempRuleSets = ECRuleSets;
            for(int idx = 0; idx <ruleSet.Rules.Count; idx++)
            {
                ECRule rule = ruleSet.Rules[idx];
                // Names are made unique inside the incoming set before it is shown.
                RenameRuleIfOneWithTheSameNameExistsInTheTargetRuleSet(ref rule, ruleSet);
            }
            tempRuleSets.Add(ruleSet);
            RefreshRuleSetComboBox(tempRuleSets, new List<ECRuleSet> { ruleSet });
        }

        /// <summary>
        /// Removes a rule set from the rule set combobox.
        /// </summary>
        /// <param name="ruleSetName">Name of the rule set to remove.</param>
        /// <returns>Whether the rule set was removed or not.</returns>
        public bool RemoveRuleSet(string ruleSetName)
        {
            List<ECRuleSet> removed = new List<ECRuleSet>();
            IList<ECRuleSet> tempRuleSets = ECRuleSets;
            for (int idx =0; idx<tempRuleSets.Count; ++idx)
            {
                ECRuleSet rSet = tempRuleSets[idx];
                if (string.Equals(ruleSetName, rSet.Name))
                {
                    tempRuleSets.RemoveAt(idx);
                    removed.Add(rSet);
                    break;
                }
            }
            RefreshRuleSetComboBox(tempRuleSets, removed);
            return removed.Count >0;
        }

        internal void RemoveAllRuleSets()
        {
            m_ruleSetComboBox.Items.Clear();
            m_ruleSet = null;
        }
       
        /// <summary>
        /// Adds a rule set to the list of templates from which new rules can be created.
        /// </summary>
        /// <param name="ruleSet">The template (rule set) to add.</param>
        public void AddRuleSetAsTemplate(ECRuleSet ruleSet)
        {
            if (ruleSet == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));
            }
            m_templateRuleSets.Add(ruleSet);
            // Template changes only refresh button visibility; the
            // NewRuleFromTemplatesEnabledChanged event is not raised.
            OnNewRuleFromTemplatesEnabled(false);
        }

        /// <summary>
        /// Adds the given rule sets to the list of templates from which new rules can be created.
        /// </summary>
        /// <param name="ruleSets">The templates (rule sets) to add.</param>
        public void AddRuleSetsAsTemplates(IEnumerable<ECRuleSet> ruleSets)
        {
            if (ruleSets == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSets"));
            }
            foreach (ECRuleSet ruleSet in ruleSets)
            {
                m_templateRuleSets.Add(ruleSet);
            }
            OnNewRuleFromTemplatesEnabled(false);
        }

        /// <summary>
        /// Removes a rule set from the list of templates from which new rules can be created.
        /// </summary>
        /// <param name="ruleSet">The template (rule set) to remove.</param>
        /// <returns>Whether the rule set exists and was removed or not.</returns>
        public bool RemoveRuleSetFromTemplateList(ECRuleSet ruleSet)
        {
            if (ruleSet == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));
            }
            bool removed = m_templateRuleSets.Remove(ruleSet);
            this.OnNewRuleFromTemplatesEnabled(false);
            return removed;
        }

        /// <summary>
        /// Removes all existing rule sets from the list of templates from which new rules can be created.
        /// </summary>
        public void RemoveAllTemplateRuleSets()
        {
            m_templateRuleSets.Clear();
            OnNewRuleFromTemplatesEnabled(false);
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the advanced editor configuration settings that are sent to an advanced rule editor when opened from this control.
        /// This configuration includes the validation type on which the editor's component pickers will be based, etc.
        /// If the value you set here is null, it is ignored.
        /// </summary>
        public AdvancedRuleEditorConfiguration AdvancedEditorConfiguration
        {
            get
            {
                if (m_advancedEditorConfiguration == null)
                {
                    m_advancedEditorConfiguration = new AdvancedRuleEditorConfiguration();
                }
                return m_advancedEditorConfiguration;
            }
            set
            {
                if (value != null)
                {
                    m_advancedEditorConfiguration = value;
                }
            }
        }

        /// <summary>
        /// Gets the selected rule as an ECRule, an object that tracks whether the rule is active and has descriptive text that is inaccessible to the standard workflow rule object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ECRule SelectedECRule
        {
            get { return m_selectedRule; }
        }

        /// <summary>
        /// Gets the selected rule as the standard rule object, which does not track activity or have descriptive text.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rule SelectedRule
        {
            get
            {
                if (SelectedECRule != null)
                {
                    return RuleFactory.CreateRule(SelectedECRule);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the index of the selected rule in the rule list, zero-based.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
        }

        /// <summary>
        /// Gets the actively selected rule set as a standard RuleSet with rules inside, does not include rule names or conditions in readonly format.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RuleSet SelectedRuleSet
        {
            get
            {
                ECRuleSet ruleSet = m_ruleSetComboBox.SelectedItem as ECRuleSet;
                if (ruleSet != null && ruleSet.Rules.Count > 0)
                {
                    RuleSet conditionalRuleSet = RuleFactory.CreateRuleSet(ruleSet.Name, ruleSet.ChainingBehavior, ruleSet.Rules);
                    conditionalRuleSet.Description = ruleSet.Description;
                    return conditionalRuleSet;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the currently selected rule set as a ECRuleSet with customizable rule set properties.
        /// </summary>
        public ECRuleSet SelectedECRuleSet
        {
            get
            {
                return m_ruleSetComboBox.SelectedItem as ECRuleSet;
            }
        }

        /// <summary>
        /// Gets whether the selected rule has all of its parameters set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SelectedRuleHasAllParameters
        {
            get
            {
                return (SelectedECRule != null && SelectedECRule.HasAllParametersSet());
            }
        }

        /// <summary>
        /// Gets a readonly enumerator containing all of the template ECRuleSets from which new rules can be created.
        /// </summary>
        public IEnumerable<ECRuleSet> ECRuleTemplatesEnumerator
        {
            get
            {
                foreach (ECRuleSet ruleSet in m_templateRuleSets)
                {
                    yield return ruleSet;
                }
            }
        }

        /// <summary>
        /// Gets a new List of the ECRule objects from the rule list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<ECRule> ECRules
        {
            get
            {
                List<ECRule> rules = new List<ECRule>();
                foreach (ListViewItem ruleItem in m_ruleListView.Items)
                {
                    rules.Add(ruleItem.Tag as ECRule);
                }
                return rules;
            }
        }

        /// <summary>
        /// Gets a new List of the ECRuleSet objects from the rule set combobox.
        /// </summary>
        public IList<ECRuleSet> ECRuleSets
        {
            get
            {
                IList<ECRuleSet> ruleSets = new List<ECRuleSet>();
                foreach (object obj in this.m_ruleSetComboBox.Items)
                {
                    ECRuleSet ruleSet = obj as ECRuleSet;
                    if (ruleSet != null)
                    {
                        ruleSets.Add(ruleSet);
                    }
                }
                return ruleSets;
            }
        }

        /// <summary>
        /// Gets or sets whether to show the rule set combobox and the layout logic it requires.
        /// False forces the layout logic to use the entire control for the rule list even if the rule set combobox is left in the control accidentally.
        /// Anytime you set this property it fires the ShowRuleSetsChanged event.
        /// If this is false you should add a rule set to serve as a default to other new rule sets.
        /// </summary>
        public bool ShowRuleSets
        {
            get
            {
                return m_showRuleSets;
            }
            set
            {
                m_showRuleSets = value;
                OnShowRuleSetsChanged();
            }
        }

        #endregion

        #region property change methods

        private void OnShowRuleSetsChanged()
        {
            if (this.ShowRuleSets)
            {
                //set the row height of the ruleset combo box label to its inital value.
                this.m_ruleSetAndRulesTable.RowStyles[0].Height = 47;
                //Set the rule toolstrip buttons.
                this.m_duplicateRuleButton.Visible = false;
                this.m_duplicateRuleSplitButton.Visible = true;
            }
            else
            {
                //set the row height of the ruleset combo box label to 0,
                this.m_ruleSetAndRulesTable.RowStyles[0].Height = 0;
                //Set the rule toolstrip buttons.
                this.m_duplicateRuleButton.Visible = true;
                this.m_duplicateRuleSplitButton.Visible = false;
            }
            this.m_copyToRuleSetToolStripMenuItem.Enabled = this.ShowRuleSets;
            if (ShowRuleSetsChanged != null)
            {
                ShowRuleSetsChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Gets or sets whether to allow rule set editing.
        /// If this is false, the developer should first add valid ECRuleSets to the control from whose rules the user should be able to create and edit new rules.
        /// </summary>
        public bool RuleSetEditingEnabled
        {
            get
            {
                return m_ruleSetEditingEnabled;
            }
            set
            {
                m_ruleSetEditingEnabled = value;
                OnEnableRuleSetEditingChanged();
            }
        }

        private void OnEnableRuleSetEditingChanged()
        {
            int editIdx = this.m_ruleSetComboBox.FindString(LocalizedStrings.EditRuleSet);
            if (!this.RuleSetEditingEnabled)
            {
                //RuleSetEditingEnabled = false
                if (editIdx > 0 && editIdx < this.m_ruleSetComboBox.Items.Count)
                {
                    this.m_ruleSetComboBox.Items.RemoveAt(editIdx);
                }
            }
            else
            {
                //RuleSetEditingEnabled = true
                if (editIdx < 0)
                {
                    this.m_ruleSetComboBox.Items.Add(LocalizedStrings.EditRuleSet);
                }
            }

            if (RuleSetEditingEnabledChanged != null)
            {
                RuleSetEditingEnabledChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Gets or sets whether or not to allow rule creation using rule templates.
        /// </summary>
        public bool NewRuleFromTemplatesEnabled
        {
            get
            {
                return this.m_newRuleFromTemplatesEnabled;
            }
            set
            {
                m_newRuleFromTemplatesEnabled = value;
                OnNewRuleFromTemplatesEnabled(true);
            }
        }

        /// <summary>
        /// Updates the visibility of the rule creation buttons.
        /// </summary>
        /// <param name="raiseChangedEvent">Whether to raise the NewRuleFromTemplatesEnabledChanged event.</param>
        private void OnNewRuleFromTemplatesEnabled(bool raiseChangedEvent)
        {
            bool haveTemplates = (m_templateRuleSets.Count > 0);
            this.m_newRuleSplitButton.Visible = (this.RuleCreationAndAdvancedEditingEnabled && this.NewRuleFromTemplatesEnabled);
            // The stand-alone template button only shows when full creation is off, and only when
            // there are templates.
            m_newFromTemplateButton.Visible = (this.NewRuleFromTemplatesEnabled && !this.RuleCreationAndAdvancedEditingEnabled) ? haveTemplates : false;
            this.m_newRuleButton.Visible = (!this.NewRuleFromTemplatesEnabled && this.RuleCreationAndAdvancedEditingEnabled);

            if (raiseChangedEvent && NewRuleFromTemplatesEnabledChanged != null)
            {
                NewRuleFromTemplatesEnabledChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets whether or not to allow rule creation and rule advanced editing.
        /// </summary>
        public bool RuleCreationAndAdvancedEditingEnabled
        {
            get
            {
                return m_ruleCreationAndAdvancedEditingEnabled;
            }
            set
            {
                m_ruleCreationAndAdvancedEditingEnabled = value;
                OnRuleCreationAndAdvancedEditingEnabled();
            }
        }
        
        /// <summary>
        /// Updates the visibility of the rule creation and editing buttons.
        /// </summary>
        private void OnRuleCreationAndAdvancedEditingEnabled()
        {
            this.m_newRuleSplitButton.Visible = (this.RuleCreationAndAdvancedEditingEnabled && this.NewRuleFromTemplatesEnabled);
            this.m_editRuleButton.Visible = this.RuleCreationAndAdvancedEditingEnabled;
            this.OnNewRuleFromTemplatesEnabled(false);

            if (RuleCreationAndAdvancedEditingEnabledChanged != null)
            {
                RuleCreationAndAdvancedEditingEnabledChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets whether to hide the rule list toolstrip for a cleaner user experience.
        /// </summary>
        public bool ShowRuleToolStrip
        {
            get
            {
                return m_showRuleToolStrip;
            }
            set
            {
                m_showRuleToolStrip = value;
                this.m_ruleListViewToolStrip.Visible = this.ShowRuleToolStrip;
                if (ShowRuleToolStripChanged != null)
                {
                    ShowRuleToolStripChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to give the user a warning when deleting a rule from the visible rule list.
        /// </summary>
        public bool ShowRuleDeletionWarning
        {
            get
            {
                return m_showRuleDeletionWarning;
            }
            set
            {
                m_showRuleDeletionWarning = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of the rule list column header, indicating what kind of rules go in the rule list.
        /// </summary>
        public string RuleListText
        {
            get
            {
                return this.m_ruleListView.Columns[0].Text;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.m_ruleListView.Columns[0].Text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text that appears in the rule viewer/editor directions box when a rule is selected.
        /// </summary>
        public string RuleDescriptionText
        {
            get
            {
                return this.m_ruleViewReplaceControl1.DirectionsText;
            }
            set
            {
                this.m_ruleViewReplaceControl1.DirectionsText = value;
            }
        }

        /// <summary>
        /// Gets or sets the text that appears in the rule deletion warning message box.
        /// When not set, a localized default warning is used.
        /// </summary>
        public string DeleteRuleWarningText
        {
            get
            {
                return m_ruleDeleteWarningText;
            }
            set
            {
                m_ruleDeleteWarningText = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption that appears on the rule template list window.
        /// When not set, the window keeps its own caption.
        /// </summary>
        public string TemplatePickerWindowTitle
        {
            get
            {
                return m_templatePickerWindowTitle;
            }
            set
            {
                m_templatePickerWindowTitle = value;
            }
        }

        internal bool ShowCheckBoxes
        {
            get
            {
                return m_ruleListView.CheckBoxes;
            }
            set
            {
                m_ruleListView.CheckBoxes = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether to turn off the controls activation checkboxes and associated logic as well as the rule toolstrip.
        /// Intended for use to create a selection list of rules from the full rule sets to be used in an Viewer Options user input dialog without requiring
        /// the user to enter all opions in a potentially confusing activation checkbox user interface.
        /// </summary>
        public bool SimplePickerModeEnabled
        {
            get { return m_simplePickerModeEnabled; }
            set 
            {
                if(value)
                {
                    // The current settings are saved only when the mode is switched on. Switching
                    // it off restores them only if the mode was on, so calling "off" twice does
                    // not restore stale values.
                    m_savedShowCheckBoxesSetting = ShowCheckBoxes;
                    m_savedShowToolStripSetting = ShowRuleToolStrip;
                    ShowCheckBoxes = false;
                    ShowRuleToolStrip = false;
                }
                else if(SimplePickerModeEnabled)
                {
                    ShowCheckBoxes = m_savedShowCheckBoxesSetting;
                    ShowRuleToolStrip = m_savedShowToolStripSetting;
                }
                m_simplePickerModeEnabled = value;
                RepopulateRuleList();
            }
        }

        /// <summary>
        /// Gets or sets the ToolStripItemDisplayStyle for the rule toolstrip at the top of the Rule ListView.
        /// </summary>
        public ToolStripItemDisplayStyle RuleToolStripItemDisplayStyle
        {
            get
            {
                return this.m_ruleToolStripItemDisplayStyle;
            }
            set
            {
                if (value != m_ruleToolStripItemDisplayStyle)
                {
                    m_ruleToolStripItemDisplayStyle = value;
                    //apply the display style to all toolstrip items
                    foreach (ToolStripItem item in this.m_ruleListViewToolStrip.Items)
                    {
                        item.DisplayStyle = this.RuleToolStripItemDisplayStyle;
                    }
                }
            }
        }

        #region property change events

        /// <summary>
        /// Event that is fired whenever a rule or rule set is created, changed, or deleted.
        /// </summary>
        public event EventHandler<RuleOrRuleSetChangedEventArgs> RuleOrRuleSetChanged;
        
        /// <summary>
        /// Event that is fired whenever a parameter link is clicked in the rule text box.
        /// </summary>
        public event EventHandler<ParameterChangeEventArgs> ParameterLinkClicked;
        
        /// <summary>
        /// Event that is fired whenever a parameter is set in the rule text box.
        /// </summary>
        public event EventHandler<ParameterChangeEventArgs> ParameterSet;

        /// <summary>
        /// Event that is fired whenever a rule in the rule list has been validated.
        /// </summary>
        public event EventHandler<RuleValidationEventArgs> RuleValidation;
        
        /// <summary>
        /// Event that is fired whenever the selected item index changes, which occurs when the user clicks on an item in the rule list, or when a new item is created.
        /// </summary>
        public event EventHandler<EventArgs> SelectedRuleIndexChanged;
        
        /// <summary>
        /// Event that is fired whenever the showrulesets property changes.
        /// </summary>
        public event EventHandler<EventArgs> ShowRuleSetsChanged;
        
        /// <summary>
        /// Event that is fired whenever the ruleseteditingenabled property changes.
        /// </summary>
        public event EventHandler<EventArgs> RuleSetEditingEnabledChanged;
        
        /// <summary>
        /// Event that is fired whenever the RuleCreationAndAdvancedEditingEnabled property changes.
        /// </summary>
        public event EventHandler<EventArgs> RuleCreationAndAdvancedEditingEnabledChanged;
        
        /// <summary>
        /// Event that is fired whenever the NewRuleFromTemplatesEnabled property changes.
        /// </summary>
        public event EventHandler<EventArgs> NewRuleFromTemplatesEnabledChanged;
        
        /// <summary>
        /// Event that is fired whenever the ShowRuleToolStrip property changes.
        /// </summary>
        public event EventHandler<EventArgs> ShowRuleToolStripChanged;
        
        #endregion
        #endregion

        #region form controls event handlers

        /// <summary>
        /// The rule viewer events are hooked up at load time, not in the constructor.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            //Handle rule link click to allow revalidation when user clicks on a parameter value to change it.
            m_ruleViewReplaceControl1.RuleTextBox.LinkClicked += RuleTextBox_LinkClicked;

            //Handle parameter values set through the rule viewer to allow revalidation.
            m_ruleViewReplaceControl1.ParameterSet += m_ruleViewReplaceControl1_ParamterSet;

            //Startup with the Rule buttons disabled
            EnableToolStripButtons(false, false);
        }

        private void RuleTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            //Re-Valdiate the rule since a value changed
            bool ruleIsValid;
            // This indexes the list with the cached SelectedIndex, which must be valid when the
            // link is clicked.
            ListViewItem selectedItem = this.m_ruleListView.Items[this.SelectedIndex];

            ruleIsValid = CheckValidationAndSetValidationFeedback(ref selectedItem, selectedItem.Checked);

            if (ParameterLinkClicked != null)
            {
                ParameterLinkClicked(this, new ParameterChangeEventArgs(m_ruleValidation, this.SelectedIndex, ruleIsValid));
            }

            if (m_ruleValidation != null)
            {
                this.m_ruleValidation.Errors.Clear();
            }
        }

        private void m_ruleViewReplaceControl1_ParamterSet(object sender, LinkClickedEventArgs e)
        {
            //Re-Valdiate the rule since a value changed
            bool ruleIsValid;
            ListViewItem selectedItem = this.m_ruleListView.Items[this.SelectedIndex];
            ruleIsValid = CheckValidationAndSetValidationFeedback(ref selectedItem, selectedItem.Checked);

            if (ParameterSet != null)
            {
                ParameterSet(this, new ParameterChangeEventArgs(m_ruleValidation, this.SelectedIndex, ruleIsValid));
            }

            if (m_ruleValidation != null)
            {
                this.m_ruleValidation.Errors.Clear();
            }
            OnRuleOrRuleSetChanged((selectedItem.Tag as ECRule), ChangeStatus.Changed, null, ChangeStatus.Unchanged);
        }

        private void m_ruleListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshControl(true);
        }

        private void m_ruleListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = this.m_ruleListView.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                try
                {

                    // Redraw is switched off through WM_SETREDRAW so that selecting the item and
                    // opening the editor do not repaint the control in between. The finally block
                    // always turns redraw back on and invalidates the control, even when opening
                    // the editor throws; without it the control would stay frozen.
                    User32.SendMessage(this.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                    item.Selected = true;
                    if (e.Button == MouseButtons.Left)
                    {
                        this.m_editRuleButton_Click(sender, new EventArgs());
                    }
                }
                finally
                {
                    User32.SendMessage(this.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                    this.Invalidate(true);
                }
            }
        }

        private void RepopulateRuleList()
        {
            //used to restore selected rules
            List<ECRule> selectItems = new List<ECRule>();
            foreach (ListViewItem item in this.m_ruleListView.SelectedItems)
            {
                selectItems.Add((ECRule)item.Tag);
            }

            try
            {
                // Selection is saved by rule object before the list is cleared, then restored by
                // name after the rebuild. Restoring uses SelectRule, so a name that matches
                // nothing after the rebuild simply leaves nothing selected.
                User32.SendMessage(this.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);

                //now do the repopulate
                this.m_ruleListView.Items.Clear();
                // Rules are sorted by priority before the list is rebuilt, so the list order
                // follows priority and not insertion order. This call reads SelectedECRuleSet, so
                // the combobox must have an ECRuleSet selected; when the "edit" entry or nothing
                // is selected this dereferences null.
                this.SelectedECRuleSet.OrderRulesByPriority();
                foreach (ECRule rule in this.SelectedECRuleSet.Rules)
                {
                    AddRuleToListView(rule, false);
                }

                foreach (ECRule savedRule in selectItems)
                {
                    this.SelectRule(savedRule.Name);
                }
            }
            finally
            {
                User32.SendMessage(this.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
            }
            // RefreshControl runs after redraw is switched back on, because it suspends and
            // resumes redraw itself and ends by invalidating.
            RefreshControl(false);
        }

        private void RefreshControl(bool indexChanged)
        {
            try
            {
                User32.SendMessage(this.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                if (m_ruleListView.SelectedItems.Count > 0)
                {
                    ECRule ruleToRefresh = m_ruleListView.SelectedItems[0].Tag as ECRule;
                    m_ruleViewReplaceControl1.ForceReadOnly = this.SimplePickerModeEnabled;
                    m_ruleViewReplaceControl1.SetRule(ruleToRefresh);
                    this.m_selectedRule = ruleToRefresh;
                    // m_selectedIndex and m_selectedRule are only updated here and in Clear. The
                    // event handlers that index Items by SelectedIndex depend on this running
                    // after every change to the selection.
                    this.m_selectedIndex = m_ruleListView.SelectedIndices[0];
                    EnableToolStripButtons(true, ruleToRefresh.ReadOnly);
                }
                else
                {
                    // -1 marks "nothing selected". DeleteSelectedRule checks for it, but the
                    // label-edit and parameter handlers index Items with it directly.
                    this.m_selectedIndex = -1;
                    this.m_selectedRule = null;
                    m_ruleViewReplaceControl1.Clear();
                    EnableToolStripButtons(false, false);
                }
                m_ruleListView.LabelEdit = !this.SimplePickerModeEnabled;
                if (indexChanged && SelectedRuleIndexChanged != null)
                {
                    SelectedRuleIndexChanged(this, new EventArgs());
                }

                if (m_ruleListView.Items.Count > 0)
                {
                    m_ruleListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                    // Columns are first sized to their content. If that comes out narrower than
                    // the header width saved in InitRuleSets, they are sized to the header
                    // instead, so the header text is never cut off.
                    if (m_ruleHeaderWidth > m_ruleListView.Columns[0].Width)
                    {
                        m_ruleListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    }
                }
                else
                {
                    m_ruleListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
            }
            finally
            {
                User32.SendMessage(this.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                this.Invalidate(true);
            }
        }

        private void EnableToolStripButtons(bool enable, bool selectedRuleIsReadOnly)
        {
            bool ruleSetIsEditable = true;
            if (this.SelectedECRuleSet != null)
            {
                ruleSetIsEditable = !this.SelectedECRuleSet.ReadOnly;
            }
            bool haveTemplates = (m_templateRuleSets.Count > 0);

            this.m_duplicateRuleSplitButton.Enabled = enable;
            // The plain duplicate button depends on the rule set being editable. The split button
            // does not, because its drop-down can copy into another, writable rule set.
            this.m_duplicateRuleButton.Enabled = (enable) ? ruleSetIsEditable : false;
            this.m_newRuleSplitButton.Enabled = (!RuleCreationAndAdvancedEditingEnabled) ? false : ruleSetIsEditable;
            // Creating a rule from a template needs three things: the feature switched on, an
            // editable rule set, and at least one template rule set.
            this.m_newFromTemplateButton.Enabled = (!NewRuleFromTemplatesEnabled || !ruleSetIsEditable) ? false : haveTemplates;

            this.m_moveRuleDownButton.Enabled = enable;
            this.m_moveRuleUpButton.Enabled = enable;

            this.m_editRuleButton.Enabled = (enable && this.RuleCreationAndAdvancedEditingEnabled);
            // A read-only rule cannot be deleted, even when the rule set itself is editable.
            this.m_deleteRuleButton.Enabled = (enable && !selectedRuleIsReadOnly);
            this.m_copyToRuleSetToolStripMenuItem.Enabled = !ShowRuleSets ? false : enable;
        }
        
        /// <summary>
        /// May trigger RuleOrRuleSetChanged depending on the outcome of the template picker.
        /// </summary>
        /// <param name="sender">Button that initiated this event.</param>
        /// <param name="e">Standard arguments.</param>
        private void m_newFromTemplateButton_Click(object sender, EventArgs e)
        {
            //get the template rule set + rule to copy.
            RuleTemplatePickerForm picker = new RuleTemplatePickerForm(m_templateRuleSets);
            if (!string.IsNullOrEmpty(this.TemplatePickerWindowTitle))
            {
                picker.Text = TemplatePickerWindowTitle;
            }
            DialogResult result = picker.ShowDialog();
            if (DialogResult.OK == result)
            {
                //get a copy of the ecrule, 
                ECRule selectedRuleCopy = picker.SelectedECRuleCopy;
                //add the rule to the selected rule set
                this.AddRuleFromChildControl(selectedRuleCopy, true);
            }
        }

        /// <summary>
        /// May trigger RuleOrRuleSetChanged depending on the outcome of the new rule editor.
        /// </summary>
        /// <param name="sender">Button that initiated this event.</param>
        /// <param name="e">Standard arguments.</param>
        private void m_newRuleButton_ButtonClick(object sender, EventArgs e)
        {

            AdvancedRuleEditorForm advancedEditor = new AdvancedRuleEditorForm();
            advancedEditor.Text = LocalizedStrings.CreateRule;
            advancedEditor.FormClosing += advancedEditor_FormClosing;
            advancedEditor.FormClosed += advancedEditor_FormClosed;

            //Pass the parent to the AdvancedEditor so that it can select valid components
            SetAdvancedEditorConfiguration(advancedEditor, AdvancedEditorConfiguration.Rule, true);
            advancedEditor.Show(this);
        }

        /// <summary>
        /// May trigger RuleOrRuleSetChanged depending on the outcome of the rule editor.
        /// </summary>
        /// <param name="sender">Button that initiated this event.</param>
        /// <param name="e">Standard arguments.</param>
        private void m_editRuleButton_Click(object sender, EventArgs e)
        {
            ECRule ruleToEdit = this.SelectedECRule;
            if (ruleToEdit != null && m_editRuleButton.Enabled && m_editRuleButton.Visible)
            {
                AdvancedRuleEditorForm advancedEditor = null;
                // Each rule maps to at most one open advanced editor, keyed by the rule object. A
                // second request for the same rule brings the existing editor to the front instead
                // of opening a duplicate.
                if (!m_rulesInAdvancedEditors.TryGetValue(ruleToEdit, out advancedEditor))
                {
                    //create a new editor to edit the rule.
                    advancedEditor = new AdvancedRuleEditorForm();
                    advancedEditor.Text = LocalizedStrings.EditRule;
                    advancedEditor.FormClosing += advancedEditor_FormClosing;
                    advancedEditor.FormClosed += advancedEditor_FormClosed;
                    this.SetAdvancedEditorConfiguration(advancedEditor, ruleToEdit, false);
                    advancedEditor.Show(this);
                }
                else
                {
                    //the rule is already open in an editor, bring that editor to the front.
                    advancedEditor.BringToFront();
                    advancedEditor.Focus();
                }
            }
        }

        private void advancedEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            AdvancedRuleEditorControl editorControl = sender as AdvancedRuleEditorControl;
            if (editorControl != null)
            {
                editorControl.Dispose();
            }
        }

        private void advancedEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            AdvancedRuleEditorForm advancedEditor = sender as AdvancedRuleEditorForm;
            if (advancedEditor == null)
            {
                return;
            }

            // A context holding a RuleCopy means the editor was given a rule through
            // SetAdvancedEditorConfiguration. Without a context, the editor started empty, so on
            // OK the result is added as a brand-new rule.
            ECRule ruleToFinish = advancedEditor.EditorControl.Rule;
            RuleEditingContext context = advancedEditor.Tag as RuleEditingContext;
            if (context != null && context.RuleCopy != null)
            {
                if (DialogResult.OK == advancedEditor.DialogResult)
                {
                    //name changes make it all new.
                    RenameRuleIfOneWithTheSameNameExistsInTheTargetRuleSet(ref ruleToFinish, context.RuleSet);
                    if (context.CreateRule)
                    {
                        this.AddRule(ruleToFinish);
                        OnRuleOrRuleSetChanged(ruleToFinish, ChangeStatus.Changed, context.RuleSet, ChangeStatus.New);
                    }
                    else
                    {
                        this.OnRuleOrRuleSetChanged(ruleToFinish, ChangeStatus.Changed, context.RuleSet, ChangeStatus.Unchanged);
                    }
                    this.RepopulateRuleList();
                    this.SelectRuleItem(ruleToFinish.Name);

                    this.BringToFront();
                    this.Focus();
                }
                else
                {
                    //CreateRule: the user pressed cancel in the new rule editor, so we do nothing with the current rule instance.
                    //EditRule: revert to the original copy
                    if (!context.CreateRule)
                    {
                        // On cancel for an edit, the instance the editor changed is swapped for
                        // the copy taken before editing. The copy is added at the end, but
                        // RepopulateRuleList sorts by priority, so it shows up in its priority
                        // position.
                        context.RuleSet.Rules.Remove(ruleToFinish);
                        context.RuleSet.Rules.Add(context.RuleCopy);
                    }
                    this.RepopulateRuleList();
                }
                // The editor is removed from the map by rule key. If that key is no longer found,
                // the entry is found by editor reference instead, so closed editors are not left
                // in the map and later edits of the same rule still open a fresh editor.
                if (!m_rulesInAdvancedEditors.Remove(ruleToFinish))
                {
                    //the rule key was not found, so look the editor up by reference instead.
                    ECRule ruleToRemove = null;
                    foreach (KeyValuePair<ECRule, AdvancedRuleEditorForm> kvp in m_rulesInAdvancedEditors)
                    {
                        if (ReferenceEquals(kvp.Value, advancedEditor))
                        {
                            ruleToRemove = kvp.Key;
                        }
                    }
                    if (ruleToRemove != null)
                    {
                        m_rulesInAdvancedEditors.Remove(ruleToRemove);
                    }
                }
            }
            else
            {
                if (DialogResult.OK == advancedEditor.DialogResult)
                {
                    this.AddRuleFromChildControl(ruleToFinish, false);
                    // A null context means no rule set is reported, so handlers of
                    // RuleOrRuleSetChanged must accept a null rule set.
                    OnRuleOrRuleSetChanged(ruleToFinish, ChangeStatus.New, context != null ? context.RuleSet : null, ChangeStatus.Unchanged);
                    this.BringToFront();
                    this.Focus();
                }
            }
        }

        private void SetAdvancedEditorConfiguration(AdvancedRuleEditorForm advancedEditor, ECRule ruleToEdit, bool createRule)
        {
            // The validator is refreshed on the shared configuration every time an editor opens,
            // so a change to ValidationType reaches editors opened afterwards.
            AdvancedEditorConfiguration.RuleValidator = RuleValidator;
            //will be the same for all new rules, and for edit of a rule that came from a rule set, but definitely new, not referncing an existing rule set
            advancedEditor.EditorControl.SetEditorConfiguration(AdvancedEditorConfiguration);

            //has to be parsed again since we don't store the quick edit lists
            List<ECRuleSet> ruleSets = new List<ECRuleSet>();
            // Components are collected from the current rule sets and, if enabled, from the
            // templates each time an editor opens. Null entries are skipped.
            if (ECRuleSets != null && AdvancedEditorConfiguration.ParseOtherRulesForComponents)
            {
                foreach (ECRuleSet ruleSet in ECRuleSets)
                {
                    if (ruleSet != null)
                    {
                        ruleSets.Add(ruleSet);
                    }
                }
            }

            if (ECRuleTemplatesEnumerator != null && AdvancedEditorConfiguration.ParseTemplateRulesForComponents)
            {
                foreach (ECRuleSet templateSet in ECRuleTemplatesEnumerator)
                {
                    if (templateSet != null)
                    {
                        ruleSets.Add(templateSet);
                    }
                }
            }

            advancedEditor.EditorControl.AddConditionsAndActionsFromRuleSets(ruleSets);

            if (ruleToEdit != null)
            {
                //keep the instance unchanged and track a copy of the instance that we can revert to if the user cancels their changes.
                advancedEditor.EditorControl.Rule = ruleToEdit;
                // A separate copy is built from the rule instance and kept in the editor's Tag,
                // and the editor works on the live rule. Cancel restores the copy; the ReadOnly
                // flag is copied across by hand.
                ECRule ruleToEditCopy = new ECRule(ruleToEdit.ConstructRuleInstance());
                ruleToEditCopy.ReadOnly = ruleToEdit.ReadOnly;
                
                RuleEditingContext context = new RuleEditingContext();
                context.CreateRule = createRule;
                context.RuleCopy = ruleToEditCopy;
                context.RuleSet = SelectedECRuleSet;
                advancedEditor.Tag = context;

                // Dictionary.Add throws if the rule already has an editor. m_editRuleButton_Click
                // checks the map before getting here, but the new-rule path passes
                // AdvancedEditorConfiguration.Rule without that check.
                m_rulesInAdvancedEditors.Add(ruleToEdit, advancedEditor);
            }
        }

        /// <summary>
        /// Adds a rule created by a child control to the current rule set, then selects it and brings it into view.
        /// </summary>
        /// <param name="rule">The rule to add.</param>
        /// <param name="selectNameForEdit">Whether to start editing the rule's name.</param>
        private void AddRuleFromChildControl(ECRule rule, bool selectNameForEdit)
        {
            // The rule is added to the rule set first and the list is rebuilt. It is then found by
            // name, which is unique after the rename in AddRuleToRuleSet, so the lookup finds this
            // rule.
            this.AddRuleToRuleSet(rule, true);
            this.RepopulateRuleList();
            ListViewItem itemToSelectAndEnsureVisible = this.FindRuleItem(rule.Name);
            itemToSelectAndEnsureVisible.Selected = true;
            itemToSelectAndEnsureVisible.EnsureVisible();
            if (selectNameForEdit)
            {
                itemToSelectAndEnsureVisible.BeginEdit();
				// BeginEdit is called twice in a row.
				itemToSelectAndEnsureVisible.BeginEdit();
			}
        }

        private void m_ruleListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem item = m_ruleListView.Items[e.Index];
            ECRule correspondingRule = item.Tag as ECRule;

            // ItemCheck fires before the check state changes, so the new state is taken from
            // e.NewValue and not from item.Checked.
            bool selectedItemIsChecked = (e.NewValue == CheckState.Checked) ? true : false;
            CheckValidationAndSetValidationFeedback(ref item, selectedItemIsChecked);
            // The change event is raised only when the stored Active flag actually differs.
            // Setting the checkbox from AddRuleToListView, to the rule's own value, raises
            // nothing.
            if (correspondingRule.Active != selectedItemIsChecked)
            {
                correspondingRule.Active = selectedItemIsChecked;
                OnRuleOrRuleSetChanged(correspondingRule, ChangeStatus.Changed, null, ChangeStatus.Unchanged);
            }           
        }

        private void m_duplicateRuleButton_ButtonClick(object sender, EventArgs e)
        {
            this.DuplicateSelectedRule();
        }

        private void DuplicateSelectedRule()
        {
            if (this.SelectedECRuleSet.ReadOnly)
            {
                MessageBox.Show(this, LocalizedStrings.CanNotCopyRuleSetReadOnly, LocalizedStrings.CanNotEdit,
                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, 0);
                return;
            }


            // The copy gets the copy suffix and is made writable. It is then renamed with a number
            // if needed, for example "Rule copy 2", before AddRule. AddRule renames again against
            // the same set, which changes nothing by then.
            ECRule copyToMake = CopySelectedRule(true);
            RenameRuleIfOneWithTheSameNameExistsInTheTargetRuleSet(ref copyToMake, this.SelectedECRuleSet);
            this.AddRule(copyToMake);
        }

        private void m_deleteRuleButton_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedRule(this.ShowRuleDeletionWarning);
        }

        /// <summary>
        /// Keeps the control layout readable by having the currently selected rule selected after deletion-or the next one if there is one or the new last one.
        /// </summary>
        private void DeleteSelectedRule(bool showWarning)
        {
            try
            {
                User32.SendMessage(this.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                // The index is taken before removal, so the item that slides into the same slot is
                // selected next. If the last item was deleted, the new last item is selected; an
                // empty list leaves no selection.
                int originalIndex = this.SelectedIndex;

                if (this.SelectedIndex > -1 && m_ruleListView.Items.Count > this.SelectedIndex)
                {
                    // Without a warning, deleteResult starts as Yes and the delete goes ahead.
                    DialogResult deleteResult = DialogResult.Yes;
                    if (showWarning)
                    {
                        String deleteWarning;
                        if (string.IsNullOrEmpty(this.DeleteRuleWarningText))
                        {
                            deleteWarning = LocalizedStrings.AreYouSureYouWantToDeleteRule;
                        }
                        else
                        {
                            deleteWarning = this.DeleteRuleWarningText;
                        }
                        deleteResult = MessageBox.Show(deleteWarning, LocalizedStrings.DeleteRule,
                                              MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, 0);
                    }
                    if (DialogResult.Yes == deleteResult)
                    {
                        ECRule deletedRule = this.SelectedECRule;
                        // The rule is read before the list item is removed, because removing the
                        // item changes the selection and so SelectedECRule.
                        m_ruleListView.Items.RemoveAt(this.SelectedIndex);
                        this.SelectedECRuleSet.Rules.Remove(deletedRule);
                        //There are more items than the one you deleted, let's try to select the next one
                        if (m_ruleListView.Items.Count > originalIndex)
                        {
                            m_ruleListView.Items[originalIndex].Selected = true;
                        }
                        //else try the last one
                        else if (m_ruleListView.Items.Count > 0)
                        {
                            m_ruleListView.Items[m_ruleListView.Items.Count - 1].Selected = true;
                        }
                        OnRuleOrRuleSetChanged(deletedRule, ChangeStatus.Deleted, this.SelectedECRuleSet, ChangeStatus.Changed);
                    }
                }
            }
            finally
            {
                User32.SendMessage(this.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                this.Invalidate(true);
            }
        }

        private void m_ruleListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            MethodInvoker refesher = null;

            ListViewItem selectedItem = this.m_ruleListView.Items[this.SelectedIndex];
            if (!string.IsNullOrEmpty(e.Label))
            {
                // FindRuleItem also matches names carrying the read-only suffix, so the new name
                // is rejected when it equals another rule's name or that name plus the suffix.
                if (this.FindRuleItem(e.Label) != null)
                {
                    String errorMsgFormat = String.Format(CultureInfo.CurrentCulture, LocalizedStrings.NameAlreadyExists, e.Label);
                    MessageBox.Show(this, errorMsgFormat, LocalizedStrings.CanNotChangeName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                    e.CancelEdit = true;
                    return;
                }
                this.SelectedECRule.Name = e.Label;
                
                // The priority adjustment must run after the new name is set, because the ordering
                // it checks may depend on names.
                AdjustPriorityToAvoidOrderChangeOnRename(e);

                if (null == refesher)
                {
                    refesher = delegate()
                    {
                        selectedItem.Text = e.Label;
                        CheckValidationAndSetValidationFeedback(ref selectedItem, selectedItem.Checked);
                        this.RepopulateRuleList();
                    };
                }

                // The list is rebuilt through BeginInvoke, after AfterLabelEdit returns.
                // Rebuilding inside the handler would clear the item the ListView is still
                // finishing the edit on.
                this.BeginInvoke(refesher);
                OnRuleOrRuleSetChanged(this.SelectedECRule, ChangeStatus.Changed, null, ChangeStatus.Unchanged);
            }
            else
            {
                CheckValidationAndSetValidationFeedback(ref selectedItem, selectedItem.Checked);
            }
        }

        private void AdjustPriorityToAvoidOrderChangeOnRename(LabelEditEventArgs e)
        {
            ECRule previous = GetRuleAtIndex(e.Item - 1);
            ECRule current = GetRuleAtIndex(e.Item);
            ECRule next = GetRuleAtIndex(e.Item + 1);


            //get ordering on initial cache
            OrderedRuleList originalOrder = new OrderedRuleList();
            List<ECRule> originalTracker = new List<ECRule>();
            if (previous != null)
            {
                originalOrder.Add(previous);
                originalTracker.Add(previous);
            }
            if (current != null)
            {
                originalOrder.Add(current);
                originalTracker.Add(current);
            }
            if (next != null)
            {
                originalOrder.Add(next);
                originalTracker.Add(next);
            }
            originalOrder.RefreshOrder();

            //Check the updated ordering and give back the knowledge
            for (int idx = 0; idx < originalTracker.Count; idx++)
            {
                // If the order of the three changes, the rule is removed and put back at its own
                // index. Its position in Rules stays where it was.
                if (originalTracker[idx].Name != originalOrder[idx].Name)
                {
                    int existingCurrentIdx = this.SelectedECRuleSet.Rules.IndexOf(current);
                    this.SelectedECRuleSet.Rules.Remove(current);
                    this.SelectedECRuleSet.Rules.Insert(existingCurrentIdx, current);
                    break;
                }
            }
        }

        private ECRule GetRuleAtIndex(int index)
        {
            if (index < 0 || index >= this.m_ruleListView.Items.Count)
            {
                return null;
            }
            return m_ruleListView.Items[index].Tag as ECRule;
        }

        private void m_ruleListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (this.SelectedECRule == null || this.SelectedECRule.ReadOnly)
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Keeps the control layout readable by selecting the rule in it's new position.
        /// </summary>
        private void m_moveRuleUpButton_Click(object sender, EventArgs e)
        {
            int temp = this.SelectedIndex;

            //if not top item
            if (0 != temp)
            {
                int newIndex = temp - 1;
                ECRule selectedRuleToMove = GetRuleAtIndex(temp);
                int currentPriority = selectedRuleToMove.Priority;

                this.SelectedECRuleSet.Rules.Remove(selectedRuleToMove);
                this.SelectedECRuleSet.Rules.Insert(newIndex, selectedRuleToMove);
                // The list is rebuilt in priority order right after the move, so the move only
                // stays visible if the rule set keeps priorities in step with list order. A
                // changed priority is reported as a rule change; otherwise only the rule set is
                // reported as changed.
                RepopulateRuleList();

                if (selectedRuleToMove.Priority != currentPriority)
                {
                    OnRuleOrRuleSetChanged(selectedRuleToMove, ChangeStatus.Changed, this.SelectedECRuleSet, ChangeStatus.Changed);
                }
                else
                {
                    OnRuleOrRuleSetChanged(null, ChangeStatus.Unchanged, this.SelectedECRuleSet, ChangeStatus.Changed);
                }
            }
        }

        /// <summary>
        /// Keeps the control layout readable by selecting the rule in it's new position.
        /// </summary>
        private void m_moveRuleDownButton_Click(object sender, EventArgs e)
        {
            int temp = this.SelectedIndex;

            //if not bottom item
            if (temp < m_ruleListView.Items.Count - 1)
            {
                int newIndex = temp + 1;
                ECRule selectedRuleToMove = GetRuleAtIndex(temp);
                int currentPriority = selectedRuleToMove.Priority;

                this.SelectedECRuleSet.Rules.Remove(selectedRuleToMove);
                this.SelectedECRuleSet.Rules.Insert(newIndex, selectedRuleToMove);
                RepopulateRuleList();

                if (selectedRuleToMove.Priority != currentPriority)
                {
                    OnRuleOrRuleSetChanged(selectedRuleToMove, ChangeStatus.Changed, this.SelectedECRuleSet, ChangeStatus.Changed);
                }
                else
                {
                    OnRuleOrRuleSetChanged(null, ChangeStatus.Unchanged, this.SelectedECRuleSet, ChangeStatus.Changed);
                }
            }
        }

        private void m_ruleSetComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int originalItemIndex = 0;
            if (m_ruleSet != null)
            {
                // The index of the rule set shown before is saved, so it can be selected again if
                // the rule set editor is cancelled.
                originalItemIndex = this.m_ruleSetComboBox.FindString(m_ruleSet.Name);
            }
            //edit lets you remove and add rulesets, but you have to edit only one at a time.
            if (m_ruleSetComboBox.SelectedItem is string)
            {
                IList<ECRuleSet> tempRuleSets = this.ECRuleSets;
                using (RuleSetEditor editor = new RuleSetEditor(tempRuleSets))
                {
                    editor.StartPosition = FormStartPosition.CenterParent;
                    if (editor.ShowDialog(this) == DialogResult.OK)
                    {
                        RefreshRuleSetComboBox(editor.RuleSets, editor.ChangedRuleSets);
                    }
                    else
                    {
                        this.m_ruleSetComboBox.SelectedIndex = originalItemIndex;
                    }
                }
            }
            else
            {
                m_ruleListView.Items.Clear();
                m_ruleSet = this.m_ruleSetComboBox.SelectedItem as ECRuleSet;
                AddRulesFromRuleSet(m_ruleSet);
            }
            // The refresh runs with indexChanged true, so SelectedRuleIndexChanged fires after
            // every rule set switch.
            this.RefreshControl(true);
        }

        /// <summary>
        /// Refreshes the combobox items with the given rule sets and reports the changed rule sets.
        /// </summary>
        /// <param name="ruleSets">The rule sets to show.</param>
        /// <param name="changedRuleSets">The rule sets that were added, changed or removed.</param>
        private void RefreshRuleSetComboBox(IList<ECRuleSet> ruleSets, ICollection<ECRuleSet> changedRuleSets)
        {
            // The sets shown before the refresh are captured first, so each changed set can be
            // classed afterwards: in both lists means changed, only in the new list means new,
            // only in the old list means deleted.
            IList<ECRuleSet> originalRuleSets = this.ECRuleSets;

            m_ruleSetComboBox.Items.Clear();
            foreach (ECRuleSet tempRuleSet in ruleSets)
            {
                m_ruleSetComboBox.Items.Add(tempRuleSet);
            }
            if (this.RuleSetEditingEnabled)
            {
                m_ruleSetComboBox.Items.Add(LocalizedStrings.EditRuleSet);
            }
            // The first rule set is selected through SelectRuleSet, which also reloads the rule
            // list. With no rule sets the list is left as it was.
            if (ruleSets.Count > 0)
            {
                this.SelectRuleSet(0);
            }

            foreach (ECRuleSet tempRuleSet in changedRuleSets)
            {
                if (ruleSets.Contains(tempRuleSet))
                {
                    if (originalRuleSets.Contains(tempRuleSet))
                    {
                        OnRuleOrRuleSetChanged(null, ChangeStatus.Unchanged, tempRuleSet, ChangeStatus.Changed); //ruleset changed
                    }
                    else
                    {
                        OnRuleOrRuleSetChanged(null, ChangeStatus.Unchanged, tempRuleSet, ChangeStatus.New); //ruleset new
                    }
                }
                else
                {
                    OnRuleOrRuleSetChanged(null, ChangeStatus.Unchanged, tempRuleSet, ChangeStatus.Deleted); //ruleset deleted
                }
            }
        }

        private void m_copyToRuleSetToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (Object obj in this.m_ruleSetComboBox.Items)
            {
                ECRuleSet ruleSet = obj as ECRuleSet;
                if (ruleSet != null)
                {
                    // The target set is found by display name, which takes the first set whose
                    // name equals the clicked text. The copy goes only into the rule set object;
                    // the visible list is not rebuilt.
                    if (ruleSet.Name == e.ClickedItem.Text)
                    {
                        ECRule copyToSet;
                        copyToSet = CopySelectedRule(true);
                        RenameRuleIfOneWithTheSameNameExistsInTheTargetRuleSet(ref copyToSet, ruleSet);
                        ruleSet.Rules.Add(copyToSet);
                        OnRuleOrRuleSetChanged(copyToSet, ChangeStatus.New, ruleSet, ChangeStatus.Changed);
                        break;
                    }
                }
            }
        }

        private void m_copyToRuleSetToolStripMenu_DropDownOpening(object sender, EventArgs e)
        {
            m_copyToRuleSetToolStripMenuItem.DropDownItems.Clear();
            foreach (Object obj in this.m_ruleSetComboBox.Items)
            {
                ECRuleSet ruleSet = obj as ECRuleSet;
                // Only writable rule sets are offered as copy targets. The menu is rebuilt every
                // time it opens, so it follows the current sets.
                if (ruleSet != null && !ruleSet.ReadOnly)
                {
                    m_copyToRuleSetToolStripMenuItem.DropDownItems.Add(ruleSet.Name);
                }
            }
        }


        private void OnRuleOrRuleSetChanged(ECRule changedRule, ChangeStatus ruleChangeStatus, ECRuleSet changedRuleSet, ChangeStatus ruleSetChangeStatus)
        {
            if (RuleOrRuleSetChanged != null)
            {
                RuleOrRuleSetChanged(this, new RuleOrRuleSetChangedEventArgs(changedRule, ruleChangeStatus, changedRuleSet, ruleSetChangeStatus));
            }
        }

        private void m_ruleListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (((Keys.Delete == e.KeyCode) || (Keys.Back == e.KeyCode)) && this.SelectedECRule != null && (!this.SelectedECRule.ReadOnly))
            {
                this.DeleteSelectedRule(this.ShowRuleDeletionWarning);
            }
        }



        #endregion

        #region validation methods

        /// <summary>
        /// Gets whether all of the rules contained in the rule set all have their parameters set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RulesHaveAllParametersSet
        {
            get
            {
                foreach (ListViewItem item in m_ruleListView.Items)
                {
                    ECRule rule = item.Tag as ECRule;
                    if (rule == null)
                    {
                        return false;
                    }

                    if (!rule.HasAllParametersSet())
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the rule validation object containing the type against which the rules are to be validated.
        /// </summary>
        public RuleValidation RuleValidator
        {
            get
            {
                return m_ruleValidation;
            }
        }
        
        /// <summary>
        /// Gets or sets the type against which to validate rules.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Type ValidationType
        {
            get
            {
                if (m_ruleValidation == null)
                {
                    return null;
                }
                return m_ruleValidation.ThisType;
            }
            set
            {
                if (value == null)
                {
                    m_ruleValidation = null;
                    return;
                }
                m_ruleValidation = new RuleValidation(value, null);
            }
        }
        
        /// <summary>
        /// Tests whether the selected rule passes validation and gives the user rule status feedback,.
        /// </summary>
        /// <param name="selectedItem">The selected item from the rule list view.</param>
        /// <param name="selectedItemIsChecked">If the selected item is checked or not.</param>
        /// <returns>Whether the selected rule passes validation or not.</returns>
        private bool CheckValidationAndSetValidationFeedback(ref ListViewItem selectedItem, bool selectedItemIsChecked)
        {
            // In simple picker mode no validation runs and every item counts as valid. Fonts and
            // tooltips are not touched, and no RuleValidation event is raised.
            if(this.SimplePickerModeEnabled)
            {
                return true;
            }
            
            ECRule selectedRule = selectedItem.Tag as ECRule;
            ECRuleValidationInformation validationInfo = null;
            ECRuleValidationHelper.ValidateRule(selectedRule, m_ruleValidation, true, out validationInfo);
            // The outcome is stored on the rule, and subscribers get the same validation
            // information that drives the colours.
            selectedRule.Validated = validationInfo.ValidationSuccessful;

            if (RuleValidation != null)
            {
                RuleValidation(this, new RuleValidationEventArgs(validationInfo));
            }
            SetFontAndToolTip(selectedItem, selectedItemIsChecked, validationInfo);

            return validationInfo.ValidationSuccessful;
        }
        
        /// <summary>
        /// Takes the information from the validation and alters the list view item font and differentiates checked items from unchecked items
        /// This information is displayed to the user to help them validate their rule syntax quickly, and to prevents resaving invalid rules.
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="selectedItemIsChecked"></param>
        /// <param name="validationInfo"></param>
        private static void SetFontAndToolTip(ListViewItem selectedItem, bool selectedItemIsChecked, ECRuleValidationInformation validationInfo)
        {
            if (validationInfo.ValidationSuccessful)
            {
                if (selectedItemIsChecked)
                {
                    selectedItem.ForeColor = Color.Black;
                    selectedItem.Font = new Font(selectedItem.Font, FontStyle.Regular);
                    selectedItem.ToolTipText = LocalizedStrings.Valid_Checked;
                }
                else
                {
                    selectedItem.ForeColor = Color.DarkGray;
                    selectedItem.Font = new Font(selectedItem.Font, FontStyle.Italic);
                    selectedItem.ToolTipText = LocalizedStrings.Valid_Unchecked;
                }
            }
            else if (!validationInfo.ValidationSuccessful)
            {
                if (selectedItemIsChecked)
                {
                    selectedItem.ForeColor = Color.Red;
                    selectedItem.Font = new Font(selectedItem.Font, FontStyle.Regular);
                }
                else
                {
                    selectedItem.ForeColor = Color.Salmon;
                    selectedItem.Font = new Font(selectedItem.Font, FontStyle.Italic);
                }

                if (validationInfo.ECParametersFailedValidation)
                {
                    selectedItem.ToolTipText = validationInfo.ECParametersValidationFailureMessage;
                }
                else if (!validationInfo.AllParametersSet)
                {
                    selectedItem.ToolTipText = LocalizedStrings.Invalid_MissingParameterValues;
                }
                else
                {
                    selectedItem.ToolTipText = LocalizedStrings.Invalid_BadParameterValues;
                }
            }
        }
        
        #endregion

        #region utility methods

        /// <summary>
        /// Tears down all rules and rule sets from the rule list view, but does not affect the validation type.
        /// Used for swapping in a new rule set into the control.
        /// </summary>
        public void Clear()
        {
            m_ruleSet = null;
            m_selectedRule = null;

            m_ruleSetComboBox.Items.Clear();
            m_ruleListView.Items.Clear();
            m_selectedIndex = -1;
            this.RefreshControl(true);
        }

        /// <summary>
        /// Copies the selected rule into a new, writable rule.
        /// </summary>
        /// <param name="appendCopyString">If true, set the name of the new rule to the selected rule's name + copy string</param>
        internal ECRule CopySelectedRule(bool appendCopyString)
        {
            ECRule newRuleToMake = new ECRule(this.SelectedECRule.ConstructRuleInstance());
            if (appendCopyString)
            {
                newRuleToMake.Name = newRuleToMake.Name + " " + LocalizedStrings.CopyString;
            }
            newRuleToMake.ReadOnly = false;
            return newRuleToMake;
        }

        /// <summary>
        /// Renames the specified rule with the next viable "&lt;rulename&gt; &lt;increasingnumber&gt;" 
        /// ie "My Rule 2" if the proposed name is not OK to use in the target set.
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="targetRuleSet"></param>
        private static void RenameRuleIfOneWithTheSameNameExistsInTheTargetRuleSet(ref ECRule rule, ECRuleSet targetRuleSet)
        {
            string nameToCheck = rule.Name;

            int i = 2;
            while (RuleExistsWithProposedName(rule, nameToCheck, targetRuleSet))
            {
                // Numbering starts at 2 and always builds on the original name. For example, when
                // "A" and "A 2" both exist, the result is "A 3".
                nameToCheck = rule.Name + " " + i++;
            }
            // The name is only assigned when a collision was found, so a rule that is already
            // unique is never touched.
            if (i > 2)
            {
                rule.Name = nameToCheck;
            }
        }

        /// <summary>
        /// Returns true if there is a rule in the target rule set with the proposed name that is not the passed in rule.
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="proposedRuleName"></param>
        /// <param name="targetRuleSet"></param>
        /// <returns></returns>
        private static bool RuleExistsWithProposedName(ECRule rule, string proposedRuleName, ECRuleSet targetRuleSet)
        {
            foreach (ECRule currRule in targetRuleSet.Rules)
            {
                // The rule itself is skipped, so a rule that is already in the set does not
                // collide with its own name.
                if(!ReferenceEquals(rule, currRule))
                {
                    if(string.Equals(currRule.Name, proposedRuleName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion


        #region helper classes
        class RuleEditingContext
        {
            private ECRule m_ruleCopy;
            private ECRuleSet m_ruleSet;

            public ECRule RuleCopy
            {
                get { return m_ruleCopy; }
                set { m_ruleCopy = value; }
            }

            public ECRuleSet RuleSet
            {
                get { return m_ruleSet; }
                set { m_ruleSet = value; }
            }

            public bool CreateRule { get; set; }
        }
        #endregion
    }
}
