using Bentley.DGNECPlugin;
using Bentley.ECPlugin.Common;
using Bentley.ECSystem.Repository;
using Xunit;

public class ConnectionTests
{
    [Fact]
    public void OptionsRoundTripThroughConnectionInfoByEnumName ()
    {
        DgnECConnectionOptions options = new DgnECConnectionOptions ();
        options.ReferenceModelScope = ReferenceModelScopeOptions.DirectOnly;
        options.AllowEditing = false;
        options.ChangeNotifications = true;
        ConnectionInfo info = options.ConnectionInfoObject;
        Assert.Equal ("DirectOnly", info.GetField ("ReferencedModels").Value);
        Assert.Equal ("No", info.GetField ("AllowEditing").Value);

        DgnECConnectionOptions read = new DgnECConnectionOptions (info);
        Assert.Equal (ReferenceModelScopeOptions.DirectOnly, read.ReferenceModelScope);
        Assert.False (read.AllowEditing);
        Assert.True (read.ChangeNotifications);
        Assert.True (read.IsConnectionInfoHasSameValues (info));
    }

    [Fact]
    public void OnlyExactYesTurnsAnOptionOn ()
    {
        ConnectionInfo info = new ConnectionInfo ();
        info.Fields = new[] { new ConnectionFieldInfo { ID = "AllowEditing", Value = "yes" }, new ConnectionFieldInfo { ID = "ChangeNotifications", Value = "Yes" } };
        DgnECConnectionOptions options = new DgnECConnectionOptions (info);
        Assert.False (options.AllowEditing);
        Assert.True (options.ChangeNotifications);
    }

    [Fact]
    public void ConnectionFormatListsFiveFieldsWithLocalizedLabels ()
    {
        ConnectionFormatInfo format = DgnECConnectionOptions.GetConnectionFormat ();
        Assert.Equal (5, format.Fields.Length);
        Assert.Equal (new[] { "No", "Yes" }, format.Fields[1].DisplayValues);
        Assert.Contains ("*.dgn", format.FileFilter);
        Assert.DoesNotContain ("XX-<", format.Fields[0].DisplayName);
    }

    [Fact]
    public void LocationsJoinAndSplitOnTheFirstSeparator ()
    {
        Assert.Equal ("_ACTIVE_", ECRepositoryConnectionHelper.BuildLocation (null, ""));
        string file, model;
        ECRepositoryConnectionHelper.ParseLocation (ECRepositoryConnectionHelper.BuildLocation ("C:\\a.dgn", "x::y"), out file, out model);
        Assert.Equal ("C:\\a.dgn", file);
        Assert.Equal ("x::y", model);
        ECRepositoryConnectionHelper.ParseLocation ("Default", out file, out model);
        Assert.Equal ("", file);
        Assert.Equal ("Default", model);
    }
}
