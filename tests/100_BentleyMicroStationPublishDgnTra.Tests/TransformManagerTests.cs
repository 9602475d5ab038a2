using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;
using Bentley.MicroStation.PublishDgn.TransformationControls;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Closes each message box shown while it lives (OK) and counts them.</summary>
internal sealed class MessageBoxAnswer : IDisposable
{
    private readonly Timer m_timer = new Timer { Interval = 50 };
    public int Shown;

    public MessageBoxAnswer ()
    {
        m_timer.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.GetType ().Name == "MessageBoxForm" && f.Visible);
            if (null == box)
                return;
            Shown++;
            box.Controls.OfType<Button> ().First ().PerformClick ();
        };
        m_timer.Start ();
    }

    public void Dispose ()
    {
        m_timer.Dispose ();
    }
}

public class TransformManagerTests
{
    private static ECClass AddClass (ECSchema schema, string name, ECClass baseClass, params string[] properties)
    {
        ECClass ecClass = new ECClass (name, baseClass);
        foreach (string property in properties)
            ecClass.Add (new ECProperty (property, Bentley.ECObjects.ECObjects.StringType));
        schema.AddClass (ecClass);
        return ecClass;
    }

    /// <summary>Common (Asset: Tag, Cost) referenced by Plant (Pump : Asset with Flow; Valve: Size), Plant's supplemental
    /// schema, and Site (Yard: Area) on its own.</summary>
    private static List<IECSchema> Schemas ()
    {
        ECSchema common = new ECSchema ("Common", 1, 0, "c");
        ECClass asset = AddClass (common, "Asset", null, "Tag", "Cost");
        ECSchema plant = new ECSchema ("Plant", 1, 0, "p");
        plant.AddReferencedSchema (common);
        AddClass (plant, "Pump", asset, "Flow");
        AddClass (plant, "Valve", null, "Size");
        ECSchema supplemental = new ECSchema ("Plant_Supplemental_Extra", 1, 0, "s");
        ECClass metaDataClass = new ECClass ("SupplementalSchemaMetaData");
        metaDataClass.Add (new ECProperty ("PrimarySchemaName", Bentley.ECObjects.ECObjects.StringType));
        IECInstance metaData = metaDataClass.CreateInstance ();
        metaData["PrimarySchemaName"].StringValue = "Plant";
        supplemental.SetCustomAttribute (metaData);
        ECSchema site = new ECSchema ("Site", 1, 0, "s");
        AddClass (site, "Yard", null, "Area");
        return new List<IECSchema> { common, plant, supplemental, site };
    }

    private static TransformManager Load (TreeView tree, List<IECSchema> schemas)
    {
        TransformManager manager = new TransformManager (null, schemas, new List<MapSchemaSettings> (), ".", false, new ImageList ());
        manager.LoadSchema (tree);
        return manager;
    }

    private static ECNode Node (TreeView tree, params string[] path)
    {
        TreeNodeCollection nodes = tree.Nodes;
        TreeNode node = null;
        foreach (string name in path)
        {
            node = nodes[name];
            nodes = node.Nodes;
        }
        return (ECNode)node;
    }

    [Fact]
    public void HidingABaseClass_HidesItsDerivedClasses_AndTheEvolvedSchemasGetMajorOrMinorBumps ()
    {
        List<IECSchema> schemas = Schemas ();
        List<MapSchemaSettings> mappings = new List<MapSchemaSettings> ();
        using (TreeView tree = new TreeView { CheckBoxes = true })
        using (MessageBoxAnswer answer = new MessageBoxAnswer ())
        {
            TransformManager manager = Load (tree, schemas);
            Assert.Equal (new[] { "Common", "Plant", "Site" }, tree.Nodes.Cast<TreeNode> ().Select (n => n.Name));
            Assert.Equal (NodeType.DerivedPropertyNode, Node (tree, "Plant", "Pump", "Tag").Type);
            Assert.Equal ("Pump", Node (tree, "Common", "Asset", "DerivedClasses", "Pump").Name);

            ECNode asset = Node (tree, "Common", "Asset");
            asset.Checked = false;
            manager.ApplyNodeChanges (asset, null, ActionType.Filter);
            manager.ApplyNodeChangesForDerivedClassesNodes (asset, null, tree, ActionType.Filter);
            Assert.Equal (1, answer.Shown); // the user is told Pump goes too
            Assert.False (Node (tree, "Plant", "Pump").Checked);
            Assert.True (Node (tree, "Plant", "Pump").IsFiltered);
            Assert.False (Node (tree, "Plant", "Pump", "Flow").Checked);
            Assert.False (Node (tree, "Plant", "Pump", "Cost").Checked);
            Assert.False (Node (tree, "Common").Checked);
            Assert.True (Node (tree, "Plant").Checked);

            ECNode yard = Node (tree, "Site", "Yard");
            yard.Text = "Storage Yard";
            manager.ApplyNodeChanges (yard, yard.Text, ActionType.Rename);
            Assert.True (manager.IsDirty);

            manager.GenerateTransformedSchemas (tree);
            manager.PopulateMapSchemaSettingsList (tree, mappings);
            Assert.Equal (1, answer.Shown); // versions changed: no "no map settings" message
        }

        Assert.Equal (new[] { "Common.01.00>Common.02.00", "Plant.01.00>Plant.02.00", "Site.01.00>Site.01.01" },
            mappings.Select (m => m.SourceSchemaFullName + ">" + m.EvolvedSchema.FullName));
        MapSchemaSettings plant = mappings[1];
        Assert.Null (plant.EvolvedSchema["Pump"]);
        Assert.NotNull (plant.SourceSchema["Pump"]);
        Assert.Null (mappings[0].EvolvedSchema["Asset"]);
        Assert.Equal ("Storage Yard", mappings[2].EvolvedSchema["Yard"].DisplayLabel);
        Assert.Equal ("Yard", mappings[2].SourceSchema["Yard"].DisplayLabel);
        IECSchema supplemental = plant.EvolvedSupplementalSchemas.Single ();
        Assert.Equal ("Plant_Supplemental_Extra.02.00", supplemental.FullName);
        SupplementalSchemaMetaData metaData;
        Assert.True (SupplementalSchemaMetaData.TryGetFromSchema (supplemental, out metaData));
        Assert.Equal (2, metaData.PrimarySchemaMajorVersion);
        Assert.Equal ("Plant_Supplemental_Extra.01.00", plant.SourceSupplementalSchemas.Single ().FullName);
    }

    [Fact]
    public void Edits_UndoRedoAndRevert_AndAReferencedSchemaIsKnownAsSuch ()
    {
        List<IECSchema> schemas = Schemas ();
        using (TreeView tree = new TreeView { CheckBoxes = true })
        {
            TransformManager manager = Load (tree, schemas);
            ECNode valve = Node (tree, "Plant", "Valve");
            valve.TrackNodeChanges ();
            valve.Text = "Gate Valve";
            manager.ApplyNodeChanges (valve, valve.Text, ActionType.Rename);
            Assert.True (manager.IsModified (valve));
            Assert.True (valve.ExecuteUndo ());
            Assert.Equal ("Valve", valve.Text);
            Assert.False (valve.ExecuteUndo ());
            Assert.True (valve.ExecuteRedo ());
            Assert.Equal ("Gate Valve", valve.Text);
            manager.RevertNodeChanges (valve, ActionType.Revert);
            Assert.Equal ("Valve", valve.Text);
            Assert.False (manager.IsModified (valve));

            ECNode size = Node (tree, "Plant", "Valve", "Size");
            size.Checked = false;
            manager.ApplyNodeChanges (size, null, ActionType.Filter);
            Assert.False (valve.Checked); // its only property hidden: the class goes too
            Assert.True (valve.IsFiltered);
            manager.RevertNodeChanges (valve, ActionType.Revert); // brings back the class and what it holds
            Assert.True (valve.Checked);
            Assert.True (size.Checked);
            Assert.False (size.IsFiltered);
            Assert.False (manager.IsInherited (size));
            Assert.True (manager.IsInherited (Node (tree, "Plant", "Pump", "Tag")));

            List<IECSchema> shown = tree.Nodes.Cast<TreeNode> ().Select (n => (IECSchema)n.Tag).ToList ();
            Assert.True (manager.IsSchemaBeingReferenced (shown[0], shown));
            Assert.False (manager.IsSchemaBeingReferenced (shown[2], shown));
            Assert.Contains (shown[1], manager.GetReferencingSchemas (shown[0]));
        }
    }

    [Fact]
    public void RevertingTheOnlyHiddenPropertyOfARenamedClass_BringsBackTheClassWithItsNewLabel ()
    {
        List<IECSchema> schemas = Schemas ();
        List<MapSchemaSettings> mappings = new List<MapSchemaSettings> ();
        using (TreeView tree = new TreeView { CheckBoxes = true })
        using (MessageBoxAnswer answer = new MessageBoxAnswer ())
        {
            TransformManager manager = Load (tree, schemas);
            ECNode valve = Node (tree, "Plant", "Valve");
            valve.Text = "Gate Valve";
            manager.ApplyNodeChanges (valve, valve.Text, ActionType.Rename);
            ECNode size = Node (tree, "Plant", "Valve", "Size");
            size.Checked = false;
            manager.ApplyNodeChanges (size, null, ActionType.Filter);
            Assert.False (valve.Checked);

            manager.RevertNodeChanges (size, ActionType.Revert);
            Assert.True (size.Checked);
            Assert.True (valve.Checked);
            Assert.False (valve.IsFiltered);
            Assert.Equal ("Gate Valve", valve.Text);

            manager.GenerateTransformedSchemas (tree);
            manager.PopulateMapSchemaSettingsList (tree, mappings);
        }
        IECClass evolvedValve = mappings.Single (m => m.SourceSchema.Name == "Plant").EvolvedSchema["Valve"];
        Assert.NotNull (evolvedValve);
        Assert.Equal ("Gate Valve", evolvedValve.DisplayLabel);
        Assert.NotNull (evolvedValve["Size"]);
    }

    [Fact]
    public void TwoVersionsOfASchema_DisableTheManager_AndMappingsWithoutChangesAreStillListedWithAMessage ()
    {
        List<IECSchema> schemas = Schemas ();
        using (TreeView tree = new TreeView { CheckBoxes = true })
        using (MessageBoxAnswer answer = new MessageBoxAnswer ())
        {
            TransformManager duplicate = Load (tree, new List<IECSchema> { schemas[3], new ECSchema ("Site", 2, 0, "s") });
            Assert.Equal (1, answer.Shown);
            Assert.Empty (tree.Nodes);

            TransformManager manager = Load (tree, schemas);
            manager.GenerateTransformedSchemas (tree);
            List<MapSchemaSettings> mappings = new List<MapSchemaSettings> ();
            manager.PopulateMapSchemaSettingsList (tree, mappings);
            Assert.Equal (2, answer.Shown);
            Assert.Equal (new[] { "Common.01.00", "Plant.01.00", "Site.01.00" }, mappings.Select (m => m.EvolvedSchema.FullName));
            Assert.NotSame (mappings[0].SourceSchema, mappings[0].EvolvedSchema);
        }
    }
}
