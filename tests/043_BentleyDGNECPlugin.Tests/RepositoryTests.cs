using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Bentley.DGNECPlugin;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Presentation.Image;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.ECPlugin.Common;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>A strategy as a plug-in extension gives it: one "Pipe" instance for each line, under the local key "P".</summary>
public class PipeStrategy : PersistenceStrategy
{
    public static readonly ECSchema Schema = new ECSchema ("Piping", 1, 0, "p");
    public static readonly ECClass Pipe = new ECClass ("Pipe");
    public int Attached, Closed;

    static PipeStrategy ()
    {
        Pipe.Schema = Schema;
        Schema.AddClass (Pipe);
    }

    public PipeStrategy () : base (new IECSchema[] { Schema }) { }

    public override string AppendECInstance (InstanceArgs instanceArgs) { throw new NotSupportedException (); }
    public override void ReplaceECInstance (InstanceArgs instanceArgs) { throw new NotSupportedException (); }
    public override void RemoveECInstance (InstanceArgs instanceArgs) { }
    public override void DgnRepositoryConnectionClosing (DgnRepositoryConnection repositoryConnection) { Closed++; }

    public override unsafe bool TraverseECInstances (ElementArgs elementArgs, TraverseECInstancesDelegate traverse, IECDeserializationFilter filter, LoadModifiers loadModifiers, object instanceList)
    {
        Element element = Element.FromElementId (((IElementRef*)elementArgs.ElementRef)->ElementId);
        if (element.Type != Element.ElementType.LINE || (null != filter && !filter.AcceptableClass (Schema, "Pipe")))
            return false;
        return traverse (new InstanceArgs (elementArgs.DGNConnection, elementArgs.ElementModel, elementArgs.ElementRef, "P", Pipe.CreateInstance (), null), loadModifiers, instanceList);
    }
}

[ECExtension]
public class PipeExtension : DgnECPluginExtension
{
    protected override IEnumerable<PersistenceStrategy> GetPersistenceStrategies (DgnRepositoryConnection repositoryConnection)
    {
        return new[] { new PipeStrategy () };
    }

    protected override IEnumerable<PersistenceStrategy> GetUpdatedPersistenceStrategiesAfterReferenceAttachedEvent (DgnRepositoryConnection repositoryConnection, ReferenceAttachedEventArgs args)
    {
        PipeStrategy strategy = repositoryConnection.RegisteredStrategies.OfType<PipeStrategy> ().Single ();
        strategy.Attached++;
        return new[] { strategy };
    }
}

public class RepositoryTests
{
    private static RepositoryConnection Open (DgnECConnectionOptions options)
    {
        RepositoryIdentifier id = new RepositoryIdentifier (Constants.PluginID, ECRepositoryConnectionHelper.BuildLocation ("", ""), "DGN Model Repository", "DGN Model Repository", "");
        return RepositoryConnectionServiceFactory.GetService ().Open (SessionManager.CreateSession (), id, options.ConnectionInfoObject, null);
    }

    [Fact]
    public void QueryGivesModelInstancesAndStrategiesInstancesOfElementsInScope ()
    {
        ModelReference model = ModelReference.Active = new ModelReference ("Design");
        Element line = new Element (model, Element.ElementType.LINE);
        new Element (model, Element.ElementType.TEXT);
        IECInstance stored = PipeStrategy.Pipe.CreateInstance ();
        stored.InstanceId = "stored";
        model.ECInstances.Add (stored);

        RepositoryConnection connection = Open (new DgnECConnectionOptions ());
        PersistenceService service = PersistenceServiceFactory.GetService ();
        ECQuery query = new ECQuery (PipeStrategy.Pipe);
        string lineId = DgnECPersistence.CreatePartialInstanceId (connection, model.Handle, (ulong)line.ElementId) + ":P";
        Assert.Equal (new[] { "stored", lineId }, service.ExecuteQuery (connection, query, 100, LoadModifiers.None).Select (i => i.InstanceId));

        ModelReference reference = model.AttachReference ("Ref");
        new Element (reference, Element.ElementType.LINE);
        PipeStrategy strategy = Utils.GetDgnRepositoryConnection (connection).RegisteredStrategies.OfType<PipeStrategy> ().Single ();
        Assert.Equal (1, strategy.Attached);
        Assert.Equal (3, service.ExecuteQuery (connection, query).Count);
        Assert.Empty (service.ExecuteQuery (connection, new ECQuery (new ECClass ("Other"))));

        RepositoryConnectionServiceFactory.GetService ().Close (connection, null);
        Assert.Equal (1, strategy.Closed);
        Assert.Null (Utils.GetDgnRepositoryConnection (connection));
        Assert.Throws<ArgumentException> (() => RepositoryConnectionServiceFactory.GetService ().Open (SessionManager.CreateSession (), Constants.PluginID, "::NoSuchModel", null, null));
    }

    [Fact]
    public void QueryCriteriaSelectTheInstancesReturnedAndOthersAreRefused ()
    {
        ECSchema schema = new ECSchema ("Structure", 1, 0, "s");
        ECClass slab = new ECClass ("Slab"), beam = new ECClass ("Beam");
        slab.Add (new ECProperty ("Thickness", Bentley.ECObjects.ECObjects.DoubleType));
        foreach (ECClass ecClass in new[] { slab, beam })
        {
            ecClass.Schema = schema;
            schema.AddClass (ecClass);
        }
        ModelReference model = ModelReference.Active = new ModelReference ("Slabs");
        foreach (double thickness in new[] { 0.25, 0.10 })
        {
            IECInstance instance = slab.CreateInstance ();
            instance.InstanceId = thickness > 0.2 ? "thick" : "thin";
            instance["Thickness"].DoubleValue = thickness;
            model.ECInstances.Add (instance);
        }
        model.ECInstances.Add (beam.CreateInstance ());
        RepositoryConnection connection = Open (new DgnECConnectionOptions ());
        PersistenceService service = PersistenceServiceFactory.GetService ();

        ECQuery query = new ECQuery (slab);
        query.WhereClause.Add (new PropertyExpression (RelationalOperator.GT, slab["Thickness"], 0.2));
        Assert.Equal (new[] { "thick" }, service.ExecuteQuery (connection, query).Select (i => i.InstanceId));
        ECQuery byId = new ECQuery (slab, beam);
        byId.WhereClause.Add (new ECInstanceIdExpression (new[] { "thin" }));
        Assert.Equal (new[] { "thin" }, service.ExecuteQuery (connection, byId).Select (i => i.InstanceId));
        query.WhereClause.Add (LogicalOperator._OR_, new PropertyExpression (RelationalOperator.LT, slab["Thickness"], 0.2));
        Assert.Throws<NotSupportedException> (() => service.ExecuteQuery (connection, query));
        RepositoryConnectionServiceFactory.GetService ().Close (connection, null);
    }

    [Fact]
    public void SchemasAndInstancesTheRepositoryStoresComeBackFromIt ()
    {
        ECSchema schema = new ECSchema ("Survey", 1, 0, "sv");
        ECClass mark = new ECClass ("Mark");
        mark.Add (new ECProperty ("Location", Bentley.ECObjects.ECObjects.StringType));
        mark.Add (new ECProperty ("Height", Bentley.ECObjects.ECObjects.DoubleType));
        mark.Schema = schema;
        schema.AddClass (mark);
        ModelReference.Active = new ModelReference ("Marks");
        RepositoryConnection connection = Open (new DgnECConnectionOptions ());
        PersistenceService service = PersistenceServiceFactory.GetService ();
        service.ImportSchema (connection, Constants.PluginID, schema, null);
        ChangeSet changeSet = new ChangeSet ();
        foreach (double height in new[] { 5.0, 0.5 })
        {
            IECInstance instance = mark.CreateInstance ();
            instance["Location"].StringValue = "POINT (" + height + " 1)";
            instance["Height"].DoubleValue = height;
            changeSet.Add (instance, ChangeSetElementState.New);
        }
        service.CommitChangeSet (connection, changeSet);

        Assert.Contains ("Survey.01.00", service.GetSchemaFullNames (connection));
        ECQuery query = new ECQuery (mark);
        query.WhereClause.Add (new PropertyExpression (RelationalOperator.GT, mark["Height"], 1.0));
        // Paged results are loaded again by id as they are handed out.
        IECInstance found = Assert.Single (service.ExecuteQuery (connection, query, 10, LoadModifiers.None));
        Assert.Equal (5.0, found["Height"].DoubleValue);
        Assert.Equal ("POINT (5 1)", found["Location"].StringValue);

        // A changed instance committed back replaces the one on its element.
        found["Height"].DoubleValue = 0.7;
        changeSet = new ChangeSet ();
        changeSet.Add (found, ChangeSetElementState.Modified);
        service.CommitChangeSet (connection, changeSet);
        Assert.Empty (service.ExecuteQuery (connection, query));
        Assert.Equal (new[] { 0.5, 0.7 }, service.ExecuteQuery (connection, new ECQuery (mark)).Select (i => i["Height"].DoubleValue).OrderBy (h => h));
        Assert.All (ModelReference.Active.Elements, e => Assert.Single (e.XAttributes));
        RepositoryConnectionServiceFactory.GetService ().Close (connection, null);
    }

    [Fact]
    public void InstanceIdsLeadBackToElementsOfTheConnectionOnly ()
    {
        ModelReference model = new ModelReference ("Root");
        Element line = new Element (model, Element.ElementType.LINE);
        Element inReference = new Element (model.AttachReference ("Ref"), Element.ElementType.LINE);

        // As the publisher opens a model: by its model reference, without references.
        DgnECConnectionOptions options = new DgnECConnectionOptions ();
        options.ReferenceModelScope = ReferenceModelScopeOptions.None;
        IExtendedParameters parameters = ExtendedParameters.Create ();
        parameters.Add (DgnECPersistence.ConnectionExtendedParameterKey_DgnModelRefP_as_IntPtr, model.Handle);
        RepositoryConnection connection = RepositoryConnectionServiceFactory.GetService ().Open (SessionManager.CreateSession (), DgnECPersistence.PluginID, DgnECPersistence.ConnectionLocation_DgnModelRefP_as_IntPtr, options.ConnectionInfoObject, parameters);
        Assert.Single (Utils.GetDgnRepositoryConnection (connection).RegisteredStrategies.OfType<PipeStrategy> ());

        IntPtr modelRefP;
        ulong elementId;
        string localKey;
        string id = DgnECPersistence.CreatePartialInstanceId (connection, model.Handle, (ulong)line.ElementId);
        Assert.True (DgnECPersistence.TryGetElementInfo (connection, id + ":P", out modelRefP, out elementId, out localKey));
        Assert.Equal (model.Handle, modelRefP);
        Assert.Equal ((ulong)line.ElementId, elementId);
        Assert.Equal ("P", localKey);

        Assert.False (DgnECPersistence.TryGetElementInfo (connection, DgnECPersistence.CreatePartialInstanceId (connection, inReference.ModelRef, (ulong)inReference.ElementId), out modelRefP, out elementId, out localKey));
        Assert.False (DgnECPersistence.TryGetElementInfo (connection, "stored", out modelRefP, out elementId, out localKey));
        RepositoryConnectionServiceFactory.GetService ().Close (connection, null);
    }

    [Fact]
    public void ClassIconsComeFromTheImageProviderOfTheRepository ()
    {
        ModelReference.Active = new ModelReference ("Icons");
        RepositoryConnection connection = Open (new DgnECConnectionOptions ());
        DGNECImageProvider provider = new DGNECImageProvider ();
        Assert.Equal (connection.RepositoryIdentifier.ECPluginId, provider.GetECPluginIdentifier (connection.Session).Id);
        Size size = new Size (24, 24);
        using (System.Drawing.Icon icon = provider.GetIcon (connection, PipeStrategy.Pipe.Name, size, null, IconType.Smooth, IconStyle.Normal, ColorIndex.None))
            Assert.Equal (size, icon.Size);
        // The image service asks that provider; under Mono the framework's IconConverter refuses icons, so the image is
        // only made on .NET Framework.
        ImageKey key = new ImageKey (ImageKey.CreateECClassImageMoniker (PipeStrategy.Pipe), size);
        ECImage image = ImageServiceFactory.GetService ().GetImage (connection, key, null);
        if (null != image)
            Assert.Equal ("Pipe.ico", image.SuggestedFileName);
        Assert.Null (ImageServiceFactory.GetService ().GetImage (connection, new ImageKey ("ECOtherImage", "Pipe", size), null));
        RepositoryConnectionServiceFactory.GetService ().Close (connection, null);
    }
}
