using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.DGNECPlugin;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Extensibility;
using Bentley.MicroStation.PublishDgn;
using Bentley.MicroStation.PublishDgn.TransformationControls;
using global::PublishDgn.Interfaces.Transformation;
using Xunit;

namespace PublishDgn.Tests
{
    /// <summary>The workflow helper the configuration names in these tests; transformations run nowhere here.</summary>
    public class TestWorkflowHelper : IWorkFlowHelperInterface
    {
        public string ExecuteXaml (string xamlPath, Bentley.EC.Persistence.IExtendedParameters extendedData)
        {
            return null;
        }

        public void SaveTransformsAsXAML (List<ParametersForMapSchemaTransformation> MapSchemaTransformationList, ParametersForMergerSchemasTransformation mergeSchemasTransformationInstance, string[] inputIModels, string[] outputIModels, string xamlFilePath)
        {
        }
    }

    /// <summary>A strategy of the active file's repository handling the "Plant" schema: Pump and Valve.</summary>
    public class PlantStrategy : PersistenceStrategy
    {
        public static readonly ECSchema Schema = new ECSchema ("Plant", 1, 0, "p");

        static PlantStrategy ()
        {
            ECClass pump = new ECClass ("Pump");
            pump.Add (new ECProperty ("Flow", Bentley.ECObjects.ECObjects.DoubleType));
            Schema.AddClass (pump);
            ECClass valve = new ECClass ("Valve");
            valve.Add (new ECProperty ("Size", Bentley.ECObjects.ECObjects.DoubleType));
            Schema.AddClass (valve);
        }

        public PlantStrategy () : base (new IECSchema[] { Schema }) { }

        public override string AppendECInstance (InstanceArgs instanceArgs) { throw new NotSupportedException (); }
        public override void ReplaceECInstance (InstanceArgs instanceArgs) { throw new NotSupportedException (); }
        public override void RemoveECInstance (InstanceArgs instanceArgs) { }
        public override bool TraverseECInstances (ElementArgs elementArgs, TraverseECInstancesDelegate traverse, Bentley.ECObjects.XML.IECDeserializationFilter filter, Bentley.EC.Persistence.LoadModifiers loadModifiers, object instanceList) { return false; }
    }

    [ECExtension]
    public class PlantExtension : DgnECPluginExtension
    {
        protected override IEnumerable<PersistenceStrategy> GetPersistenceStrategies (DgnRepositoryConnection repositoryConnection)
        {
            return new[] { new PlantStrategy () };
        }
    }

    public class FilterOrRenameTests
    {
        private static T FindOfType<T> (Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? FindOfType<T> (child);
                if (null != found)
                    return found;
            }
            return null;
        }

        [Fact]
        public void TransformPanel_OpensTheFilterOrRenameDialog_OverTheActiveFilesSchemas ()
        {
            PublishDialogTests.Load ();
            SettingsManager settings = null;
            string shownTree = null;
            Assert.True (PublishDialogTests.AnswerDialog (form =>
            {
                TransformSettingsControl transform = FindOfType<TransformSettingsControl> (form);
                settings = transform.CurrentSettingsManager;
                ((CheckBox) transform.Controls["chkHideItemTypesWithNoItems"]).Checked = false;
                using (Timer timer = new Timer { Interval = 50 })
                {
                    timer.Tick += delegate
                    {
                        Form dialog = Application.OpenForms.OfType<FilterOrRenameSchemaDialog> ().FirstOrDefault (f => f.Visible);
                        if (null == dialog || null != shownTree)
                            return;
                        TreeView tree = FindOfType<CustomTreeView> (dialog);
                        shownTree = string.Join (";", tree.Nodes.Cast<TreeNode> ().Select (s => s.Name + ":" + string.Join (",", s.Nodes.Cast<TreeNode> ().Select (c => c.Name))));
                        dialog.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start ();
                    ((CheckBox) transform.Controls["chkBoxFilterRename"]).Checked = true; // opens the dialog
                }
            }));
            Assert.Equal ("Plant:Pump,Valve", shownTree);
            Assert.True (settings.CurrentTransformSettings.IsFilterRenameEnabled);
            Assert.Empty (settings.CurrentTransformSettings.MapSchemaSettingsList); // cancelled: no mapping
        }
    }
}
