/*
 * Shows one ECRule as editable HTML list entries in a WinForms control, split into If, Then and
 * Else sections. Each shown section has a title entry and an "add" link entry, and the rule's
 * condition and action snippets are inserted between them. Edits come from link clicks, context
 * menus, the Delete, Group and Ungroup buttons, the Delete and Backspace keys, and drag-and-drop.
 * Each edit changes m_rule first and then goes through OnRuleChanged, which rebuilds the list from
 * the rule, refreshes the description, validates, and raises RuleChangedEvent and
 * RuleValidationEvent. The snippets offered for adding come from m_conditions and m_actions, which
 * SetRule, AddConditionSnippets and AddActionSnippets fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.Activities.Rules;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Bentley.EC.Controls; 
using Bentley.Exceptions;
using Bentley.Rules.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Repository;
using Bentley.UI.Controls.WinForms;

namespace Bentley.Rules.UI
    {
    public class RuleViewEditControl: System.Windows.Forms.UserControl
        {
        /// <summary>
        /// Stored by the connection constructor and the Connection property; nothing else in this
        /// class reads it.
        /// </summary>
        private RepositoryConnection m_connection;
        /// <summary>
        /// Passed to ECRuleValidationHelper.ValidateRule on every validation pass; it stays null
        /// until a client sets RuleValidator.
        /// </summary>
        private RuleValidation m_ruleValidator;
        /// <summary>
        /// The rule being edited. Setup starts it as an untitled rule, so it is not null after
        /// construction. SetRule later replaces it with either a copy of the caller's rule or the
        /// caller's own instance.
        /// </summary>
        private ECRule m_rule;
        /// <summary>
        /// Flag set of the visible sections, tested through ShouldShow. Setup creates the fixed
        /// entries of a section only if its flag is set at that moment.
        /// </summary>
        private RuleSections m_ruleSectionsToShow = RuleSections.All;
        /// <summary>
        /// The six fixed entries are a title at indent 0 and an add link at indent 1 for each
        /// section. RebuildRuleBox inserts each snippet entry just before its section's add entry,
        /// so the add entries mark where each section ends.
        /// </summary>
        private RuleBoxEntry m_ifEntry;
        private RuleBoxEntry m_addConditionEntry;
        private RuleBoxEntry m_thenEntry;
        private RuleBoxEntry m_addThenActionEntry;
        private RuleBoxEntry m_elseEntry;
        private RuleBoxEntry m_addElseActionEntry;
        /// <summary>
        /// One options object shared by every entry this control creates; the RuleOptions setter
        /// pushes a replacement into the fixed entries.
        /// </summary>
        private RuleOptions m_ruleOptions = new RuleOptions();
        /// <summary>
        /// Candidate snippets offered by the add pickers and menus, not the rule's own contents.
        /// </summary>
        private List<SnippetStatement> m_conditions;
        /// <summary>
        /// Candidate actions; both the Then and the Else pickers read this same list.
        /// </summary>
        private List<SnippetStatement> m_actions;

        /// <summary>
        /// Empty constructor
        /// </summary>
        internal RuleViewEditControl()
            {
            // The order matters: InitializeComponent creates m_ruleBox, Setup creates the fixed
            // entries, and ResetRuleBoxList puts those entries into the box.
            InitializeComponent();
            Setup();
            ResetRuleBoxList();
            }

        /// <summary>
        /// The chained parameterless constructor runs first. The flags below are then stored
        /// directly, without going through the RuleSectionsToShow setter.
        /// </summary>
        internal RuleViewEditControl(RuleSections ruleSectionsToShow)
            : this()
            {
            m_ruleSectionsToShow = ruleSectionsToShow;
            }

        private void Setup()
            {
            // Placeholder rule, so m_rule and every entry created below always refer to a real
            // rule, even before SetRule is called.
            m_rule = new ECRule(LocalizedStrings.UntitledRule);

            if (ShouldShow(RuleSections.If))
                {
                m_ifEntry = new RuleBoxEntry(m_rule, null, EntryType.ConditionTitle, LocalizedStrings.IfString, 0, m_ruleOptions);
                // The link's info attribute is the text the link handlers receive. They branch on
                // "AddSnippet" together with the type names Condition, ThenAction and ElseAction.
                // The Guid gives each link a unique id.
                m_addConditionEntry = new RuleBoxEntry(m_rule, null, EntryType.AddCondition, string.Format(CultureInfo.InvariantCulture, "<a id=\"{0}\" info=\"AddSnippet:Condition\"><i>{1}</i></a>", Guid.NewGuid(), LocalizedStrings.AddCondition), 1, m_ruleOptions);
                }

            if (ShouldShow(RuleSections.Then))
                {
                m_thenEntry = new RuleBoxEntry(m_rule, null, EntryType.ThenTitle, LocalizedStrings.ThenString, 0, m_ruleOptions);
                m_addThenActionEntry = new RuleBoxEntry(m_rule, null, EntryType.AddThenAction, string.Format(CultureInfo.InvariantCulture, "<a id=\"{0}\" info=\"AddSnippet:ThenAction\"><i>{1}</i></a>", Guid.NewGuid(), LocalizedStrings.AddThenAction), 1, m_ruleOptions);
                }

            if (ShouldShow(RuleSections.Else))
                {
                m_elseEntry = new RuleBoxEntry(m_rule, null, EntryType.ElseTitle, LocalizedStrings.ElseString, 0, m_ruleOptions);
                m_addElseActionEntry = new RuleBoxEntry(m_rule, null, EntryType.AddElseAction, string.Format(CultureInfo.InvariantCulture, "<a id=\"{0}\" info=\"AddSnippet:ElseAction\"><i>{1}</i></a>", Guid.NewGuid(), LocalizedStrings.AddElseAction), 1, m_ruleOptions);
                }

            // Empty candidate lists, so the add pickers, the right-click menus and the
            // Add...Snippets methods work before any rule is set.
            m_conditions = new List<SnippetStatement>();
            m_actions = new List<SnippetStatement>();
            }

        private bool ShouldShow(RuleSections section)
            {
            // Bitwise flag test that is true only when every bit of section is set. For example,
            // with If|Then shown and section Else, (If|Then) & Else is 0, which is not Else, so
            // the result is false.
            return ((RuleSectionsToShow & section) == section);
            }

        /// <summary>
        /// Connects this control to the given connection, so it can be used to retrieve more ECClasses
        /// </summary>
        /// <param name="connection"></param>
        public RuleViewEditControl(RepositoryConnection connection)
            : this()
            {
            // Runs the parameterless constructor first, so the control is fully built before the
            // connection is stored.
            m_connection = connection;
            }

        /// <summary>
        /// Gets or sets the connection
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RepositoryConnection Connection
            {
            get { return m_connection; }
            set { m_connection = value; }
            }

        /// <summary>
        /// This is used to validate actions and conditions.  It is required for the validation UI to work.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RuleValidation RuleValidator
            {
            get { return m_ruleValidator; }
            set { m_ruleValidator = value; }
            }

        /// <summary>
        /// Allows clients to set options for this rule view
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RuleOptions RuleOptions
            {
            get { return m_ruleOptions; }
            set
                {
                // A null value is replaced with default options, so entries never receive null.
                if (value == null)
                    {
                    value = new RuleOptions();
                    }
                m_ruleOptions = value;
                // Updates only the entries of sections that are currently shown, because Setup may
                // not have created entries for the other sections.
                if (ShouldShow(RuleSections.If))
                    {
                    m_ifEntry.RuleOptions = value;
                    m_addConditionEntry.RuleOptions = value;
                    }

                if (ShouldShow(RuleSections.Then))
                    {
                    m_thenEntry.RuleOptions = value;
                    m_addThenActionEntry.RuleOptions = value;
                    }

                if (ShouldShow(RuleSections.Else))
                    {
                    m_elseEntry.RuleOptions = value;
                    m_addElseActionEntry.RuleOptions = value;
                    }
                }
            }

        /// <summary>
        /// Which sections (If, Then, Else) of the control should be visible. By default, all are visible.
        /// </summary>
        public RuleSections RuleSectionsToShow
            {
            get { return m_ruleSectionsToShow; }
            set
                {
                // Rebuilds only when the flags actually change. ResetRuleBoxList puts back only
                // the fixed entries; snippet entries return on the next RebuildRuleBox.
                if (value != m_ruleSectionsToShow)
                    {
                    m_ruleSectionsToShow = value;
                    ResetRuleBoxList();
                    }
                }
            }

        /// <summary>
        /// Displays the rule. 
        /// </summary>
        /// <param name="rule">Rule to display. This can't be null</param>
        /// <param name="duplicateRule">If true, a copy of the rule is displayed. This is normally true but should only be false
        /// when the Rule Editor is being used to compose rule.</param>
        public void SetRule(ECRule rule, bool duplicateRule)
            {
            if (rule == null)
                {
                // ThrowingPolicy.Apply returns the exception object, and this line throws it.
                throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));
                }

            if (duplicateRule)
                {
                // The copy is built from ConstructRuleInstance, so edits made in the control go to
                // the new ECRule and not to the object the caller passed.
                m_rule = new ECRule(rule.ConstructRuleInstance());
                }
            else
                {
                m_rule = rule;
                }

            List<string> parameterComparisonComponents = null;
            // The lists are passed by ref, so the helper can replace the candidate lists with
            // snippets parsed from the rule. The parameter comparison strings it returns are
            // discarded.
            RuleEditorHelper.ParseRuleIntoComponents(m_rule, ref m_conditions, ref m_actions, ref m_actions, ref parameterComparisonComponents);
            // NewRule rebuilds the list and fills the description only when it is empty. It then
            // validates and raises RuleChangedEvent.
            OnRuleChanged(RuleChangeType.NewRule);
            }

        public void AddConditionSnippets(IEnumerable<SnippetStatement> conditions)
            {
            if (conditions == null)
                {
                return;
                }

            // Merges the given snippets into the m_conditions candidates through the helper, using
            // these parsing flags. There is no rebuild or event here, because the list shows the
            // rule and not the candidates.
            SnippetParsingOptions parsingOptions = SnippetParsingOptions.SkipParenthesisSnippets | SnippetParsingOptions.SkipDuplicateSnippets | SnippetParsingOptions.DuplicateParsedSnippets;
            RuleEditorHelper.AddSnippets(ref m_conditions, conditions, parsingOptions);
            }

        public void ClearConditionSnippets()
            {
            // Empties only the candidate list; the conditions already in m_rule stay.
            m_conditions.Clear();
            }

        public void AddActionSnippets(IEnumerable<SnippetStatement> actions)
            {
            if (actions == null)
                {
                return;
                }

            SnippetParsingOptions parsingOptions = SnippetParsingOptions.SkipParenthesisSnippets | SnippetParsingOptions.SkipDuplicateSnippets | SnippetParsingOptions.DuplicateParsedSnippets;
            // Same merge as AddConditionSnippets, but into the shared action candidates used by
            // both the Then and the Else pickers.
            RuleEditorHelper.AddSnippets(ref m_actions, actions, parsingOptions);
            }

        public void AddCondition(SnippetStatement condition)
            {
            if (condition == null)
                {
                throw ThrowingPolicy.Apply(new ArgumentNullException("condition"));
                }

            // Changes the rule first, so the rebuild in OnRuleChanged shows the new condition and
            // the description includes it.
            m_rule.AddCondition(condition);
            OnRuleChanged(RuleChangeType.ConditionOrActionsChanged);
            }

        public void AddThenAction(SnippetStatement thenAction)
            {
            if (thenAction == null)
                {
                throw ThrowingPolicy.Apply(new ArgumentNullException("thenAction"));
                }

            // Appends the action to the rule's Then list, then runs the full rebuild, description
            // refresh, validation and event.
            m_rule.AddThenAction(thenAction);
            OnRuleChanged(RuleChangeType.ConditionOrActionsChanged);
            }

        public void AddElseAction(SnippetStatement elseAction)
            {
            if (elseAction == null)
                {
                throw ThrowingPolicy.Apply(new ArgumentNullException("elseAction"));
                }

            // Appends the action to the rule's Else list, then runs the full rebuild, description
            // refresh, validation and event.
            m_rule.AddElseAction(elseAction);
            OnRuleChanged(RuleChangeType.ConditionOrActionsChanged);
            }

        public int IfIndex
            {
            // ListBox IndexOf returns -1 when the entry is not listed. The position moves as
            // snippet entries are inserted above it, so it is read fresh on every use.
            get { return m_ruleBox.Items.IndexOf(m_ifEntry); }
            }

        public int AddConditionIndex
            {
            // Snippet entries are inserted at this index, so it also equals the number of entries
            // above the Then title when all sections are shown.
            get { return m_ruleBox.Items.IndexOf(m_addConditionEntry); }
            }

        public int ThenIndex
            {
            get { return m_ruleBox.Items.IndexOf(m_thenEntry); }
            }

        public int AddThenActionIndex
            {
            get { return m_ruleBox.Items.IndexOf(m_addThenActionEntry); }
            }

        public int ElseIndex
            {
            get { return m_ruleBox.Items.IndexOf(m_elseEntry); }
            }

        public int AddElseActionIndex
            {
            get { return m_ruleBox.Items.IndexOf(m_addElseActionEntry); }
            }

        private static void GetMinAndMaxIndices(List<int> selectedConditionIndices, out int minIndex, out int maxIndex)
            {
            minIndex = selectedConditionIndices[0];
            maxIndex = selectedConditionIndices[selectedConditionIndices.Count - 1];
            foreach (int index in selectedConditionIndices)
                {
                if (index > maxIndex)
                    {
                    maxIndex = index;
                    }
                if (index < minIndex)
                    {
                    minIndex = index;
                    }
                }
            }

        /// <summary>
        /// Returns false for the title and add entries of every shown section, so those entries
        /// cannot be selected, deleted or dragged. Any other index yields true.
        /// </summary>
        private bool CanChangeIndex(int selectedIndex)
            {
            if (m_ruleBox.Items.Count < selectedIndex)
                {
                return false;
                }

            if (ShouldShow(RuleSections.If))
                {
                if (IfIndex == selectedIndex || AddConditionIndex == selectedIndex)
                    {
                    return false;
                    }                
                }

            if (ShouldShow(RuleSections.Then))
                {
                if (ThenIndex == selectedIndex || AddThenActionIndex == selectedIndex)
                    {
                    return false;
                    }      
                }

            if (ShouldShow(RuleSections.Else))
                {
                if (ElseIndex == selectedIndex || AddElseActionIndex == selectedIndex)
                    {
                    return false;
                    }                  
                }

            return true;
            }

        /// <summary>
        /// Returns EntryType.None when no RuleBoxEntry is found at the index, so callers can
        /// compare types without a null check.
        /// </summary>
        private EntryType GetEntryTypeAtIndex(int index)
            {
            if (m_ruleBox.Items.Count < index)
                {
                return EntryType.None;
                }

            RuleBoxEntry entry = GetEntryAtIndex(index);
            if (entry == null)
                {
                return EntryType.None;
                }

            return entry.EntryType;
            }

        private RuleBoxEntry GetEntryAtIndex(int index)
            {
            RuleBoxEntry entry = null;
            // The "as" cast gives null for an item that is not a RuleBoxEntry, and an index at or
            // past Count also gives null.
            if (m_ruleBox.Items.Count > index)
                {
                entry = m_ruleBox.Items[index] as RuleBoxEntry;
                }
            return entry;
            }

        private void ResetRuleBoxList()
            {
            // Clearing the items also drops the selection. Adding in the fixed order If, Then,
            // Else gives, with all sections shown: IfTitle, AddCondition, ThenTitle,
            // AddThenAction, ElseTitle, AddElseAction.
            m_ruleBox.Items.Clear();
            if (ShouldShow(RuleSections.If))
                {
                m_ruleBox.Items.Add(m_ifEntry);
                m_ruleBox.Items.Add(m_addConditionEntry);
                }
            if (ShouldShow(RuleSections.Then))
                {
                m_ruleBox.Items.Add(m_thenEntry);
                m_ruleBox.Items.Add(m_addThenActionEntry);
                }
            if (ShouldShow(RuleSections.Else))
                {
                m_ruleBox.Items.Add(m_elseEntry);
                m_ruleBox.Items.Add(m_addElseActionEntry);
                }
            }

        private void RebuildRuleBox()
            {
            ResetRuleBoxList();
            List<SnippetStatement> conditionSnippets = null;
            List<SnippetStatement> thenActions = null;
            List<SnippetStatement> elseActions = null;
            List<string> parameterStrings = null;
            // Parses into fresh local lists with SnippetParsingOptions.None, so parenthesis
            // snippets are kept and get their own entries. The candidate lists are left untouched.
            RuleEditorHelper.ParseRuleIntoComponents(m_rule, ref conditionSnippets, ref thenActions, ref elseActions, ref parameterStrings, SnippetParsingOptions.None);
            if (ShouldShow(RuleSections.If))
                {
                // Indent level for condition entries. An open parenthesis with no operator indents
                // itself, while one with an operator indents only the entries after it; a close
                // parenthesis outdents after itself. For example, A, B(open, And), C(close) starts
                // at level 1: A is at 1, B is at 1 and raises the level to 2, C is at 2 and drops
                // it back to 1.
                int currentParenLevel = 1;
                if (conditionSnippets.Count > 0 && conditionSnippets[0].IsOpenParenthesis)
                    {
                    // When the first condition opens a parenthesis, the level starts one lower.
                    // The ++ below then puts that first entry at level 1 and not at 2.
                    currentParenLevel--;
                    }
                foreach (SnippetStatement snippet in conditionSnippets)
                    {
                    if (snippet.IsOpenParenthesis && snippet.Operator == CombinationOperator.None)
                        {
                        ++currentParenLevel;
                        }

                    RuleBoxEntry conditionEntry = new RuleBoxEntry(m_rule, snippet, EntryType.Condition, "", currentParenLevel, m_ruleOptions);
                    if (snippet.IsCloseParenthesis)
                        {
                        --currentParenLevel;
                        }
                    else if (snippet.IsOpenParenthesis && snippet.Operator != CombinationOperator.None)
                        {
                        ++currentParenLevel;
                        }
                    // AddConditionIndex is re-read on every pass. Inserting just before it keeps
                    // the add link last and keeps the conditions in rule order.
                    m_ruleBox.Items.Insert(AddConditionIndex, conditionEntry);
                    }
                }

            if (ShouldShow(RuleSections.Then))
                {
                foreach (SnippetStatement statement in thenActions)
                    {
                    RuleBoxEntry entry = new RuleBoxEntry(m_rule, statement, EntryType.ThenAction, "", 1, m_ruleOptions);
                    // Inserting before the Then add link each time keeps the actions in rule order
                    // at indent 1.
                    m_ruleBox.Items.Insert(AddThenActionIndex, entry);
                    }
                }

            if (ShouldShow(RuleSections.Else))
                {
                foreach (SnippetStatement statement in elseActions)
                    {
                    RuleBoxEntry entry = new RuleBoxEntry(m_rule, statement, EntryType.ElseAction, "", 1, m_ruleOptions);
                    // Inserting before the Else add link each time keeps the actions in rule order
                    // at indent 1.
                    m_ruleBox.Items.Insert(AddElseActionIndex, entry);
                    }
                }
            // Clearing the items dropped the selection, so the button states are recomputed
            // against the new, empty selection.
            EnableButtons();
            m_ruleBox.ResetHorizontalScrollBar();
            }

        /// <summary>
        /// Retrieves the ECRule used by this rule view control
        /// </summary>
        public ECRule Rule
            {
            get { return m_rule; }
            }

        /// <summary>
        /// Determines whether there are at least one condition and one if or else action.
        /// </summary>
        /// <returns>true if at least one condition and one if or else action are present, false if not.</returns>
        public bool RuleIsComplete()
            {
            // A condition is required, plus at least one action in either the Then or the Else
            // list; a rule with only actions is incomplete.
            return ( m_rule.GetConditions().Count > 0 && ( m_rule.GetElseActions().Count > 0 || m_rule.GetThenActions().Count > 0 ) );
            }

        public event EventHandler<RuleChangedEventArgs> RuleChangedEvent;

        private void OnRuleChanged(RuleChangeType changeType)
            {
            // The rebuild comes first, so the list already matches the rule when the description
            // is computed and when validation and the event handlers run.
            RebuildRuleBox();
            // A new rule keeps any description it already has. ParameterValueSet leaves the
            // description alone. Every other change type regenerates it from the rule's
            // components.
            if (RuleChangeType.NewRule == changeType)
                {
                if (m_rule != null && String.IsNullOrEmpty(m_rule.Description))
                    {
                    m_rule.Description = m_rule.BuildDescriptionTextFromComponents();
                    }
                }
            else if (RuleChangeType.ParameterValueSet != changeType)
                {
                m_rule.Description = m_rule.BuildDescriptionTextFromComponents();
                }

            // Validation runs on every change and before RuleChangedEvent, so RuleValidationEvent
            // reaches its subscribers first.
            OnRuleValidation();
            if (RuleChangedEvent != null)
                {
                RuleChangedEvent(this, new RuleChangedEventArgs(changeType));
                }
            }

        public event EventHandler<RuleValidationEventArgs> RuleValidationEvent;

        private void OnRuleValidation()
            {
            ECRuleValidationInformation information;
            // Passes the client-supplied validator and the flag true. The resulting information is
            // forwarded unchanged in RuleValidationEventArgs.
            ECRuleValidationHelper.ValidateRule(m_rule, m_ruleValidator, true, out information);
            if (RuleValidationEvent != null)
                {
                RuleValidationEvent(this, new RuleValidationEventArgs(information));
                }
            }

        private void m_groupButton_Click(object sender, EventArgs e)
            {
            List<RuleBoxEntry> selectedConditions = new List<RuleBoxEntry>();
            // Collects the selected condition entries in selection order. The first and last are
            // then mapped back to their positions in the rule, and those positions bound the
            // group.
            TryGetConditionsToGroup(ref selectedConditions);
            int minIndex = m_rule.GetIndexOfCondition(selectedConditions[0].Snippet);
            int maxIndex = m_rule.GetIndexOfCondition(selectedConditions[selectedConditions.Count - 1].Snippet);
            // The list is rebuilt and the event raised only when the rule accepts the grouping.
            if (m_rule.TryGroupConditions(minIndex, maxIndex))
                {
                OnRuleChanged(RuleChangeType.ConditionOrActionsChanged);
                }
            }

        /// <summary>
        /// Checks the selection without changing the rule. A close parenthesis with no earlier open
        /// parenthesis fails, an open parenthesis left unmatched fails, and fewer than two
        /// conditions fail. For example, the selection "(A", B, "C)" counts 1 then 0 and collects
        /// three entries, so it returns true. Entries that are not conditions are ignored.
        /// </summary>
        private bool TryGetConditionsToGroup(ref List<RuleBoxEntry> selectedConditions)
            {
            int openParenCount = 0;
            foreach (int i in m_ruleBox.SelectedIndices)
                {
                RuleBoxEntry entry = GetEntryAtIndex(i);
                if (EntryType.Condition == entry.EntryType)
                    {
                    if (entry.Snippet.IsOpenParenthesis)
                        {
                        ++openParenCount;
                        }
                    if (entry.Snippet.IsCloseParenthesis)
                        {
                        if (openParenCount > 0)
                            {
                            --openParenCount;
                            }
                        else
                            {
                            return false;
                            }
                        }
                    selectedConditions.Add(entry);
                    }
                }

            if (openParenCount > 0)
                {
                return false;
                }

            if (selectedConditions.Count <= 1)
                {
                return false;
                }

            return true;
            }

        private void m_unGroupButton_Click(object sender, EventArgs e)
            {
            // Removes the parenthesis from each collected entry. The list is rebuilt only once,
            // after all removals, and only if at least one entry was collected.
            List<RuleBoxEntry> entriesToRemoveParenthesisFrom = new List<RuleBoxEntry>();
            TryGetConditionsToUngroup(ref entriesToRemoveParenthesisFrom);
            foreach (RuleBoxEntry entry in entriesToRemoveParenthesisFrom)
                {
                RemoveParenthesis(entry);
                }
            if (entriesToRemoveParenthesisFrom.Count > 0)
                {
                OnRuleChanged(RuleChangeType.ConditionOrActionsChanged);
                }
            }

        private bool TryGetConditionsToUngroup(ref List<RuleBoxEntry> entriesToRemoveParenthesisFrom)
            {
            ListBox.SelectedObjectCollection selectedItems = m_ruleBox.SelectedItems;
            // Stays true when nothing is selected. Otherwise it becomes true only if the first
            // selected snippet has a matching parenthesis in either direction.
            bool shouldFindMatch = true;
            if (selectedItems.Count > 0)
                {
                RuleBoxEntry firstEntry = selectedItems[0] as RuleBoxEntry;
                int firstOpenParenthesisIndex = -1;
                int firstCloseParenthesisIndex = -1;
                if (firstEntry != null)
                    {
                    int condition = m_rule.GetIndexOfCondition(firstEntry.Snippet);
                    firstOpenParenthesisIndex = m_rule.GetMatchingClosingParenthesis(condition);
                    firstCloseParenthesisIndex = m_rule.GetMatchingOpeningParenthesis(condition);
                    }

                // GetMatchingClosingParenthesis and GetMatchingOpeningParenthesis each give -1
                // when there is no match, so any non-negative result arms the search.
                shouldFindMatch = ((firstOpenParenthesisIndex > -1) || (firstCloseParenthesisIndex > -1));
                }

            foreach (object oentry in selectedItems)
                {
                RuleBoxEntry entry = oentry as RuleBoxEntry;
                if ((entry != null) && (entry.Snippet != null) && (entry.EntryType == EntryType.Condition) )
                    {
                    // While armed, the next condition entry is collected and the search is
                    // disarmed. Later, a selected entry that opens or closes a parenthesis re-arms
                    // it for the entry after. For example, P(with a match), Q, R(close), S
                    // collects P and S.
                    if (shouldFindMatch)
                        {
                        entriesToRemoveParenthesisFrom.Add(entry);
                        shouldFindMatch = false;
                        }
                    else
                        {
                        if (entry.Snippet.IsCloseParenthesis || entry.Snippet.IsOpenParenthesis )
                            {
                            shouldFindMatch = true;
                            }
                        }
                    }
                }
            return ( entriesToRemoveParenthesisFrom.Count > 0 );
            }

        private void m_deleteButton_Click(object sender, EventArgs e)
            {
            bool removeConditionSucceeded = false;
            ListBox.SelectedIndexCollection selectedIndices = this.m_ruleBox.SelectedIndices;

            // The list box is not rebuilt inside the loop, so the selected entries stay valid.
            // Each snippet's rule index is looked up fresh, which keeps lookups correct after
            // earlier removals.
            foreach (int index in selectedIndices)
                {
                if (CanChangeIndex(index))
                    {
                    RuleBoxEntry entry = GetEntryAtIndex(index);
                    if (entry == null)
                        {
                        return;
                        }

                    if (EntryType.Condition == entry.EntryType)
                        {
                        int conditionIndex = m_rule.GetIndexOfCondition(entry.Snippet);
                        // A parenthesis snippet loses only its parenthesis and stays in the rule;
                        // other conditions are removed entirely.
                        if (entry.Snippet.IsOpenParenthesis || entry.Snippet.IsCloseParenthesis)
                            {
                            // Results are OR-ed together, so a single successful removal is enough
                            // to trigger the rebuild after the loop.
                            removeConditionSucceeded |= RemoveParenthesis(entry);                            
                            }
                        else
                            {
                            removeConditionSucceeded |= m_rule.TryRemoveCondition(conditionIndex);
                            }
                        }
                    else if (EntryType.ThenAction == entry.EntryType)
                        {
                        int actionIndex = m_rule.GetIndexOfThenAction(entry.Snippet);
                        removeConditionSucceeded |= m_rule.TryRemoveThenAction(actionIndex);
                        }
                    else if (EntryType.ElseAction == entry.EntryType)
                        {
                        int actionIndex = m_rule.GetIndexOfElseAction(entry.Snippet);
                        removeConditionSucceeded |= m_rule.TryRemoveElseAction(actionIndex);
                        }
                    }
                }

            if (removeConditionSucceeded)
                {
                OnRuleChanged(RuleChangeType.ConditionOrActionsChanged);
                }
            }

        private void m_ruleBox_LinkClicked(object sender, HtmlListBox.LinkClickedEventArgs e)
            {
            string info = null;
            string typeName;
            string contextType;
            string parameterDisplayString;
            bool isInstanceWise;
            int parameterId;
            // Links whose info cannot be parsed are ignored. Otherwise the info keyword selects
            // the action, and typeName tells the add links which section they belong to.
            if (!RuleComponentLinkHelper.ParseInfoField(e.Info, out info, out typeName, out contextType, out parameterDisplayString, out isInstanceWise, out parameterId))
                {
                return;
                }

            if (info == "Parameter")
                {
                // ParameterValueSet rebuilds and validates but keeps the current description.
                if (ParameterSelectorHelper.Current.TryGetAndSetParameter(this, m_rule, true, e.Info))
                    {
                    OnRuleChanged(RuleChangeType.ParameterValueSet);
                    }
                }
            else if (info == "CombinationOperator")
                {
                ShowCombinationOperatorDropDown(e);
                }
            else if (info == "AddSnippet")
                {
                IEnumerable<SnippetStatement> selectedSnippets = null;
                if (typeName == "Condition")
                    {
                    // Opens the picker over the candidates. Each chosen snippet is added
                    // separately, so each one causes its own rebuild, validation and
                    // RuleChangedEvent.
                    if (ShowSnippetSelectorForm(this.m_conditions, LocalizedStrings.SelectACondition, out selectedSnippets))                    
                        {
                        foreach (SnippetStatement snippet in selectedSnippets)
                            {
                            AddCondition(snippet);
                            }
                        }
                    }
                else if (typeName == "ThenAction")
                    {
                    // Then and Else both pick from the shared action candidates; only the form
                    // title and the target list differ.
                    if (ShowSnippetSelectorForm(this.m_actions, LocalizedStrings.SelectAThenAction, out selectedSnippets))
                        {
                        foreach (SnippetStatement snippet in selectedSnippets)
                            {
                            AddThenAction(snippet);
                            }
                        }
                    }
                else if (typeName == "ElseAction")
                    {
                    if (ShowSnippetSelectorForm(this.m_actions, LocalizedStrings.SelectAnElseAction, out selectedSnippets))
                        {
                        foreach (SnippetStatement snippet in selectedSnippets)
                            {
                            AddElseAction(snippet);
                            }
                        }
                    }
                }
            else if (info == "ParameterId" )
                {
                ShowParameterSwitcherDropDown(typeName, contextType, parameterId, e);
                }
            }

        private void ShowCombinationOperatorDropDown(HtmlListBox.LinkClickedEventArgs e)
            {
            // Both items carry the original click arguments in Tag. Their handler needs the click
            // point to find which entry's operator to change.
            ContextMenu combinationOperatorContextMenu = new ContextMenu(); 

            MenuItem andOperatorItem = new MenuItem(RuleComponentLinkHelper.OperatorString(CombinationOperator.And));
            MenuItem orOperatorItem = new MenuItem(RuleComponentLinkHelper.OperatorString(CombinationOperator.Or));
            andOperatorItem.Tag = e;
            orOperatorItem.Tag = e;
            andOperatorItem.Click += new EventHandler(CombinationOperator_MenuItem_Click);
            orOperatorItem.Click += new EventHandler(CombinationOperator_MenuItem_Click);
            combinationOperatorContextMenu.MenuItems.Add(andOperatorItem); 
            combinationOperatorContextMenu.MenuItems.Add(orOperatorItem);
            // The menu appears at the click coordinates, which are treated as points within
            // m_ruleBox.
            combinationOperatorContextMenu.Show(this.m_ruleBox, new Point(e.X, e.Y));
            }

        private void ShowParameterSwitcherDropDown(string typeName, string contextType, int oldParamterId, HtmlListBox.LinkClickedEventArgs e)
            {
            ContextMenu contextMenu = new ContextMenu();
            // The menu's Tag holds the original click arguments, so the item handlers can find the
            // clicked entry again through IndexFromPoint.
            contextMenu.Tag = e;            
            MenuItem changeParameterIdMenuItem = new MenuItem(LocalizedStrings.ChangeParameter);
            contextMenu.MenuItems.Add(changeParameterIdMenuItem);
            // The helper fills the Change Parameter submenu with the rule's matching parameters
            // and wires each item to ParameterItem_Click.
            RuleEditorHelper.AddMatchingParametersToItemCollection(m_rule, typeName, contextType, oldParamterId, changeParameterIdMenuItem.MenuItems, new EventHandler(ParameterItem_Click));            
            MenuItem newParameterItem = new MenuItem(LocalizedStrings.NewParameter);
            newParameterItem.Click += new EventHandler(NewParameterItem_Click);
            // The old parameter id travels in the new-parameter item's Tag, while the click
            // position travels in the menu's Tag.
            newParameterItem.Tag = oldParamterId;
            contextMenu.MenuItems.Add(newParameterItem);
            contextMenu.Show(m_ruleBox, new Point(e.X, e.Y));
            }

        private void NewParameterItem_Click(object sender, EventArgs e)
            {
            MenuItem newParameterMenuItem = sender as MenuItem;
            ContextMenu contextMenu = newParameterMenuItem.GetContextMenu();
            HtmlListBox.LinkClickedEventArgs eargs = (contextMenu.Tag as HtmlListBox.LinkClickedEventArgs);
            // in the case of the NewParameter item, we don't find the index of the changed object from the tag (which has the old id of the parameter in it), 
            // but from the eargs
            int itemIndex = this.m_ruleBox.IndexFromPoint(eargs.X, eargs.Y);
            RuleBoxEntry selectedEntry = GetEntryAtIndex(itemIndex);
            if (selectedEntry != null)
                {                
                int oldParameterId = (int)newParameterMenuItem.Tag;
                IECNamedValueContainer oldParameter;
                if (m_rule.TryGetParameter(oldParameterId, out oldParameter))
                    {
                    // Creates an instance of the same class as the old parameter and copies its
                    // values into it, so the new parameter starts equal to the old one.
                    IECInstance newParameterInstance = oldParameter.ClassDefinition.CreateInstance();
                    ContainerHelper.CopyValuesBetweenContainers(newParameterInstance, oldParameter);
                    // Stores the copy under the next unused id, then remaps the old id to the new
                    // one in the clicked entry's snippet only. Other snippets that use the old id
                    // keep it.
                    int newParameterId = m_rule.FindNextUnusedParameterId();
                    m_rule.SetParameter(newParameterId, newParameterInstance);                    
                    Dictionary<int, int> remappingParameters = new Dictionary<int, int>();
                    remappingParameters.Add(oldParameterId, newParameterId);
                    ECRule.RemapParameters(selectedEntry.Snippet, remappingParameters);
                    // Rebuilds with ParameterIdsChanged before pruning, so the description is
                    // regenerated from the remapped snippet before unused replacements are
                    // removed.
                    OnRuleChanged(RuleChangeType.ParameterIdsChanged);
                    m_rule.FindAndRemoveAllUnusedReplacements();
                    }
                }
            }

        private void ParameterItem_Click(object sender, EventArgs e)
            {
            MenuItem clickedMenuItem = sender as MenuItem;
            // The Tag must hold a KeyValuePair of parameter id and container; any other Tag makes
            // this cast throw InvalidCastException.
            KeyValuePair<int, IECNamedValueContainer> parameterInfo = (KeyValuePair<int, IECNamedValueContainer>)clickedMenuItem.Tag;

            ContextMenu contextMenu = clickedMenuItem.GetContextMenu();
            HtmlListBox.LinkClickedEventArgs eargs = (contextMenu.Tag as HtmlListBox.LinkClickedEventArgs);
            string info = null;
            string typeName;
            string contextType;
            string parameterDisplayString;
            bool isInstanceWise;
            int parameterId = -1;
            // Re-parses the original link info to recover the parameter id currently used by the
            // clicked snippet. That id is the key of the remapping below.
            RuleComponentLinkHelper.ParseInfoField(eargs.Info, out info, out typeName, out contextType, out parameterDisplayString, out isInstanceWise, out parameterId);

            int itemIndex = this.m_ruleBox.IndexFromPoint(eargs.X, eargs.Y);
            RuleBoxEntry selectedEntry = GetEntryAtIndex(itemIndex);
            if (selectedEntry != null)
                {
                Dictionary<int, int> remappingParameters = new Dictionary<int,int>();
                // Maps the snippet's current parameter id to the chosen parameter's id, so only
                // the clicked entry switches parameters.
                remappingParameters.Add(parameterId, parameterInfo.Key);
                ECRule.RemapParameters(selectedEntry.Snippet, remappingParameters);
                OnRuleChanged(RuleChangeType.ParameterIdsChanged);
                m_rule.FindAndRemoveAllUnusedReplacements(); 
                }            
            }

        private void m_ruleBox_LinkRightClicked(object sender, HtmlListBox.LinkClickedEventArgs e)
            {
            string info = null;
            string typeName;
            string contextType;
            string parameterDisplayString;
            bool isInstanceWise;
            int parameterId;
            if (!RuleComponentLinkHelper.ParseInfoField(e.Info, out info, out typeName, out contextType, out parameterDisplayString, out isInstanceWise, out parameterId))
                {
                return;
                }

            // On right-click, parameter links open the switcher only when the options put
            // parameter ids into the rule HTML. Without that option, a right-click on a parameter
            // does nothing.
            if ((info == "Parameter" || info == "ParameterId") && m_ruleOptions.IncludeParameterIdsInRuleHtmlString)
                {
                ShowParameterSwitcherDropDown(typeName, contextType, parameterId, e);
                }
            else if (info == "CombinationOperator")
                {
                ShowCombinationOperatorDropDown(e);
                }
            else if (info == "AddSnippet")
                {
                // Offers the candidates as a quick menu instead of the picker form. Selecting an
                // item adds one snippet through the matching click handler.
                ContextMenu contextMenu = new ContextMenu();
                if (typeName == "Condition")
                    {                    
                    contextMenu.MenuItems.AddRange(CreateMenuItems(this.m_conditions, new EventHandler(ConditionSnippet_MenuItem_Click)));
                    }
                else if (typeName == "ThenAction")
                    {
                    contextMenu.MenuItems.AddRange(CreateMenuItems(this.m_actions, new EventHandler(ThenActionSnippet_MenuItem_Click)));
                    }
                else if (typeName == "ElseAction")
                    {
                    contextMenu.MenuItems.AddRange(CreateMenuItems(this.m_actions, new EventHandler(ElseActionSnippet_MenuItem_Click)));
                    }

                // When no candidates exist, no empty menu is shown.
                if (contextMenu.MenuItems.Count > 0)
                    {
                    contextMenu.Show(m_ruleBox, new Point(e.X, e.Y));
                    }
                }
            }

        private static MenuItem[] CreateMenuItems(List<SnippetStatement> snippets, EventHandler clickEventHandler)
            {
            List<MenuItem> itemsList = new List<MenuItem>();
            foreach (SnippetStatement snippet in snippets)
                {
                // The item text is the display name of the snippet's statement within its
                // containing rule, and the snippet itself is kept in Tag for the click handler.
                MenuItem item = new MenuItem(RuleComponentLinkHelper.GetDisplayNameString(snippet.ContainingRule, snippet.Statement));
                item.Tag = snippet;
                item.Click += new EventHandler(clickEventHandler);
                itemsList.Add(item);
                }
            // Items are ordered by comparing each item's ToString result under the current
            // culture.
            itemsList.Sort(CompareMenuItems);
            return itemsList.ToArray();
            }

        private static int CompareMenuItems(MenuItem a, MenuItem b)
            {
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
            }

        private void ConditionSnippet_MenuItem_Click (object sender, EventArgs e)
            {            
            MenuItem item = sender as MenuItem;
            // A Tag that is not a SnippetStatement becomes null here, and AddCondition throws
            // ArgumentNullException for it.
            AddCondition(item.Tag as SnippetStatement);
            }

        private void ThenActionSnippet_MenuItem_Click(object sender, EventArgs e)
            {
            MenuItem item = sender as MenuItem;
            // Adds the tagged snippet to the Then list; this path runs the same null check and
            // rebuild as a direct call.
            AddThenAction(item.Tag as SnippetStatement);
            }

        private void ElseActionSnippet_MenuItem_Click(object sender, EventArgs e)
            {
            MenuItem item = sender as MenuItem;
            // Adds the tagged snippet to the Else list; this path runs the same null check and
            // rebuild as a direct call.
            AddElseAction(item.Tag as SnippetStatement);
            }

        private bool ShowSnippetSelectorForm(IEnumerable<SnippetStatement> snippets, string formTitle, out IEnumerable<SnippetStatement> selectedSnippets)
            {
            selectedSnippets = null;
            // The using block disposes the modal form whether or not the user confirms.
            using (SnippetSelectorForm snippetListForm = new SnippetSelectorForm(snippets))
                {
                snippetListForm.Text = formTitle;
                snippetListForm.StartPosition = FormStartPosition.CenterParent;
                snippetListForm.ShowDialog(this);
                // Only OK returns true and fills selectedSnippets; any other result leaves it null
                // and returns false.
                if (DialogResult.OK == snippetListForm.DialogResult)
                    {
                    selectedSnippets = snippetListForm.SelectedSnippets;
                    return true;
                    }
                }
            return false;
            }

        private void CombinationOperator_MenuItem_Click(object sender, EventArgs e)
            {
            MenuItem item = sender as MenuItem;
            // Maps the item text back to an operator, then applies it to the entry under the
            // original click.
            CombinationOperator selectedOperator = CombinationOperatorFromString(item.Text);
            SetCombinationOperator(selectedOperator, item.Tag as HtmlListBox.LinkClickedEventArgs);
            // SetCombinationOperator has already rebuilt the list if the operator changed. This
            // call rebuilds once more, even when nothing changed.
            RebuildRuleBox();
            }

        private static CombinationOperator CombinationOperatorFromString(string combinationOperatorString)
            {
            CombinationOperator selectedOperator = CombinationOperator.None;
            // Compares against the same OperatorString output used to label the menu items, so the
            // matching stays consistent with the labels. Text that matches neither gives
            // CombinationOperator.None.
            if (combinationOperatorString == RuleComponentLinkHelper.OperatorString(CombinationOperator.And))
                {
                selectedOperator = CombinationOperator.And;
                }
            else if (combinationOperatorString == RuleComponentLinkHelper.OperatorString(CombinationOperator.Or))
                {
                selectedOperator = CombinationOperator.Or;
                }
            return selectedOperator;
            }

        private void SetCombinationOperator(CombinationOperator selectedOperator, HtmlListBox.LinkClickedEventArgs linkClickedEventArgs)
            {
            int itemIndex = this.m_ruleBox.IndexFromPoint(linkClickedEventArgs.X, linkClickedEventArgs.Y);
            RuleBoxEntry selectedEntry = GetEntryAtIndex(itemIndex);
            // Acts only on a condition entry whose operator actually differs, which avoids a
            // rebuild and an event when the same operator is picked again.
            if (selectedEntry != null && selectedEntry.EntryType == EntryType.Condition && selectedEntry.Snippet.Operator != selectedOperator)
                {
                selectedEntry.Snippet.Operator = selectedOperator;
                OnRuleChanged(RuleChangeType.CombinationOperatorSet);
                }
            }

        private bool RemoveParenthesis(RuleBoxEntry conditionEntry)
            {
            // Short-circuits for entries that are not conditions, so the rule is not looked up and
            // false is returned.
            return ((EntryType.Condition == conditionEntry.EntryType) && m_rule.TryRemoveParenthesis(m_rule.GetIndexOfCondition(conditionEntry.Snippet)));
            }

        private void m_ruleBox_DragDropBegin(object sender, DragDropHtmlListBox.DragDropEventArgs e)
            {
            // Cancelling here stops the fixed title and add entries from being dragged; the move
            // handler checks this flag.
            if (!CanChangeIndex(e.OldIndex))
                {
                e.Cancel = true;
                }
            }

        private void m_ruleBox_DragDropMove(object sender, DragDropHtmlListBox.DragDropEventArgs e)
            {
            // The drag was refused at begin, so there is nothing to move.
            if (e.Cancel)
                {
                return;
                }

            MoveElements(e.OldIndex, e.NewIndex);
            }

        private void MoveElements(int oldIndex, int newIndex)
            {
            bool moveConditionSucceeded = false;
            if (newIndex != oldIndex && CanChangeIndex(oldIndex))
                {
                RuleBoxEntry selectedConditionEntry = GetEntryAtIndex(oldIndex);
                if (selectedConditionEntry == null)
                    {
                    return;
                    }
                RuleBoxEntry newSelectedConditionEntry = GetEntryAtIndex(newIndex);
                EntryType type = selectedConditionEntry.EntryType;
                EntryType newEntryType;
                if (newSelectedConditionEntry == null)
                    {
                    newEntryType = EntryType.None;
                    }
                else
                    {
                    newEntryType = newSelectedConditionEntry.EntryType;
                    }
                int conditionIndex;
                int newConditionIndex;

                // When source and target have the same type, the snippet moves within its own
                // list, to the rule position of the target snippet.
                if (type == newEntryType)
                    {
                    if (type == EntryType.Condition)
                        {
                        conditionIndex = m_rule.GetIndexOfCondition(selectedConditionEntry.Snippet);
                        newConditionIndex = m_rule.GetIndexOfCondition(newSelectedConditionEntry.Snippet);
                        moveConditionSucceeded = m_rule.MoveCondition(conditionIndex, newConditionIndex);                      
                        }
                    if (type == EntryType.ThenAction)
                        {
                        conditionIndex = m_rule.GetIndexOfThenAction(selectedConditionEntry.Snippet);
                        newConditionIndex = m_rule.GetIndexOfThenAction(newSelectedConditionEntry.Snippet);
                        moveConditionSucceeded = m_rule.MoveAction(ActionType.Then, conditionIndex, ActionType.Then, newConditionIndex);
                        }
                    if (type == EntryType.ElseAction)
                        {
                        conditionIndex = m_rule.GetIndexOfElseAction(selectedConditionEntry.Snippet);
                        newConditionIndex = m_rule.GetIndexOfElseAction(newSelectedConditionEntry.Snippet);
                        moveConditionSucceeded = m_rule.MoveAction(ActionType.Else, conditionIndex, ActionType.Else, newConditionIndex);
                        }
                    }
                else if (type == EntryType.ThenAction)
                    {                        
                    conditionIndex = m_rule.GetIndexOfThenAction(selectedConditionEntry.Snippet);
                    // A Then action dropped on an Else action or on the Else add link moves across
                    // to the Else list, at the target's Else position. Dropped on its own add
                    // link, it moves within the Then list to position -1.
                    if (newEntryType == EntryType.ElseAction || newEntryType == EntryType.AddElseAction)
                        {
                        newConditionIndex = m_rule.GetIndexOfElseAction(newSelectedConditionEntry.Snippet);
                        moveConditionSucceeded = m_rule.MoveAction(ActionType.Then, conditionIndex, ActionType.Else, newConditionIndex);
                        }
                    else if (newEntryType == EntryType.AddThenAction)
                        {
                        moveConditionSucceeded = m_rule.MoveAction(ActionType.Then, conditionIndex, ActionType.Then, -1);
                        }
                    }
                else if (type == EntryType.ElseAction)
                    {
                    conditionIndex = m_rule.GetIndexOfElseAction(selectedConditionEntry.Snippet);
                    // Mirrors the Then case: an Else action dropped on the Then section moves into
                    // the Then list, and one dropped on its own add link moves within the Else
                    // list to position -1.
                    if (newEntryType == EntryType.ThenAction || newEntryType == EntryType.AddThenAction)
                        {
                        newConditionIndex = m_rule.GetIndexOfThenAction(newSelectedConditionEntry.Snippet);
                        moveConditionSucceeded = m_rule.MoveAction(ActionType.Else, conditionIndex, ActionType.Then, newConditionIndex);
                        }
                    else if (newEntryType == EntryType.AddElseAction)
                        {
                        moveConditionSucceeded = m_rule.MoveAction(ActionType.Else, conditionIndex, ActionType.Else, -1);
                        }
                    }
                else if (type == EntryType.Condition)
                    {
                    conditionIndex = m_rule.GetIndexOfCondition(selectedConditionEntry.Snippet);
                    // A condition dropped on any entry of a different type is moved with a target
                    // position of -1.
                    newConditionIndex = -1;
                    moveConditionSucceeded = m_rule.MoveCondition(conditionIndex, newConditionIndex);
                    }
                }

            // Only a move the rule accepted triggers the rebuild, so a rejected drop leaves the
            // list as it was.
            if (moveConditionSucceeded)
                {
                OnRuleChanged(RuleChangeType.ConditionOrActionsChanged);
                }
            }

        private void m_ruleBox_DeleteKeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                {
                // Delete and Backspace both run the same path as the Delete button, acting on the
                // current selection.
                this.m_deleteButton_Click(this, new EventArgs());
                }
            }

        private void m_ruleBox_MouseDown(object sender, MouseEventArgs e)
            {
            int index = m_ruleBox.IndexFromPoint(e.Location);
            // Deselects the title or add entry under the pointer, so a click on it does not leave
            // it selected.
            if (!CanChangeIndex(index))
                {
                m_ruleBox.SetSelected(index, false);
                }
            }

        private void m_ruleBox_SelectedIndexChanged(object sender, EventArgs e)
            {
            EntryType selectedEntry = EntryType.None;
            foreach (int index in m_ruleBox.SelectedIndices)
                {
                // Fixed entries are deselected. The first changeable entry fixes the type, and
                // selected entries of any other type are deselected, so a Condition followed by a
                // ThenAction keeps only the Condition.
                if (!CanChangeIndex(index))
                    {
                    m_ruleBox.SetSelected(index, false);
                    }
                else
                    {
                    RuleBoxEntry entry = GetEntryAtIndex(index);
                    if (EntryType.None == selectedEntry)
                        {
                        selectedEntry = entry.EntryType;
                        }
                    if (selectedEntry != entry.EntryType)
                        {
                        m_ruleBox.SetSelected(index, false);
                        }
                    }
                }
            EnableButtons();
            }

        private void EnableButtons()
            {
            // Delete is enabled by any selection. Group and Ungroup are enabled by dry runs of
            // their Try methods against the current selection.
            m_deleteButton.Enabled = m_ruleBox.SelectedIndices.Count > 0;
            List<RuleBoxEntry> dummyList = new List<RuleBoxEntry>();
            m_groupButton.Enabled = TryGetConditionsToGroup(ref dummyList);
            // Both Try methods append to the list they are given, so it is cleared between the two
            // runs.
            dummyList.Clear();
            m_unGroupButton.Enabled = TryGetConditionsToUngroup(ref dummyList);
            }

        protected override void OnEnabledChanged(EventArgs e)
            {
            base.OnEnabledChanged(e);
            // When enabled, the default colors come back and the rule is revalidated, so listeners
            // get a fresh result. When disabled, the list is greyed and no validation runs.
            if (this.Enabled)
                {
                this.m_ruleBox.ResetBackColor();
                this.m_ruleBox.LinkColor = Color.Blue;
                OnRuleValidation();
                }
            else
                {
                this.m_ruleBox.BackColor = System.Drawing.SystemColors.ControlLight;
                this.m_ruleBox.LinkColor = System.Drawing.SystemColors.GrayText;
                }
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
            {
            if (disposing && (components != null))
                {
                // components is the designer container created in InitializeComponent. It is
                // disposed only on an explicit Dispose, not when called from a finalizer.
                components.Dispose(); 
                }
            base.Dispose( disposing );
            }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleViewEditControl));
            this.baseTable = new System.Windows.Forms.TableLayoutPanel();
            this.m_ruleBox = new Bentley.EC.Controls.DragDropHtmlListBox();
            this.controlStrip = new System.Windows.Forms.ToolStrip();
            this.m_deleteButton = new System.Windows.Forms.ToolStripButton();
            this.m_groupButton = new System.Windows.Forms.ToolStripButton();
            this.m_unGroupButton = new System.Windows.Forms.ToolStripButton();
            this.ruleViewDirections = new System.Windows.Forms.Label();
            this.baseTable.SuspendLayout();
            this.controlStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // baseTable
            // 
            resources.ApplyResources(this.baseTable, "baseTable");
            this.baseTable.Controls.Add(this.m_ruleBox, 0, 2);
            this.baseTable.Controls.Add(this.controlStrip, 0, 1);
            this.baseTable.Controls.Add(this.ruleViewDirections, 0, 0);
            this.baseTable.Name = "baseTable";
            // 
            // m_ruleBox
            // 
            this.m_ruleBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_ruleBox, "m_ruleBox");
            this.m_ruleBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_ruleBox.FormattingEnabled = true;
            this.m_ruleBox.HighlightColor = System.Drawing.SystemColors.ControlLight;
            this.m_ruleBox.Indent = 6;
            this.m_ruleBox.MinimumSize = new System.Drawing.Size(300, 100);
            this.m_ruleBox.Name = "m_ruleBox";
            this.m_ruleBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_ruleBox.DragDropBegin += new Bentley.EC.Controls.DragDropHtmlListBox.BeginDragEventHandler(this.m_ruleBox_DragDropBegin);
            this.m_ruleBox.LinkClicked += new Bentley.UI.Controls.WinForms.HtmlListBox.HtmlListBoxLinkClickedEventHandler(this.m_ruleBox_LinkClicked);
            this.m_ruleBox.SelectedIndexChanged += new System.EventHandler(this.m_ruleBox_SelectedIndexChanged);
            this.m_ruleBox.LinkRightClicked += new Bentley.UI.Controls.WinForms.HtmlListBox.HtmlListBoxLinkClickedEventHandler(this.m_ruleBox_LinkRightClicked);
            this.m_ruleBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ruleBox_MouseDown);
            this.m_ruleBox.DragDropMove += new Bentley.EC.Controls.DragDropHtmlListBox.MoveEventHandler(this.m_ruleBox_DragDropMove);
            this.m_ruleBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_ruleBox_DeleteKeyDown);
            // 
            // controlStrip
            // 
            resources.ApplyResources(this.controlStrip, "controlStrip");
            this.controlStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.controlStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_deleteButton,
            this.m_groupButton,
            this.m_unGroupButton});
            this.controlStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.controlStrip.Name = "controlStrip";
            // 
            // m_deleteButton
            // 
            this.m_deleteButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.m_deleteButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_deleteButton, "m_deleteButton");
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_deleteButton.Click += new System.EventHandler(this.m_deleteButton_Click);
            // 
            // m_groupButton
            // 
            this.m_groupButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_groupButton, "m_groupButton");
            this.m_groupButton.Name = "m_groupButton";
            this.m_groupButton.Click += new System.EventHandler(this.m_groupButton_Click);
            // 
            // m_unGroupButton
            // 
            this.m_unGroupButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_unGroupButton, "m_unGroupButton");
            this.m_unGroupButton.Name = "m_unGroupButton";
            this.m_unGroupButton.Click += new System.EventHandler(this.m_unGroupButton_Click);
            // 
            // ruleViewDirections
            // 
            resources.ApplyResources(this.ruleViewDirections, "ruleViewDirections");
            this.ruleViewDirections.Name = "ruleViewDirections";
            // 
            // RuleViewEditControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.baseTable);
            this.DoubleBuffered = true;
            this.Name = "RuleViewEditControl";
            this.baseTable.ResumeLayout(false);
            this.baseTable.PerformLayout();
            this.controlStrip.ResumeLayout(false);
            this.controlStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel baseTable;
        /// <summary>
        /// Owner-drawn HTML list with multi-extended selection and drag-drop. Its item order is the
        /// index space used by every index property and handler above.
        /// </summary>
        private Bentley.EC.Controls.DragDropHtmlListBox m_ruleBox;
        private System.Windows.Forms.ToolStrip controlStrip;
        private System.Windows.Forms.ToolStripButton m_deleteButton;
        private System.Windows.Forms.ToolStripButton m_groupButton;
        private System.Windows.Forms.ToolStripButton m_unGroupButton;
        private System.Windows.Forms.Label ruleViewDirections;
        #endregion

        }
    }
