// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
using System.Collections.Generic;
using System.Workflow.ComponentModel.Compiler;

namespace System.Workflow.Activities.Rules
{
    public class RuleSet
    {
        readonly List<Rule> m_rules = new List<Rule>();

        public RuleSet() { ChainingBehavior = RuleChainingBehavior.Full; }
        public RuleSet(string name) : this() { Name = name; }
        public RuleSet(string name, string description) : this(name) { Description = description; }

        public string Name { get; set; }
        public string Description { get; set; }
        public RuleChainingBehavior ChainingBehavior { get; set; }
        public ICollection<Rule> Rules { get { return m_rules; } }

        /// <summary>Checks every rule's condition and actions against the validation's target type.</summary>
        public bool Validate(RuleValidation validation)
        {
            if (validation == null) throw new ArgumentNullException("validation");
            HashSet<string> names = new HashSet<string>();
            foreach (Rule rule in m_rules)
            {
                if (!string.IsNullOrEmpty(rule.Name) && !names.Add(rule.Name))
                    validation.Errors.Add(new ValidationError("Duplicate rule name \"" + rule.Name + "\" in the rule set.", 0x53B));
                if (rule.Condition == null)
                    validation.Errors.Add(new ValidationError("Rule \"" + rule.Name + "\" has no condition.", 0x54A));
                else
                    rule.Condition.Validate(validation);
                foreach (RuleAction action in rule.ThenActions)
                    action.Validate(validation);
                foreach (RuleAction action in rule.ElseActions)
                    action.Validate(validation);
            }
            return validation.Errors.Count == 0;
        }
    }
}
