// Stand-in for the EC object framework: what a provider allows on its repositories: assertions by name, each set
// only when the provider states it.
using System.Collections.Generic;

namespace Bentley.EC.Persistence
{
    public class PersistenceServicePolicy
    {
        public static class PolicyAssertionNames
        {
            public const string Selectable = "Selectable";
            public const string SupportsMultipleSearchClasses = "SupportsMultipleSearchClasses";
            public const string DoNotAllowInsertOrUpdateOperation = "DoNotAllowInsertOrUpdateOperation";
            public const string SchemaImport = "SchemaImport";
            public const string SupportsSupplementedSchemas = "SupportsSupplementedSchemas";
        }

        private readonly Dictionary<string, PolicyAssertion> m_assertions = new Dictionary<string, PolicyAssertion> ();

        public PersistenceServicePolicy (ECPolicyEnforcement enforcement)
        {
            Enforcement = enforcement;
        }

        public ECPolicyEnforcement Enforcement { get; private set; }

        /// <summary>null while the provider has not stated it.</summary>
        public PolicyAssertion Selectable
        {
            get { return Get (PolicyAssertionNames.Selectable); }
            set { m_assertions[PolicyAssertionNames.Selectable] = value; }
        }

        public PolicyAssertion SupportsMultipleSearchClasses
        {
            get { return Get (PolicyAssertionNames.SupportsMultipleSearchClasses); }
            set { m_assertions[PolicyAssertionNames.SupportsMultipleSearchClasses] = value; }
        }

        public PolicyAssertion DoNotAllowInsertOrUpdateOperation
        {
            get { return Get (PolicyAssertionNames.DoNotAllowInsertOrUpdateOperation); }
            set { m_assertions[PolicyAssertionNames.DoNotAllowInsertOrUpdateOperation] = value; }
        }

        /// <summary>Unsupported while the provider has not stated it.</summary>
        public SchemaImportPolicyAssertion SchemaImport
        {
            get { return Get (PolicyAssertionNames.SchemaImport) as SchemaImportPolicyAssertion ?? new SchemaImportPolicyAssertion (false); }
            set { m_assertions[PolicyAssertionNames.SchemaImport] = value; }
        }

        /// <summary>Unsupported while the provider has not stated it.</summary>
        public SupportsSupplementedSchemasPolicyAssertion SupportsSupplementedSchemas
        {
            get { return Get (PolicyAssertionNames.SupportsSupplementedSchemas) as SupportsSupplementedSchemasPolicyAssertion ?? new SupportsSupplementedSchemasPolicyAssertion (false, false, false); }
            set { m_assertions[PolicyAssertionNames.SupportsSupplementedSchemas] = value; }
        }

        /// <summary>Takes over every assertion the other policy states; those it does not state are left as they are.</summary>
        public void AcquireOptInPolicyAssertions (PersistenceServicePolicy other)
        {
            foreach (KeyValuePair<string, PolicyAssertion> assertion in other.m_assertions)
                if (null != assertion.Value)
                    m_assertions[assertion.Key] = assertion.Value;
        }

        private PolicyAssertion Get (string name)
        {
            PolicyAssertion assertion;
            return m_assertions.TryGetValue (name, out assertion) ? assertion : null;
        }
    }
}
