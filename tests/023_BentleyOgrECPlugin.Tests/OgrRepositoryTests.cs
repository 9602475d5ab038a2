using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;
using Bentley.OgrCommon;
using Bentley.OgrECPlugin;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Xunit;

public class OgrRepositoryTests : IDisposable
{
    private readonly string m_folder = Path.Combine (Path.GetTempPath (), "ogrtest" + Guid.NewGuid ().ToString ("N"));
    private readonly RepositoryConnectionService m_connections = new RepositoryConnectionService ();
    private readonly PersistenceService m_persistence = new PersistenceService ();

    public OgrRepositoryTests ()
    {
        Directory.CreateDirectory (m_folder);
    }

    public void Dispose ()
    {
        Directory.Delete (m_folder, true);
    }

    /// <summary>A shapefile "towns" of three points, fields NAME, POP, AREA.</summary>
    private string MakeShapefile ()
    {
        string path = Path.Combine (m_folder, "towns.shp");
        GeometryFactory factory = new GeometryFactory ();
        string[] names = { "Alpha", "Beta", "Gamma" };
        List<IFeature> features = new List<IFeature> ();
        for (int i = 0; i < names.Length; i++)
        {
            AttributesTable attributes = new AttributesTable ();
            attributes.Add ("NAME", names[i]);
            attributes.Add ("POP", 100 * (i + 1));
            attributes.Add ("AREA", 1.5 * (i + 1));
            features.Add (new Feature (factory.CreatePoint (new Coordinate (10 + i, 20 + i)), attributes));
        }
        NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures (features, path);
        return path;
    }

    private RepositoryConnection Open (string path)
    {
        return m_connections.Open (null, Constants.PLUGINID, path, null, null);
    }

    private IECClass TownsClass (RepositoryConnection connection)
    {
        return m_persistence.GetSchema (connection, m_persistence.GetLocalSchemaNames (connection)[0])["towns"];
    }

    [Fact]
    public void OpeningAFileRegistersASessionAndClosingUnregistersIt ()
    {
        RepositoryConnection connection = Open (MakeShapefile ());
        Assert.True (OgrRepositoryConnectionProvider.OGRSessionRegistry.IsRegistered (connection));
        Assert.False (OgrRepositoryConnectionProvider.OGRSessionRegistry.IsClosed (connection));
        Assert.Throws<Exception> (() => OgrRepositoryConnectionProvider.OGRSessionRegistry.Register (OgrRepositoryConnectionProvider.OGRSessionRegistry.GetSession (connection)));

        m_connections.Close (connection, null);
        Assert.False (OgrRepositoryConnectionProvider.OGRSessionRegistry.IsRegistered (connection));
        Assert.True (OgrRepositoryConnectionProvider.OGRSessionRegistry.IsClosed (connection));
    }

    [Fact]
    public void TheSchemaHasOneClassPerLayerBuiltOnceAndIsNullForAMissingFile ()
    {
        RepositoryConnection connection = Open (MakeShapefile ());
        string[] names = m_persistence.GetLocalSchemaNames (connection);
        IECSchema schema = m_persistence.GetSchema (connection, names[0]);

        Assert.Equal (new[] { "towns.01.00" }, names);
        Assert.Same (schema, m_persistence.GetSchema (connection, names[0]));
        Assert.Equal (new[] { "NAME", "POP", "AREA", "Geometry" }, schema["towns"].Select (p => p.Name).ToArray ());
        Assert.Null (m_persistence.GetSchema (connection, "other.01.00"));

        RepositoryConnection missing = Open (Path.Combine (m_folder, "none.shp"));
        Assert.Null (m_persistence.GetLocalSchemaNames (missing));
        Assert.Null (m_persistence.GetSchema (missing, "none.01.00"));
    }

    [Fact]
    public void AQueryReadsAllInstancesWithFieldsAndGeometry ()
    {
        RepositoryConnection connection = Open (MakeShapefile ());
        QueryResults results = m_persistence.ExecuteQuery (connection, new ECQuery (TownsClass (connection)));

        Assert.Equal (new[] { "0", "1", "2" }, results.Select (i => i.InstanceId).ToArray ());
        IECInstance beta = results[1];
        Assert.Equal ("Beta", beta["NAME"].StringValue);
        Assert.Equal (200, beta["POP"].IntValue);
        Assert.Equal (3.0, beta["AREA"].DoubleValue);
        Assert.Equal ("POINT (11 21)", beta["Geometry"].NativeValue.ToString ());
    }

    [Fact]
    public void QueriesByIdOrKeyKeepMaxResultsAndRefuseOtherShapes ()
    {
        RepositoryConnection connection = Open (MakeShapefile ());
        IECClass towns = TownsClass (connection);

        ECQuery byId = new ECQuery (towns);
        byId.WhereClause.Add (new ECInstanceIdExpression (RelationalOperator.IN, "2", "0", "9"));
        Assert.Equal (new[] { "Gamma", "Alpha" }, m_persistence.ExecuteQuery (connection, byId).Select (i => i["NAME"].StringValue).ToArray ());

        ECQuery byKey = new ECQuery ();
        byKey.WhereClause.Add (new ECKeyExpression (RelationalOperator.IN, new List<ECKey> { new ECKey ("towns", "towns", "1") }));
        Assert.Equal ("Beta", m_persistence.ExecuteQuery (connection, byKey).Single ()["NAME"].StringValue);

        ECQuery limited = new ECQuery (towns) { MaxResults = 2 };
        Assert.Equal (2, m_persistence.ExecuteQuery (connection, limited).Count);

        ECQuery twoCriteria = new ECQuery (towns);
        twoCriteria.WhereClause.Add (new ECInstanceIdExpression (RelationalOperator.IN, "1"));
        twoCriteria.WhereClause.Add (new ECInstanceIdExpression (RelationalOperator.IN, "2"));
        Assert.Throws<NotSupportedException> (() => m_persistence.ExecuteQuery (connection, twoCriteria));
    }

    [Fact]
    public void ThePolicyStatesOnlyTheReadOnlyAssertionsAndCommitsChangeNothing ()
    {
        RepositoryConnection connection = Open (MakeShapefile ());
        PersistenceServicePolicy policy = m_persistence.GetProviderPolicy (connection, new[] {
            PersistenceServicePolicy.PolicyAssertionNames.Selectable,
            PersistenceServicePolicy.PolicyAssertionNames.SupportsMultipleSearchClasses,
            PersistenceServicePolicy.PolicyAssertionNames.DoNotAllowInsertOrUpdateOperation,
            "Deletable" });
        Assert.True (policy.Selectable.Value && policy.SupportsMultipleSearchClasses.Value && policy.DoNotAllowInsertOrUpdateOperation.Value);
        Assert.Null (m_persistence.GetProviderPolicy (connection, new string[0]).Selectable);

        IECInstance alpha = m_persistence.ExecuteQuery (connection, new ECQuery (TownsClass (connection)))[0];
        alpha["NAME"].StringValue = "Changed";
        ChangeSet changes = new ChangeSet ();
        changes.Add (alpha, ChangeSetElementState.Modified);
        m_persistence.CommitChangeSet (connection, changes, "rename");
        Assert.Equal ("Alpha", m_persistence.ExecuteQuery (connection, new ECQuery (TownsClass (connection)))[0]["NAME"].StringValue);
    }
}
