using System.Collections.Generic;
using System.Linq;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Repository;
using Bentley.Rules;
using Xunit;

namespace Bentley.Rules.Tests
{
    // A rule library repository for the test: it holds template instances and answers a query with those of the
    // classes searched.
    [ECExtension]
    public class RuleLibraryProvider : PersistenceProvider, IPageableContainerRandomAccessDataSupplier<IECInstance>
    {
        public static readonly List<IECInstance> Stored = new List<IECInstance>();
        private List<IECInstance> m_found = new List<IECInstance>();

        public override QueryResults ExecuteQuery(RepositoryConnection connection, ECQuery query, int pageSize, LoadModifiers loadModifiers, IExtendedParameters extendedParameters)
        {
            m_found = Stored.Where(i => query.SearchClasses.Any(c => c.Class.Name == i.ClassDefinition.Name)).ToList();
            return new QueryResults(connection, this, query);
        }

        public int Count { get { return m_found.Count; } }
        public IEnumerable<IECInstance> Items { get { return m_found; } }
        public IEnumerable<IECInstance> ItemsInRange(int index, int count) { return m_found.Skip(index).Take(count); }
        public void Dispose() { }
    }

    public class RuleLibraryTests
    {
        [Fact]
        public void QueriesReturnTheMatchingTemplates()
        {
            IECInstance rule = RuleJobTests.CreateRuleInstance("{_1_} > 2", "this.Count");
            IECInstance condition = RuleClasses.RuleConditionStatement.CreateInstance();
            IECInstance action = RuleClasses.RuleActionStatement.CreateInstance();
            RuleLibraryProvider.Stored.AddRange(new[] { rule, condition, action });
            RepositoryConnection connection = new RepositoryConnection(new RepositoryIdentifier("RuleLibraryProvider", "library"));

            Assert.Equal(new[] { rule }, RuleQueryHelper.QueryForRules(connection));
            Assert.Equal(new[] { condition }, RuleQueryHelper.QueryForConditions(connection));
            Assert.Equal(new[] { action }, RuleQueryHelper.QueryForActions(connection));
        }
    }
}
