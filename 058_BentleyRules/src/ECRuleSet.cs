using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Workflow.Activities.Rules;
using System.Xml;
using Bentley.Collections;
using Bentley.Common.Serialization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem.Repository;
using Bentley.Exceptions;

namespace Bentley.Rules
{
    /// <summary>
    /// Represents a set of rules.
    /// </summary>
    public class ECRuleSet
    {
        #region private variables
        private string m_name;
        private string m_description;
        private bool m_readOnly;
        private RuleChainingBehavior m_chainingBehavior;
        private OrderedRuleList m_rules;
        private List<string> m_context;
        private string m_instanceId = "";
        private ECQuery m_baseQuery;        
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ECRuleSet" /> class.
        /// </summary>
        /// <param name="ruleSet">The rule.</param>
        public ECRuleSet(IECNamedValueContainer ruleSet)
        {
            // Rejects null before ClassDefinition is read below, which would otherwise throw a
            // less useful exception.
            if (null == ruleSet)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));
            }

            // first we need to check that this ECRuleSet is a valid instance with the correct ECClass
            if (!ECClassHelper.AreEqual(RuleClasses.RuleSet, ruleSet.ClassDefinition))
            {
                // Only containers of the RuleSet class are accepted. Rule or parameter containers
                // passed here by mistake fail early, with the class name actually found.
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleSet", ruleSet.ClassDefinition.Name));
            }

            // check for an instance ID, if present remember it.
            IECInstance ruleSetAsInstance = ruleSet as IECInstance;
            // Struct values and other plain containers carry no InstanceId, so m_instanceId stays
            // "" for them. ConstructRuleSetInstance writes that value back out.
            if (null != ruleSetAsInstance)
            {
                m_instanceId = ruleSetAsInstance.InstanceId;
            }

            // parse the instance for the data
            m_name = ContainerHelper.GetStringPropertyValue(ruleSet, "Name");
            m_description = ContainerHelper.GetStringPropertyValue(ruleSet, "Description");
            m_readOnly = ContainerHelper.GetBooleanPropertyValue(ruleSet, "ReadOnly");
            m_context = ContainerHelper.GetStringArrayValue(ruleSet, "Context");
            // Name is read here, so the "Name" assignment above must stay before this line; the
            // converter receives the set name along with the stored integer.
            m_chainingBehavior = RuleFactory.ConvertToChainingBehavior(Name, ContainerHelper.GetIntPropertyValue(ruleSet, "Chaining"));
            // Always non-null: an empty or missing BaseQuery property gives an empty ECQuery, not
            // null.
            m_baseQuery = GetQueryValue(ruleSet);

            // create the rules from the ECInstances read
            m_rules = new OrderedRuleList();

            // A missing or empty Rules array leaves an empty list rather than null.
            IECStructArrayValue ruleArray = ruleSet["Rules"] as IECStructArrayValue;
            if (null != ruleArray && ruleArray.Count > 0)
            {
                int numRules = ruleArray.Count;
                IECNamedValueContainer ruleAsContainer;
                for (int i = 0; i < numRules; i++)
                {
                    ruleAsContainer = ruleArray[i] as IECNamedValueContainer;
                    // Each rule is added without sorting, then sorted once by RefreshOrder. For n
                    // rules this costs one sort instead of n.
                    m_rules.Add(new ECRule(ruleAsContainer), false);
                }
                m_rules.RefreshOrder();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ECRuleSet" /> class.
        /// </summary>
        /// <param name="name">The name of the rule set.</param>
        /// <param name="description">The description of the rule set.</param>
        /// <param name="chainingBehavior">The chaining behavior of the rule set</param>
        /// <param name="rules">The rules managed by the rule set as ECInstances.</param>
        public ECRuleSet(string name, string description, RuleChainingBehavior chainingBehavior, IList<IECInstance> rules)
        {
            // Null and empty names are both reported as ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("name"));
            }

            m_name = name;
            m_description = description;
            m_chainingBehavior = chainingBehavior;
            m_rules = new OrderedRuleList();
            // A null rules list gives an empty set. Context and BaseQuery stay null here; the
            // Context getter creates its list on demand.
            if (null != rules)
            {
                foreach (IECInstance instance in rules)
                {
                    m_rules.Add(new ECRule(instance), false);
                }
                m_rules.RefreshOrder();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ECRuleSet" /> class.
        /// </summary>
        /// <param name="name">The name of the rule set.</param>
        /// <param name="description">The description of the rule set.</param>
        /// <param name="chainingBehavior">The chaining behavior of the rule set</param>
        /// <param name="rules">The rules managed by the rule set.</param>
        public ECRuleSet(string name, string description, RuleChainingBehavior chainingBehavior, IList<ECRule> rules)
        {
            // This overload does not check the name. A null rules list throws from the
            // OrderedRuleList constructor, and each rule is added with a re-sort.
            m_name = name;
            m_description = description;
            m_chainingBehavior = chainingBehavior;
            m_rules = new OrderedRuleList(rules);
        }
        #endregion

        #region Public Members

        /// <summary>
        /// The instance ID of the ECRuleSet.
        /// </summary>
        /// <remarks>
        /// Will only be set when loaded from an ECInstance with a InstanceId property; <see cref="ECRuleSet(IECNamedValueContainer)"/> for details.
        /// </remarks>
        /// <value>The instance ID of the ECRuleSet</value>
        public string InstanceId
        {
            get { return m_instanceId; }
            set { m_instanceId = value; }
        }

        /// <summary>
        /// Gets or sets the name of the rule set.
        /// </summary>
        /// <value>The name of the rule set.</value>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or sets the description of the rule set.
        /// </summary>
        /// <value>The description of the rule set.</value>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Gets or sets whether the rule set is read-only.
        /// </summary>
        /// <value>Boolean flag indicating whether the rule set is read-only.</value>
        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; }
        }

        /// <summary>
        /// Gets or sets the chaining behavoir of the rule set.
        /// </summary>
        /// <value>The chaining behaviour of the rule set.</value>
        public RuleChainingBehavior ChainingBehavior
        {
            get { return m_chainingBehavior; }
            set { m_chainingBehavior = value; }
        }

        /// <summary>
        /// Gets or sets the base query of the rule set.
        /// </summary>
        /// <value>The base query of the rule set.</value>
        public ECQuery BaseQuery
        {
            get { return m_baseQuery; }
            set { m_baseQuery = value; }
        }

        /// <summary>
        /// Gets the contexts to which this rule set can apply.
        /// </summary>
        /// <value>The list of strings that enclose the object types to which this rule set can apply.</value>
        public IList<string> Context
        {
            get
            {
                // Creates the list on first read, so callers and IsEqualTo never see null.
                if (null == m_context)
                {
                    m_context = new List<string>();
                }

                return m_context;
            }
        }

        /// <summary>
        /// Gets the list of rules contained by the rule set.
        /// </summary>
        /// <value>The list of rules in the rule set.</value>
        public IList<ECRule> Rules
        {
            // Returns the live OrderedRuleList itself, not a copy. Add sorts by priority, while
            // the indexer setter and Insert do not re-sort.
            get
            {
                return m_rules;
            }
        }

        /// <summary>
        /// Gets the rule contained in the set by name
        /// </summary>
        /// <param name="ruleName">The name of the rule to get from the rule set.</param>
        /// <returns>The <see cref="ECRule"/>, or null if it doesn't exist.</returns>
        public ECRule this[string ruleName]
        {
            get
            {
                // Returns the first match in priority order. Null entries are skipped, and names
                // compare by ordinal equality.
                foreach (ECRule rule in this.Rules)
                {
                    if (null != rule)
                    {
                        if (rule.Name == ruleName)
                        {
                            return rule;
                        }
                    }
                }
                return null;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Refreshes rule order for stored rules.
        /// </summary>
        /// <remarks>
        /// Must be called after setting rule priorities for changes to take effect.
        /// </remarks>
        public void OrderRulesByPriority()
        {
            // Changing a rule's Priority does not move it in the list, so order stays stale until
            // this is called.
            m_rules.RefreshOrder();
        }

        /// <summary>
        /// Returns the string representation of the rule set.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (this.ReadOnly)
            {
                return this.Name + LocalizedStrings.ReadOnly;
            }
            return this.Name;
        }

        /// <summary>
        /// Constructs an ECInstance representing the rule set, in the Default Unit System.
        /// </summary>
        /// <returns>The constructed rule set, as an ECInstance.</returns>
        public IECInstance ConstructRuleSetInstance()
        {
            IECInstance ruleSetInstance = RuleClasses.RuleSet.CreateInstance();

            // Writes "" when the set was not loaded from an IECInstance.
            ruleSetInstance.InstanceId = this.m_instanceId;
            ruleSetInstance.SetAsString("Name", this.Name);
            ruleSetInstance.SetAsString("Description", this.Description);
            ruleSetInstance["ReadOnly"].NativeValue = this.ReadOnly;
            ruleSetInstance["Chaining"].IntValue = RuleFactory.ConvertChainingBehaviorToInt(this.ChainingBehavior);

            if (null != this.BaseQuery)
            {
                // A null BaseQuery leaves the property unset. On reload, GetQueryValue then yields
                // an empty query rather than null.
                ruleSetInstance.SetAsString("BaseQuery", ConvertQueryToString(this.BaseQuery));
            }

            IECStructArrayValue rules = ruleSetInstance["Rules"] as IECStructArrayValue;

            for (int arrayIndex = 0; arrayIndex < this.Rules.Count; ++arrayIndex)
            {
                // Indexes struct array slots by position, relying on the array giving an element
                // for each index. Rules are written in their current list order, so stale
                // priorities are saved in stale order.
                ContainerHelper.CopyValuesBetweenContainers(rules[arrayIndex] as IECNamedValueContainer, this.Rules[arrayIndex].ConstructRuleInstance());
            }

            IECArrayValue context = ruleSetInstance["Context"] as IECArrayValue;
            for (int index = 0; index < this.Context.Count; index++)
            {
                // Add() appends a new element and its StringValue is then set, so the context
                // order is kept.
                context.Add().StringValue = this.Context[index];
            }

            return ruleSetInstance;
        }

        /// <summary>
        /// Compares rule sets.
        /// </summary>
        /// <param name="ruleSet">The rule set.</param>
        /// <returns></returns>
        public bool IsEqualTo(ECRuleSet ruleSet)
        {
            if (null == ruleSet)
            {
                return false;
            }

            // An identical reference counts as equal without comparing fields.
            if (object.ReferenceEquals(this, ruleSet))
            {
                return true;
            }

            if (this.ChainingBehavior != ruleSet.ChainingBehavior)
            {
                return false;
            }

            if (this.Description != ruleSet.Description)
            {
                return false;
            }

            if (this.Name != ruleSet.Name)
            {
                return false;
            }

            if (this.ReadOnly != ruleSet.ReadOnly)
            {
                return false;
            }

            if (this.Context.Count != ruleSet.Context.Count)
            {
                return false;
            }

            for (int i = 0; i < this.Context.Count; i++)
            {
                if (this.Context[i] != ruleSet.Context[i])
                {
                    return false;
                }
            }

            if (this.Rules.Count != ruleSet.Rules.Count)
            {
                return false;
            }

            // Rules compare pairwise by position, so two sets with the same rules in a different
            // order are not equal. Refresh both orders before comparing if priorities have
            // changed.
            for (int i = 0; i < this.Rules.Count; i++)
            {
                if (false == this.Rules[i].IsEqualTo(ruleSet.Rules[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether all rule parameters are set.
        /// </summary>
        /// <returns></returns>
        public bool RulesHaveAllParametersSet()
        {
            // Rules always returns m_rules, which every constructor sets, so this branch only
            // guards the null case.
            if (this.Rules == null)
            {
                return true;
            }

            foreach (ECRule rule in this.Rules)
            {
                if (!rule.HasAllParametersSet())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Add an context type to which this rule set can apply.
        /// </summary>
        /// <remarks>
        /// Depending on the rules this feature may not be implemented.
        /// </remarks>
        /// <param name="context">The context</param>
        public void AddContext(string context)
        {
            this.Context.Add(context);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Deserialises BaseQuery from its XML text form using the rule-editing schema context of
        /// the current persistence context.
        /// </summary>
        private static ECQuery GetQueryValue(IECNamedValueContainer ruleSet)
        {
            ECQuery query = new ECQuery();

            string serializedForm = ContainerHelper.GetStringPropertyValue(ruleSet, "BaseQuery");
            if (!String.IsNullOrEmpty(serializedForm))
            {
                StringReader stringReader = new StringReader(serializedForm);
                XmlTextReader xmlReader = new XmlTextReader(stringReader);
                // Clearing the resolver stops the reader from fetching external DTDs or entities
                // named in the stored XML.
                xmlReader.XmlResolver = null;
                IExtendedParameters deserializationContext = NamedValueAccessor<QueryDeserializationSchemaContext, object>.CreateExtendedParametersContaining(ECPersistenceContext.Current.RuleEditing.SchemaContext);
                query.ReadXml(xmlReader, deserializationContext);
            }

            return query;
        }

        private static string ConvertQueryToString(ECQuery query)
        {
            // The invariant culture keeps the text independent of the thread's culture, so a saved
            // query reads back the same way.
            StringWriter stringWriter = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            XmlWriter xmlWriter = new XmlTextWriter(stringWriter);
            query.WriteXml(xmlWriter, null);
            // Flushes the XML writer before reading the string, so buffered output is not lost.
            xmlWriter.Flush();
            stringWriter.Flush();
            return stringWriter.ToString();
        }
        #endregion
    }
}
