using System.Linq;
using Bentley.DGNECPlugin;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECPlugin.Common;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Xunit;

public class PlacementTests : IECSchemaLocater
{
    private static readonly ECSchema s_schema = new ECSchema ("APMElements", 1, 0, "Properties");
    private static readonly ECClass s_slab = new ECClass ("Slab");

    static PlacementTests ()
    {
        s_slab.Schema = s_schema;
        s_schema.AddClass (s_slab);
        ECObjects.AddSchemaLocater (new PlacementTests ());
    }

    public IECSchema LocateSchema (string schemaName, int versionMajor, int versionMinor)
    {
        return schemaName == "APMElements" && versionMajor == 1 && versionMinor == 0 ? s_schema : null;
    }

    private static Element PlaceSlab (ModelReference model)
    {
        Element element = new Element (model, Element.ElementType.LINE);
        IECInstance component = s_slab.CreateInstance ();
        component.ReferenceObject = element;
        model.ECInstances.Add (component);
        return element;
    }

    private static RepositoryConnection Open (DiscoverComponentTypesOptions discover)
    {
        DgnECConnectionOptions options = new DgnECConnectionOptions ();
        options.DiscoverComponentTypes = discover;
        RepositoryIdentifier id = new RepositoryIdentifier (Constants.PluginID, ECRepositoryConnectionHelper.BuildLocation ("", ""), "DGN Model Repository", "DGN Model Repository", "");
        return RepositoryConnectionServiceFactory.GetService ().Open (SessionManager.CreateSession (), id, options.ConnectionInfoObject, null);
    }

    [Fact]
    public void PlacementComponentsOfElementsAreFoundAlsoInReferencesAttachedLater ()
    {
        ModelReference model = ModelReference.Active = new ModelReference ("Placement");
        Element slab = PlaceSlab (model);
        new Element (model, Element.ElementType.TEXT);

        RepositoryConnection connection = Open (DiscoverComponentTypesOptions.All);
        PersistenceService service = PersistenceServiceFactory.GetService ();
        ECQuery query = new ECQuery (s_slab);
        string slabId = DgnECPersistence.CreatePartialInstanceId (connection, model.Handle, (ulong)slab.ElementId) + ":APKLocalKey";
        Assert.Contains (slabId, service.ExecuteQuery (connection, query).Select (i => i.InstanceId));

        ModelReference reference = model.AttachReference ("Ref");
        Element inReference = PlaceSlab (reference);
        string referenceId = DgnECPersistence.CreatePartialInstanceId (connection, reference.Handle, (ulong)inReference.ElementId) + ":APKLocalKey";
        Assert.Contains (referenceId, service.ExecuteQuery (connection, query).Select (i => i.InstanceId));
        RepositoryConnectionServiceFactory.GetService ().Close (connection, null);

        RepositoryConnection without = Open (DiscoverComponentTypesOptions.None);
        Assert.DoesNotContain (Utils.GetDgnRepositoryConnection (without).RegisteredStrategies, s => s.GetType ().Name == "APPersistenceStrategy");
        RepositoryConnectionServiceFactory.GetService ().Close (without, null);
    }
}
