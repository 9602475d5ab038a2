// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
using System.Collections.Generic;

namespace System.Workflow.Activities.Rules
{
    public class Rule
    {
        readonly List<RuleAction> m_then = new List<RuleAction>();
        readonly List<RuleAction> m_else = new List<RuleAction>();

        public Rule() { Active = true; }
        public Rule(string name) : this() { Name = name; }
        public Rule(string name, RuleCondition condition, IList<RuleAction> thenActions) : this(name)
        {
            Condition = condition;
            m_then.AddRange(thenActions);
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public int Priority { get; set; }
        public RuleReevaluationBehavior ReevaluationBehavior { get; set; }
        public RuleCondition Condition { get; set; }
        public IList<RuleAction> ThenActions { get { return m_then; } }
        public IList<RuleAction> ElseActions { get { return m_else; } }
    }
}
