/*
 * Turns rule definitions into Windows Workflow RuleSet, Rule, condition and action objects; the
 * definitions come either as EC instances or as ECRule objects. It can also build a RuleSet EC
 * instance from rule instances. A rule is converted in stages. First its code replacements are
 * read into ParameterElement objects. Then each condition and action snippet has its {_n_}
 * placeholders substituted, its type and enum references registered on a Parser, and its text
 * parsed into CodeDom. Flat condition lists that carry And/Or operators and parenthesis markers
 * are folded into one binary expression tree: parenthesis groups are resolved first and And runs
 * next, so And binds tighter than Or. One Parser is created per rule and shared by all of that
 * rule's replacements, conditions and actions, so references registered for one statement stay
 * known when later ones are parsed.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Globalization;
using System.Workflow.Activities.Rules;

using Bentley.Exceptions;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

using CodeDomExpParser;
using DmCodeDom;

namespace Bentley.Rules
{
    /// <summary>
    /// A factory to create the system's runtime objects from their serialized ECClasses and instances
    /// </summary>
    public static class RuleFactory
    {
        /// <summary>
        /// Holds one CodeReplacementStatement: the placeholder number, its name, the type it stands
        /// for and the code that replaces the placeholder.
        /// </summary>
        internal class ParameterElement
        {
            /// <summary>
            /// Throws if the container is not a CodeReplacementStatement or lacks ReplacementId,
            /// ReplacementName or ReplacementType. The replacement type is also registered on the
            /// given parser, so snippets that receive the substituted text can resolve that type.
            /// </summary>
            public ParameterElement(IECNamedValueContainer parameter, Parser parser)
            {
                if (!ECClassHelper.AreEqual(parameter.ClassDefinition, RuleClasses.CodeReplacementStatement))
                    throw ThrowingPolicy.Apply (new ProgrammerException ("The input class is not of type 'CodeReplacementStatement', but was of type '" + parameter.ClassDefinition.Name + "'"));

                IECPropertyValue orderPropertyValue = parameter["ReplacementId"];
                if (null == orderPropertyValue || orderPropertyValue.IsNull)
                    throw ThrowingPolicy.Apply (new ECObjectsException.NullValue ("CodeReplacementStatement.ReplacementId"));
                // Order is the number n matched by the {_n_} placeholder in DoReplacement.
                Order = orderPropertyValue.IntValue;

                IECPropertyValue namePropertyValue = parameter["ReplacementName"];
                if (null == namePropertyValue || namePropertyValue.IsNull)
                    throw ThrowingPolicy.Apply (new ECObjectsException.NullValue ("CodeReplacementStatement.ReplacementName"));
                Name = namePropertyValue.StringValue;

                IECPropertyValue codeSnippet = parameter["CodeSnippet"];
                // Unlike the other three properties, a missing CodeSnippet is not an error here
                // and leaves CodeSnippet null. DoReplacement rejects the element later, whenever
                // any snippet is built with a list that contains it.
                if (null != codeSnippet && !codeSnippet.IsNull)
                    CodeSnippet = codeSnippet.StringValue;

                IECPropertyValue typePropertyValue = parameter["ReplacementType"];
                if (null == typePropertyValue || typePropertyValue.IsNull)
                    throw ThrowingPolicy.Apply (new ECObjectsException.NullValue ("CodeReplacementStatement.ReplacementType"));
                TypeName = typePropertyValue.StringValue;
                // Registration happens while the replacement list is built, before any condition
                // or action that uses this parser is parsed.
                RuleFactory.AddTypeReference(parser, typePropertyValue);
            }

            public int Order;
            public string Name;
            public string TypeName;
            public string CodeSnippet;

            /// <summary>
            /// Only null counts as missing; an empty CodeSnippet string counts as present and makes
            /// DoReplacement delete the placeholder.
            /// </summary>
            public bool HasReplacementSnippet
            {
                get {return ! (null == this.CodeSnippet);}
            }

            /// <summary>
            /// A stricter test than HasReplacementSnippet: it also returns false for a null
            /// container, a container of another class, or an empty snippet string.
            /// </summary>
            public static bool HasReplacementSnippetSet(IECNamedValueContainer codeReplacementStatement)
            {
                if (null == codeReplacementStatement || !ECClassHelper.AreEqual(codeReplacementStatement.ClassDefinition, RuleClasses.CodeReplacementStatement))
                    return false;
                IECPropertyValue codeSnippet = codeReplacementStatement["CodeSnippet"];
                if (codeSnippet.IsNull)
                    return false;
                if (string.IsNullOrEmpty(codeSnippet.StringValue))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Converts a managed Rule Set into a Microsoft Rule Set
        /// </summary>
        /// <param name="ruleSet"></param>
        /// <returns></returns>
        public static RuleSet CreateRuleSet(ECRuleSet ruleSet)
        {
            // Delegates to the name/chaining/rules overload, which throws when there are no rules,
            // then copies the description, which that overload has no parameter for.
            if (null == ruleSet) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));

            RuleSet workflowRuleSet = RuleFactory.CreateRuleSet(ruleSet.Name, ruleSet.ChainingBehavior, ruleSet.Rules);
            workflowRuleSet.Description = ruleSet.Description;

            return workflowRuleSet;
        }

        /// <summary>
        /// Converts a collection of Rules into a Microsoft Rule Set
        /// </summary>
        /// <param name="ruleSetName"></param>
        /// <param name="chainingBehavior"></param>
        /// <param name="rules"></param>
        /// <returns></returns>
        public static RuleSet CreateRuleSet(string ruleSetName, RuleChainingBehavior chainingBehavior, IEnumerable<ECRule> rules)
        {
            // An empty name is rejected like a null one. The rule count is checked only after the
            // loop, so an empty sequence is detected once it has been enumerated, and a rule that
            // fails conversion throws before that check is reached.
            if (string.IsNullOrEmpty(ruleSetName)) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSetName"));
            if (null == rules) throw ThrowingPolicy.Apply(new ArgumentNullException("rules"));

            RuleSet workflowRuleSet = new RuleSet(ruleSetName);
            workflowRuleSet.ChainingBehavior = chainingBehavior;

            // CreateRule(ECRule) throws if any of the rule's parameters are unset, which aborts
            // the whole set.
            foreach (ECRule rule in rules)
            {
                workflowRuleSet.Rules.Add(RuleFactory.CreateRule(rule));
            }

            if (0 == workflowRuleSet.Rules.Count) throw ThrowingPolicy.Apply(new ProgrammerException("One or more rules must be input."));
            return workflowRuleSet;
        }

        /// <summary>
        /// Converts a collection of Rules into a Microsoft Rule Set
        /// </summary>
        /// <param name="ruleSetName"></param>
        /// <param name="chainingBehavior"></param>
        /// <param name="ruleInstances"></param>
        /// <returns></returns>
        public static RuleSet CreateRuleSet(string ruleSetName, RuleChainingBehavior chainingBehavior, IEnumerable<IECInstance> ruleInstances)
        {
            // Works like the ECRule overload, but each instance goes straight through CreateRule,
            // so every instance must be of the Rule class.
            if (string.IsNullOrEmpty(ruleSetName)) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSetName"));
            if (null == ruleInstances) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleInstances"));

            RuleSet workflowRuleSet = new RuleSet(ruleSetName);
            workflowRuleSet.ChainingBehavior = chainingBehavior;

            foreach (IECInstance ruleInstance in ruleInstances)
            {
                workflowRuleSet.Rules.Add(RuleFactory.CreateRule(ruleInstance));
            }

            if (0 == workflowRuleSet.Rules.Count) throw ThrowingPolicy.Apply(new ProgrammerException("One or more rule instances must be input."));
            return workflowRuleSet;
        }

        /// <summary>
        /// Creates a Rule Set Instance
        /// </summary>
        /// <param name="ruleSetName"></param>
        /// <param name="chainingBehavior"></param>
        /// <param name="ruleInstances"></param>
        /// <returns></returns>
        public static IECInstance CreateRuleSetInstance(string ruleSetName, RuleChainingBehavior chainingBehavior, params IECInstance[] ruleInstances)
        {
            // Unlike the CreateRuleSet overloads, the empty case is rejected up front, before any
            // instance is created.
            if (string.IsNullOrEmpty(ruleSetName)) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSetName"));
            if (null == ruleInstances) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleInstances"));
            if (0 == ruleInstances.Length) throw ThrowingPolicy.Apply(new ProgrammerException("One or more rule instances must be input.", "ruleInstances"));

            IECInstance ruleSet = RuleClasses.RuleSet.CreateInstance();
            ruleSet.SetAsString("Name", ruleSetName);
            // Stored as 0, 1 or 2 by ConvertChainingBehaviorToInt; ConvertToChainingBehavior reads
            // the value back when the instance is turned into a RuleSet.
            ruleSet["Chaining"].IntValue = RuleFactory.ConvertChainingBehaviorToInt(chainingBehavior);

            IECStructArrayValue ruleSetRules = ruleSet["Rules"] as IECStructArrayValue;

            // Slot i of the Rules struct array is paired with ruleInstances[i], so the rule order
            // in the instance matches the argument order.
            for (int i = 0; i < ruleInstances.Length; i++)
            {
                ContainerHelper.CopyValuesBetweenContainers(ruleSetRules[i] as IECNamedValueContainer, ruleInstances[i]);
            }
            return ruleSet;
        }

        /// <summary>
        /// Converts to a Microsoft Rule Set from a IECInstance that conforms to the instance defined
        /// in the RuleInstancesSchema.xml's 'RuleSet' class
        /// </summary>
        /// <param name="ruleSetInstance"></param>
        /// <returns></returns>
        public static RuleSet CreateRuleSet(IECNamedValueContainer ruleSetInstance)
        {
            // Reads the instance in the layout CreateRuleSetInstance writes: Name, Description,
            // Chaining and a Rules struct array.
            if (null == ruleSetInstance)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ruleSetInstance"));

            if (!ECClassHelper.AreEqual(RuleClasses.RuleSet, ruleSetInstance.ClassDefinition))
                throw ThrowingPolicy.Apply (new ClassNotCorrectException ("RuleSet", ruleSetInstance.ClassDefinition.Name));

            IECStructArrayValue ruleSetArray = ruleSetInstance["Rules"] as IECStructArrayValue;
            // A missing Rules array, or one with no entries, is rejected here, before any rule is
            // built.
            if (null == ruleSetArray || ruleSetArray.Count == 0)
                throw ThrowingPolicy.Apply (new ProgrammerException ("RuleSet has no rules."));

            string ruleSetName = ContainerHelper.GetStringPropertyValue(ruleSetInstance, "Name");
            string description = ContainerHelper.GetStringPropertyValue(ruleSetInstance, "Description");
            int chaingIntProp = ContainerHelper.GetIntPropertyValue(ruleSetInstance, "Chaining");

            RuleSet ruleSet = new RuleSet(ruleSetName, description);
            // A Chaining value other than 0, 1 or 2 throws, with the rule set name in the message.
            ruleSet.ChainingBehavior = RuleFactory.ConvertToChainingBehavior(ruleSetName, chaingIntProp);

            int count = ruleSetArray.Count;
            for (int i = 0; i < count; i++)
            {
                // An element that is not an IECStructValue becomes null here, and CreateRule then
                // throws ArgumentNullException for it.
                IECStructValue structValue = ruleSetArray[i] as IECStructValue;
                Rule rule = RuleFactory.CreateRule(structValue);
                // Rules are added in array order; a rule that fails to convert throws rather than
                // being skipped.
                if (null != rule)
                    ruleSet.Rules.Add(rule);
            }

            return ruleSet;
        }

        /// <summary>
        /// Converts to a Microsoft Rule from a IECInstance that conforms to the instance defined
        /// in the RuleInstancesSchema.xml's 'Rule' class
        /// </summary>
        /// <param name="ruleInstance"></param>
        /// <returns></returns>
        public static Rule CreateRule(IECNamedValueContainer ruleInstance)
        {
            // The order of steps matters. Replacements are read first so every later snippet can
            // be substituted, then the condition is built, then the Then and Else actions, all
            // sharing one Parser. Errors in replacements and conditions are rethrown with the rule
            // name in the message; action errors are not.
            if (null == ruleInstance) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleInstance"));
            //Verify ruleInstance is a Rule
            if (!ECClassHelper.AreEqual(RuleClasses.Rule, ruleInstance.ClassDefinition))
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("Rule", ruleInstance.ClassDefinition.Name));

            // Get the basic property values for this rule
            string name = ContainerHelper.GetStringPropertyValue(ruleInstance, "Name");
            string description = ContainerHelper.GetStringPropertyValue(ruleInstance, "Description");
            int priority = ContainerHelper.GetIntPropertyValue (ruleInstance, "Priority");
            bool reevaluate = ContainerHelper.GetBooleanPropertyValue (ruleInstance, "Reevaluate");
            bool active = ContainerHelper.GetBooleanPropertyValue (ruleInstance, "Active");

            // Get the condition list
            IECStructArrayValue conditionList = ruleInstance["Conditions.Conditions"] as IECStructArrayValue;
            // At least one condition is required.
            if (conditionList.IsNull || conditionList.Count == 0)
                throw ThrowingPolicy.Apply(new ProgrammerException("No conditions were found on the rule '" + name + "'."));

            // Get the 'then' and 'else' actions and codeReplacements
            IECStructArrayValue thenActionList = ruleInstance["ThenActions.Actions"] as IECStructArrayValue;
            IECStructArrayValue elseActionList = ruleInstance["ElseActions.Actions"] as IECStructArrayValue;
            // CodeReplacements may be absent; CreateReplacementElementList treats a null array as
            // no replacements.
            IECStructArrayValue codeReplacementList = ruleInstance["CodeReplacements"] as IECStructArrayValue;

            // Create a cache of recognized types
            Parser codeParser = new Parser();
            // The Parser collects recognized types and enums from the replacement types and from
            // each statement's references, and it is handed to every later step so those
            // references stay available.
            List<ParameterElement> replacementElements = null;
            try
            {
                // The list is built before the action check below, so an invalid replacement is
                // reported ahead of a rule that has no actions.
                replacementElements = CreateReplacementElementList(codeReplacementList, codeParser);
            }
            catch (Exception e)
            {
                HandlingPolicy.Apply(e);
                throw ThrowingPolicy.Apply(new ProgrammerException("The rule '" + name + "' has an invalid replacement.", e));
            }


            // verify that there are condition and action lists
            if (thenActionList.IsNull || thenActionList.Count == 0)
            {
                // Either branch may be empty as long as the other has at least one action.
                if (elseActionList.IsNull || elseActionList.Count == 0)
                    throw ThrowingPolicy.Apply(new ProgrammerException("The rule '" + name + "' does not have any actions."));
            }

            Rule newRule = new Rule(name);
            try
            {
                // The flat condition list is folded into one expression; the list-based
                // CreateCombinedCondition shows how operators and parentheses are resolved.
                newRule.Condition = RuleFactory.CreateCombinedCondition (conditionList, replacementElements, codeParser);
            }
            catch (Exception e)
            {
                HandlingPolicy.Apply(e);
                throw ThrowingPolicy.Apply(new ProgrammerException("The rule '" + name + "' has an error in the condition statement.", e));
            }

            // Both branches share the replacements and the parser; an invalid action snippet
            // throws without the rule name added.
            AddActions(thenActionList, newRule.ThenActions, replacementElements, codeParser);
            AddActions(elseActionList, newRule.ElseActions, replacementElements, codeParser);

            newRule.Description = description;
            newRule.Active = active;
            newRule.Priority = priority;

            // Reevaluate maps to one of two values only: true gives Always and false gives Never.
            if (reevaluate)
                newRule.ReevaluationBehavior = RuleReevaluationBehavior.Always;
            else
                newRule.ReevaluationBehavior = RuleReevaluationBehavior.Never;

            return newRule;
        }

        /// <summary>
        /// Converts a managed Rule to a Microsoft Rule
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        public static Rule CreateRule(ECRule rule)
        {
            // The ECRule is first rendered to a Rule instance with ConstructRuleInstance and then
            // converted like a stored instance, so both paths share one set of checks.
            if (null == rule) throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));
            if (!rule.HasAllParametersSet())
            {
                throw ThrowingPolicy.Apply(new ProgrammerException("Some of the parameters required do not exist or have not been set."));
            }

            return RuleFactory.CreateRule(rule.ConstructRuleInstance());
        }

        /// <summary>
        /// The one-element array holds null, which CreateReplacementElementList skips, so the
        /// condition is built with no replacements.
        /// </summary>
        internal static RuleExpressionCondition CreateCondition(IECNamedValueContainer conditionInstance)
        {
            IECNamedValueContainer emptyCodeReplacementContainer = null;
            return RuleFactory.CreateCondition(conditionInstance, new IECNamedValueContainer[] { emptyCodeReplacementContainer });
        }

        /// <summary>
        /// Replacements are read before conditionInstance is checked for null, so an invalid
        /// replacement is reported first. A RuleConditionStatement yields one parsed condition. A
        /// RuleConditionGroup is read through its Conditions.Conditions array and folded. Any other
        /// class throws.
        /// </summary>
        internal static RuleExpressionCondition CreateCondition(IECNamedValueContainer conditionInstance, IECStructArrayValue parameters)
        {
            Parser codeParser = new Parser();
            List<ParameterElement> replacementElements = null;
            try
            {
                replacementElements = CreateReplacementElementList(parameters, codeParser);
            }
            catch (Exception e)
            {
                HandlingPolicy.Apply(e);
                throw ThrowingPolicy.Apply(new ProgrammerException("The condition has an invalid replacement", e));
            }

                if (null == conditionInstance) throw ThrowingPolicy.Apply(new ArgumentNullException("conditionInstance"));

            if (ECClassHelper.AreEqual(RuleClasses.RuleConditionStatement, conditionInstance.ClassDefinition))
            {
                return RuleFactory.CreateRuleCondition (conditionInstance, replacementElements, codeParser);
            }
            if (ECClassHelper.AreEqual(RuleClasses.RuleConditionGroup, conditionInstance.ClassDefinition))
            {
                IECStructArrayValue conditionList = conditionInstance["Conditions.Conditions"] as IECStructArrayValue;
                return RuleFactory.CreateCombinedCondition (conditionList, replacementElements, codeParser);
            }

            throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleConditionStatement", conditionInstance.ClassDefinition.Name));
        }

        /// <summary>
        /// Works like the struct-array overload, but replacements come as separate containers with
        /// null entries skipped. A group's list is read from its Conditions property rather than
        /// from Conditions.Conditions.
        /// </summary>
        internal static RuleExpressionCondition CreateCondition(IECNamedValueContainer conditionInstance, params IECNamedValueContainer[] parameters)
        {
            Parser codeParser = new Parser();
            List<ParameterElement> replacementElements = null;
            try
            {
                replacementElements = CreateReplacementElementList(parameters, codeParser);
            }
            catch (Exception e)
            {
                HandlingPolicy.Apply(e);
                throw ThrowingPolicy.Apply(new ProgrammerException("The condition has an invalid replacement", e));
            }

            if (null == conditionInstance) throw ThrowingPolicy.Apply(new ArgumentNullException("conditionInstance"));

            if (ECClassHelper.AreEqual(RuleClasses.RuleConditionStatement, conditionInstance.ClassDefinition))
            {
                return RuleFactory.CreateRuleCondition (conditionInstance, replacementElements, codeParser);
            }
            if (ECClassHelper.AreEqual(RuleClasses.RuleConditionGroup, conditionInstance.ClassDefinition))
            {
                IECStructArrayValue conditionList = conditionInstance["Conditions"] as IECStructArrayValue;
                return RuleFactory.CreateCombinedCondition (conditionList, replacementElements, codeParser);
            }

            throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleConditionStatement", conditionInstance.ClassDefinition.Name));
        }

        /// <summary>
        /// BuildCodeSnippet substitutes placeholders and registers the statement's type and enum
        /// references on codeParser before the text is parsed. Parenthesis markers yield an empty
        /// snippet here, and any condition built for a marker is discarded when
        /// CombineParenthesisGroups replaces its group.
        /// </summary>
        private static RuleExpressionCondition CreateRuleCondition(IECNamedValueContainer ruleConditionInstance, List<ParameterElement> replacementElements, Parser codeParser)
        {
            if (null == ruleConditionInstance) throw ThrowingPolicy.Apply(new ArgumentNullException("ruleConditionInstance"));

            string codeSnippetString = RuleFactory.BuildCodeSnippet(ruleConditionInstance, "CodeSnippet", replacementElements, codeParser);
            RuleExpressionCondition ruleCondition = new RuleExpressionCondition(codeParser.ParseExpression (codeSnippetString));
            return ruleCondition;
        }

        /// <summary>
        /// Each entry is paired with its SnippetStatement, which carries the entry's And/Or
        /// operator and its parenthesis flags. The fold reads entry i's operator as the link
        /// between entries i-1 and i, so the list order must be kept.
        /// </summary>
        private static RuleExpressionCondition CreateCombinedCondition(IECStructArrayValue conditionList, List<ParameterElement> replacementElements, Parser codeParser)
        {
            int count = conditionList.Count;
            List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionExpressions = new List<KeyValuePair<RuleExpressionCondition, SnippetStatement>>();

            // Go through each statement in the condition list and turn it into a rule condition
            // and package it with the final operator
            for (int i = 0; i < count; i++)
            {
                IECStructValue statement = conditionList[i] as IECStructValue;
                RuleExpressionCondition currentRuleCondition = RuleFactory.CreateRuleCondition (statement, replacementElements, codeParser);
                SnippetStatement fullStatement = new SnippetStatement(statement);

                conditionExpressions.Add(new KeyValuePair<RuleExpressionCondition,SnippetStatement>(currentRuleCondition, fullStatement));
            }

            // Now that we have a list of rule conditions, combine any parenthesis groups into a single condition
            return RuleFactory.CreateCombinedCondition (conditionExpressions, replacementElements, codeParser);
        }
        /// <summary>
        /// Works on the list in place and returns null for an empty list. Example: with entries A,
        /// B (Or), C (And), D (And), CombineAndGroups first replaces B, C and D with one entry
        /// carrying B's Or. The loop then yields A Or (B And C And D).
        /// </summary>
        static private RuleExpressionCondition CreateCombinedCondition(List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionExpressions, List<ParameterElement> replacementElements, Parser codeParser)
        {
            CombineParenthesisGroups (conditionExpressions, replacementElements, codeParser);

            // Now that we have a condition list without any 'parenthesis' groups, find all of the AND groups and make those into conditions
            CombineAndGroups(conditionExpressions, replacementElements, codeParser);

            RuleExpressionCondition combinedCondition = null;
            RuleExpressionCondition pendingCondition = null;
            CombinationOperator currOperator = CombinationOperator.None;

            // Each pass joins the first two entries by the second entry's operator, then joins
            // that pair to the running result by the operator linking the pair to what came
            // before. With A, B (Or), C (Or), D (Or), the first pass yields A Or B, the second C
            // Or D, and C's Or joins them into (A Or B) Or (C Or D).
            while (conditionExpressions.Count >= 2)
            {
                KeyValuePair<RuleExpressionCondition, SnippetStatement> snippetStatementPair = conditionExpressions[1];
                CodeBinaryOperatorType binOp = RuleFactory.ConvertToBinaryOperator(snippetStatementPair.Value.Operator);
                pendingCondition = RuleFactory.CombineConditions(binOp, conditionExpressions[0].Key, conditionExpressions[1].Key);

                KeyValuePair<RuleExpressionCondition, SnippetStatement> conditionExpressionPair = conditionExpressions[0];
                // If the first entry's operator is None, the next remaining entry's operator is
                // used instead. On the first pass combinedCondition is still null, so the operator
                // chosen there has no effect.
                currOperator = conditionExpressionPair.Value.Operator;
                // Removing both entries moves the next pair to the front for the following pass.
                conditionExpressions.RemoveRange (0, 2);

                if (currOperator == CombinationOperator.None && conditionExpressions.Count > 0)
                    currOperator = conditionExpressions[0].Value.Operator;

                RuleFactory.CombineConditionsIfNeeded(currOperator, ref combinedCondition, pendingCondition);
            }

            // With an odd count, one entry remains and is joined by its own operator; if that is
            // None, the operator from the last pass is reused. Example: A, B (Or), C (Or) gives (A
            // Or B) Or C.
            if (conditionExpressions.Count == 1)
            {
                KeyValuePair<RuleExpressionCondition, SnippetStatement> snippetStatementPair = conditionExpressions[0];
                if (snippetStatementPair.Value.Operator != CombinationOperator.None)
                    currOperator = snippetStatementPair.Value.Operator;
                RuleFactory.CombineConditionsIfNeeded(currOperator, ref combinedCondition, snippetStatementPair.Key);
            }

            return combinedCondition;
        }

        /// <summary>
        /// When no result exists yet, the second condition becomes the result; otherwise the two
        /// are joined, with Or giving BooleanOr and any other operator giving BooleanAnd.
        /// </summary>
        static private void CombineConditionsIfNeeded(CombinationOperator firstAndSecondCombinationOperator, ref RuleExpressionCondition firstCombinedCondition, RuleExpressionCondition secondCombinedCondition)
        {
            if (null != firstCombinedCondition && null != secondCombinedCondition)
            {
                firstCombinedCondition = RuleFactory.CombineConditions (RuleFactory.ConvertToBinaryOperator (firstAndSecondCombinationOperator), firstCombinedCondition, secondCombinedCondition);
            }
            else
                firstCombinedCondition = secondCombinedCondition;
        }

        /// <summary>
        /// Repeatedly takes the first open marker and its matching close and folds the entries
        /// between them recursively, which handles nested groups. It then swaps the whole span,
        /// markers included, for one entry that keeps the open marker's operator. Example: A, (
        /// (Or), B, C (And), ) becomes A plus one Or-linked entry named "(B BooleanAnd C)", giving
        /// A Or (B And C).
        /// </summary>
        static private void CombineParenthesisGroups(List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionExpressions, List<ParameterElement> replacementElements, Parser codeParser)
        {
            int openParenthesisIndex = -1;
            int closeParenthesisIndex = -1;
            while ((openParenthesisIndex = RuleFactory.GetOpeningParenthesis(conditionExpressions)) != -1)
            {
                closeParenthesisIndex = RuleFactory.GetClosingParenthesis(conditionExpressions);
                // An open marker with no match throws. A close that comes before the first open
                // also throws, because GetClosingParenthesis stops at the first close not preceded
                // by an unmatched open.
                if (closeParenthesisIndex == -1)
                    throw ThrowingPolicy.Apply(new ProgrammerException("Unclosed open parenthesis found at index '" + openParenthesisIndex + "'."));

                if (closeParenthesisIndex < openParenthesisIndex)
                    throw ThrowingPolicy.Apply(new ProgrammerException(string.Format(CultureInfo.CurrentCulture, "Close parenthesis found before the first open parenthesis. Close Index: '{0}'.  Open Index: '{1}'.", closeParenthesisIndex, openParenthesisIndex)));

                // Gather all of the any statements together into a list
                List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> parenthesisGroup = new List<KeyValuePair<RuleExpressionCondition, SnippetStatement>>(
                    conditionExpressions.GetRange(openParenthesisIndex + 1, closeParenthesisIndex - openParenthesisIndex - 1));

                RuleExpressionCondition combinedParenthesisCondition = RuleFactory.CreateCombinedCondition (parenthesisGroup, replacementElements, codeParser);
                // The parentheses in the name only label the condition; the grouping itself comes
                // from the CodeDom tree.
                combinedParenthesisCondition.Name = "(" + combinedParenthesisCondition.Name + ")";
                CombinationOperator combOp = conditionExpressions[openParenthesisIndex].Value.Operator;
                conditionExpressions.RemoveRange(openParenthesisIndex, closeParenthesisIndex - openParenthesisIndex + 1);

                conditionExpressions.Insert(openParenthesisIndex, new KeyValuePair<RuleExpressionCondition, SnippetStatement>(combinedParenthesisCondition, new SnippetStatement(combOp, null)));
            }

            // Once no open markers remain, any leftover close marker has no match and is rejected.
            closeParenthesisIndex = RuleFactory.GetClosingParenthesis(conditionExpressions);
            if (-1 != closeParenthesisIndex)
                throw ThrowingPolicy.Apply(new ProgrammerException("Unopened close parenthesis found at index '" + closeParenthesisIndex + "'."));
        }

        /// <summary>
        /// Returns the index of the first open marker, or -1 if there is none.
        /// </summary>
        static private int GetOpeningParenthesis(List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionList)
        {
            foreach (KeyValuePair<RuleExpressionCondition, SnippetStatement> condStmtPair in conditionList)
            {
                if (condStmtPair.Value.IsOpenParenthesis)
                    return conditionList.IndexOf(condStmtPair);
            }

            return -1;
        }

        /// <summary>
        /// Counts opens and closes from the start and returns the first index, at or after a close,
        /// where the count is back to zero or below. No open precedes the first open, so this is
        /// the match of the first open marker. Example: with "(" at 0 and 2 and ")" at 4 and 5, the
        /// counts run 1, 1, 2, 2, 1, 0, so 5 is returned. A close before any open drives the count
        /// to -1 and returns that earlier index.
        /// </summary>
        static private int GetClosingParenthesis(IList<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionList)
        {
            int numOfOpenParens = 0;
            bool foundParen = false;
            for (int i = 0; i < conditionList.Count; i++)
            {
                KeyValuePair<RuleExpressionCondition, SnippetStatement> condStmtPair = conditionList[i];
                if (condStmtPair.Value.IsOpenParenthesis)
                    numOfOpenParens = numOfOpenParens + 1;
                if (condStmtPair.Value.IsCloseParenthesis)
                {
                    foundParen = true;
                    numOfOpenParens = numOfOpenParens - 1;
                }
                if (foundParen)
                {
                    if (numOfOpenParens <= 0)
                        return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Finds each run of entries linked by And and replaces it with one folded entry that keeps
        /// the operator of the run's first entry, so And binds tighter than Or in the final fold.
        /// It repeats until no And link is found, or until a run covers the whole list.
        /// </summary>
        static private void CombineAndGroups(List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionExpressions, List<ParameterElement> replacementElements, Parser codeParser)
        {
            int firstAndOperator = -1;
            int lastAndOperator = -1;
            while ((firstAndOperator = RuleFactory.GetFirstAndOperator(conditionExpressions)) != -1)
            {
                lastAndOperator = RuleFactory.GetLastAndOperatorInGroup(conditionExpressions, firstAndOperator);
                // When the run starts at the first entry and reaches the last, every link is And
                // and nothing needs grouping, so the list is left for the caller's fold.
                if (lastAndOperator == conditionExpressions.Count - 1 && firstAndOperator == 0)
                    // all are connected with ANDs, we're done here
                    break;

                // Gather the condition statements together into a list
                List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionGroup = new List<KeyValuePair<RuleExpressionCondition, SnippetStatement>>(
                    conditionExpressions.GetRange(firstAndOperator, lastAndOperator - firstAndOperator + 1));

                // The recursive call folds the run; inside it the same check sees the whole list
                // as one run and stops at once.
                RuleExpressionCondition combinedCondition = RuleFactory.CreateCombinedCondition (conditionGroup, replacementElements, codeParser);
                CombinationOperator combOp = conditionExpressions[firstAndOperator].Value.Operator;
                conditionExpressions.RemoveRange(firstAndOperator, lastAndOperator - firstAndOperator + 1);

                conditionExpressions.Insert(firstAndOperator, new KeyValuePair<RuleExpressionCondition, SnippetStatement>(combinedCondition, new SnippetStatement(combOp, null)));
            }
        }

        /// <summary>
        /// An And on entry i joins entries i-1 and i, so i-1, the left operand of the first And
        /// link, is returned. Entry 0's operator is never examined.
        /// </summary>
        static private int GetFirstAndOperator(List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionExpressions)
        {
            for (int i = 1; i < conditionExpressions.Count; i++)
            {
                if (CombinationOperator.And == conditionExpressions[i].Value.Operator)
                    return i - 1;
            }

            return -1;
        }

        /// <summary>
        /// Walks forward from the run start and stops just before the first entry linked by Or or
        /// carrying None, returning the last And-linked index. Reaching the end returns the last
        /// index. Example: operators None, And, And, Or at indexes 0 to 3 give 2.
        /// </summary>
        static private int GetLastAndOperatorInGroup(List<KeyValuePair<RuleExpressionCondition, SnippetStatement>> conditionExpressions, int groupStartIndex)
        {
            int i = groupStartIndex + 1;
            for (; i < conditionExpressions.Count; i++)
            {
                SnippetStatement stmt = conditionExpressions[i].Value;
                if (stmt.Operator == CombinationOperator.Or)
                    return i - 1;
                if (stmt.Operator == CombinationOperator.None)
                    // last statement in the list
                    return i - 1;
            }

            return i - 1;
        }

        /// <summary>
        /// Only Or maps to BooleanOr; And and None both map to BooleanAnd.
        /// </summary>
        static private CodeBinaryOperatorType ConvertToBinaryOperator(CombinationOperator combinationOperator)
        {
            CodeBinaryOperatorType binOp = CodeBinaryOperatorType.BooleanAnd;
            if (combinationOperator == CombinationOperator.Or)
                binOp = CodeBinaryOperatorType.BooleanOr;
            return binOp;
        }

        /// <summary>
        /// Builds a CodeBinaryOperatorExpression over the two parsed expressions. The result's name
        /// joins both names with the operator's enum name, e.g. "a BooleanOr b". Neither side may
        /// be null.
        /// </summary>
        internal static RuleExpressionCondition CombineConditions(CodeBinaryOperatorType operatorType,
            RuleExpressionCondition leftHandExpression, RuleExpressionCondition rightHandExpression)
        {
            if (null == leftHandExpression)
                throw ThrowingPolicy.Apply(new ArgumentNullException("leftHandExpression"));
            if (null == rightHandExpression)
                throw ThrowingPolicy.Apply(new ArgumentNullException("rightHandExpression"));

            CodeExpression cde = new CodeBinaryOperatorExpression(
                 leftHandExpression.Expression,
                 operatorType,
                 rightHandExpression.Expression);

            string combinedName = leftHandExpression.Name + " " +
                System.Enum.GetName(typeof(CodeBinaryOperatorType), operatorType) + " " +
                rightHandExpression.Name;
            RuleExpressionCondition combinedExpression = new RuleExpressionCondition(combinedName, cde);

            return combinedExpression;
        }

        /// <summary>
        /// Each side is built by its own CreateCondition call, so each gets a new Parser and reads
        /// the replacements again. Or gives BooleanOr and any other operator BooleanAnd.
        /// </summary>
        internal static RuleExpressionCondition CombineConditions(CombinationOperator combinationOperator, IECNamedValueContainer leftHandExpression,
            IECNamedValueContainer rightHandExpression, IECStructArrayValue replacements)
        {
            RuleExpressionCondition firstCondition = RuleFactory.CreateCondition(leftHandExpression, replacements);
            RuleExpressionCondition secondCondition = RuleFactory.CreateCondition(rightHandExpression, replacements);

            CodeBinaryOperatorType cbot = CodeBinaryOperatorType.BooleanAnd;
            if (combinationOperator == CombinationOperator.Or)
                cbot = CodeBinaryOperatorType.BooleanOr;

            return RuleFactory.CombineConditions(cbot, firstCondition, secondCondition);
        }

        /// <summary>
        /// The array holding one null yields an empty replacement list, so the action is built
        /// without substitutions.
        /// </summary>
        internal static RuleAction CreateAction(IECNamedValueContainer actionInstance)
        {
            IECNamedValueContainer emptyCodeReplacementContainer = null;
            return CreateAction(actionInstance, new IECNamedValueContainer[] {emptyCodeReplacementContainer});
        }
        /// <summary>
        /// Validates the class before reading replacements, unlike the CreateCondition overloads,
        /// so a wrong class is reported first.
        /// </summary>
        internal static RuleAction CreateAction(IECNamedValueContainer actionInstance, IECStructArrayValue parameters)
        {
            if (null == actionInstance) throw ThrowingPolicy.Apply(new ArgumentNullException("actionInstance"));

            if (!ECClassHelper.AreEqual(RuleClasses.RuleActionStatement, actionInstance.ClassDefinition))
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleActionStatement", actionInstance.ClassDefinition.Name));

            Parser codeParser = new Parser();
            List<ParameterElement> replacementElements = null;
            try
            {
                replacementElements = RuleFactory.CreateReplacementElementList(parameters, codeParser);
            }
            catch (Exception e)
            {
                HandlingPolicy.Apply(e);
                throw ThrowingPolicy.Apply(new ProgrammerException("The action has an invalid replacement", e));
            }

            return RuleFactory.CreateAction(actionInstance, replacementElements, codeParser);
        }

        /// <summary>
        /// Works like the struct-array overload, with replacements passed as separate containers
        /// and null entries skipped.
        /// </summary>
        internal static RuleAction CreateAction(IECNamedValueContainer actionInstance, params IECNamedValueContainer[] parameters)
        {
            if (null == actionInstance) throw ThrowingPolicy.Apply(new ArgumentNullException("actionInstance"));

            if (!ECClassHelper.AreEqual(RuleClasses.RuleActionStatement, actionInstance.ClassDefinition))
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleActionStatement", actionInstance.ClassDefinition.Name));

            Parser codeParser = new Parser();
            List<ParameterElement> replacementElements = null;
            try
            {
                replacementElements = RuleFactory.CreateReplacementElementList(parameters, codeParser);
            }
            catch (Exception e)
            {
                HandlingPolicy.Apply(e);
                throw ThrowingPolicy.Apply(new ProgrammerException("The action has some invalid replacements.", e));
            }

            return RuleFactory.CreateAction(actionInstance, replacementElements, codeParser);
        }

        /// <summary>
        /// Snippets are substituted before the checks below, so a placeholder whose replacement
        /// text makes the snippet exactly "halt" also produces a halt action.
        /// </summary>
        private static RuleAction CreateAction(IECNamedValueContainer actionStatement, List<ParameterElement> replacementElements, Parser codeParser)
        {
            RuleAction action = null;

            string codeSnippet = RuleFactory.BuildCodeSnippet(actionStatement, "LeftCodeSnippet", replacementElements, codeParser);
            // An assignment reads both snippets and lets Assignment build the statement with the
            // shared parser, so it sees the same registered types.
            if (IsAssignmentStatement(actionStatement))
            {
                string rightCodeSnippet = RuleFactory.BuildCodeSnippet(actionStatement, "RightCodeSnippet", replacementElements, codeParser);
                Assignment assignment = new Assignment(codeSnippet, rightCodeSnippet);
                action = new RuleStatementAction (assignment.EvalStmt (codeParser));
            }
            else if (codeSnippet == "new RuleHaltAction ()" || codeSnippet == "halt")
            {
                // Only the exact strings "halt" and "new RuleHaltAction ()" match; any other
                // spelling, such as extra spaces or different case, falls through and is parsed as
                // an expression.
                action = new RuleHaltAction();
            }
            else
            {
                // Any other snippet is parsed as an expression and wrapped as a statement action.
                action = new RuleStatementAction(codeParser.ParseExpression(codeSnippet));
            }

            return action;
        }

        /// <summary>
        /// A missing or null IsAssignment means the statement is not an assignment. Otherwise
        /// NativeValue must be a boxed bool, or the cast throws InvalidCastException.
        /// </summary>
        private static bool IsAssignmentStatement(IECNamedValueContainer actionStatement)
        {
            //Utilize the Instance Reader API to retrieve the values
            IECPropertyValue isAssignmentProp = actionStatement["IsAssignment"];
            if (null == isAssignmentProp || isAssignmentProp.IsNull)
                return false;

            bool boolAssignment = (bool)isAssignmentProp.NativeValue;
            return boolAssignment;
        }

        /// <summary>
        /// Entries that are not IECStructValue are skipped rather than rejected, unlike the rule
        /// set's Rules array. Actions keep their array order.
        /// </summary>
        private static void AddActions(IECStructArrayValue actions, IList<RuleAction> actionList, List<ParameterElement> replacementElements, Parser codeParser)
        {
            int count = actions.Count;
            for (int i = 0; i < count; i++)
            {
                IECStructValue statement = actions[i] as IECStructValue;
                if (null != statement)
                {
                    actionList.Add(CreateAction(statement, replacementElements, codeParser));
                }
            }
        }

        /// <summary>
        /// A missing TypeReferences array, or one that is not an IECArrayValue, registers nothing.
        /// </summary>
        private static void AddTypeReferences(IECNamedValueContainer codeStatement, Parser codeParser)
        {
            // Get the type references for this code statement
            IECArrayValue typeReferences = codeStatement["TypeReferences"] as IECArrayValue;

            if (null != typeReferences)
            {
                for (int i = 0; i < typeReferences.Count; i++)
                {
                    IECPropertyValue typeReference = typeReferences[i];
                    RuleFactory.AddTypeReference(codeParser, typeReference);
                }
            }
        }

        /// <summary>
        /// GetShortAndLongTypeName fills its first out with the full string and its second with the
        /// text after the last dot. The dictionary key is therefore the simple name, and the value
        /// is a global reference to the full name: "System.Drawing.Color" is stored under "Color".
        /// The first type registered under a simple name is kept, and a later type with the same
        /// simple name is ignored.
        /// </summary>
        static private void AddTypeReference(Parser codeParser, IECPropertyValue typeReference)
        {
            if (null != typeReference && !typeReference.IsNull)
            {
                // Add this type reference to the parser's cache of recognized types
                string shortTypeName, longTypeName;
                RuleFactory.GetShortAndLongTypeName(typeReference, out shortTypeName, out longTypeName);
                if (!codeParser.RecognizedTypes.ContainsKey(longTypeName))
                    codeParser.RecognizedTypes.Add(longTypeName, new CodeTypeReference(shortTypeName, CodeTypeReferenceOptions.GlobalReference));
            }
        }

        /// <summary>
        /// Same as AddTypeReferences, but reads EnumReferences into the parser's Enums.
        /// </summary>
        static private void AddEnumReferences(IECNamedValueContainer codeStatement, Parser codeParser)
        {
            // Get the enum references for this code statement
            IECArrayValue enumReferences = (codeStatement["EnumReferences"] as IECArrayValue);
            if (null != enumReferences)
            {
                for (int i = 0; i < enumReferences.Count; i++)
                {
                    IECPropertyValue enumReference = enumReferences[i];
                    RuleFactory.AddEnumReference(codeParser, enumReference);
                }
            }
        }

        /// <summary>
        /// Keyed like AddTypeReference: the simple name maps to a global reference to the full
        /// name, and the first registration under a key is kept.
        /// </summary>
        static private void AddEnumReference(Parser codeParser, IECPropertyValue enumReference)
        {
            if (null != enumReference && !enumReference.IsNull)
            {
                // Add this enum reference to the parser's cache of recognized enums
                string shortTypeName, longTypeName;
                RuleFactory.GetShortAndLongTypeName(enumReference, out shortTypeName, out longTypeName);
                if (!codeParser.Enums.ContainsKey(longTypeName))
                    codeParser.Enums.Add(longTypeName, new CodeTypeReference(shortTypeName, CodeTypeReferenceOptions.GlobalReference));
            }
        }

        /// <summary>
        /// With no dot, both outputs are the whole string; a trailing dot, as in "A.", leaves an
        /// empty simple name.
        /// </summary>
        static private void GetShortAndLongTypeName(IECPropertyValue typeReference, out string fullTypeName, out string typeName)
        {
            fullTypeName = typeReference.StringValue;
            int lastIndex = fullTypeName.LastIndexOf(".", StringComparison.OrdinalIgnoreCase);
            if (-1 != lastIndex)
            {
                typeName = fullTypeName.Substring(lastIndex + 1);
            }
            else
            {
                typeName = fullTypeName;
            }
        }

        /// <summary>
        /// Parenthesis markers return an empty string before the snippet is read, so they need no
        /// snippet and add no references. For other statements, the references are registered
        /// before the caller parses the returned text, which lets the parser resolve those types.
        /// </summary>
        private static string BuildCodeSnippet(IECNamedValueContainer codeStatement, string codeSnippetAccessString, List<ParameterElement> codeReplacements, Parser codeParser)
        {
            if (null == codeStatement) throw ThrowingPolicy.Apply(new ArgumentNullException("codeStatement"));

            if (RuleConditionActionHelper.IsCloseParenthesis (codeStatement) || RuleConditionActionHelper.IsOpenParenthesis (codeStatement))
            {
                return "";
            }

            IECPropertyValue codeSnippet = codeStatement[codeSnippetAccessString];
            // A missing or null snippet property throws, naming the property that was accessed.
            if (null == codeSnippet || codeSnippet.IsNull)
                throw ThrowingPolicy.Apply(new ECObjectsException.NullValue ("codeStatement[\"" + codeSnippetAccessString + "\"]"));

            AddTypeReferences(codeStatement, codeParser);
            AddEnumReferences(codeStatement, codeParser);
            return RuleFactory.DoReplacement(codeSnippet, codeReplacements);
        }

        /// <summary>
        /// Each element replaces its {_Order_} placeholder, in list order. The delimiters keep
        /// {_1_} from matching inside {_10_}. Example: Order 2 with snippet "Foo.Bar" turns "x ==
        /// {_2_}" into "x == Foo.Bar". An element without a snippet throws even if its placeholder
        /// does not occur, and text inserted by one element is searched by the elements after it. A
        /// null list leaves the snippet unchanged.
        /// </summary>
        private static string DoReplacement(IECPropertyValue codeSnippet, List<ParameterElement> replacementElements)
        {
            string snippetString = codeSnippet.StringValue;
            if (null != replacementElements)
            {
                foreach (ParameterElement replacementElement in replacementElements)
                {
                    if (replacementElement.HasReplacementSnippet)
                    {
                        snippetString = snippetString.Replace ("{_" + replacementElement.Order + "_}", replacementElement.CodeSnippet);
                    }
                    else
                    {
                        throw ThrowingPolicy.Apply(new ProgrammerException("The replacement number " + replacementElement.Order + " does not have a valid replacement code snippet."));
                    }
                }
            }

            return snippetString;
        }

        /// <summary>
        /// Each kept entry becomes a ParameterElement registered on codeParser, and failures are
        /// rethrown with the entry's index. A null array gives an empty list.
        /// </summary>
        private static List<ParameterElement> CreateReplacementElementList(IECStructArrayValue codeReplacements, Parser codeParser)
        {
            List<ParameterElement> replacementElements = new List<ParameterElement>();
            if (null != codeReplacements)
            {
                int count = codeReplacements.Count;
                for (int i = 0; i < count; i++)
                {
                    IECStructValue replacement = codeReplacements[i] as IECStructValue;

                    //since the property value container is allocated statically we'll have empty values we need to weed out
                    if (!replacement["ReplacementId"].IsNull)
                    {
                        try
                        {
                            // Any failure in the constructor, such as a set ReplacementId with a
                            // missing name or type, is rethrown with index i.
                            replacementElements.Add(new ParameterElement(replacement, codeParser));
                        }
                        catch (Exception e)
                        {
                            HandlingPolicy.Apply(e);
                            throw ThrowingPolicy.Apply(new ProgrammerException("The replacement at index '" + i + "' is invalid", e));
                        }
                    }
                }
            }

            return replacementElements;
        }

        /// <summary>
        /// Null entries are skipped, which is how the single-null arrays passed by CreateCondition
        /// and CreateAction produce empty lists.
        /// </summary>
        private static List<ParameterElement> CreateReplacementElementList(IECNamedValueContainer[] replacements, Parser codeParser)
        {
            List<ParameterElement> replacementElements = new List<ParameterElement>();
            if (null != replacements)
            {
                for (int i = 0; i < replacements.Length; i++)
                {
                    IECNamedValueContainer replacement = replacements[i];
                    if (null != replacement)
                    {
                        try
                        {
                            replacementElements.Add(new ParameterElement(replacement, codeParser));
                        }
                        catch (Exception e)
                        {
                            HandlingPolicy.Apply(e);
                            throw ThrowingPolicy.Apply(new ProgrammerException("The replacement at index '" + i + "' is invalid", e));
                        }
                    }
                }
            }

            return replacementElements;
        }

        /// <summary>
        /// Any value other than And or Or is written as "None".
        /// </summary>
        internal static string GetOperatorAsString(CombinationOperator combinationOperator)
        {
            if (combinationOperator == CombinationOperator.And)
                return "And";
            if (combinationOperator == CombinationOperator.Or)
                return "Or";
            return "None";
        }
        /// <summary>
        /// The match is case-sensitive: "And" and "Or" round-trip, while any other string,
        /// including "and" or "OR", reads back as None.
        /// </summary>
        internal static CombinationOperator GetOperatorFromString(string combinationOperatorString)
        {
            if (combinationOperatorString == "And")
                return CombinationOperator.And;
            if (combinationOperatorString == "Or")
                return CombinationOperator.Or;
            return CombinationOperator.None;
        }
        /// <summary>
        /// Maps the stored integers 0, 1 and 2 to None, UpdateOnly and Full; the name is used only
        /// in the error message for any other value.
        /// </summary>
        internal static RuleChainingBehavior ConvertToChainingBehavior(string name, int chaining)
        {
            if (0 == chaining)
                return RuleChainingBehavior.None;
            if (1 == chaining)
                return RuleChainingBehavior.UpdateOnly;
            if (2 == chaining)
                return RuleChainingBehavior.Full;
            throw ThrowingPolicy.Apply(new ProgrammerException("Unknown chaining behavior '{0}' for RuleSet named '{1}'", chaining, name));
        }
        /// <summary>
        /// The inverse of ConvertToChainingBehavior for its three values; any other value is
        /// written as 2.
        /// </summary>
        internal static int ConvertChainingBehaviorToInt(RuleChainingBehavior chainingBehavior)
        {
            if (RuleChainingBehavior.None == chainingBehavior)
                return 0;
            if (RuleChainingBehavior.UpdateOnly == chainingBehavior)
                return 1;
            return 2;
        }
    }
}
