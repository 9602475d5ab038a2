using System.Collections.Generic;
using System.Linq;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECPlugin.Common;
using Bentley.ECSystem.Repository;
using Xunit;

public class ResultsTests
{
    private static Dictionary<string, IECInstance> Instances (params string[] ids)
    {
        ECClass ecClass = new ECClass ("Pipe");
        Dictionary<string, IECInstance> instances = new Dictionary<string, IECInstance> ();
        foreach (string id in ids)
        {
            IECInstance instance = ecClass.CreateInstance ();
            instance.InstanceId = id;
            instances.Add (id, instance);
        }
        return instances;
    }

    [Fact]
    public void PagedRangesReloadEachInstanceByIdAndSkipThoseNotFound ()
    {
        RepositoryConnection connection = new RepositoryConnection (new RepositoryIdentifier ("Bentley.DGNECPlugin", "_ACTIVE_"));
        Dictionary<string, IECInstance> instances = Instances ("a", "b", "c", "d");
        List<string> reloaded = new List<string> (), related = new List<string> ();
        LoadInstanceDelegate load = delegate (object evaluator, string[] ids, IList<IECInstance> results)
        {
            reloaded.AddRange (ids);
            if (ids[0] != "c")
                results.Add (Instances (ids[0] + "'")[ids[0] + "'"]);
        };
        LoadSelectedRelatedInstancesDelegate loadRelated = (c, inst, select, mods, dict, evaluator, p) => related.Add (inst.InstanceId);

        QueryResultsDataSupplier paged = new QueryResultsDataSupplier (connection, instances, loadRelated, load, "evaluator", LoadModifiers.None, new SelectCriteria (), 2, null);
        Assert.Equal (new[] { "b'", "d'" }, paged.ItemsInRange (1, 3).Select (i => i.InstanceId));
        Assert.Equal (new[] { "b", "c", "d" }, reloaded);
        Assert.Equal (new[] { "b'", "d'" }, related);

        QueryResultsDataSupplier unpaged = new QueryResultsDataSupplier (connection, instances, loadRelated, load, "evaluator", LoadModifiers.None, null, QueryResultsDataSupplier.PageSizeValueToDisablePaging, null);
        Assert.Same (instances["c"], unpaged.ItemsInRange (2, 1).Single ());
        Assert.Equal (4, unpaged.Count);
    }

    [Fact]
    public void PagedSupplierWithoutALoadDelegateYieldsTheStoredInstances ()
    {
        RepositoryConnection connection = new RepositoryConnection (new RepositoryIdentifier ("Bentley.DGNECPlugin", "_ACTIVE_"));
        Dictionary<string, IECInstance> instances = Instances ("a", "b");
        LoadSelectedRelatedInstancesDelegate loadRelated = (c, inst, select, mods, dict, evaluator, p) => { };

        QueryResultsDataSupplier supplier = new QueryResultsDataSupplier (connection, instances, loadRelated, "evaluator", LoadModifiers.None, null, 2, null);
        Assert.Equal (new[] { "a", "b" }, supplier.Items.Select (i => i.InstanceId));
    }

    [Fact]
    public void NextOrderIdIsTheOneClosingTheChainSegment ()
    {
        ECRelationshipClass holds = new ECRelationshipClass ("Holds");
        IECRelationshipInstance a = new ECRelationshipInstance (holds), b = new ECRelationshipInstance (holds), c = new ECRelationshipInstance (holds);
        OrderedRelationshipHelper.SetNextRelationshipInstance (a, b, OrderedRelationshipHelper.OrderEnd.Source);
        OrderedRelationshipHelper.SetNextRelationshipInstance (b, c, OrderedRelationshipHelper.OrderEnd.Source);
        OrderedRelationshipHelper.SetRelationshipOrderId (c, 7, OrderedRelationshipHelper.OrderEnd.Source);

        Assert.Same (b, OrderedRelationshipHelper.GetNextRelationshipInstance (a, OrderedRelationshipHelper.OrderEnd.Source));
        Assert.Null (OrderedRelationshipHelper.GetNextRelationshipInstance (a, OrderedRelationshipHelper.OrderEnd.Target));
        Assert.Equal (7, OrderedRelationshipHelper.GetRelationshipNextOrderId (a, OrderedRelationshipHelper.OrderEnd.Source));

        // Giving b an order id splits the segment: a's next ordered relationship is now b.
        OrderedRelationshipHelper.SetRelationshipOrderId (b, 5, OrderedRelationshipHelper.OrderEnd.Source);
        Assert.Equal (5, OrderedRelationshipHelper.GetRelationshipNextOrderId (a, OrderedRelationshipHelper.OrderEnd.Source));
    }

    [Fact]
    public void UnlinkedNextInstanceStartsItsOwnChain ()
    {
        ECRelationshipClass holds = new ECRelationshipClass ("Holds");
        IECRelationshipInstance a = new ECRelationshipInstance (holds), b = new ECRelationshipInstance (holds), c = new ECRelationshipInstance (holds);
        OrderedRelationshipHelper.SetNextRelationshipInstance (a, b, OrderedRelationshipHelper.OrderEnd.Source);
        OrderedRelationshipHelper.SetNextRelationshipInstance (b, c, OrderedRelationshipHelper.OrderEnd.Source);
        OrderedRelationshipHelper.SetRelationshipOrderId (c, 7, OrderedRelationshipHelper.OrderEnd.Source);

        OrderedRelationshipHelper.RemoveNextRelationshipInstance (a, OrderedRelationshipHelper.OrderEnd.Source);
        Assert.Null (OrderedRelationshipHelper.GetNextRelationshipInstance (a, OrderedRelationshipHelper.OrderEnd.Source));
        Assert.Equal (7, OrderedRelationshipHelper.GetRelationshipNextOrderId (b, OrderedRelationshipHelper.OrderEnd.Source));
    }
}
