using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Bentley.Collections;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.Exceptions;
using Bentley.Rules.UI;
using Bentley.Serialization;

namespace Bentley.Rules
    {
    /// <summary>
    /// An object that contains all components necessary to configure a rule.  The rule contains a collection of conditions and then and else actions. Each action and 
    /// condition can have parameters that configure the action or condition.
    /// </summary>
    public class ECRule : IXmlSerializableWithContext
        {
        #region XML Reader/Writer Constants
        private const string s_xmlElementInstanceTag = "SingleECRule";
        private const string s_xmlNamespace = @"http://www.schemas.example/schemas/Bentley.Rules";
        #endregion

        #region Rule Level Data Members
        // These are used to uniquely identify an ECRule in the application.
        private string              m_name;
        private string              m_description;    // Has the rule parameter ids embedded into it.  That is, this should be constructed using the embedded parameter ids and parameter names found in the parameters list.
        private string              m_instanceId = "";

        private bool                m_readOnly;
        private int                 m_priority;
        private bool                m_reevaluate;
        private bool                m_active = true;
        private bool                m_validated;

        // Rule components
        private List<SnippetStatement>                      m_conditions;
        private List<SnippetStatement>                      m_thenActions;
        private List<SnippetStatement>                      m_elseActions;
        private SortedList<int, IECNamedValueContainer>     m_parameters;       // These are the actual parameter containers the parameter ids are connected to for code replacement.  
                                                                                // This is a sorted list, so the items are sorted by replacement id. 
                                                                                // If possible, the parameter index reflects this replacement id.
                                                                                // The keys are eventually what get used for replacements in the condition and action snippets' statements.  When this list is
                                                                                // constructed, if you aren't adding new items to it, you need to call FindAndRemoveAllUnusedReplacements().
        private List<string>                                m_context;

        /// <summary>
        /// Matches the temporary "{--n--}" marker written by RemapReplacements and captures n, so
        /// the marker can be turned back into "{_n_}".
        /// </summary>
        private static Regex s_findDisabledReplacements = new Regex ("\\{--(?<replacementId>\\d+)--\\}", RegexOptions.Compiled);
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for an ECRule object.  It is private because you have to have a Name.  It is private so internally we can use this to construct an empty rule if needed.
        /// </summary>
        private ECRule ()
            {
            InitContainers ();
            }

        /// <summary>
        /// Construct a Rule with the passed in name.
        /// </summary>
        /// <param name="ruleName">A string representing the name of the rule.</param>
        public ECRule (string ruleName)
            {
            InitContainers ();
            m_name = ruleName;
            }

        /// <summary>
        /// Construct an ECRule from a rule instance.  It assumed that the rule instance follows the Rule class.
        /// </summary>
        /// <param name="ruleInstance">The instance that defines the rule.</param>
        /// <exception cref="Bentley.Rules.ClassNotCorrectException">The Rule class was not passed in as the ruleInstance.</exception>
        public ECRule (IECNamedValueContainer ruleInstance)
            {
            InitializeFromNamedValueContainer (ruleInstance);
            }
        
        /// <exception cref="System.ArgumentNullException"><see cref="ruleInstance"/> is null.</exception>
        /// <exception cref="Bentley.Rules.ClassNotCorrectException"><see cref="ruleInstance"/> is not an ECClass defined under the Rule custom attribute.</exception>
        private void InitializeFromNamedValueContainer (IECNamedValueContainer ruleInstance)
            {
            if (null == ruleInstance)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ruleInstance"));

            // Only instances of the Rule class are accepted. Anything else throws rather than
            // loading partly.
            if (false == ECClassHelper.AreEqual (ruleInstance.ClassDefinition, RuleClasses.Rule))
                throw ThrowingPolicy.Apply (new ClassNotCorrectException ("Rule", ruleInstance.ClassDefinition.Name));

            InitContainers ();

            // Copy all the rule values into a new instance to make sure all the classes are correct.  At some point we may be able to remove this step and just
            // use the container as instantiated.  But for now it should remain.  If you find the object
            // is not behaving correctly and it was instantiated from deserialization, then check here first to see if the instance which doesn't support InstanceId
            // has been copied into an instance that does support the InstanceId.
            IECInstance correctRuleInstance = RuleClasses.Rule.CreateInstance ();
            ContainerHelper.CopyValuesBetweenContainers (correctRuleInstance, ruleInstance);  

            IECInstance ruleInstanceAsIECInstance = ruleInstance as IECInstance;
            if (null != ruleInstanceAsIECInstance)
                m_instanceId = ruleInstanceAsIECInstance.InstanceId;

            // ECRule properties
            m_name = ContainerHelper.GetStringPropertyValue (correctRuleInstance, "Name");
            m_description = ContainerHelper.GetStringPropertyValue (correctRuleInstance, "Description");

            m_readOnly = ContainerHelper.GetBooleanPropertyValue (correctRuleInstance, "ReadOnly");
            m_priority = ContainerHelper.GetIntPropertyValue (correctRuleInstance, "Priority");
            m_reevaluate = ContainerHelper.GetBooleanPropertyValue (correctRuleInstance, "Reevaluate");
            m_active = ContainerHelper.GetBooleanPropertyValue (correctRuleInstance, "Active");
            m_validated = ContainerHelper.GetBooleanPropertyValue (correctRuleInstance, "Validated");
            m_context = ContainerHelper.GetStringArrayValue (correctRuleInstance, @"Context");

            // Conditions, then-actions, else-actions, and parameters
            IECStructArrayValue conditions = correctRuleInstance ["Conditions.Conditions"] as IECStructArrayValue;
            if (null != conditions)
                AddConditions (conditions);

            IECStructArrayValue thenActions = correctRuleInstance ["ThenActions.Actions"] as IECStructArrayValue;
            if (null != thenActions)
                AddThenActions (thenActions);

            IECStructArrayValue elseActions = correctRuleInstance ["ElseActions.Actions"] as IECStructArrayValue;
            if (null != elseActions)
                AddElseActions (elseActions);

            // Parameters are gathered only after the statements are loaded, so ids used by
            // conditions and actions are known. Remapping with "true" may renumber them, and any
            // changed ids are then rewritten in every statement, in Name and in Description, so
            // text markers still match their keys.
            SortedList<int, IECNamedValueContainer> parameters = new SortedList<int, IECNamedValueContainer> ();
            FindUniqueReplacementsInStatement (correctRuleInstance, ref parameters, false);
            if (parameters.Count > 0)
                {
                Dictionary<int, int> remappedParameters = AddCodeReplacements (correctRuleInstance, parameters, true);
                if (remappedParameters.Count > 0)
                    {
                    foreach (SnippetStatement condition in GetConditions ())
                        RemapParameters (condition, remappedParameters);
                    foreach (SnippetStatement thenAction in GetThenActions ())
                        RemapParameters (thenAction, remappedParameters);
                    foreach (SnippetStatement elseAction in GetElseActions ())
                        RemapParameters (elseAction, remappedParameters);
                    Name = RemapReplacements (Name, remappedParameters);
                    Description = RemapReplacements (Description, remappedParameters);
                    }
                }
            }

        /// <summary>
        /// Create a new ECRule with the specified name, conditions, actions, and parameters.
        /// </summary>
        /// <param name="ruleName">The name given to the rule.  Currently used to uniquely identify the rule.</param>
        /// <param name="conditions">
        /// A list of conditions associated with this rule.  The number of parameters in the conditions do not have to match the number of 
        /// parameters in the parameters list, but be wary that any parameters that aren't used will be lost when they are saved.
        /// </param>
        /// <param name="thenActions">
        /// A list of actions which should be performed when rule is entered and all conditions evaluate to true.
        /// </param>
        /// <param name="elseActions">
        /// A list of actions which should be performed when rule is exited and <em>all evaluate to false</em>.  If one or more of the 
        /// rule's conditions evaluate to false, then the then-actions will need to be undone because the rule is no longer true.
        /// </param>
        /// <param name="parameters">
        /// The parameter values from the user that will get embedded into the conditions and / or actions such that the
        /// rule will evaluate correctly.  It may be the case that parameters are created when the rule is being constructed so this is
        /// optional.  But only optional if you are planning to use the QuicKSet functions <see cref="SetParameter(int, string)"/> and 
        /// <see cref="SetParameter(int, int, IECNamedValueContainer)" /> later to set up the parameters.
        /// </param>
        /// <param name="remapParameterIds">
        /// Should the ids of the parameter be remapped to prevent collisions with existing ids.  Usually only used when a client is constructing its object model 
        /// and all the parameter ids should be correctly set up.  
        /// </param>
        /// <remarks>
        /// Be sure all the parameters and condtions have been set up correctly and further validation to sure all parameters 
        /// referenced in the conditions and actions is done before this method is called.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><see cref="conditions"/> is null or <see cref="thenActions"/> is null or <see cref="elseActions"/> is null.</exception>
        /// <exception cref="ProgrammerException">There are no conditions or no then / else actions.</exception>
        public ECRule (string ruleName, IList<SnippetStatement> conditions, IList<SnippetStatement> thenActions,
                       IList<SnippetStatement> elseActions, IList<IECNamedValueContainer> parameters, bool remapParameterIds)
            {
            InitContainers ();
            m_name = ruleName;

            if (null == conditions)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("conditions"));

            if (null == thenActions)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("thenActions"));

            if (null == elseActions)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("elseActions"));

            // At least one condition is required, and at least one then- or else-action across the
            // two lists. Empty lists throw; null lists throw earlier.
            if (conditions.Count == 0)
                throw ThrowingPolicy.Apply (new ProgrammerException ("Condition list is empty, atleast one condition is required.", "conditions"));

            if (thenActions.Count == 0 && elseActions.Count == 0)
                throw ThrowingPolicy.Apply (new ProgrammerException ("Both the 'then' and 'else' actions are empty, at least one action is required between the two lists."));

            // Conditions and actions are added before the explicit parameters. With
            // remapParameterIds, the ids found inside statements claim the lowest free ids first.
            foreach (SnippetStatement condition in conditions)
                AddCondition (condition, remapParameterIds);
            foreach (SnippetStatement thenAction in thenActions)
                AddThenAction (thenAction, remapParameterIds);
            foreach (SnippetStatement elseAction in elseActions)
                AddElseAction (elseAction, remapParameterIds);

            if (null != parameters)
                {
                foreach (IECNamedValueContainer parameter in parameters)
                    AddParameter (parameter, remapParameterIds);
                }
            }

        /// <summary>
        /// Initializes the containers (lists and sortedlist) that are used internally in the ECRule class.
        /// </summary>
        private void InitContainers ()
            {
            m_conditions = new List<SnippetStatement> ();
            m_thenActions = new List<SnippetStatement> ();
            m_elseActions = new List<SnippetStatement> ();
            m_parameters = new SortedList<int, IECNamedValueContainer> ();
            }
        #endregion

        #region Private Add Methods
        /// <summary>
        /// Add the passed in conditions to this rule.
        /// </summary>
        /// <param name="conditions">The conditions to add to the rule.</param>
        /// <exception cref="ArgumentNullException"><see cref="conditions"/> is null.</exception>
        private void AddConditions (IECStructArrayValue conditions)
            {
            if (null == conditions)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("conditions"));

            for (int i = 0; i < conditions.Count; i++)
                {
                // Conditions are appended one by one, and operators are normalized once at the
                // end.
                IECStructValue condition = conditions [i] as IECStructValue;
                if (null != condition)
                    {
                    SnippetStatement conditionSnippet = new SnippetStatement (condition);
                    InsertConditionInList (-1, conditionSnippet);
                    }
                }
            SetCombinationOperators (m_conditions);
            }

        /// <summary>
        /// Add the the list of then-actions to the end of the m_thenActions list.
        /// </summary>
        /// <param name="thenActions">The list of then-actions to add.</param>
        /// <exception cref="ArgumentNullException"><see cref="thenActions"/> is null.</exception>
        private void AddThenActions (IECStructArrayValue thenActions)
            {
            AddActions (thenActions, m_thenActions);
            }

        /// <summary>
        /// Adds the list of else-actions to the end of the m_elseActions list.
        /// </summary>
        /// <param name="elseActions">The list of else-action to add.</param>
        /// <exception cref="ArgumentNullException"><see cref="elseActions"/> is null.</exception>
        private void AddElseActions (IECStructArrayValue elseActions)
            {
            AddActions (elseActions, m_elseActions);
            }

        /// <summary>
        /// Add the elements of the <see cref="actions"/> array to the <see cref="actionList"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException"><see cref="actions"/> value is null.</exception>
        private static void AddActions (IECStructArrayValue actions, List<SnippetStatement> actionList)
            {
            if (null == actions)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("actions"));

            for (int i = 0; i < actions.Count; i++)
                {
                // Entries that are not value containers are skipped silently rather than throwing.
                IECNamedValueContainer namedContainer = actions [i] as IECNamedValueContainer;
                if (null != namedContainer)
                    {
                    SnippetStatement actionSnippet = new SnippetStatement (namedContainer);
                    actionList.Add (actionSnippet);
                    }
                }
            }

        /// <summary>
        /// Adds the parameter to <see cref="m_parameters"/>.
        /// </summary>
        /// <param name="parameter">The parameter to add.</param>
        /// <exception cref="ArgumentNullException"><see cref="parameter"/> is null.</exception>
        /// <exception cref="ClassNotCorrectException"><see cref="parameter"/> is not an ECClass defined under the Rule custom attribute.</exception>
        private void AddParameter (IECNamedValueContainer parameter, bool remapParameterId)
            {
            if (null == parameter)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("parameter"));

            if (false == ECClassHelper.AreEqual (RuleClasses.CodeReplacementStatement, parameter.ClassDefinition))
                throw ThrowingPolicy.Apply (new ClassNotCorrectException ("CodeReplacementStatement", parameter.ClassDefinition.Name));

            // Since the replacements have a guaranteed ordering, we get the replacement's id value to add it the the parameter list.
            int parameterId;
            // An id is freshly allocated when the parameter has none, or when remapping is
            // requested. An allocated id can never collide. A caller-supplied id that already
            // exists throws.
            if (false == parameter ["ReplacementId"].TryGetIntValue (out parameterId) ||
                true == remapParameterId)
                {
                parameterId = FindNextUnusedParameterId ();
                }

            if (ParameterExists (parameterId, false))
                {
                throw ThrowingPolicy.Apply (new ProgrammerException ("A Parameter with this Id already exists.  ParameterId: " + parameterId));
                }

            // Copy all the values from the passed in paramter to correctly match all ECClasses
            IECNamedValueContainer correctParameter = RuleClasses.CodeReplacementStatement.CreateInstance ();
            ContainerHelper.CopyValuesBetweenContainers (correctParameter, parameter);

            // Set the replacement
            SetParameter (parameterId, correctParameter);
            }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the ECInstanceId value if there is one.  In some cases the instance id property might not
        /// be set, but in most cases it is.
        /// </summary>
        public string InstanceId
            {
            get { return m_instanceId; }
            set { m_instanceId = value; }
            }
        
        /// <summary>
        /// Gets or sets the name of the rule.  This value is used to uniquely identify a rule.
        /// </summary>
        public string Name
            {
            get { return m_name; }
            set { m_name = value; }
            }

        /// <summary>
        /// Gets or sets the description of the rule, seen by the user.  This is a string that must contain all the parameter ids
        /// for all the parameters that are needed in the rule.
        /// </summary>
        public string Description
            {
            get { return m_description; }
            set { m_description = value; }
            }

        /// <summary>
        /// Gets or sets whether this rule is a read-only rule.  If set to true, you normally shouldn't allow the user to edit this rule, it is
        /// locked by some entity.  
        /// </summary>
        /// <remarks>
        /// You should check the LockedBy property on the ECRuleSet that this rule is a part of to check and see if a rule-set related to this
        /// rule is locked also and should not be modified.
        /// </remarks>
        public bool ReadOnly
            {
            get { return m_readOnly; }
            set { m_readOnly = value; }
            }

        /// <summary>
        /// Gets or sets the priority to evaluate a rule.  A lower number is higher priority.  That is, a 0 priority gets evaluated before a 1 priority.
        /// </summary>
        public int Priority
            {
            get { return m_priority; }
            set { m_priority = value; }
            }

        /// <summary>
        /// Gets or sets whether a rule needs to be reevaluated.  This is checked and performed when the reasoner is performing the incremental tasks.
        /// </summary>
        public bool Reevaluate
            {
            get { return m_reevaluate; }
            set { m_reevaluate = value; }
            }

        /// <summary>
        /// Gets or sets whether the reasoner should perform this rule or not.  This is different than the active member on the ECRuleSet class in that
        /// is specific to this rule and does allow that the ECRuleSet to which this rule belongs to be active at all.
        /// </summary>
        public bool Active
            {
            get { return m_active; }
            set { m_active = value; }
            }

        /// <summary>
        /// Gets whether this rule is validated or not.
        /// </summary>
        public bool Validated
            {
            get { return m_validated; }
            internal set { m_validated = value; }
            }

        /// <summary>
        /// Gets the user interface context data members of this rule.
        /// </summary>
        public IList<string> Context
            {
            get 
                {
                // The list is created on first read, so callers never see null.
                if (null == m_context)
                    m_context = new List<string> ();
                return m_context;
                }
            }

        /// <summary>
        /// You can embed HTML links directly into the description field of the rule to link to other entities.  When this is set to true, you
        /// may use the RuleHtmlString property.
        /// </summary>
        public string RuleHtmlString
            {
            get
                {
                if (String.IsNullOrEmpty (Description))
                    return "";

                string htmlRuleString = Description;
                // Only ids that have a parameter are turned into links. Markers with no parameter
                // stay in the text as "{_id_}".
                List<int> parameterIds = RuleComponentLinkHelper.GetParameterIds (htmlRuleString);
                foreach (int id in parameterIds)
                    {
                    IECNamedValueContainer replacement = null;
                    if (m_parameters.TryGetValue (id, out replacement))
                        {
                        string link;
                        RuleComponentLinkHelper.GetParameterLink (replacement, false, id, out link);
                        htmlRuleString = Regex.Replace (htmlRuleString, "\\{_" + id + "_\\}", link);
                        }
                    }
                return htmlRuleString;
                }
            }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns a string representation of the rule's description.  This string will have the parameter names substituted for the description.  Therefore, parameter ids are
        /// not present in the string.  
        /// </summary>
        /// <returns>The string representation of the rule's description</returns>
        public override string ToString ()
            {
            if (String.IsNullOrEmpty (Description))
                return "";
            string userDescription = Description;
            List<int> parameterIds = RuleComponentLinkHelper.GetParameterIds (userDescription);
            foreach (int id in parameterIds)
                {
                IECNamedValueContainer replacement = null;
                if (m_parameters.TryGetValue (id, out replacement))
                    {
                    // Falls back to ReplacementName when Name is empty. If both are empty, the
                    // marker is replaced with empty text.
                    string name = ContainerHelper.GetStringPropertyValue (replacement, "Name");
                    if (String.IsNullOrEmpty (name))
                        name = ContainerHelper.GetStringPropertyValue (replacement, "ReplacementName");
                    userDescription = Regex.Replace (userDescription, "\\{_" + id + "_\\}", name);
                    }
                }
            return userDescription;
            }
        #endregion

        #region Methods Used To Construct Rules
        /// <summary>
        /// Move the condition at the <see cref="originalIndex"/> to <see cref="newIndex"/>.
        /// </summary>
        public bool MoveCondition (int originalIndex, int newIndex)
            {
            int count = m_conditions.Count;
            if (originalIndex >= count || originalIndex < 0)
                return false;

            if (originalIndex == newIndex)
                return true;

            SnippetStatement statement = m_conditions [originalIndex];

            // A negative target means append. It is turned into Count here so that the parenthesis
            // range checks below work on a real position.
            if (newIndex < 0)
                // Append the element to the end.
                newIndex = m_conditions.Count;

            if (statement.IsOpenParenthesis)
                {
                int matchingClosingParenthesis = GetMatchingClosingParenthesis (originalIndex);
                // An opening parenthesis may not move to or past the position just before its own
                // closing one. With "(" at 1 and ")" at 4, newIndex 0–2 is accepted and 3 or more
                // is refused. This keeps at least one condition inside the group.
                if (newIndex + 2 > matchingClosingParenthesis)
                    return false;        // we can't swap anything after the matching closing parenthesis.
                }
            else if (statement.IsCloseParenthesis)
                {
                int matchingOpeningParenthesis = GetMatchingOpeningParenthesis (originalIndex);
                // The mirror rule for a closing parenthesis. With "(" at 1, newIndex must be 3 or
                // more, so the group keeps at least one condition.
                if (newIndex - 2 < matchingOpeningParenthesis)
                    return false;        // we can't swap anything before the matching opening parenthesis.

                // Check and make sure we aren't placing the closing parenthesis before the opening but the closing parenthesis is also part of a 
                // containing group.  In this case we don't want to move the parenthesis.
                int containerClosing = GetMatchingClosingParenthesis (newIndex);
                if (-1 != containerClosing)
                    {
                    int containerOpening = GetMatchingOpeningParenthesis (containerClosing);
                    if (-1 != containerOpening)
                        {
                        if (containerOpening >= originalIndex && containerOpening < newIndex)
                            return false;
                        }
                    }
                }

            // We can always move the condition we are asking for.
            MoveStatementToListAtIndex (originalIndex, newIndex, statement, m_conditions, m_conditions);
            // After any move, the operators are normalized again so the first condition,
            // conditions right after "(", and every ")" hold None.
            SetCombinationOperators (m_conditions);
            return true;
            }

        /// <summary>
        /// Set the combination operators for a <see cref="conditions"/> list to match the legacy support
        /// filtering list.
        /// </summary>
        private static void SetCombinationOperators (List<SnippetStatement> conditions)
            {
            // Normalizes operators in one pass. Position 0 gets None, any condition right after
            // "(" gets None, any ")" gets None, and any other None becomes And. Explicit And/Or
            // values elsewhere are kept. Callers run this after every insert, move or remove so
            // the operator layout always follows this rule.
            bool previousWasConditionalStatement = false;
            for (int i = 0; i < conditions.Count; i++)
                {
                SnippetStatement statement = conditions [i];
                SnippetStatement previousStatement = null;

                if (0 == i)
                    {
                    // The zeroth condition can never have an operator connection it, so make sure it is set to none.
                    statement.Operator = CombinationOperator.None;
                    }
                else 
                    {
                    previousWasConditionalStatement = true;
                    previousStatement = conditions [i - 1];
                    if (previousWasConditionalStatement && previousStatement.IsOpenParenthesis)
                        {
                        statement.Operator = CombinationOperator.None;
                        }
                    else if (previousWasConditionalStatement && CombinationOperator.None == statement.Operator)
                        {
                        statement.Operator = CombinationOperator.And;
                        }
                    // A closing parenthesis never joins to the previous condition; the operator
                    // that links the group to the outside sits on the matching "(".
                    if (statement.IsCloseParenthesis)
                        {
                        // This means we want to do the contained condition_and_condition_or_condition_etc 
                        // then do the NOT condition.
                        statement.Operator = CombinationOperator.None;
                        }
                    }
                }
            }

        /// <summary>
        /// Move the action at the <see cref="originalIndex"/> to <see cref="newIndex"/>.  With this method, we send the
        /// index to the action in the <see cref="ThenActions"/> list.  The method will figure out what ActionType the index
        /// should refer to and set up the correct indexes for the specified action type.  If the index is larger than the
        /// thenActions list, we will assume the then actions list has been appended to the else actions list.
        /// </summary>
        /// <param name="originalIndex">The index into a theoretical, flatened list of ThenActions and ElseActions.</param>
        /// <param name="newIndex">If the newIndex is greater than originalIndex, then the method assumes that the elements were
        /// not removed yett and it will subtract 1 from the newIndex to take into account the originalIndex existing at the same point
        /// in the array.</param>
        /// <returns>True if the method is able to move the specified index to the new index.</returns>
        public bool MoveAction (int originalIndex, int newIndex)
            {
            ActionType originalActionType = ActionType.Then;
            ActionType newActionType = ActionType.Then;
            GetIndexAndActionType (ref originalIndex, ref originalActionType, m_thenActions.Count);
            GetIndexAndActionType (ref newIndex, ref newActionType, m_thenActions.Count);
            return MoveAction (originalActionType, originalIndex, newActionType, newIndex);
            }

        /// <summary>
        /// Move the action at the <see cref="originalIndex"/> to <see cref="newIndex"/>.  This takes an action type and then sets up the indexes to the correct actions
        /// in the related actions list.
        /// </summary>
        /// <param name="originalActionType">The action type that the <see cref="originalIndex"/> refers to.</param>
        /// <param name="originalIndex">The index in the originalActionTypes list to move.</param>
        public bool MoveAction (ActionType originalActionType, int originalIndex, ActionType newActionType, int newIndex)
            {
            // Source and target lists may differ, which moves an action between the then-list and
            // the else-list. A target index outside the target list appends.
            List<SnippetStatement> originalActionList = null, newActionList = null;

            if (ActionType.Then == originalActionType)
                originalActionList = m_thenActions;
            else
                originalActionList = m_elseActions;

            if (ActionType.Then == newActionType)
                newActionList = m_thenActions;
            else
                newActionList = m_elseActions;

            // Make sure we even have an index into the list to swap.
            if (originalIndex >= originalActionList.Count || originalIndex < 0)
                return false;

            SnippetStatement statement = originalActionList [originalIndex];
            MoveStatementToListAtIndex (originalIndex, newIndex, statement, originalActionList, newActionList);
            return true;
            }

        /// <summary>
        /// Scans forward counting nested "(" and returns the first ")" at depth zero. For
        /// [(,A,(,B,),)] from 0, this returns 5. It returns -1 when there is no match.
        /// </summary>
        internal int GetMatchingClosingParenthesis (int currentIndex)
            {
            int numberOfOpenParenthesis = 0;
            for (int i = currentIndex + 1; i < m_conditions.Count; ++i)
                {
                if (m_conditions [i].IsOpenParenthesis)
                    numberOfOpenParenthesis++;
                else if (m_conditions [i].IsCloseParenthesis)
                    {
                    if (numberOfOpenParenthesis > 0)
                        numberOfOpenParenthesis--;
                    else
                        return i;
                    }
                }
            return -1;      // If we never find an opening parenthesis.
            }

        /// <summary>
        /// The mirror scan backward. It skips matched pairs, returns the first unmatched "(", and
        /// returns -1 when there is none.
        /// </summary>
        internal int GetMatchingOpeningParenthesis (int currentIndex)
            {
            int numberOfClosingParenthesis = 0;
            for (int i = currentIndex - 1; i >= 0; --i)
                {
                if (m_conditions [i].IsCloseParenthesis)
                    numberOfClosingParenthesis++;
                else if (m_conditions [i].IsOpenParenthesis)
                    {
                    if (numberOfClosingParenthesis > 0)
                        numberOfClosingParenthesis--;
                    else
                        return i;
                    }
                }
            return -1;      // If we never find an closing parenthesis.
            }
        
        /// <summary>
        /// Converts a flat index value into an action index value for the correct action list.  We want to use the <see cref="ActionType"/> enum because down the line, there presently (08-APR-2010) is 
        /// not a one to one correlation between the parameters in the condition for then and else.  Also, if we didn't have an ActionType argument it would well
        /// be confusing.  It also allows us to combine the actions into a single list if needed.
        /// </summary>
        private static void GetIndexAndActionType (ref int index, ref ActionType actionType, int thenListCount)
            {
            // Maps a flat index over the then-list followed by the else-list. With 3 then-actions,
            // flat index 4 becomes else-index 1, and flat index 2 stays then-index 2.
            if (index >= thenListCount)
                {
                index -= thenListCount;     // subtract the number of thenActions to get the index to relate to the index in the elseActions list.
                actionType = ActionType.Else;
                }
            else
                {
                actionType = ActionType.Then;
                }
            }

        /// <summary>
        /// Move the <see cref="statement"/> from the <see cref="originalStatementList"/> index <see cref="originalIndex"/> to the <see cref="newIndex"/> in <see cref="newStatementList"/>.  This
        /// method is designed to work for both the ActionList and the ConditionList.  If <see cref="newIndex"/> is -1 - then it will append the element to the end of the
        /// <see cref="newStatementList"/>.  If things are correct, then you can set the <see cref="originalStatementList"/> to be equivalent to the <see cref="newStatementList"/>
        /// and the <see cref="originalIndex"/> to be equivalent to <see cref="newIndex"/>.  
        /// 
        /// <para>NOTE:</para> 
        /// 
        /// If you want to move the conditions / actions inside a parenthesis, then you need to call the appropriate method on ECRule 
        /// instead: <see cref="MoveCondition(int, int)"/> or <see cref="MoveAction(int, int)"/>
        /// </summary>
        private static void MoveStatementToListAtIndex (int originalIndex, int newIndex, SnippetStatement statement,
                                                 List<SnippetStatement> originalStatementList, List<SnippetStatement> newStatementList)
            {
            // Do the insert.
            if (newIndex >= newStatementList.Count || newIndex < 0)
                {
                // -1 (or greater than the list count) will append the element to the end of the list.
                newStatementList.Add (statement);
                }
            else
                {
                newStatementList.Insert (newIndex, statement);
                }

            // Remove the duplicate - which means we that we move the element to a new location, because we have just added it there.
            if (-1 != newIndex && newIndex < originalIndex && 
                Object.ReferenceEquals (originalStatementList, newStatementList))
                {
                originalIndex++;
                }
            originalStatementList.RemoveAt (originalIndex);
            }

        /// <summary>
        /// Get the <see cref="CombinationOperator"/> at the condition specified by the <see cref="index"/> in the conditions list.  These operators, if the rule were fully
        /// constructed in C# would normally be located in between each condition.  We move the combination logic to the conditions, so we move these operators inside a 
        /// conditional statement in the conditions list.  This allows us to represent which is the and condition and which is the or condition for each of the conditions
        /// presented in the <see cref="GetConditionEnumerator"/>
        /// </summary>
        /// <param name="index">The index of the condition for which we are asking what the combination operator is.</param>
        /// <returns>The combination operator used to combine this condition with the next condition.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><see cref="index"/> is less than 0 or greater than number of conditions - 1.</exception>
        /// <exception cref="ProgrammerException">The condition at index <see cref="index"/> is null.</exception>
        public CombinationOperator GetCombinationOperatorForCondition (int index)
            {
            if (index < 0 || index >= m_conditions.Count)
                throw ThrowingPolicy.Apply (new ArgumentOutOfRangeException (String.Format (CultureInfo.InvariantCulture, "The index '{0}' is out of the Condition list range '0-{1}'", index, m_conditions.Count - 1)));

            SnippetStatement condition = m_conditions [index];
            if (null == condition)
                throw ThrowingPolicy.Apply (new ProgrammerException (String.Format (CultureInfo.InvariantCulture, "The condition at index '{0}' is null.", index)));

            return condition.Operator;
            }

        /// <summary>
        /// (DEPRECATED) Exposed to communicate the deprecationCombinationOperatorForCondition through internal methods.  Should get rid of as 
        /// soon as possible
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"><see cref="index"/> is less than 0 or greater than number of conditions - 1.</exception>
        /// <exception cref="ProgrammerException">The condition at index <see cref="index"/> is null.</exception>
        internal void SetCombinationOperatorForCondition (int index, CombinationOperator combinationOperator)
            {
            if (index < 0 || index >= m_conditions.Count)
                throw ThrowingPolicy.Apply (new ArgumentOutOfRangeException (String.Format (CultureInfo.InvariantCulture, "The index '{0}' is out of the Condition list range '0-{1}'", index, m_conditions.Count - 1)));

            SnippetStatement condition = m_conditions [index];
            if (null == condition)
                throw ThrowingPolicy.Apply (new ProgrammerException (String.Format (CultureInfo.InvariantCulture, "The condition at index '{0}' is null.", index)));

            condition.Operator = combinationOperator;
            }

        /// <summary>
        /// Add the passed in condition to the existing conditions in this rule.  The added condition will be appended to the end of the existing conditions
        /// and will be connected with an and operator.
        /// </summary>
        /// <exception cref="ProgrammerException">There are no conditions to insert.  <see cref="condition"/></exception>
        public void AddCondition (SnippetStatement condition, bool remapParameterIds)
            {
            InsertCondition (-1, condition, remapParameterIds);
            }

        /// <summary>
        /// Add the passed in condition to the existing conditions in this rule.  The added condition will be appended to the end of the existing conditions
        /// and will be connected with an and operator.
        /// </summary>
        /// <exception cref="ProgrammerException">There are no conditions to insert.  <see cref="condition"/></exception>
        public void AddCondition (SnippetStatement condition)
            {
            AddCondition (condition, true);
            }

        public void AddConditions (bool remapParameterIds, params SnippetStatement [] conditions)
            {
            if (null == conditions)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("conditions"));

            foreach (SnippetStatement condition in conditions)
                AddCondition (condition, remapParameterIds);
            }

        /// <summary>
        /// Insert <see cref="condition"/> at <see cref="index"/>.  If <see cref="index"/> is greater than the size of the condition list it is appended 
        /// to the end of the conditions.
        /// </summary>
        /// <exception cref="ProgrammerException">There are no conditions to insert.  <see cref="condition"/></exception>
        public void InsertCondition (int index, SnippetStatement condition, bool remapParameterIds)
            {
            if (null == condition)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("condition"));

            if (null == condition.Statement)
                throw ThrowingPolicy.Apply (new ProgrammerException ("the statement on the input 'condition' is null."));

            if (condition.IsConditionGroup)
                {
                IECStructArrayValue inputConditions = condition.Statement ["Conditions"] as IECStructArrayValue;
                if (null != inputConditions && inputConditions.Count > 0)
                    {
                    // Add the conditions in this group in the same order as they are listed in the input condition group.
                    for (int i = 0; i < inputConditions.Count; i++)
                        {
                        // The index is advanced before every insert, including the first. Starting
                        // from index 2, group members go to 3, 4, 5…, which keeps them in their
                        // listed order. Appending (-1) leaves the index untouched.
                        if (index > -1)
                            index++;                    // If we are not appending, then we increment the index to put it after the last one added, so they get
                                                        // put in the right order in the condition reasoner.
                        SnippetStatement currentCondition = new SnippetStatement (inputConditions [i] as IECNamedValueContainer);
                        InsertSingleCondition (index, currentCondition, remapParameterIds);
                        }
                    return;
                    }
                throw ThrowingPolicy.Apply (new ProgrammerException ("The input condition group has no conditions."));
                }
            else if (condition.IsCondition)
                {
                InsertSingleCondition (index, condition, remapParameterIds);
                return;
                }

            throw ThrowingPolicy.Apply (new ClassNotCorrectException (String.Format (CultureInfo.CurrentCulture, "{0} {1} {2}",
                                                                                    "RuleConditionStatement",
                                                                                    LocalizedStrings.OrString,
                                                                                    "RuleConditionGroup"),
                                                                        condition.Statement.ClassDefinition.Name));
            }

        private void InsertSingleCondition (int index, SnippetStatement condition, bool remapParameterIds)
            {
            // The snippet is duplicated, and its embedded CodeReplacements are then cleared by the
            // lookup below. The caller's statement is therefore left untouched, and the copy's
            // parameters are held only in the rule's parameter list.
            SnippetStatement conditionSnippet = condition.Duplicate ();      // Duplicate so we know there isn't any contained replacements.
            SortedList<int, IECNamedValueContainer> conditionParameters = new SortedList<int, IECNamedValueContainer> ();
            FindUniqueReplacementsInStatement (conditionSnippet.Statement, ref conditionParameters, true);
            if (conditionParameters.Count > 0)
                {
                // Replacements are moved into the rule's parameter list. When remapping, colliding
                // ids are given new unused ids, and the snippet text is rewritten to use those new
                // ids.
                Dictionary<int, int> remappedParameters = AddCodeReplacements (conditionSnippet.Statement, conditionParameters, remapParameterIds);
                if (remapParameterIds)
                    RemapParameters (conditionSnippet, remappedParameters);
                }

            InsertConditionInList (index, conditionSnippet);
            if (0 == index)
                SetCombinationOperators (m_conditions);
            }
        
        /// <summary>
        /// Attempt to enclose a group of conditions between two parenthesis.  Can be used to enclose a group of conditions in parenthesis which are then AND'ed or OR'ed
        /// resulting in a nested structure.
        /// </summary>
        public bool TryGroupConditions (int minIndex, int maxIndex)
            {
            // The range is inclusive. maxIndex -1 means "through the end", and otherwise minIndex
            // must be strictly before maxIndex.
            if (-1 != maxIndex && minIndex >= maxIndex)     // if not the last then the min has to be before the max.
                return false;

            if (minIndex >= m_conditions.Count)
                return false;

            // The closing parenthesis goes after the last grouped condition. For [A,B,C] grouping
            // 0..1, maxIndex becomes 2 and ")" is inserted before C.
            if (maxIndex != -1)
                maxIndex++;

            // Now we need to get the group combination operator an set it to None on the first condition.
            SnippetStatement firstStatement = m_conditions [minIndex];
            CombinationOperator groupOperator = firstStatement.Operator;
            firstStatement.Operator = CombinationOperator.None;

            // Add the closing parenthesis.
            IECNamedValueContainer group = RuleConditionActionHelper.NewCloseParenthesis (CombinationOperator.None);
            SnippetStatement snippet = new SnippetStatement (group);
            // The closing parenthesis is inserted before the opening one, so minIndex still points
            // at the first grouped condition. Continuing the example: [A,B,),C], then [(,A,B,),C].
            InsertCondition (maxIndex, snippet, false);

            // Add the opening parenthesis.
            group = RuleConditionActionHelper.NewOpenParenthesis (groupOperator);
            snippet = new SnippetStatement (group);
            InsertCondition (minIndex, snippet, false);

            SetCombinationOperators (m_conditions);
            return true;
            }

        /// <summary>
        /// Add the passed in then action after any existing thenActions.  Remap the parameterIds if specified in the call.
        /// </summary>
        public void AddThenAction (SnippetStatement thenAction, bool remapParameterIds)
            {
            AddAction (-1, thenAction, m_thenActions, remapParameterIds);
            }

        /// <summary>
        /// Add the passed in then action after any existing thenActions.  Remap the parameterIds.
        /// </summary>
        public void AddThenAction (SnippetStatement thenAction)
            {
            AddAction (-1, thenAction, m_thenActions, true);
            }

        /// <summary>
        /// Add the passed in then actions after the last one that currently exists.
        /// </summary>
        public void AddThenActions (bool remapParameterIds, params SnippetStatement [] thenActions)
            {
            if (null == thenActions)
                throw ThrowingPolicy.Apply(new ArgumentNullException("thenActions"));

            foreach (SnippetStatement thenAction in thenActions)
                AddAction(-1, thenAction, m_thenActions, remapParameterIds);
            }

        /// <summary>
        /// Insert the <see cref="thenAction"/> at the index into the action list.
        /// </summary>
        public void InsertThenAction (int index, SnippetStatement thenAction, bool remapParameterIds)
            {
            AddAction (index, thenAction, m_thenActions, remapParameterIds);
            }

        /// <summary>
        /// Add the passed in else action to the end of the list of existing else actions.
        /// </summary>
        public void AddElseAction (SnippetStatement elseAction)
            {
            AddAction (-1, elseAction, m_elseActions, true);
            }

        /// <summary>
        /// Add the passed in else action to the end of the list of existing else actions.
        /// </summary>
        public void AddElseAction (SnippetStatement elseAction, bool remapParameterIds)
            {
            AddAction (-1, elseAction, m_elseActions, remapParameterIds);
            }

        public void AddElseActions (bool remapParameterIds, params SnippetStatement [] elseActions)
            {
            if (null == elseActions)
                throw ThrowingPolicy.Apply(new ArgumentNullException("elseActions"));

            foreach (SnippetStatement elseAction in elseActions)
                AddAction (-1, elseAction, m_elseActions, remapParameterIds);
            }

        /// <summary>
        /// Insert the passed in else action at the specified index.
        /// </summary>
        public void InsertElseAction (int index, SnippetStatement elseAction, bool remapParameterIds)
            {
            AddAction (index, elseAction, m_elseActions, remapParameterIds);
            }

        public void AddStatementsAsGroup (IEnumerable<SnippetStatement> conditions, IEnumerable<SnippetStatement> thenActions, IEnumerable<SnippetStatement> elseActions)
            {
            // All replacements from the three lists are registered first, each at the lowest free
            // id. The statements are then rewritten with the old→new map and added with remapping
            // off, so their embedded ids already point at the final keys.
            SortedList<int, IECNamedValueContainer> uniqueReplacementsById = new SortedList<int, IECNamedValueContainer> ();
            AddUniqueReplacementsFromList (conditions, ref uniqueReplacementsById);
            AddUniqueReplacementsFromList (thenActions, ref uniqueReplacementsById);
            AddUniqueReplacementsFromList (elseActions, ref uniqueReplacementsById);
            IList<IECNamedValueContainer> uniqueReplacements = uniqueReplacementsById.Values;
            Dictionary<int, int> remappedParameterIds = new Dictionary<int, int> ();

            // First, add the replacement parameters to the parameter list.
            for (int i = 0; i < uniqueReplacements.Count; i++)
                {
                IECNamedValueContainer parameter = uniqueReplacements [i];
                int originalParameterId = uniqueReplacementsById.Keys [i], replacementId;

                // Add the code replacement under the id it was collected with; a stored replacement takes its own ReplacementId.
                AddCodeReplacement (true, ref parameter, ref originalParameterId, out replacementId);
                if (originalParameterId != replacementId)
                    remappedParameterIds.Add (originalParameterId, replacementId);
                }
            // Links between replacements are rewritten with the same map before any statement is
            // added.
            RemapRelatedReplacementIds (remappedParameterIds, uniqueReplacements);

            // Then insert the statements in the correct lists.
            if (null != conditions)
                {
                foreach (SnippetStatement condition in conditions)
                    {
                    RemapParameters (condition, remappedParameterIds);
                    AddCondition (condition, false);
                    }
                }
            if (null != thenActions)
                {
                foreach (SnippetStatement thenAction in thenActions)
                    {
                    RemapParameters (thenAction, remappedParameterIds);
                    AddThenAction (thenAction, false);
                    }
                }
            if (null != elseActions)
                {
                foreach (SnippetStatement elseAction in elseActions)
                    {
                    RemapParameters (elseAction, remappedParameterIds);
                    AddElseAction (elseAction, false);
                    }
                }
            }

        /// <summary>
        /// Add the passed in action into the correct list.
        /// </summary>
        /// <exception cref="ArgumentNullException"><see cref="action"/> is null.</exception>
        private void AddAction (int index, SnippetStatement action, List<SnippetStatement> actionList, bool remapParameterIds)
            {
            if (null == action)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("action"));

            if (action.IsActionGroup)
                {
                IECStructArrayValue inputActions = action.Statement ["Actions"] as IECStructArrayValue;
                if (null != inputActions && inputActions.Count > 0)
                    {
                    // Add the action's in this group in the same order as they are listed in the input action group.
                    for (int i = 0; i < inputActions.Count; i++)
                        {
                        // Same ordering rule as for condition groups: a non-negative index is
                        // advanced before each insert, so members keep their listed order, and -1
                        // always appends.
                        if (index > -1)
                            index++;                        // If we are not appending, then we increment the index to put it after the last one added, so they get
                                                            // put in the right order in the condition reasoner.
                        SnippetStatement currentAction = new SnippetStatement (inputActions [i] as IECNamedValueContainer);
                        AddSingleAction (index, currentAction, actionList, remapParameterIds);
                        }
                    return;
                    }
                throw ThrowingPolicy.Apply (new ProgrammerException ("The input condition group has no conditions."));
                }
            else if (action.IsAction)
                {
                AddSingleAction (index, action, actionList, remapParameterIds);
                return;
                }

            throw ThrowingPolicy.Apply (new ClassNotCorrectException (String.Format (CultureInfo.CurrentCulture, "{0} {1} {2}",
                                                                                    "RuleActionStatement",
                                                                                    LocalizedStrings.OrString,
                                                                                    "RuleActionGroup"),
                                                                        action.Statement.ClassDefinition.Name));
            }

        private void AddSingleAction (int index, SnippetStatement action, List<SnippetStatement> actionList, bool remapParameterIds)
            {
            SnippetStatement actionSnippet = action.Duplicate ();      // Duplicate so we know there isn't any contained replacements.

            // Check and see if the actionSnippet contains replacements.
            SortedList<int, IECNamedValueContainer> actionParameters = new SortedList<int, IECNamedValueContainer> ();
            FindUniqueReplacementsInStatement (actionSnippet.Statement, ref actionParameters, true);
            if (actionParameters.Count > 0)
                {
                Dictionary<int, int> remappedParameters = AddCodeReplacements (actionSnippet.Statement, actionParameters, remapParameterIds);
                if (remapParameterIds)
                    RemapParameters (actionSnippet, remappedParameters);
                }

            InsertStatementInList (index, actionSnippet, actionList);
            }
        #endregion

        #region Methods For Creating Code Replacements EXTERNAL USE ONLY
        /// <summary>
        /// Set the Name and the CodeSnippet of the replacement at the specified <see cref="parameterId"/>.
        /// </summary>
        /// <param name="parameterId">The id of a parameter that needs to be set.</param>
        /// <param name="value">The value is used for both the Name and the CodeSnippet.  So they both match with the value.</param>
        /// <exception cref="System.ArgumentNullException"><see cref="value"/> is null.</exception>
        public bool SetParameter (int parameterId, string value)
            {
            // Both null and empty strings are refused. An unknown id returns false rather than
            // creating a parameter.
            if (String.IsNullOrEmpty (value))
                throw ThrowingPolicy.Apply (new ArgumentNullException ("value"));

            IECNamedValueContainer replacementContainer = null;
            if (m_parameters.TryGetValue (parameterId, out replacementContainer))
                {
                replacementContainer.SetAsString ("CodeSnippet", value);
                replacementContainer.SetAsString ("Name", value);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Set the value of the replacement that is represented by the ReplacementId value in the passed in
        /// <see cref="parameter"/>.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><see cref="parameter"/> is null.</exception>
        /// <exception cref="Bentley.Rules.ClassNotCorrectException"><see cref="parameter"/> is not a CodeReplacementStatement.</exception>
        public bool SetParameter (IECNamedValueContainer parameter)
            {
            if (null == parameter)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("parameter"));

            if (false == ECClassHelper.AreEqual (RuleClasses.CodeReplacementStatement, parameter.ClassDefinition))
                throw ThrowingPolicy.Apply (new ClassNotCorrectException ("CodeReplacementStatement", parameter.ClassDefinition.Name));

            // A parameter with no ReplacementId returns false instead of throwing, because there
            // is no slot to set.
            IECPropertyValue idValue = parameter ["ReplacementId"];
            if (null == idValue || idValue.IsNull)
                return false;

            int replacementId = idValue.IntValue;

            return SetReplacementAtId (parameter, replacementId);
            }

        /// <summary>
        /// Set the parameter at the specified <see cref="parameterId"/> to the value in the specified instance given by <see cref="parameter"/>.
        /// </summary>
        /// <returns>True if the <see cref="parameter"/> was set in the active parameter list at the specified <see cref="parameterId"/>, otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException"><see cref="parameter"/> is null.</exception>
        /// <exception cref="Bentley.Rules.ClassNotCorrectException"><see cref="parameter"/> is not a CodeReplacementStatement.</exception>
        public bool SetParameter (int parameterId, IECNamedValueContainer parameter)
            {
            if (null == parameter)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("parameter"));

            if (false == ECClassHelper.AreEqual (RuleClasses.CodeReplacementStatement, parameter.ClassDefinition))
                throw ThrowingPolicy.Apply (new ClassNotCorrectException ("CodeReplacementStatement", parameter.ClassDefinition.Name));

            return SetReplacementAtId (parameter, parameterId);
            }

        /// <summary>
        /// Set the value of the replacement at the specified <see cref="replacementId"/>.
        /// </summary>
        /// <returns>True on a successful setting of the replacement to the specified <see cref="replacementId"/>.</returns>
        /// <exception cref="Bentley.Exceptions.ProgrammerException">This should not be called unless you know the replacement type you are setting 
        /// matches the existing instance at the <see cref="replacementId"/>.</exception>
        private bool SetReplacementAtId (IECNamedValueContainer replacement, int replacementId)
            {
            IECNamedValueContainer currentReplacement = null;
            // Replacing an existing parameter requires the same ReplacementType, and a mismatch
            // throws. An id with no parameter gets a new instance. In both cases the values are
            // copied into the stored instance and ReplacementId is forced to the key.
            if (m_parameters.TryGetValue (replacementId, out currentReplacement) && null != currentReplacement)
                {
                string replacementContextType = ContainerHelper.GetStringPropertyValue (replacement, "ReplacementType");
                string currentContextType = ContainerHelper.GetStringPropertyValue (currentReplacement, "ReplacementType");
                if (replacementContextType != currentContextType)
                    throw ThrowingPolicy.Apply (new ProgrammerException ("Unable to set parameter at Id '{0}' because its type '{1}' is not he same as the existing parameter type at that Id '{2}'.",
                                                                         replacementId, replacementContextType, currentContextType));
                }
            else
                {
                currentReplacement = RuleClasses.CodeReplacementStatement.CreateInstance ();
                m_parameters [replacementId] = currentReplacement;
                }

            ContainerHelper.CopyValuesBetweenContainers (currentReplacement, replacement);
            currentReplacement ["ReplacementId"].IntValue = replacementId;
            return true;
            }
        #endregion

        #region Remove Value Methods EXTERNAL USE ONLY
        /// <summary>
        /// Remove the condition at the given <see cref="conditionIndex"/> from this rule.
        /// </summary>
        public bool TryRemoveCondition(int conditionIndex)
            {
            if (TryRemoveElementFromListAtIndex(conditionIndex, m_conditions))
                {
                // Set the combination operator on the previous statement.  It will be the and operator unless it is an open parenthesis.
                SetCombinationOperators(m_conditions);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Remove a condition from this rule where the <see cref="conditionName"/> is that name of the Name member on the condition snippet.
        /// </summary>
        /// <param name="conditionName">The name of the condition that should be removed.</param>
        public bool TryRemoveCondition(string conditionName)
            {
            if (TryRemoveElementFromListWithName(conditionName, m_conditions))
                {
                // Set the combination operator on the previous statement.  It will be the and operator unless it is an open parenthesis.
                SetCombinationOperators(m_conditions);
                return true;
                }
            return false;
            }

        internal bool TryRemoveParenthesis (int conditionIndex)
            {
            bool result = false;
            int parenthesisIndex = -1;
            int counterpartIndex = -1;
            // Called for any condition inside a group. It removes the closing parenthesis first,
            // which leaves the earlier opening parenthesis's index unchanged, and then removes the
            // opening parenthesis.
            if (ConditionIsInGroup (conditionIndex, out parenthesisIndex, out counterpartIndex))
                {
                // Remove the the non-grouped condition.
                TryRemoveCondition (counterpartIndex);
                result = TryRemoveOpenParenthesis (parenthesisIndex);   // You can never remove a close parenthesis, you have to remove the opening parenthesis.
                }
            return result;
            }

        internal bool ConditionIsInGroup (int conditionIndex, out int openParenthesisIndex, out int closeParenthesisIndex)
            {
            SnippetStatement condition;
            if (TryGetCondition (conditionIndex, out condition))
                {
                // The process for determining if this is in a group is different between if it is a open / close / non parenthesized condition.
                if (condition.IsOpenParenthesis)
                    {
                    openParenthesisIndex = conditionIndex;
                    closeParenthesisIndex = GetMatchingClosingParenthesis (conditionIndex);
                    return true;
                    }
                else if (condition.IsCloseParenthesis)
                    {
                    openParenthesisIndex = GetMatchingOpeningParenthesis (conditionIndex);
                    closeParenthesisIndex = conditionIndex;
                    return true;
                    }
                else
                    {
                    // First we check for the end so we don't get false positives for the opening parenthesis; if not there start from conditionIndex and move back to find opening.
                    closeParenthesisIndex = GetMatchingClosingParenthesis (conditionIndex);
                    if (-1 != closeParenthesisIndex)
                        {
                        openParenthesisIndex = GetMatchingOpeningParenthesis (closeParenthesisIndex);
                        return true;
                        }

                    openParenthesisIndex = GetMatchingOpeningParenthesis (conditionIndex);
                    return (openParenthesisIndex > -1);
                    }
                }
            openParenthesisIndex = -1;
            closeParenthesisIndex = -1;
            return false;
            }

        private bool TryRemoveOpenParenthesis (int conditionIndex)
            {
            if (TryRemoveCondition (conditionIndex))
                {                
                // Set the combination operator on the previous statement.  It will be the and operator unless it is an open parenthesis.
                SetCombinationOperators (m_conditions);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Remove the then-action specified at the <see cref="actionIndex"/>.
        /// </summary>
        public bool TryRemoveThenAction (int actionIndex)
            {
            return TryRemoveElementFromListAtIndex (actionIndex, m_thenActions);
            }

        /// <summary>
        /// Remove a then-action given a name.  Since within a single rule things are, theoretically unique by name, this will 
        /// remove the first then-action with the given name.  
        /// </summary>
        public bool TryRemoveThenAction (string actionName)
            {
            return TryRemoveElementFromListWithName (actionName, m_thenActions);
            }

        /// <summary>
        /// Remove the else-action specified at the <see cref="actionIndex"/>.
        /// </summary>
        public bool TryRemoveElseAction (int actionIndex)
            {
            return TryRemoveElementFromListAtIndex (actionIndex, m_elseActions);
            }

        /// <summary>
        /// Remove a else-action given a name.  Since within a single rule things are, theoretically unique by name, this will 
        /// remove the first else-action with the given name.  
        /// </summary>
        public bool TryRemoveElseAction (string actionName)
            {
            return TryRemoveElementFromListWithName (actionName, m_elseActions);
            }

        /// <summary>
        /// Remove the element in the list that is at the index specified by <see cref="index"/>.
        /// </summary>
        private bool TryRemoveElementFromListAtIndex (int index, List<SnippetStatement> list)
            {
            // Every removal is followed by pruning of parameters that no remaining statement uses.
            // Parameters referenced only by the removed statement disappear.
            if (index < 0 || index >= list.Count)
                return false;

            list.RemoveAt (index);
            FindAndRemoveAllUnusedReplacements ();

            return true;
            }

        /// <summary>
        /// Remove an element in the list given a name.  The Name property is the "uniqe" identifier used; the first element 
        /// with the name is removed.
        /// </summary>
        private bool TryRemoveElementFromListWithName (string name, List<SnippetStatement> list)
            {
            if (String.IsNullOrEmpty (name))
                return false;

            for (int i = 0; i < list.Count; i++)
                {
                SnippetStatement snippet = list [i];
                if (name.Equals (ContainerHelper.GetStringPropertyValue (snippet.Statement, @"Name")))
                    {
                    list.RemoveAt (i);
                    FindAndRemoveAllUnusedReplacements ();
                    return true;
                    }
                }

            return false;
            }

        /// <summary>
        /// Find the code replacements that are not being used by any action / condition and remove them from the parameters list.
        /// </summary>
        internal void FindAndRemoveAllUnusedReplacements ()
            {
            // Get all the parameter ids in the following and then actions.
            SortedList<int, IECNamedValueContainer> replacementList = new SortedList<int, IECNamedValueContainer> ();
            // The set of used ids covers both embedded replacements and ids referenced in
            // statement text. A parameter is kept whenever any statement mentions its id.
            AddUniqueReplacementsFromList (m_conditions, ref replacementList);
            AddUniqueReplacementsFromList (m_thenActions, ref replacementList);
            AddUniqueReplacementsFromList (m_elseActions, ref replacementList);

            // Get the unique ids.
            foreach (int id in new List<int> (m_parameters.Keys))
                {
                if (!replacementList.ContainsKey (id))
                    {
                    // That means there isn't a place where this replacement is being called, so it can safely be deleted.
                    m_parameters.Remove (id);
                    }
                }
            }
        #endregion

        #region Move Value Methods EXTERNAL USE ONLY
        /// <summary>
        /// Swap the conditions at the specified <see cref="conditionIndexA"/> value for the one at the specified <see cref="conditionIndexB"/> value.  This preserves
        /// the original combination operators (i.e. And, Or, None) with the locations and does not move them around with the conditions.  If you want to move them
        /// around you can set the <see cref="moveCombinationOperatorWithCondition"/> parameter to True and the combination operators will be moved with the actions.
        /// </summary>
        /// <param name="conditionIndexA">The index of a condition to swap.</param>
        /// <param name="conditionIndexB">The index of another condition to swap.</param>
        /// <param name="moveCombinationOperatorWithCondition">True means the combination operators will be swapped with the condition otherwise they will stay with the index that they
        /// were with originally.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"><see cref="conditionIndexA"/> or <see cref="conditionIndexB"/> is out of the range of the conditions in this rule.  
        /// Conditions list is indexed from 0 to count - 1.</exception>
        internal void SwapConditions(int conditionIndexA, int conditionIndexB, bool moveCombinationOperatorWithCondition)
            {
            if (conditionIndexA < 0 || conditionIndexA > m_conditions.Count)
                throw ThrowingPolicy.Apply(new ArgumentOutOfRangeException(String.Format(CultureInfo.InvariantCulture, "conditionIndexA '{0}' is out of range '0-{1}'",
                                                                                         conditionIndexA, m_conditions.Count)));

            if (conditionIndexB < 0 || conditionIndexB > m_conditions.Count)
                throw ThrowingPolicy.Apply(new ArgumentOutOfRangeException(String.Format(CultureInfo.InvariantCulture, "conditionIndexB '{0}' is out of range '0-{1}'",
                                                                                         conditionIndexB, m_conditions.Count)));

            // A user can't really call this method and pass in two identical indexes, but defensively we do a reference check.
            if (conditionIndexA == conditionIndexB)
                return;

            SnippetStatement conditionA = m_conditions[conditionIndexA];
            SnippetStatement conditionB = m_conditions[conditionIndexB];

            // With operators staying in place, they are exchanged before the statements swap
            // places. The exchange cancels out, so each position keeps its original operator.
            if (false == moveCombinationOperatorWithCondition)
            {
                CombinationOperator conditionAOperator = conditionA.Operator;
                CombinationOperator conditionBOperator = conditionB.Operator;

                conditionA.Operator = conditionBOperator;
                conditionB.Operator = conditionAOperator;
            }

            m_conditions[conditionIndexA] = conditionB;
            m_conditions[conditionIndexB] = conditionA;
            }

        /// <summary>
        /// Swap the conditions whose Name member match the <see cref="conditionNameA"/> and <see cref="conditionNameB"/> for one another.  This preserves
        /// the original combination operators (i.e. And, Or, None) with the locations and does not move them around with the conditions.  If you want to move them
        /// around you can set the <see cref="moveCombinationOperatorWithCondition"/> parameter to True and the combination operators will be moved with the actions.
        /// </summary>
        /// <param name="conditionNameA">The name of the condition to swap.</param>
        /// <param name="conditionNameB">The name of another condition to swap.</param>
        /// <param name="moveCombinationOperatorWithCondition">True means the combination operators will be swapped with the condition otherwise they will stay with the index that they
        /// were with originally.</param>
        /// <returns>Returns False if any of the condition names are not found in this condition list.</returns>
        internal bool SwapConditions(string conditionNameA, string conditionNameB, bool moveCombinationOperatorWithCondition)
            {
            if (String.IsNullOrEmpty(conditionNameA))
                throw ThrowingPolicy.Apply(new ArgumentNullException("conditionNameA"));

            if (String.IsNullOrEmpty(conditionNameB))
                throw ThrowingPolicy.Apply(new ArgumentNullException("conditionNameB"));

            // The same name passed twice returns false, and nothing is swapped.
            if (conditionNameA.Equals(conditionNameB))
                return false;

            int indexOfConditionToMoveA = -1;
            int indexOfConditionToMoveB = -1;
            // If several conditions share a name, the last match before both names are found is
            // used, and the loop stops as soon as both are found.
            for (int i = 0; i < m_conditions.Count; i++)
                {
                SnippetStatement condition = m_conditions[i];
                if (conditionNameA.Equals(ContainerHelper.GetStringPropertyValue(condition.Statement, "Name")))
                    {
                    indexOfConditionToMoveA = i;
                    }
                else if (conditionNameB.Equals(ContainerHelper.GetStringPropertyValue(condition.Statement, "Name")))
                    {
                    indexOfConditionToMoveB = i;
                    }

                // Quick test for exit conditions.
                if (indexOfConditionToMoveA != -1 && indexOfConditionToMoveB != -1)
                    break;
                }

            if (indexOfConditionToMoveA == -1 || indexOfConditionToMoveB == -1)
                return false;

            // Now we can swap them.
            SwapConditions(indexOfConditionToMoveA, indexOfConditionToMoveB, moveCombinationOperatorWithCondition);
            return true;
            }

        #endregion

        #region Methods for Getting or TryGetting Rule Components
        /// <summary>
        /// Get all the conditions in the list.
        /// </summary>
        /// <returns>An ICollection of all the conditions.</returns>
        internal List<SnippetStatement> GetConditions ()
            {
            return m_conditions;
            }

        /// <summary>
        /// Get all the conditions in the list.
        /// </summary>
        public IEnumerable<SnippetStatement> GetConditionEnumerator
            {
            get
                {
                foreach (SnippetStatement condition in m_conditions)
                    yield return condition;
                }
            }
        
        /// <summary>
        /// Get the condition at a given index in the list.
        /// </summary>
        /// <param name="index">The index of the condition to return.</param>
        /// <param name="condition">The condition at index.</param>
        /// <returns>True if the conditions has an item at index.</returns>
        public bool TryGetCondition (int index, out SnippetStatement condition)
            {
            return TryGetStatementFromList (index, m_conditions, out condition);
            }

        /// <summary>
        /// Get the index of the condition that has the given name in it's "name" property.
        /// </summary>
        /// <param name="name">The value of the Name property for the condition that we are searching for.</param>
        /// <returns>The index to the condition if it is found or -1 if it is not found.</returns>
        public int GetIndexOfCondition (string name)
            {
            return GetIndexOfElementInList (m_conditions, name, 0);
            }

        /// <summary>
        /// Get the index of the condition that is passed in.  This method
        /// uses reference equality to match conditions.
        /// </summary>
        public int GetIndexOfCondition (SnippetStatement condition)
            {
            return m_conditions.IndexOf (condition);
            }

        /// <summary>
        /// Get all the then-actions in the rule.
        /// </summary>
        internal List<SnippetStatement> GetThenActions ()
            {
            return m_thenActions;
            }

        /// <summary>
        /// Gets all the then-actions in the list as an enumerator.  
        /// </summary>
        public IEnumerable<SnippetStatement> GetThenActionEnumerator
            {
            get
                {
                foreach (SnippetStatement thenAction in m_thenActions)
                    yield return thenAction;
                }
            }

        /// <summary>
        /// Get the then-action at the specified index.
        /// </summary>
        public bool TryGetThenAction (int index, out SnippetStatement action)
            {
            return TryGetStatementFromList (index, m_thenActions, out action);
            }

        /// <summary>
        /// Gets the index of the then-action with a given name.
        /// </summary>
        public int GetIndexOfThenAction (string name)
            {
            return GetIndexOfElementInList (m_thenActions, name, 0);
            }

        /// <summary>
        /// Gets the index of the specified then-action.
        /// </summary>
        public int GetIndexOfThenAction (SnippetStatement thenAction)
            {
            return m_thenActions.IndexOf (thenAction);
            }

        /// <summary>
        /// Get all the else-actions in the rule.
        /// </summary>
        internal List<SnippetStatement> GetElseActions ()
            {
            return m_elseActions;
            }

        /// <summary>
        /// Gets all the else-actions in the list as an enumerator.  
        /// </summary>
        public IEnumerable<SnippetStatement> GetElseActionEnumerator
            {
            get
                {
                foreach (SnippetStatement elseAction in m_elseActions)
                    yield return elseAction;
                }
            }

        /// <summary>
        /// Get the else-action at the specified index.
        /// </summary>
        public bool TryGetElseAction (int index, out SnippetStatement action)
            {
            return TryGetStatementFromList (index, m_elseActions, out action);
            }

        /// <summary>
        /// Gets the index of the else-action with a given name.
        /// </summary>
        public int GetIndexOfElseAction (string name)
            {
            return GetIndexOfElementInList (m_elseActions, name, 0);
            }

        /// <summary>
        /// Gets the index of the specified else-action.
        /// </summary>
        public int GetIndexOfElseAction (SnippetStatement elseAction)
            {
            return m_elseActions.IndexOf (elseAction);
            }

        /// <summary>
        /// Get the parameters with a given context type.  The context type should be a value the UI sets up that
        /// matches how the UI decides what parameter to use given the context.  Possibly in the future we could validate
        /// the context types and allow the user to query for the valid context types; for now we just return parameters based
        /// on the string input.
        /// </summary>
        /// <param name="contextType">The context type</param>
        /// <returns>An enumerable collection of IECNamedValueContainers that represent the parameters whose ReplacementLocatorContext.ContextType matches <see cref="contextType"/>.</returns>
        public IEnumerable<IECNamedValueContainer> GetParametersWithContextTypeEnumerator (string contextType)
            {
            foreach (IECNamedValueContainer replacement in GetParameterEnumerator)
                {
                string matchedContext;
                if (ContextTypeMatches (replacement, out matchedContext, contextType))
                    yield return replacement;
                }
            }

        /// <summary>
        /// Get the parameters given context types.  The context types should be one or more values that the UI sets up that matches exactly
        /// how you the application decides what parameter to use given the context.  These values are what you pass in for the <see cref="contextTypes"/> variable.
        /// This method will return a dictionary keyed by the ReplacementLocatorContext.ContextType values matching one
        /// of the values passed in.
        /// The value for the dictionary is a list of the CodeSnippet values associated with the matching
        /// context type.  Finally, it is possible for there to be an empty dictionary returned
        /// if there are no parameters that have a context type set on them
        /// that are in any of the values in the <see cref="contextTypes"/> list.
        /// </summary>
        /// <param name="contextTypes">The context types that you want returned as values in an array for the <see cref="contextTypes"/> parameter.</param>
        /// <returns>A dictionary of lists of strings containing the CodeSnippets for contexttypes in <see cref="contextTypes"/>.</returns>
        public Dictionary<string, List<string>> GetParameterSnippetsGivenContextTypes (params string [] contextTypes)
            {
            Dictionary<string, List<string>> foundContextSnippets = new Dictionary<string, List<string>> ();

            // Null or empty input yields an empty dictionary. Only context types that actually
            // occur become keys.
            if (null == contextTypes || contextTypes.Length < 1)
                return foundContextSnippets;

            string currentMatchedContext;
            List<string> snippetsForCurrentContext = null;
            foreach (IECNamedValueContainer replacement in GetParameterEnumerator)
                {
                if (ContextTypeMatches (replacement, out currentMatchedContext, contextTypes))
                    {
                    if (false == foundContextSnippets.TryGetValue (currentMatchedContext, out snippetsForCurrentContext))
                        {
                        snippetsForCurrentContext = new List<string> ();
                        foundContextSnippets.Add (currentMatchedContext, snippetsForCurrentContext);
                        }
                    snippetsForCurrentContext.Add (ContainerHelper.GetStringPropertyValue (replacement, "CodeSnippet"));
                    }
                }

            return foundContextSnippets;
            }

        private static bool ContextTypeMatches (IECNamedValueContainer replacement, out string matchedContextType, params string [] contextsToMatch)
            {
            IECPropertyValue replacementContext = replacement ["ReplacementLocatorContext.ContextType"];
            if (false == replacementContext.IsNull )
                {
                string replacementContextStringToCompare = replacementContext.StringValue;
                foreach (string currentContextToMatch in contextsToMatch)
                    {
                    // Matching is exact and case-sensitive. The first matching value wins, and a
                    // null context never matches.
                    if (replacementContextStringToCompare == currentContextToMatch)
                        {
                        matchedContextType = currentContextToMatch;
                        return true;
                        }
                    }
                }
            matchedContextType = "";
            return false;
            }

        /// <summary>
        /// Gets all the parameters in this ECRule.
        /// </summary>
        internal SortedList<int, IECNamedValueContainer> GetParameters ()
            {
            return m_parameters;
            }

        /// <summary>
        /// Gets the parameters as an enumerable structure.
        /// </summary>
        public IEnumerable<IECNamedValueContainer> GetParameterEnumerator
            {
            get
                {
                foreach (KeyValuePair<int, IECNamedValueContainer> replacement in m_parameters)
                    yield return replacement.Value;
                }
            }
        
        /// <summary>
        /// Get the value of the parameter at this <see cref="parameterId"/>.
        /// </summary>
        public bool TryGetParameter (int parameterId, out IECNamedValueContainer parameter)
            {
            return m_parameters.TryGetValue (parameterId, out parameter);
            }

        /// <summary>
        /// Check to see if the parameter contains the <see cref="parameterId"/> in it's index and is non-null.
        /// </summary>
        public bool ParameterExists (int parameterId, bool onlyReturnTrueIfParameterHasValueSet)
            {
            IECNamedValueContainer replacement = null;
            if (false == TryGetParameter (parameterId, out replacement) || null == replacement)
                return false;

            // With the flag set, a parameter counts only if its replacement snippet holds a value.
            if (onlyReturnTrueIfParameterHasValueSet)
                {
                if (false == RuleFactory.ParameterElement.HasReplacementSnippetSet (replacement))
                    return false;
                }

            return true;
            }
        #endregion

        #region Public Static Methods Used to Extract Values or More Rule Pieces

        private static bool TryGetStatementFromList (int index, List<SnippetStatement> statementList, out SnippetStatement statement)
            {
            if (index >= 0 && statementList.Count > index)
                {
                statement = statementList [index];
                return true;
                }
            statement = null;
            return false;
            }
        
        /// <summary>
        /// Gets an IECInstance that contains all the basic xml for this rule.  With our intermediate implementation and with no data bindings the rule has to be serialized by
        /// an IECInstance.
        /// </summary>
        public IECInstance ConstructRuleInstance ()
            {
            /*
             * You shouldn't change any of these properties names in the .Set/.GetAsX() methods unless these properties also change in the xml / database.
             */
            IECInstance ruleInstance = RuleClasses.Rule.CreateInstance ();
            ruleInstance.InstanceId = m_instanceId;
            ruleInstance.SetAsString ("Name", m_name);
            ruleInstance.SetAsString ("Description", m_description);

            IECStructArrayValue conditions = ruleInstance ["Conditions.Conditions"] as IECStructArrayValue;
            // Statements are copied by position, so the saved order is the order of conditions and
            // actions. Condition order also fixes the meaning of the parentheses and operators.
            for (int i = 0; i < m_conditions.Count; i++)
                {
                ContainerHelper.CopyValuesBetweenContainers (conditions [i] as IECStructValue, m_conditions [i].Statement);
                }

            IECStructArrayValue thenActions = ruleInstance ["ThenActions.Actions"] as IECStructArrayValue;
            for (int i = 0; i < m_thenActions.Count; i++)
                {
                ContainerHelper.CopyValuesBetweenContainers (thenActions [i] as IECStructValue, m_thenActions [i].Statement);
                }

            IECStructArrayValue elseActions = ruleInstance ["ElseActions.Actions"] as IECStructArrayValue;
            for (int i = 0; i < m_elseActions.Count; i++)
                {
                ContainerHelper.CopyValuesBetweenContainers (elseActions [i] as IECStructValue, m_elseActions [i].Statement);
                }

            Bentley.ECObjects.Instance.IECStructArrayValue codeReplacements = ruleInstance ["CodeReplacements"] as Bentley.ECObjects.Instance.IECStructArrayValue;
            foreach (KeyValuePair<int, IECNamedValueContainer> entry in m_parameters)
                {
                if (null != entry.Value)
                    {
                    // The parameter id is used as the position in the CodeReplacements array, so
                    // ids and positions line up in the saved instance.
                    IECPropertyValue codeReplacement = codeReplacements [entry.Key];
                    ContainerHelper.CopyValuesBetweenContainers (codeReplacement as IECStructValue, entry.Value);
                    }
                }

            IECArrayValue contexts = ruleInstance ["Context"] as IECArrayValue;
            // Reading Context creates the list if it is null, so this loop also works on rules
            // that never had contexts.
            for (int iContext = 0; iContext < Context.Count; iContext++)
                contexts.Add ().StringValue = Context [iContext];

            ruleInstance ["Priority"].IntValue = m_priority;
            ruleInstance ["Reevaluate"].NativeValue = m_reevaluate;
            ruleInstance ["Active"].NativeValue = m_active;
            ruleInstance ["Validated"].NativeValue = m_validated;

            return ruleInstance;
            }

        /// <summary>
        /// Gets the next unused parameter <see cref="Id"/> in this rule.
        /// </summary>
        public int FindNextUnusedParameterId ()
            {
            // Returns the lowest id that is not a key, relying on the keys being sorted ascending.
            // Keys {0,1,3} give 2, keys {1,2} give 0, an empty list gives 0, and keys {0,1,2} give
            // 3.
            int expectedId = 0;
            foreach (KeyValuePair<int, IECNamedValueContainer> pair in m_parameters)
                {
                if (pair.Key > expectedId)
                    break;
                expectedId++;
                }
            return expectedId;
            }

        /// <summary>
        /// Checks to see if all the parameters in the conditions, then-actions, and else-actions are there in the parameters list.  It returns false if
        /// there are any missing.
        /// </summary>
        /// <returns>True if this rule has all the parameters required to evaluate the rule.</returns>
        public bool HasAllParameters ()
            {
            return CheckRuleForReplacements (false);
            }

        /// <summary>
        /// Checks to see if all the parameters in conditions, then-actions, and else-actions exist and have a value set on them.
        /// </summary>
        /// <returns>True if this rule has all the parameters required to evaluate the rule and if those parameters have a value set in the replacement.</returns>
        public bool HasAllParametersSet ()
            {
            return CheckRuleForReplacements (true);
            }

        private bool CheckRuleForReplacements (bool onlyReturnTrueIfParametersAreSet)
            {
            /*
             * First Check the description for replacements.
             */
            if (false == String.IsNullOrEmpty (Description))
                {
                List<int> parameterIds = RuleComponentLinkHelper.GetParameterIds (Description);
                IECNamedValueContainer replacement = null;
                foreach (int id in parameterIds)
                    {
                    if (false == m_parameters.TryGetValue (id, out replacement) || null == replacement)
                        return false;
                    }
                }

            /*
             * Then check all the replacements in the statements themselves.
             */
            if (CheckReplacements (onlyReturnTrueIfParametersAreSet, m_conditions) &&
                CheckReplacements (onlyReturnTrueIfParametersAreSet, m_thenActions) &&
                CheckReplacements (onlyReturnTrueIfParametersAreSet, m_elseActions))
                {
                return true;
                }

            return false;
            }

        /// <summary>
        /// Checks to see if all the parameters required by all the conditions embedded with the <see cref="indexes"/> are present.  
        /// If the values embedded into the indexes are out of bounds, this method will throw exceptions.
        /// </summary>
        /// <param name="onlyReturnTrueIfParametersAreSet">If set to true, returns true no only if the parameters are in the replacements but if they also have parameters
        /// set in them.  If false, the method will return true as long as the replacements are in the replacements list.</param>
        /// <param name="indexes">A list of indexes into the set of conditions in this rule.  Each index will be checked to make sure it is within the bounds of the list.</param>
        /// <returns>True if all the conditions indexed are valid and if the condition and the rule have all the parameters present.</returns>
        /// <exception cref="ProgrammerException"><see cref="indexes"/> is not within the bounds of the list.</exception>
        public bool ConditionsHaveAllParameters (bool onlyReturnTrueIfParametersAreSet, params int [] indexes)
            {
            return CheckReplacementsByIndex ("conditions", m_conditions, onlyReturnTrueIfParametersAreSet, indexes);
            }

        /// <summary>
        /// Checks to see if all the parameters required by all the conditions embedded with the specified <see cref="names"/> are present.  
        /// Also if you specify a name it is entirely
        /// possible that there is more than one, but we will check all the conditions with with these names requiring they are all true.
        /// </summary>
        /// <param name="onlyReturnTrueIfParametersAreSet">If set to true, returns true no only if the parameters are in the replacements but if they also have parameters
        /// set in them.  If false, the method will return true as long as the replacements are in the replacements list.</param>
        /// <param name="names">A list of names to check against the conditions in this rule.  Each name will be checked to make sure there is a condition that 
        /// has this name as it's name in this rule.</param>
        /// <returns>True if all the conditions named and if the condition and the rule have all the parameters present.</returns>
        /// <exception cref="ProgrammerException"><see cref="names"/> does not exist in this rule.</exception>
        public bool ConditionsHaveAllParameters (bool onlyReturnTrueIfParametersAreSet, params string [] names)
            {
            return CheckReplacementsByName ("conditions", m_conditions, onlyReturnTrueIfParametersAreSet, names);
            }

        /// <summary>
        /// Checks to see if all the parameters required by all the then-actions embedded with the <see cref="indexes"/> are present.  
        /// If the values embedded into the indexes are out of bounds, this method will throw exceptions.
        /// </summary>
        /// <param name="onlyReturnTrueIfParametersAreSet">If set to true, returns true no only if the parameters are in the replacements but if they also have parameters
        /// set in them.  If false, the method will return true as long as the replacements are in the replacements list.</param>
        /// <param name="indexes">A list of indexes into the set of then-actions in this rule.  Each index will be checked to make sure it is within the bounds of the list.</param>
        /// <returns>True if all the then-actions indexed are valid and if the condition and the rule have all the parameters present.</returns>
        /// <exception cref="ProgrammerException"><see cref="indexes"/> is not within the bounds of the list.</exception>
        public bool ThenActionsHaveAllParameters (bool onlyReturnTrueIfParametersAreSet, params int [] indexes)
            {
            return CheckReplacementsByIndex ("then-actions", m_thenActions, onlyReturnTrueIfParametersAreSet, indexes);
            }

        /// <summary>
        /// Checks to see if all the parameters required by all the then-actions embedded with the specified <see cref="names"/> are present.  
        /// Also if you specify a name it is entirely
        /// possible that there is more than one, but we will check all the then-actions with with these names requiring they are all true.
        /// </summary>
        /// <param name="onlyReturnTrueIfParametersAreSet">If set to true, returns true no only if the parameters are in the replacements but if they also have parameters
        /// set in them.  If false, the method will return true as long as the replacements are in the replacements list.</param>
        /// <param name="names">A list of names to check against the then-actions in this rule.  Each name will be checked to make sure there is a condition that 
        /// has this name as it's name in this rule.</param>
        /// <returns>True if all the then-actions named exist and if the condition and the rule have all the parameters present.</returns>
        /// <exception cref="ProgrammerException"><see cref="names"/> does not exist in this rule.</exception>
        public bool ThenActionsHaveAllParameters (bool onlyReturnTrueIfParametersAreSet, params string [] names)
            {
            return CheckReplacementsByName ("then-actions", m_thenActions, onlyReturnTrueIfParametersAreSet, names);
            }

        /// <summary>
        /// Checks to see if all the parameters required by all the else-actions embedded with the <see cref="indexes"/> are present.  
        /// </summary>
        /// <param name="onlyReturnTrueIfParametersAreSet">If set to true, returns true no only if the parameters are in the replacements but if they also have parameters
        /// set in them.  If false, the method will return true as long as the replacements are in the replacements list.</param>
        /// <param name="indexes">A list of indexes into the set of else-actions in this rule.  Each index will be checked to make sure it is within the bounds of the list.</param>
        /// <returns>True if all the actions indexed are valid and if the rule have all the parameters present.</returns>
        /// <exception cref="ProgrammerException"><see cref="indexes"/> is not within the bounds of the list.</exception>
        public bool ElseActionsHaveAllParameters (bool onlyReturnTrueIfParametersAreSet, params int [] indexes)
            {
            return CheckReplacementsByIndex ("else-actions", m_elseActions, onlyReturnTrueIfParametersAreSet, indexes);
            }

        /// <summary>
        /// Checks to see if all the parameters required by all the else-actions embedded with the specified <see cref="names"/> are present.  
        /// Also if you specify a name it is entirely
        /// possible that there is more than one, but we will check all the else-actions with with these names requiring they are all true.
        /// </summary>
        /// <param name="onlyReturnTrueIfParametersAreSet">If set to true, returns true no only if the parameters are in the replacements but if they also have parameters
        /// set in them.  If false, the method will return true as long as the replacements are in the replacements list.</param>
        /// <param name="names">A list of names to check against the else-actions in this rule.  Each name will be checked to make sure there is an else-action that 
        /// has this name as it's name in this rule.</param>
        /// <returns>True if all the else-actions named exist and if the rule have all the parameters present.</returns>
        /// <exception cref="ProgrammerException"><see cref="names"/> does not exist in this rule.</exception>
        public bool ElseActionsHaveAllParameters (bool onlyReturnTrueIfParametersAreSet, params string [] names)
            {
            return CheckReplacementsByName ("else-actions", m_elseActions, onlyReturnTrueIfParametersAreSet, names);
            }

        private bool CheckReplacements (bool onlyReturnTrueIfParametersAreSet, List<SnippetStatement> snippetsToCheck)
            {
            foreach (SnippetStatement snippetToCheck in snippetsToCheck)
                {
                if (false == RuleConditionActionHelper.HasAllParameterStatements (snippetToCheck.Statement, this, onlyReturnTrueIfParametersAreSet))
                    return false;
                }
            return true;
            }

        private bool CheckReplacementsByName (string statementTypeName, List<SnippetStatement> statementsToCheck, bool onlyReturnTrueIfParametersAreSet,
                                              params string [] names)
            {
            List<SnippetStatement> statementsToBeChecked = new List<SnippetStatement> ();
            foreach (string name in names)
                {
                bool noneFound = true;
                int index = -1;
                // Every statement with this name is collected, with each search starting just
                // after the previous match. A name with no match at all throws instead of
                // returning false.
                do
                    {
                    index = GetIndexOfElementInList (statementsToCheck, name, ++index);
                    if (-1 != index)
                        statementsToBeChecked.Add (statementsToCheck [index]);
                    else if (noneFound)
                        {
                        // Prevent the case where there is a named condition that we return false for because no one has given it any code replacements.
                        throw ThrowingPolicy.Apply (new ProgrammerException (String.Format (CultureInfo.InvariantCulture, "No {0} found with the name '{1}'.", statementTypeName, name)));
                        }
                    noneFound = false;
                    } while (-1 != index);
                }
            return CheckReplacements (onlyReturnTrueIfParametersAreSet, statementsToBeChecked);
            }

        private bool CheckReplacementsByIndex (string statementTypeName, List<SnippetStatement> statementsToCheck, bool onlyReturnTrueIfParametersAreSet,
                                               params int [] indexes)
            {
            List<SnippetStatement> statementsToBeChecked = new List<SnippetStatement> ();
            foreach (int index in indexes)
                {
                // Indices at or past Count throw a ProgrammerException.
                if (index >= statementsToCheck.Count)
                    throw ThrowingPolicy.Apply (new ProgrammerException (String.Format (CultureInfo.InvariantCulture, "No {0} found with the index '{1}'", statementTypeName, index)));
                statementsToBeChecked.Add (statementsToCheck [index]);
                }
            return CheckReplacements (onlyReturnTrueIfParametersAreSet, statementsToBeChecked);
            }
        #endregion

        #region Private Static Helper Methods
        private void AddUniqueReplacementsFromList (IEnumerable<SnippetStatement> snippetList, ref SortedList<int, IECNamedValueContainer> uniqueReplacements)
            {
            if (null == snippetList)
                return;

            foreach (SnippetStatement snippet in snippetList)
                {
                FindUniqueReplacementsInStatement (snippet.Statement, ref uniqueReplacements, false);
                }
            }

        /// <summary>
        /// Collects replacements by id; the first one found for an id wins. Ids come from two
        /// places: the statement's CodeReplacements array, and the ids referenced in its text. A
        /// text id with no stored replacement takes the rule's existing parameter for that id, or
        /// null if there is none. A null value still marks the id as in use.
        /// </summary>
        private void FindUniqueReplacementsInStatement (IECNamedValueContainer statement, ref SortedList<int, IECNamedValueContainer> uniqueReplacements, bool removeReplacementsFromStatement)
            {
            // This is to prevent and ID collision because of contained replacements.
            IECStructArrayValue statementReplacements = statement ["CodeReplacements"] as IECStructArrayValue;
            if (null != statementReplacements)
                {
                for (int i = 0; i < statementReplacements.Count; i++)
                    {
                    IECStructValue replacement = statementReplacements [i] as IECStructValue;
                    if (null != replacement)
                        {
                        IECPropertyValue propValue = replacement ["ReplacementId"];

                        int replacementId;
                        if (propValue.TryGetIntValue (out replacementId))
                            {
                            if (false == uniqueReplacements.ContainsKey (replacementId))
                                uniqueReplacements.Add (replacementId, replacement);
                            }
                        }
                    }
                // Clearing happens only after every embedded replacement has been collected.
                // Callers then work from the collected list alone.
                if (removeReplacementsFromStatement)
                    statementReplacements.Clear ();      // Empty this container so that the caller can work from the unique collection and not have to remap the specific parameters.
                }

            // Now we looking for the Ids in the parameters from the description of the statement.
            List<int> usedParameterIds = RuleEditorHelper.FindParameterIdsInStatement (statement);
            foreach (int usedId in usedParameterIds)
                {
                if (false == uniqueReplacements.ContainsKey (usedId))
                    {
                    IECNamedValueContainer parameter = null;
                    if (false == m_parameters.TryGetValue (usedId, out parameter))
                        parameter = null;
                    uniqueReplacements.Add (usedId, parameter);
                    }
                }
            }

        /// <summary>
        /// Adds the parameter replacements to the list.  This just makes sure that duplicates are not created.
        /// </summary>
        /// <param name="codeReplacements">Parameter replacements that you want to send into ths ECRule.   </param>
        /// <returns>The new ids that the <see cref="codeReplacements"/> have been mapped to.
        /// All the old ids are mapped to the new ids so that the client can search and replace all those ids in their statements.
        /// </returns>
        /// <throws>ArgumentNullException if codeReplacements is null.</throws>
        private Dictionary<int, int> AddCodeReplacements (IECNamedValueContainer containingStatement, SortedList<int, IECNamedValueContainer> codeReplacements, bool remapReplacementIds)
            {
            if (null == codeReplacements)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("codeReplacements"));

            // Holds the remapped replacements
            Dictionary<int, int> remappedParameterIds = new Dictionary<int, int> ();
            // The replacements are walked in ascending id order because the list is sorted. Each
            // id that changed is recorded old→new, so statement text can later be rewritten with
            // RemapParameters.
            foreach (KeyValuePair<int, IECNamedValueContainer> pair in codeReplacements)
                {
                IECNamedValueContainer replacement = pair.Value;
                int replacementId = pair.Key;

                // The method will map the id to a new value if we are remaping replacements for internal consistency reasons.
                int newReplacementId;
                AddCodeReplacement (remapReplacementIds, ref replacement, ref replacementId, out newReplacementId);

                if (newReplacementId != replacementId)
                    {
                    if (remappedParameterIds.ContainsKey (replacementId))
                        {
                        // never happens because it is a sorted list, but it doesn't hurt to be too careful.
                        string statementName = ContainerHelper.GetStringPropertyValue (containingStatement, "Name");
                        throw ThrowingPolicy.Apply (new ProgrammerException ("The statement named '{0}' has more than one replacement with the Id '{1}'.", statementName, replacementId));
                        }

                    remappedParameterIds.Add (replacementId, newReplacementId);
                    }
                }

            // If we end up mapping parameter ids, need to remap all the related replacement ids such that they will still
            // match what we want.
            if (remappedParameterIds.Count > 0)
                RemapRelatedReplacementIds (remappedParameterIds, codeReplacements.Values);

            // Pass the modified list
            return remappedParameterIds;
            }

        /// <summary>
        /// Add the code replacement and return the id that the replacement value was mapped into.
        /// </summary>
        private void AddCodeReplacement (bool remapParameterIds, ref IECNamedValueContainer replacement, ref int oldReplacementId, out int newReplacementId)
            {
            // For a replacement without an id, the old id is taken as 0. With remapping, the
            // replacement's own ReplacementId is rewritten to the lowest free id.
            if (null != replacement)
                {
                IECPropertyValue value = replacement ["ReplacementId"];
                if (false == value.IsNull)
                    oldReplacementId = value.IntValue;
                else 
                    oldReplacementId = 0;
                newReplacementId = oldReplacementId;

                // Check if parameter exists.  If it does remap it
                if (remapParameterIds)
                    newReplacementId = FindAndSetNextUnusedReplacementId (oldReplacementId, ref replacement);
                }
            else
                {
                // A null replacement, meaning an id used in text with no stored value, still
                // reserves a key. With remapping it gets the lowest free id; otherwise it keeps
                // the caller's id.
                if (remapParameterIds)
                    newReplacementId = FindNextUnusedParameterId ();
                else 
                    newReplacementId = oldReplacementId;
                }

            // Remap here and below to ouput which "key" the replacement was found under.
            if  (false == m_parameters.ContainsKey (newReplacementId))
                m_parameters.Add (newReplacementId, replacement);
            }

        private int FindAndSetNextUnusedReplacementId (int replacementId, ref IECNamedValueContainer replacement)
            {
            int unusedParameterId = FindNextUnusedParameterId ();
            // An id that is already the lowest free one is kept as is. Otherwise the new id is
            // written into the replacement itself, so the replacement and its key agree.
            if (unusedParameterId == replacementId)
                return replacementId;
            replacement ["ReplacementId"].IntValue = unusedParameterId;
            return unusedParameterId;
            }

        /// <summary>
        /// Replacements can refer to one another by id. After a remap, every RelatedReplacementIds
        /// entry that names an old id is rewritten to the new one, so those links survive the
        /// renumbering. Ids not in the map stay unchanged.
        /// </summary>
        private static void RemapRelatedReplacementIds (Dictionary<int, int> remappedParameterIds, IList<IECNamedValueContainer> codeReplacementList)
            {
            if (remappedParameterIds.Count > 0)
                {
                foreach (IECNamedValueContainer replacement in codeReplacementList)
                    {
                    if (null == replacement)
                        continue;

                    // Remove all the references to the original parameters id.
                    IECArrayValue relatedReplacements = replacement.GetPropertyValue ("RelatedReplacementIds") as IECArrayValue;
                    if (null != relatedReplacements)
                        {
                        for (int i = 0; i < relatedReplacements.Count; i++)
                            {
                            IECPropertyValue valueForId = relatedReplacements [i];
                            if (valueForId.IsNull)
                                {
                                // this should never happen.
                                string replacementName = ContainerHelper.GetStringPropertyValue (replacement, "Name");
                                throw ThrowingPolicy.Apply (new ProgrammerException ("The CodeReplacementStatement '{0}' has a null related replacement Id at index {1}", replacementName, i));
                                }

                            int newId;
                            if (remappedParameterIds.TryGetValue (valueForId.IntValue, out newId))
                                valueForId.IntValue = newId;
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Converts a condition or action statement from
        /// an original parameter list to a new remapped parameter list.  This assumes that the remapping is already completed in the <see cref="remappedParameterIds"/> with a call to 
        /// <see cref="RemapRelatedReplacementIds"/>.
        /// 
        /// <para>NOTE:</para>  
        /// You should only make this call after you have keyed the replacements with the correct ordering based on parameter ids.  This means you should call this method when 
        /// constructing the rule programatically to remap ids to prevent collisions rather than when correctly deserializing from xml or the database (already correctly ordered
        /// in these instances).
        /// </summary>
        /// <exception cref="Bentley.Rules.ClassNotCorrectException">The passed in <see cref="conditionOrAction"/> is neither a condition nor an action.</exception>
        internal static void RemapParameters (SnippetStatement conditionOrAction, Dictionary<int, int> remappedParameterIds)
            {
            // An empty map leaves the statement untouched, including the type check. Conditions
            // rewrite CodeSnippet, actions rewrite both LeftCodeSnippet and RightCodeSnippet, and
            // both kinds rewrite Name.
            if (remappedParameterIds.Count > 0)
                {
                // Condition or action replacements
                if (conditionOrAction.IsCondition)
                    {
                    IECPropertyValue codeSnippet = conditionOrAction.Statement ["CodeSnippet"];
                    if (false == codeSnippet.IsNull)
                        codeSnippet.StringValue = RemapReplacements (codeSnippet.StringValue, remappedParameterIds);
                    }
                else if (conditionOrAction.IsAction)
                    {
                    IECPropertyValue leftCodeSnippet = conditionOrAction.Statement ["LeftCodeSnippet"];
                    if (false == leftCodeSnippet.IsNull)
                        leftCodeSnippet.StringValue = RemapReplacements (leftCodeSnippet.StringValue, remappedParameterIds);

                    IECPropertyValue rightCodeSnippet = conditionOrAction.Statement ["RightCodeSnippet"];
                    if (false == rightCodeSnippet.IsNull)
                        rightCodeSnippet.StringValue = RemapReplacements (rightCodeSnippet.StringValue, remappedParameterIds);
                    }
                else
                    throw ThrowingPolicy.Apply (new ClassNotCorrectException ("RuleActionStatement, RuleConditionStatement",
                                                                                conditionOrAction.Statement.ClassDefinition.Name));
                
                // Name parameters in both
                IECPropertyValue nameProperty = conditionOrAction.Statement ["Name"];
                if (false == nameProperty.IsNull)
                    nameProperty.StringValue = RemapReplacements (nameProperty.StringValue, remappedParameterIds);
                }
            }

        /// <summary>
        /// Remap the "unique" replacements in the code snippet to new values in the map given.
        /// </summary>
        private static string RemapReplacements (string codeSnippet, Dictionary<int, int> remappedParameterIds)
            {
            foreach (KeyValuePair<int, int> pair in remappedParameterIds)
                {
                // Each old marker "{_old_}" is first rewritten to a temporary "{--new--}" form
                // that this loop cannot match again. With the map {1→2, 2→3}, "{_1_}" becomes
                // "{--2--}" and is not then turned into 3. A direct "{_new_}" rewrite would chain
                // remaps into one another.
                codeSnippet = Regex.Replace (codeSnippet, "\\{_" + pair.Key + "_\\}", "{--" + pair.Value + "--}");
                }

            // Undo disabled replacements.
            codeSnippet = s_findDisabledReplacements.Replace (codeSnippet, "{_${replacementId}_}");
            return codeSnippet;
            }

        private void InsertConditionInList (int index, SnippetStatement conditionSnippet)
            {
            // A condition that becomes the first one, at index 0 or in an empty list, must not
            // carry an operator. Such a condition is handled like a closing parenthesis and gets
            // None. Any other condition still set to None defaults to And.
            bool operatorNeedsChange = (0 == index || 0 == m_conditions.Count);
            bool isCloseParenthesis = operatorNeedsChange || conditionSnippet.IsCloseParenthesis;

            // Set the combination operators first.
            if (isCloseParenthesis)
                {
                conditionSnippet.Operator = CombinationOperator.None;
                }
            else if (CombinationOperator.None == conditionSnippet.Operator)
                {
                conditionSnippet.Operator = CombinationOperator.And;
                }

            InsertStatementInList (index, conditionSnippet, m_conditions);
            }

        private void InsertStatementInList (int index, SnippetStatement statement, List<SnippetStatement> statementList)
            {
            // Every stored statement is tied to this rule through ContainingRule, whichever list
            // it goes into.
            statement.ContainingRule = this;
            // A negative index or one past the end appends; otherwise the statement is inserted
            // before the current item at that index.
            if (index >= statementList.Count || index < 0)
                {
                statementList.Add (statement);
                return;
                }
            statementList.Insert (index, statement);
            }

        /// <summary>
        /// Get the index for a given element ont he list knowing the element where to start the search.
        /// </summary>
        private static int GetIndexOfElementInList (List<SnippetStatement> elementList, string name, int startingIndex)
            {
            for (int i = startingIndex; i < elementList.Count; ++i)
                {
                SnippetStatement snippet = elementList [i];
                if (name.Equals (ContainerHelper.GetStringPropertyValue (snippet.Statement, @"Name")))
                    {
                    return i;
                    }
                }
            return -1;
            }
        #endregion

        #region Public Code Replacement Comparison Methods

        /// <summary>
        /// Compares this ECRule to another <see cref="rule"/> to check for equality.
        /// </summary>
        /// <returns>True if the rules are the same.</returns>
        public bool IsEqualTo (ECRule rule)
            {
            // Check order of the equals for one that shortcircuits most often with the microsoft method.
            if (rule == null)
                {
                return false;
                }

            if (ReferenceEquals (this, rule))
                {
                return true;
                }

            if (Active != rule.Active)
                return false;
            
            if (Description != rule.Description)
                return false;

            if (Name != rule.Name)
                return false;

            if (Priority != rule.Priority)
                return false;
            
            if (ReadOnly != rule.ReadOnly)
                return false;

            if (Reevaluate != rule.Reevaluate)
                return false;
            
            if (Validated != rule.Validated)
                return false;

            List<SnippetStatement> conditions = GetConditions ();
            List<SnippetStatement> conditionsToCompare = rule.GetConditions ();
            if (conditions.Count != conditionsToCompare.Count)
                return false;

            List<SnippetStatement> thenActions = GetThenActions ();
            List<SnippetStatement> thenActionsToCompare = rule.GetThenActions ();
            if (thenActions.Count != thenActionsToCompare.Count)
                return false;

            List<SnippetStatement> elseActions = GetElseActions ();
            List<SnippetStatement> elseActionsToCompare = rule.GetElseActions ();
            if (elseActions.Count != elseActionsToCompare.Count)
                return false;

            SortedList<int, IECNamedValueContainer> parameters = GetParameters ();
            SortedList<int, IECNamedValueContainer> parametersToCompare = rule.GetParameters ();
            if (parameters.Count != parametersToCompare.Count)
                return false;

            // Now that we know all the counts are the same, we have to check for equality on all the elements inside.
            for (int i = 0; i < conditions.Count; i++)
                {
                if (false == ValueContainersAreEqual (conditions [i].Statement, conditionsToCompare [i].Statement))
                    return false;
                }

            for (int i = 0; i < thenActions.Count; i++)
                {
                if (false == ValueContainersAreEqual (thenActions [i].Statement, thenActionsToCompare [i].Statement))
                    return false;
                }

            for (int i = 0; i < elseActions.Count; i++)
                {
                if (false == ValueContainersAreEqual (elseActions [i].Statement, elseActionsToCompare [i].Statement))
                    return false;
                }

            // The parameters list are keyed by replacement ids, but the lists themselves are sorted by those ids, so no need to check further; if the ids match then they'll also match.
            IECNamedValueContainer parameterToCompare;
            foreach (KeyValuePair<int, IECNamedValueContainer> parameter in parameters)
                {
                if (false == parametersToCompare.TryGetValue (parameter.Key, out parameterToCompare))
                    return false;

                if (false == ValueContainersAreEqual (parameter.Value, parameterToCompare))
                    return false;
                }

            if (Context.Count != rule.Context.Count)
                return false;
            for (int i = 0; i < Context.Count; i++)
                {
                if (Context [i] != rule.Context [i])
                    return false;
                }

            return true;
            }

        private static bool PrimitiveValuesAreEqual (IECPropertyValue propertyValue1, IECPropertyValue propertyValue2)
            {
            if (ECTypeHelper.IsInteger (propertyValue1.Type))
                {
                if (propertyValue1.IntValue != propertyValue2.IntValue)
                    return false;
                }
            else if (ECTypeHelper.IsString (propertyValue1.Type))
                {
                if (propertyValue1.StringValue != propertyValue2.StringValue)
                    return false;
                }
            else
                {
                // Anything that is neither an integer nor a string is read as a bool. Property
                // types other than these three fail the cast.
                bool value1 = (bool) propertyValue1.NativeValue;
                bool value2 = (bool) propertyValue2.NativeValue;
                if (value1 != value2)
                    return false;
                }
            return true;
            }

        /// <summary>
        /// Convert to statements and then check the equality of those statements.
        /// </summary>
        private bool ValueContainersAreEqual (IECNamedValueContainer condition1, IECNamedValueContainer condition2)
            {
            // Iterate over each property in the container.
            foreach (IECProperty property in condition1.ClassDefinition)
                {
                IECPropertyValue propertyValue1 = condition1.GetPropertyValue (property.Name);
                IECPropertyValue propertyValue2 = condition2.GetPropertyValue (property.Name);

                // If one of the properties is null, then we return false since they both need to be null or neither need to be null.
                if (null == propertyValue1 || propertyValue1.IsNull)
                    {
                    if (null == propertyValue2 || propertyValue2.IsNull)
                        continue;
                    return false;
                    }
                if (null == propertyValue2 || propertyValue2.IsNull)
                    return false;

                // If the property is a primitive, then we compare the property value.
                if (ECTypeHelper.IsPrimitive (propertyValue1.Property.Type))
                    {
                    if (false == PrimitiveValuesAreEqual (propertyValue1, propertyValue2))
                        return false;
                    continue;
                    }

                // If it is a primitive array, then we do a this same compare method for all the primitives.
                IECType primitiveType;
                
                if (ECTypeHelper.IsArray(propertyValue1.Property.Type, out primitiveType))
                    {
                    if (ECTypeHelper.IsPrimitive (primitiveType))
                        {
                        IECArrayValue array1 = propertyValue1 as IECArrayValue;
                        IECArrayValue array2 = propertyValue2 as IECArrayValue;
                        if (array1.Count != array2.Count)
                            return false;
                        for (int i = 0; i < array1.Count; ++i)
                            {
                            if (false == PrimitiveValuesAreEqual (array1 [i], array2 [i]))
                                return false;
                            }
                        }
                    else
                        {
                        IECStructArrayValue arrayStructs1 = propertyValue1 as IECStructArrayValue;
                        IECStructArrayValue arrayStructs2 = propertyValue2 as IECStructArrayValue;
                        if (arrayStructs1.Count != arrayStructs2.Count)
                            return false;
                        for (int i = 0; i < arrayStructs1.Count; ++i)
                            {
                            if (false == ValueContainersAreEqual (arrayStructs1 [i] as IECStructValue, arrayStructs2 [i] as IECStructValue))
                                return false;
                            }
                        }
                    }
                else 
                    {
                    // We aren't primitives and we aren't a primitive array, we can only be a struct value or a struct array value.
                    IECStructValue structValue1 = propertyValue1 as IECStructValue;
                    if (null != structValue1)
                        {
                        IECStructValue structValue2 = propertyValue2 as IECStructValue;
                        if (false == ValueContainersAreEqual (structValue1, structValue2))
                            return false;
                        continue;
                        }

                    // Since these are the only possible options, we return false if we got this far.
                    return false;
                    }
                }
            return true;
            }
        #endregion

        #region Parsing of Users Statements And Components
        /// <summary>
        /// Build a text string that shows the conditions and actions that make up the rule.  Used when we need a quick
        /// dump of the rule itself.
        /// </summary>
        internal string BuildDescriptionTextFromComponents ()
            {
            StringBuilder textBuilder = new StringBuilder ();
            textBuilder.AppendLine (LocalizedStrings.IfString);
            int indentLevel = 1;
            string oneIndent = "      ";
            if (m_conditions.Count > 0)
                {
                SnippetStatement firstStatement = m_conditions [0];
                // A leading parenthesis starts at level 0 so that its own increment brings it to
                // level 1.
                if (firstStatement.IsOpenParenthesis)
                    {
                    indentLevel = 0;
                    }
                }           
            foreach (SnippetStatement statement in m_conditions)
                {
                // An opening parenthesis without an operator indents itself. One that carries an
                // operator prints at the current level and indents the lines after it. A closing
                // parenthesis prints first and then dedents.
                if (statement.IsOpenParenthesis && CombinationOperator.None == statement.Operator)
                    indentLevel++;      // If the operator is set then we don't indent.
                for (int iTab = 0; iTab < indentLevel; iTab++)
                    textBuilder.Append (oneIndent);
                textBuilder.AppendFormat ("{0} {1}{2}", RuleComponentLinkHelper.OperatorString (statement.Operator),
                                                         RuleComponentLinkHelper.GetStatementNameString (statement.Statement),
                                                         Environment.NewLine);
                if (statement.IsCloseParenthesis)
                    indentLevel--;       // If this is a closing parenthesis, we first indent and move on.
                else if (statement.IsOpenParenthesis && CombinationOperator.None != statement.Operator)
                    indentLevel++;       // Make sure only the opening parenthesis without the noned operator is the one that causes the indent
                }

            if (m_thenActions.Count > 0)
                {
                textBuilder.AppendLine (LocalizedStrings.ThenString);
                foreach (SnippetStatement statement in m_thenActions)
                    {
                    textBuilder.AppendFormat ("{0}{1}{2}", oneIndent, 
                                                           RuleComponentLinkHelper.GetStatementNameString (statement.Statement), 
                                                           Environment.NewLine);
                    }
                }

            if (m_elseActions.Count > 0)
                {
                textBuilder.AppendLine (LocalizedStrings.ElseString);
                foreach (SnippetStatement statement in m_elseActions)
                    {
                    textBuilder.AppendFormat ("{0}{1}{2}", oneIndent, 
                                                           RuleComponentLinkHelper.GetStatementNameString (statement.Statement), 
                                                           Environment.NewLine);
                    }
                }

            return textBuilder.ToString ();
            }
        #endregion

        #region IXmlSerializableWithContext Members

        /// <summary>
        /// Used by the DynamicXmlSerializer to construct an ECRule object from a serialized xml element.
        /// </summary>
        /// <param name="reader">An XmlReader that has already read in the start element node and the node in question is actually a serialized version of an ECRule 
        /// xml element (i.e. <code>&lt;SingleECRule...&gt;</code> </param>
        /// <param name="parameters">Any extra context that needs to be serialized in along with this object.</param>
        public void ReadXml (XmlReader reader, IExtendedParameters parameters)
            {
            // The sequence depends on the reader sitting on the SingleECRule start element. It
            // steps inside, reads the whole ECInstance fragment as a string, and then steps past
            // the wrapper's end tag. Initializing last means a parse failure leaves the lists as
            // they were.
            reader.ReadStartElement ();         // move past the containing element; Read to the first child node of this element.
            reader.MoveToContent ();            // Move to next ECInstanceXml element.  This, by default aborts out of this method since the Deserialize method below will only read
                                                // until end of the passed in xml fragment.

            // WriteOuterXML writes out the node inside the arbitrary node matching the names elemnet name.
            ECInstanceXmlStringReader ecReader = new ECInstanceXmlStringReader (reader.ReadOuterXml ());

            // Allows us to pass the extended parameters instead of the straight object.
            object schemaContext;
            // The schema context is optional. Without it, the reader's own default is used.
            if (NamedValueAccessor<SchemaContextAccessor, object>.TryGetFrom (parameters, out schemaContext))
                {
                ecReader.SchemaContext = schemaContext;
                }

            object ruleInstance = ecReader.Deserialize ();

            reader.MoveToContent ();            // Move past the ECInstance element to the Rule element.
            reader.ReadEndElement ();           // Move past the closing element of the name we read at the start of this method.
            InitializeFromNamedValueContainer ((IECNamedValueContainer) ruleInstance);
            }

        /// <summary>
        /// Serialize this object using the DynamicXmlSerializer knowning that this is the object that is passed in.
        /// </summary>
        /// <param name="writer">An XmlWriter returned by the DynamicXmlSerializer.</param>
        /// <param name="parameters">Any extra context that needs to be serialized in along with this object.</param>
        public void WriteXml (XmlWriter writer, IExtendedParameters parameters)
            {
            IECInstance ruleInstance = ConstructRuleInstance ();
            
            ECInstanceXmlStringWriter stringWriter = new ECInstanceXmlStringWriter ();
            // The wrapper element name and namespace must match what ReadXml expects to step over.
            writer.WriteStartElement (s_xmlElementInstanceTag, s_xmlNamespace);
            DynamicXmlSerializer.WriteTypeAttribute (writer, this);
            stringWriter.Serialize (writer, ruleInstance);
            writer.WriteEndElement ();
            }

        #endregion
        }
    }
