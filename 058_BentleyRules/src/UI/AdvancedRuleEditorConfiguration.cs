using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.Exceptions;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using System.Workflow.Activities.Rules;

namespace Bentley.Rules.UI
    {
    /// <summary>
    /// Describes the configuration of the rule editor UI
    /// </summary>
    public class AdvancedRuleEditorConfiguration
        {
        /// <summary>
        /// Defaults: both kinds of rules are parsed for components, snippets are shared rather than
        /// duplicated, custom contexts are allowed, every section is shown, and RuleOptions starts
        /// as a fresh instance that the setter never lets become null.
        /// </summary>
        ECRule m_rule;
        List<SnippetStatement> m_conditionSnippets = new List<SnippetStatement> ();
        List<SnippetStatement> m_actionSnippets = new List<SnippetStatement>();
        List<String> m_allowableContextStrings = new List<String>();
        RuleValidation m_ruleValidation;
        bool m_parseTemplateRulesForComponents = true;
        bool m_parseOtherRulesForComponents = true;
        bool m_duplicateConditionAndActionSnippets = false;
        bool m_allowCustomContexts = true;
        bool m_showContextEditor = false;
        bool m_showAllowChainingCheckbox = false;
        bool m_showReadOnlyCheckbox = true;
        bool m_showParameterContextTextBox = false;
        RuleSections m_ruleSectionsToShow = RuleSections.All;
        RuleOptions m_ruleOptions = new RuleOptions();

        /// <summary>
        /// Default constructor
        /// </summary>
        public AdvancedRuleEditorConfiguration ()
            {
            }

        /// <summary>
        /// Constructs an editor configuration by parsing the contents of an enumerable of ECRules
        /// into individual components such as context strings and condition and action snippets
        /// </summary>
        /// <param name="rulesToParse">The rule(s) to parse into components.</param>
        public AdvancedRuleEditorConfiguration (IEnumerable<ECRule> rulesToParse)
            {
            if (null == rulesToParse)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("rulesToParse"));
                }

            // An empty enumerable leaves every list empty. Each rule is parsed with
            // SnippetParsingOptions.All, and context strings build up across rules with each
            // distinct string kept once.
            foreach (ECRule rule in rulesToParse)
                {
                // The action list is passed for both the then and the else slot, so else actions
                // land in ActionSnippets too. They are checked against the then actions already
                // collected when duplicate skipping applies.
                RuleEditorHelper.ParseRuleIntoComponents (rule, ref m_conditionSnippets, 
                    ref m_actionSnippets, ref m_actionSnippets, ref m_allowableContextStrings);
                }
            }

        /// <summary>
        /// Copies the display and parsing settings. The two flags come from the arguments, not from
        /// configuration.DuplicateConditionsAndActions: they decide whether snippets and the rule
        /// are shared with the source or rebuilt.
        /// </summary>
        internal AdvancedRuleEditorConfiguration (AdvancedRuleEditorConfiguration configuration,
                                                bool duplicateRule, bool duplicateConditionsAndActions)
            {
            this.RuleValidator = configuration.RuleValidator;
            this.ParseOtherRulesForComponents = configuration.ParseOtherRulesForComponents;
            this.ParseTemplateRulesForComponents = configuration.ParseTemplateRulesForComponents;
            this.DuplicateConditionsAndActions = configuration.DuplicateConditionsAndActions;
            this.ShowAllowChainingCheckBox = configuration.ShowAllowChainingCheckBox;
            this.ShowReadOnlyCheckBox = configuration.ShowReadOnlyCheckBox;
            this.AllowCustomContextStrings = configuration.AllowCustomContextStrings;
            this.ShowContextEditor = configuration.ShowContextEditor;
            this.ShowParameterContextString = configuration.ShowParameterContextString;
            this.RuleSectionsToShow = configuration.RuleSectionsToShow;
            // RuleValidator and RuleOptions are the same instances as in the source, so changing
            // one configuration's options also changes the other's.
            this.RuleOptions = configuration.RuleOptions;

            // Context strings are appended to this instance's own list, so later changes to either
            // list are not seen by the other.
            if (null != configuration.AllowableContextStrings)
                {
                this.AllowableContextStrings.AddRange (configuration.AllowableContextStrings);
                }

            // With duplication off, the source's list objects are taken over whole. AddCondition
            // or ClearActions on either configuration then changes both.
            AddSnippetsToList (ref m_conditionSnippets, configuration.ConditionSnippets, 
                                duplicateConditionsAndActions);
            AddSnippetsToList (ref m_actionSnippets, configuration.ActionSnippets, 
                                duplicateConditionsAndActions);

            // A null source rule stays null even when duplicateRule is true.
            if (duplicateRule && null != configuration.Rule)
                {
                // Builds a separate ECRule object from the rule instance. Without this both
                // configurations hold the same ECRule.
                this.Rule = new ECRule (configuration.Rule.ConstructRuleInstance ());
                }
            else
                {
                this.Rule = configuration.Rule;
                }
            }

        /// <summary>
        /// target is by ref because the non-duplicating branch replaces the list itself. When
        /// duplicating, copies are appended to whatever target already holds, so target must not be
        /// null.
        /// </summary>
        static void AddSnippetsToList (ref List<SnippetStatement> target, List<SnippetStatement> source, 
                                        bool duplicateConditionsAndActions)
            {
            if (null == source)
                {
                return;
                }

            if (duplicateConditionsAndActions)
                {
                foreach (SnippetStatement snippet in source)
                    {
                    target.Add (snippet.Duplicate ());
                    }
                }
            else
                {
                // target and source now refer to one list; nothing is copied.
                target = source;
                }
            }

        /// <summary>
        /// Adds the rule to the given configuration
        /// </summary>
        /// <param name="rule">The rule to add.</param>
        /// <param name="configuration">The configuration to add the rule to.</param>
        public static void AddRuleComponentsToConfiguration (ECRule rule, ref AdvancedRuleEditorConfiguration configuration)
            {
            if (null == rule)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("rule"));
                }

            if (null == configuration)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("configuration"));
                }

            // The lists are passed through locals because properties cannot be passed by ref. The
            // lists themselves are shared, so snippets parsed into them show up in the
            // configuration. If a property were null, the replacement list would reach only the
            // local.
            var conditions = configuration.ConditionSnippets;
            var thenActions = configuration.ActionSnippets;
            var contextStrings = configuration.AllowableContextStrings;

            // As in the constructor, then and else actions both go into ActionSnippets.
            RuleEditorHelper.ParseRuleIntoComponents (rule, ref conditions, 
                ref thenActions, ref thenActions, ref contextStrings);
            }

        /// <summary>
        /// Gets or sets the rule to edit. Can be null for new rules.
        /// </summary>
        public ECRule Rule
            { get { return m_rule; } set { m_rule = value; } }

        /// <summary>
        /// May be the same list object as in a configuration this one was copied from or to.
        /// </summary>
        internal List<SnippetStatement> ConditionSnippets
            { get { return m_conditionSnippets; } set { m_conditionSnippets = value; } }

        /// <summary>
        /// Adds a condition to the list of available condition snippets
        /// </summary>
        /// <param name="condition">The condition snippet</param>
        public void AddCondition (SnippetStatement condition)
            {
            if (null == condition)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("condition"));
                }
            this.ConditionSnippets.Add (condition);
            }

        /// <summary>
        /// Clears the list of available conditions.
        /// </summary>
        public void ClearConditions ()
            {
            // Clears the shared list in every configuration created from this one without
            // duplication.
            this.ConditionSnippets.Clear ();
            }

        /// <summary>
        /// Adds a action to the list of available action snippets
        /// </summary>
        /// <param name="action">The action snippet</param>
        public void AddAction (SnippetStatement action)
            {
            if (null == action)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("action"));
                }
            this.ActionSnippets.Add (action);
            }

        /// <summary>
        /// Clears the list of available actions.
        /// </summary>
        public void ClearActions ()
            {
            this.ActionSnippets.Clear ();
            }

        internal List<SnippetStatement> ActionSnippets
            { get { return m_actionSnippets; } set { m_actionSnippets = value; } }

        internal List<String> AllowableContextStrings
            { get { return m_allowableContextStrings; } set { m_allowableContextStrings = value; } }

        /// <summary>
        /// Gets or sets whether non-standard context strings can be chosen/added from the UI
        /// </summary>
        public bool AllowCustomContextStrings 
            { get { return m_allowCustomContexts; } set { m_allowCustomContexts = value; } }
        
        /// <summary>
        /// Gets or sets whether the context editor should be shown in the UI
        /// </summary>
        public bool ShowContextEditor
            { get { return m_showContextEditor; } set { m_showContextEditor = value; } }
        
        /// <summary>
        /// Gets or sets whether the "allow chaining" checkbox should be shown in the UI
        /// </summary>
        public bool ShowAllowChainingCheckBox 
            { get { return m_showAllowChainingCheckbox; } set { m_showAllowChainingCheckbox = value; } }

        /// <summary>
        /// Gets or sets whether the "readonly" checkbox should be shown in the UI
        /// </summary>
        public bool ShowReadOnlyCheckBox
            { get { return m_showReadOnlyCheckbox; } set { m_showReadOnlyCheckbox = value; } }

        /// <summary>
        /// Gets or sets whether the parameter context string should be shown in the UI
        /// </summary>
        public bool ShowParameterContextString
            { get { return m_showParameterContextTextBox; } set { m_showParameterContextTextBox = value; } }

        /// <summary>
        /// Gets or sets an object that validates rule content. Does not specify the validation mechanism 
        /// used for all rules, only for rules editing within this specific instance of the advanced rule editor control.
        /// This allows the Application to maintain their own ruleset.
        /// </summary>
        public RuleValidation RuleValidator 
            { get { return m_ruleValidation; } set { m_ruleValidation = value; } }

        /// <summary>
        /// Gets or sets whether rules that appear to be rule templates (see RuleHelper.IsTemplateRule)
        /// are parsed for individual rule components.
        /// </summary>
        public bool ParseTemplateRulesForComponents 
            { get { return m_parseTemplateRulesForComponents; } set { m_parseTemplateRulesForComponents = value; } }
        
        /// <summary>
        /// Gets or sets whether rules that don't appear to be rule templates are parsed for individual 
        /// rule components.
        /// </summary>
        public bool ParseOtherRulesForComponents 
            { get { return m_parseOtherRulesForComponents; } set { m_parseOtherRulesForComponents = value; } }

        /// <summary>
        /// Gets or sets whether the editor UI should show duplicates of each of the available code snippets if more than
        /// one rule is passed to the control.
        /// </summary>
        public bool DuplicateConditionsAndActions 
            { get { return m_duplicateConditionAndActionSnippets; } set { m_duplicateConditionAndActionSnippets = value; } }

        /// <summary>
        /// Gets or sets the sections to show for the rule editor
        /// </summary>
        public RuleSections RuleSectionsToShow
            { get { return m_ruleSectionsToShow; } set { m_ruleSectionsToShow = value; } }

        /// <summary>
        /// Gets or sets the rule options to show for each rule
        /// </summary>
        public RuleOptions RuleOptions
            {
            get { return m_ruleOptions; }
            set
                {
                // null resets the options to defaults, so the getter never returns null.
                if (null == value)
                    {
                    value = new RuleOptions ();
                    }
                m_ruleOptions = value;
                }
            }
        }
    }
