using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation.PublishDgn.TransformationControls;
using Xunit;

public class MapSchemaSettingsTests
{
    private static XmlDocument NewSettingsDocument ()
    {
        XmlDocument document = new XmlDocument ();
        document.AppendChild (document.CreateElement ("PublishDgnSettings"));
        return document;
    }

    [Fact]
    public void SavedMappingsReadBack_WithEvolvedSchemaClassesAndTheHideFlag ()
    {
        ECSchema source = new ECSchema ("Plant", 1, 0, "p");
        ECSchema evolved = new ECSchema ("Plant", 1, 1, "p");
        ECClass equipment = new ECClass ("Equipment");
        equipment.Add (new ECProperty ("Tag", Bentley.ECObjects.ECObjects.StringType));
        evolved.AddClass (equipment);
        ECClass pump = new ECClass ("Pump", equipment, false);
        pump.DisplayLabel = "Centrifugal Pump"; // a renamed class keeps its label in the saved schema
        pump.Add (new ECProperty ("Flow", Bentley.ECObjects.ECObjects.DoubleType));
        evolved.AddClass (pump);
        MapSchemaSettings mapping = new MapSchemaSettings { SourceSchemaFullName = source.FullName, SourceSchema = source, EvolvedSchema = evolved };

        XmlDocument document = NewSettingsDocument ();
        MapSchemaSettings.SerializeMapSchemaSettings (document, new List<MapSchemaSettings> { mapping }, false);
        XmlDocument reread = NewSettingsDocument ();
        reread.LoadXml (document.OuterXml);

        List<MapSchemaSettings> loaded = new List<MapSchemaSettings> ();
        bool hide = true;
        Assert.True (MapSchemaSettings.LoadMapSchemaSettings (reread, loaded, new List<IECSchema> { source }, ref hide));
        Assert.False (hide);
        MapSchemaSettings back = loaded.Single ();
        Assert.Same (source, back.SourceSchema);
        Assert.Equal ("Plant.01.01", back.EvolvedSchema.FullName);
        IECClass pumpBack = back.EvolvedSchema["Pump"];
        Assert.Equal ("Equipment", pumpBack.BaseClass.Name);
        Assert.Equal ("Centrifugal Pump", pumpBack.DisplayLabel);
        Assert.Equal (new[] { "Tag", "Flow" }, pumpBack.Select (p => p.Name));
    }

    [Fact]
    public void WithoutMappings_OnlyTheHideFlagIsWritten_AndADocumentWithoutTheBlockLoadsNothing ()
    {
        XmlDocument document = NewSettingsDocument ();
        List<MapSchemaSettings> loaded = new List<MapSchemaSettings> ();
        bool hide = false;
        Assert.False (MapSchemaSettings.LoadMapSchemaSettings (document, loaded, null, ref hide));

        MapSchemaSettings.SerializeMapSchemaSettings (document, true);
        Assert.True (MapSchemaSettings.LoadMapSchemaSettings (document, loaded, null, ref hide));
        Assert.True (hide);
        Assert.Empty (loaded);
        Assert.True (MapSchemaSettings.IsStandardSchema (new ECSchema ("Bentley_JSpace_CustomAttributes", 1, 0, "j")));
    }
}
