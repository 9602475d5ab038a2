using System;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;

namespace Bentley.Rules
    {
    /// <summary>
    /// This class represents one element (statement) in the Workflow designer. This element can be:
    /// * an else
    /// * an open parenthesis
    /// * a close parenthesis
    /// * an action
    /// * a condition and operator
    /// *An action group
    /// * a condition grouping
    /// </summary>
    public class SnippetStatement
        {
        private ECRule m_containingRule;
        private IECNamedValueContainer m_statement;
        private CombinationOperator m_combinationOperator;
        private bool m_isOpenParenthesis;
        private bool m_isCloseParenthesis;
        private bool m_isActionStatement;
        private bool m_isActionGroup;
        private bool m_isConditionStatement;
        private bool m_isConditionGroup;

        /// <summary>
        /// Initializes an instance of the <see cref="SnippetStatement" /> class.
        /// </summary>
        /// <param name="combinationWithPreviousElement">
        /// The logical operator used to combine this statement with the previous one in a a group.
        /// <see cref="Bentley.Rules.CombinationOperator">CombinationOperator</see>for the allowable values
        /// </param>
        /// <param name="statement">A condition, action, or group, or null</param>
        public SnippetStatement (CombinationOperator combinationWithPreviousElement, IECNamedValueContainer statement)
            {
            // A null statement is accepted here. It leaves every kind flag false, and the
            // parenthesis flags are never read from an instance.
            m_statement = statement;

            if (m_statement != null)
                {
                // This must run before the Operator assignment below. The setter only writes back
                // when the statement is already known to be a RuleConditionStatement.
                SetClassType();

                if (this.IsCondition)
                    {
                    SetParenthesis(statement);
                    }
                }

            // This goes through the property rather than the field. For a condition statement, the
            // operator is also stored as a string in the instance's CombinationOperator property,
            // so the instance and this object agree.
            this.Operator = combinationWithPreviousElement;
            }

        /// <summary>
        /// Initializes an instance of the <see cref="SnippetStatement" /> class.
        /// </summary>
        /// <param name="statement">A condition, action, or group</param>
        public SnippetStatement (IECNamedValueContainer statement)
            {
            if (null == statement)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("statement"));

            this.m_statement = statement;
            SetClassType();

            if (this.IsCondition)
                {
                // For conditions the operator comes from the instance itself. A null
                // CombinationOperator value becomes None. This assigns the field directly, so
                // nothing is written back to the instance.
                IECPropertyValue operatorProp = statement["CombinationOperator"];
                if (operatorProp.IsNull)
                    this.m_combinationOperator = CombinationOperator.None;
                else
                    m_combinationOperator = RuleFactory.GetOperatorFromString (operatorProp.StringValue);
                SetParenthesis(statement);
                }
            else
                {
                // Actions and groups never carry a combination operator in this constructor.
                this.m_combinationOperator = CombinationOperator.None;
                }
            }

        /// <summary>
        /// This is used by Duplicate to carry over the flags as they are, without re-deriving them
        /// from the statement's class.
        /// </summary>
        private SnippetStatement (IECNamedValueContainer statement, ECRule containingRule, CombinationOperator combinationOperator,
                                    bool isOpenParenthesis, bool isCloseParethesis, bool isAction, bool isCondition,
                                    bool isActionGroup, bool isConditionGroup)
            {
            // Duplicate passes null here, so a copy starts outside any rule until ContainingRule
            // is assigned.
            this.m_containingRule = containingRule;
            this.m_statement = statement;
            this.m_combinationOperator = combinationOperator;
            this.m_isOpenParenthesis = isOpenParenthesis;
            this.m_isCloseParenthesis = isCloseParethesis;
            this.m_isActionStatement = isAction;
            this.m_isConditionStatement = isCondition;
            this.m_isActionGroup = isActionGroup;
            this.m_isConditionGroup = isConditionGroup;
            }

        /// <summary>
        /// Sets the parenthesis flags in this instance based on the specified statement.
        /// </summary>
        /// <param name="statement">The statement.</param>
        private void SetParenthesis (IECNamedValueContainer statement)
            {
            // Both flags are read from the instance, so a condition can be marked as open, close,
            // both or neither.
            this.m_isOpenParenthesis = RuleConditionActionHelper.IsOpenParenthesis (statement);
            this.m_isCloseParenthesis = RuleConditionActionHelper.IsCloseParenthesis (statement);
            }

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <returns></returns>
        internal SnippetStatement Duplicate()
            {
            // A snippet without a statement duplicates to one that also has a null statement.
            IECNamedValueContainer copyStatement = null;

            if (this.Statement != null)
                {
                // This makes a new instance of the same class and copies values into it. Later
                // edits to the copy's statement do not reach the original's instance.
                copyStatement = this.Statement.ClassDefinition.CreateInstance();
                ContainerHelper.CopyValuesBetweenContainers(copyStatement, this.Statement);
                }

            return new SnippetStatement (copyStatement, null, this.Operator, this.IsOpenParenthesis,
                           this.IsCloseParenthesis, this.IsAction, this.IsCondition, this.IsActionGroup, this.IsConditionGroup);
            }

        /// <summary>
        /// Gets the statement attributed to this element.
        /// </summary>
        public IECNamedValueContainer Statement
            {
            get { return this.m_statement; }
            }

        /// <summary>
        /// Gets the containing rule.
        /// </summary>
        public ECRule ContainingRule
            {
            get { return this.m_containingRule; }
            // Only code in this assembly attaches a snippet to a rule. IsInRule follows from this
            // value.
            internal set { this.m_containingRule = value; }
            }

        /// <summary>
        /// Gets a value indicating whether this instance is in rule.
        /// </summary>
        public bool IsInRule
            {
            // A snippet counts as in a rule only while ContainingRule is non-null. Duplicates
            // start out not in a rule.
            get { return (null != this.ContainingRule); }
            }

        /// <summary>
        /// Gets the combination operator, setting it updates the instance as well.
        /// </summary>
        public CombinationOperator Operator
            {
            get
                {
                return this.m_combinationOperator;
                }
            set
                {
                this.m_combinationOperator = value;
                // Only condition statements persist the operator. For actions and groups, the new
                // value lives only in the field and is lost if the snippet is rebuilt from its
                // instance.
                if ((this.Statement != null) && this.Statement.ClassDefinition.AreEqual (RuleClasses.RuleConditionStatement))
                    this.Statement.SetAsString ("CombinationOperator", RuleFactory.GetOperatorAsString (value));
                }
            }

        /// <summary>
        /// Gets a value indicating whether this instance is an open parethesis.
        /// </summary>
        public bool IsOpenParenthesis
            {
            get
                {
                return this.m_isOpenParenthesis;
                }
            }

        /// <summary>
        /// Gets a value indicating whether this instance is a close parenthesis.
        /// </summary>
        public bool IsCloseParenthesis
            {
            get
                {
                return this.m_isCloseParenthesis;
                }
            }

        /// <summary>
        /// Gets a value indicating whether this instance is an action statement element - an action.
        /// </summary>
        public bool IsAction
            {
            get
                {
                return this.m_isActionStatement;
                }
            }

        /// <summary>
        /// Gets a value indicating whether this instance is a condition element.
        /// </summary>
        public bool IsCondition
            {
            get
                {
                return this.m_isConditionStatement;
                }
            }

        /// <summary>
        /// Gets a value indicating whether this instance is an action group.
        /// </summary>
        internal bool IsActionGroup
            {
            get
                {
                return m_isActionGroup;
                }
            }

        /// <summary>
        /// Gets a value indicating whether this instance is a condition group.
        /// </summary>
        internal bool IsConditionGroup
            {
            get
                {
                return m_isConditionGroup;
                }
            }

        /// <summary>
        /// Sets the class type flags.
        /// </summary>
        private void SetClassType() // throws exception for unknown
            {
            // For a non-null statement, exactly one kind flag is set. Any class other than the
            // four rule classes throws ClassNotCorrectException, so such a snippet is never
            // constructed.
            if (this.Statement != null)
                {
                if (RuleClasses.RuleConditionStatement.AreEqual (this.Statement.ClassDefinition))
                    {
                    m_isConditionStatement = true;
                    }
                else if (RuleClasses.RuleActionStatement.AreEqual (this.Statement.ClassDefinition))
                    {
                    m_isActionStatement = true;
                    }
                else if (RuleClasses.RuleConditionGroup.AreEqual (this.Statement.ClassDefinition))
                    {
                    m_isConditionGroup = true;
                    }
                else if (RuleClasses.RuleActionGroup.AreEqual (this.Statement.ClassDefinition))
                    {
                    m_isActionGroup = true;
                    }
                else
                    {
                    string expectedClasses = string.Format (CultureInfo.CurrentCulture, "{0}, {1}, {2}, {3}",
                                                            new object[] { "RuleConditionStatement", "RuleActionStatement", "RuleConditionGroup", "RuleActionGroup" });
                    throw Bentley.Exceptions.ThrowingPolicy.Apply (new ClassNotCorrectException (expectedClasses, this.Statement.ClassDefinition.Name));
                    }
                }
            }

        /// <summary>
        /// Determines whether [is same statement] [the specified other statement].
        /// </summary>
        /// <param name="otherStatement">The other statement.</param>
        /// <param name="ignoreOperator">if set to <c>true</c> [ignore operator].</param>
        /// <returns>
        /// <c>true</c> if [is same statement] [the specified other statement]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsSameStatement (SnippetStatement otherStatement, bool ignoreOperator)
            {
            if (null == otherStatement)
                {
                return false;
                }

            // The same object is always the same statement, whatever ignoreOperator says.
            if (object.ReferenceEquals (this, otherStatement))
                {
                return true;
                }

            // check the easy stuff first, i.e. is everything about the snippet the same
            if ((this.IsCloseParenthesis != otherStatement.IsCloseParenthesis) ||
                 (this.IsOpenParenthesis != otherStatement.IsOpenParenthesis)
               )
                {
                return false;
                }

            // With ignoreOperator, two lines that differ only in And/Or still count as alike.
            if ((!ignoreOperator) && (this.Operator != otherStatement.Operator))
                {
                return false;
                }

            // check the statements for snippets
            if (object.ReferenceEquals (this.Statement, otherStatement.Statement))
                {
                // if rules aren't saved to disk, snippets/statements may point to the same instance
                return true;
                }
            else if ((null == this.Statement) || (null == otherStatement.Statement))
                {
                return false;
                }
            else if (false == this.Statement.ClassDefinition.AreEqual (otherStatement.Statement.ClassDefinition))
                {
                // if not the same class then false
                return false;
                }

            // Conditions and actions are compared by content through CompareStatements, not by
            // identity.
            if (this.IsCondition || this.IsAction)
                {
                return CompareStatements (this.Statement, this.ContainingRule, otherStatement.Statement, otherStatement.ContainingRule);
                }
            else if (this.IsConditionGroup || this.IsActionGroup)
                {
                // A group statement that is not a struct value never matches, even against a group
                // of the same class.
                IECStructValue firstGroup = this.Statement as IECStructValue;
                if (null == firstGroup)
                    {
                    return false;
                    }

                IECStructValue secondGroup = otherStatement.Statement as IECStructValue;
                if (null == secondGroup)
                    {
                    return false;
                    }

                // Both condition and action groups keep their members under "Conditions". Members
                // are compared pairwise by position, so the same members in a different order do
                // not match.
                IECArrayValue firstStatements = firstGroup["Conditions"] as IECArrayValue;
                IECArrayValue secondStatements = secondGroup["Conditions"] as IECArrayValue;
                // Two groups that both lack a "Conditions" array count as equal. A group with an
                // array never equals one without.
                if ((null == firstStatements) && (null == secondStatements))
                    {
                    return true;
                    }
                else if ((null == firstStatements) || (null == secondStatements))
                    {
                    return false;
                    }

                // Groups of different length differ, even when one is a prefix of the other.
                if (firstStatements.Count != secondStatements.Count)
                    {
                    return false;
                    }

                for (int index = 0; index < firstStatements.Count; index++)
                    {
                    if (false == CompareStatements (firstStatements[index] as IECNamedValueContainer, this.ContainingRule,
                                                       secondStatements[index] as IECNamedValueContainer, otherStatement.ContainingRule))
                        {
                        return false;
                        }
                    }
                return true;
                }
            else
                {
                // This is reached when no kind flag is set.
                string expectedClasses = string.Format (CultureInfo.CurrentCulture, "{0}, {1}, {2}, {3}",
                                                        new object[] { "RuleConditionStatement", "RuleActionStatement", "RuleConditionGroup", "RuleActionGroup" });
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ClassNotCorrectException (expectedClasses, this.Statement.ClassDefinition.Name));
                }
            }

        /// <summary>
        /// Two statements match when their Description values are equal and their display names are
        /// equal. Code snippets decide only when Description is null. For example, with both
        /// descriptions null, equal display names and different code snippets give false. With both
        /// descriptions holding the same text, the same case gives true.
        /// </summary>
        private static bool CompareStatements(
            IECNamedValueContainer statementA, ECRule statementAContainer,
            IECNamedValueContainer statementB, ECRule statementBContainer)
            {
            // Description is checked first. A mismatch returns false before any display name or
            // code snippet is resolved.
            var statementAComments = statementA["Description"];
            bool commentsAreEqual = InstanceHelper.PropertyValuesAreEqual(statementAComments, statementB["Description"]);
            if (false == commentsAreEqual)
                {
                return false;
                }

            // they should both have display name and/or codesnippet, just make sure they do
            string displayNameForA = RuleComponentLinkHelper.GetDisplayNameString(statementAContainer, statementA);
            string displayNameForB = RuleComponentLinkHelper.GetDisplayNameString(statementBContainer, statementB);
            bool displayNamesEqual = string.Equals(displayNameForA, displayNameForB);

            // they should both have display name and/or codesnippet, just make sure they do
            string codeSnippetForA = RuleComponentLinkHelper.GetDisplayCodeSnippet(statementAContainer, statementA);
            string codeSnippetForB = RuleComponentLinkHelper.GetDisplayCodeSnippet(statementBContainer, statementB);
            bool codeSnippetsEqual = string.Equals(codeSnippetForA, codeSnippetForB);

            // Specifically if display names are the same and comments are populated, then statement object is already the same, return true
            // else we want to check both display name and code snippets for a definition of sameness
            if (displayNamesEqual)
                {
                // A non-null Description stands in for the code snippet check. Only when it is
                // null must the code snippets also match.
                if (statementAComments.IsNull)
                    return codeSnippetsEqual;
                else
                    return true;
                }

            // Different display names always mean different statements, whatever the code snippets
            // are.
            return false;
            }
        }
    }
