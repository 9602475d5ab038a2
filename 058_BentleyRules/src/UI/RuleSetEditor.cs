/*
 * Dialog for creating, deleting and editing rule sets: name, description, chaining behavior and
 * base query. The list box is the working list of sets, while field edits are written straight
 * into the selected ECRuleSet as the user types or picks. Each set that is edited, created or
 * deleted is recorded once in m_changedRuleSets. OK rebuilds RuleSets from the list box; Cancel
 * only empties the changed list. The m_changingRuleSet flag is raised while the form itself loads
 * values into the fields, so the change handlers do not write them back.
 */
namespace Bentley.Rules.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Bentley.EC.Controls;
    using Bentley.ECObjects.Schema;
    using System.Workflow.Activities.Rules;

    public partial class RuleSetEditor : Form
    {
        /// <summary>
        /// True only while the form fills the fields from a rule set; the change handlers skip
        /// their work during that time.
        /// </summary>
        private bool m_changingRuleSet;
        private List<ECRuleSet> m_ruleSets;
        private List<ECRuleSet> m_changedRuleSets;

        public RuleSetEditor()
        {
            InitializeComponent();
            InitChainingComboBox();
            m_ruleSets = new List<ECRuleSet>();
            m_changedRuleSets = new List<ECRuleSet>();
        }

        public RuleSetEditor(IList<ECRuleSet> ruleSets)
        {
            InitializeComponent();
            InitChainingComboBox();
            m_ruleSets = new List<ECRuleSet>(ruleSets);
            m_ruleSetListBox.Items.AddRange(m_ruleSets.ToArray());
            // Selecting the first item raises SelectedIndexChanged, which fills the name,
            // description and chaining fields for it.
            if (m_ruleSetListBox.Items.Count > 0)
                m_ruleSetListBox.SelectedIndex = 0;

            m_changedRuleSets = new List<ECRuleSet>();
        }

        public RuleSetEditor(params ECRuleSet[] ruleSets)
        {
            InitializeComponent();
            InitChainingComboBox();
            m_ruleSets = new List<ECRuleSet>(ruleSets);
            m_ruleSetListBox.Items.AddRange(ruleSets);
            if (m_ruleSetListBox.Items.Count > 0)
                m_ruleSetListBox.SelectedIndex = 0;

            m_changedRuleSets = new List<ECRuleSet>();
        }

        /// <summary>
        /// The item order must match the indices RuleFactory converts chaining behaviors to and
        /// from: None at 0, UpdateOnly at 1, Full at 2.
        /// </summary>
        private void InitChainingComboBox()
        {
            m_ruleSetChainingBehaviorComboBox.Items.Add(Bentley.Rules.LocalizedStrings.ChainingBehavior_None);
            m_ruleSetChainingBehaviorComboBox.Items.Add(Bentley.Rules.LocalizedStrings.ChainingBehavior_UpdateOnly);
            m_ruleSetChainingBehaviorComboBox.Items.Add(Bentley.Rules.LocalizedStrings.ChainingBehavior_Full);
        }

        /// <summary>
        /// Holds the list given at construction until OK replaces it with the list box contents, so
        /// sets added or removed in the dialog appear here only after OK.
        /// </summary>
        public IList<ECRuleSet> RuleSets
        {
            get { return m_ruleSets; }
        }

        /// <summary>
        /// Includes deleted sets, which are absent from RuleSets after OK.
        /// </summary>
        public ICollection<ECRuleSet> ChangedRuleSets
        {
            get { return m_changedRuleSets; }
        }

        private void m_ruleSetListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ECRuleSet ruleSet = m_ruleSetListBox.SelectedItem as ECRuleSet;
            if (ruleSet != null)
            {
                m_changingRuleSet = true;
                m_ruleSetNameTextBox.Text = ruleSet.Name;
                // Read-only sets are shown, but their fields are disabled.
                m_ruleSetNameTextBox.Enabled = !ruleSet.ReadOnly;
                m_ruleSetDescriptionTextBox.Text = ruleSet.Description;
                m_ruleSetDescriptionTextBox.Enabled = !ruleSet.ReadOnly;
                m_ruleSetChainingBehaviorComboBox.SelectedIndex = RuleFactory.ConvertChainingBehaviorToInt(ruleSet.ChainingBehavior);
                m_ruleSetChainingBehaviorComboBox.Enabled = !ruleSet.ReadOnly;
                m_changingRuleSet = false;
            }
        }

        private void m_ruleSetNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!m_changingRuleSet)
            {
                ECRuleSet ruleSet = m_ruleSetListBox.SelectedItem as ECRuleSet;
                if (ruleSet == null)
                    return;
                // Runs on each text change, so every keystroke updates the set's name and records
                // the set as changed.
                ruleSet.Name = m_ruleSetNameTextBox.Text;
                AddRuleSetToChangedList(ruleSet);
            }
        }

        private void m_ruleSetDescriptionTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!m_changingRuleSet)
            {
                ECRuleSet ruleSet = m_ruleSetListBox.SelectedItem as ECRuleSet;
                if (ruleSet == null)
                    return;
                ruleSet.Description = m_ruleSetDescriptionTextBox.Text;
                AddRuleSetToChangedList(ruleSet);
            }
        }

        private void m_ruleSetChainingBehaviorComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!m_changingRuleSet)
            {
                ECRuleSet ruleSet = m_ruleSetListBox.SelectedItem as ECRuleSet;
                if (ruleSet == null)
                    return;
                // SelectionChangeCommitted is raised for user picks, not when the code sets
                // SelectedIndex. The picked index is mapped back through RuleFactory together with
                // the set's name.
                ruleSet.ChainingBehavior = RuleFactory.ConvertToChainingBehavior(ruleSet.Name, m_ruleSetChainingBehaviorComboBox.SelectedIndex);
                AddRuleSetToChangedList(ruleSet);
            }            
        }

        private void m_newRuleSetButton_Click(object sender, EventArgs e)
        {
            // A new set has the default name, no description, no chaining and no rules; it is
            // added to the list but not selected.
            ECRuleSet newRuleSet = new ECRuleSet(LocalizedStrings.DefaultRuleSetName, null, RuleChainingBehavior.None, new List<ECRule>());
            m_ruleSetListBox.Items.Add(newRuleSet);
            AddRuleSetToChangedList(newRuleSet);
        }

        private void m_deleteRuleSetButton_Click(object sender, EventArgs e)
        {
            if (m_ruleSetListBox.SelectedIndex < 0)
                return;

            // Asks for confirmation with No as the default button.
            DialogResult result = MessageBox.Show(LocalizedStrings.AreYouSureYouWantToDeleteRuleSet, LocalizedStrings.DeleteRuleSet, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (DialogResult.Yes == result)
            {
                // Recorded before removal so the caller can still see which set was deleted.
                AddRuleSetToChangedList(m_ruleSetListBox.SelectedItem as ECRuleSet);
                m_ruleSetListBox.Items.RemoveAt(m_ruleSetListBox.SelectedIndex);
                if (m_ruleSetListBox.Items.Count > 0)
                    m_ruleSetListBox.SelectedIndex = 0;
                else
                {
                    // With no sets left, the fields are cleared and the chaining box is reset to
                    // its first item while the flag is raised.
                    m_changingRuleSet = true;
                    m_ruleSetNameTextBox.Clear();
                    m_ruleSetDescriptionTextBox.Clear();
                    m_ruleSetChainingBehaviorComboBox.SelectedIndex = 0;
                    m_changingRuleSet = false;
                }                
            }
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {            
            // Rebuilt from the list box so that new and deleted sets are reflected, in list order.
            m_ruleSets = new List<ECRuleSet>(m_ruleSetListBox.Items.Count);
            for (int i = 0; i < m_ruleSetListBox.Items.Count; i++)
            {
                ECRuleSet ruleSet = m_ruleSetListBox.Items[i] as ECRuleSet;
                m_ruleSets.Add(ruleSet);
            }

            DialogResult = DialogResult.OK;
            // The form is disposed rather than just closed; RuleSets and ChangedRuleSets stay
            // readable because they are plain fields.
            Dispose();            
        }

        void m_cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            // Only the changed list is emptied; edits already written into rule set objects stay
            // in place.
            m_changedRuleSets.Clear();
            Dispose();            
        }

        private void AddRuleSetToChangedList(ECRuleSet ruleSet)
        {
            // Contains keeps each set in the list at most once, however many times it is edited.
            if (!m_changedRuleSets.Contains(ruleSet))
                m_changedRuleSets.Add(ruleSet);
        }

        private void m_baseQueryButton_Click(object sender, EventArgs e)
        {
            Bentley.ECSystem.Repository.RepositoryConnection connection;
            
            // if there is no connection currently, ask the user for one.
            if (ECPersistenceContext.Current.RuleEditing.Connection == null &&
                !ParameterSelectorContextHelper.TryAskUserForConnection(this, out connection))
                return;

            // The connection is resolved before the selection is checked, so the prompt can appear
            // even when no set is selected.
            ECRuleSet ruleSet = m_ruleSetListBox.SelectedItem as ECRuleSet;
            if (ruleSet == null)
                return;

            using (QueryForm queryForm = new QueryForm(ECPersistenceContext.Current.RuleEditing.Connection, ruleSet.BaseQuery))
            {
                queryForm.ShowOnlyClassesWithInstances = false;
                if (DialogResult.OK == queryForm.ShowDialog(this))
                {
                    // The base query changes only when the query form is closed with OK.
                    ruleSet.BaseQuery = queryForm.Query;
                    AddRuleSetToChangedList(ruleSet);
                }
            }
        }
    }
}
