using System.Collections.Generic;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECPlugin.Common;
using Xunit;

public class ChangeTests
{
    private static IECInstance Instance (IECClass ecClass, string id)
    {
        IECInstance instance = ecClass.CreateInstance ();
        instance.InstanceId = id;
        return instance;
    }

    [Fact]
    public void UndoChangesAreCheckedAgainstTheExpectedChangeSet ()
    {
        ECClass ecClass = new ECClass ("Pipe");
        IECInstance a = Instance (ecClass, "A"), b = Instance (ecClass, "B");
        List<ChangeInfo> infos = new List<ChangeInfo> { new ECInstanceChangeInfo (TransactionType.Reverse, ChangeSetElementState.Modified, a) };
        ECRepositoryReverseChangeEventArgs args = new ECRepositoryReverseChangeEventArgs (null, infos);

        ChangeSet expected = new ChangeSet ();
        expected.Add (a, ChangeSetElementState.Modified);
        string[] failures;
        Assert.True (args.CheckAgainstChangeSet (expected, out failures));
        Assert.Empty (failures);

        expected.Add (b, ChangeSetElementState.Deleted);
        Assert.False (args.CheckAgainstChangeSet (expected, out failures));
        Assert.Single (failures);
        Assert.Contains ("did not occur", failures[0]);
    }

    [Fact]
    public void RelationshipCardinalityIsReadFromUpperLimits ()
    {
        ECRelationshipClass relationship = new ECRelationshipClass ("Holds");
        relationship.Source.Cardinality = new RelationshipCardinality (0, 1);
        relationship.Target.Cardinality = new RelationshipCardinality (0, int.MaxValue);
        Assert.True (RelationshipHelper.IsOneToMany (relationship));
        Assert.False (RelationshipHelper.IsOneToOne (relationship));
        Assert.False (RelationshipHelper.IsManyToOne (relationship));
    }
}
