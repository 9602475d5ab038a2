using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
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

        /// <summary>What the tree does for a user's click or edit: its protected handlers raise the control's events.</summary>
        private static void Raise (TreeView tree, string method, EventArgs args)
        {
            typeof (TreeView).GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke (tree, new object[] { args });
        }

        [Fact]
        public void TransformPanel_FilterOrRenameDialog_HidesAndRenames_IntoAnEvolvedSchemaThatIsSavedAndRead ()
        {
            PublishDialogTests.Load ();
            SettingsManager settings = null;
            bool dialogShown = false;
            Assert.True (PublishDialogTests.AnswerDialog (form =>
            {
                try {
                TransformSettingsControl transform = FindOfType<TransformSettingsControl> (form);
                settings = transform.CurrentSettingsManager;
                ((CheckBox) transform.Controls["chkHideItemTypesWithNoItems"]).Checked = false;
                using (Timer timer = new Timer { Interval = 50 })
                {
                    timer.Tick += delegate
                    {
                        Form dialog = Application.OpenForms.OfType<FilterOrRenameSchemaDialog> ().FirstOrDefault (f => f.Visible);
                        if (null == dialog)
                            return;
                        timer.Stop ();
                        dialogShown = true;
                        try
                        {
                            TreeView tree = FindOfType<CustomTreeView> (dialog);
                            ECNode valve = (ECNode) tree.Nodes["Plant"].Nodes["Valve"];
                            valve.Checked = false;
                            Raise (tree, "OnAfterCheck", new TreeViewEventArgs (valve, TreeViewAction.ByMouse));
                            ECNode pump = (ECNode) tree.Nodes["Plant"].Nodes["Pump"];
                            NodeLabelEditEventArgs edit = new NodeLabelEditEventArgs (pump, "Centrifugal Pump");
                            Raise (tree, "OnAfterLabelEdit", edit);
                            if (!edit.CancelEdit)
                                pump.Text = edit.Label;
                            ((Button) dialog.Controls["btnOK"]).PerformClick ();
                        }
                        catch (Exception e) { Console.WriteLine ("DEBUG2 " + e); }
                        finally { if (dialog.Visible) dialog.DialogResult = DialogResult.Cancel; }
                    };
                    timer.Start ();
                    Console.WriteLine ("DEBUG0 " + ((CheckBox) transform.Controls["chkBoxFilterRename"]).Checked + typeof (TransformSettingsControl).GetField ("m_loadingSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (transform));
                    ((CheckBox) transform.Controls["chkBoxFilterRename"]).Checked = true; // opens the dialog
                    try { TransformUtility.ShowFilterOrRenameSchemaDialog (settings); } catch (Exception e) { Console.WriteLine ("DEBUG3 " + e); }
                    Console.WriteLine ("DEBUG1 " + string.Join (",", Application.OpenForms.Cast<Form> ().Select (f => f.GetType ().Name)));
                }
                } catch (Exception e) { Console.WriteLine ("DEBUG " + e); }
            }));
            Assert.True (dialogShown);
            Assert.True (settings.IsDirty);
            MapSchemaSettings mapping = settings.CurrentTransformSettings.MapSchemaSettingsList.Single ();
            Assert.Equal ("Plant.01.00", mapping.SourceSchemaFullName);
            Assert.Equal ("Plant.02.00", mapping.EvolvedSchema.FullName); // a class removed: major version
            Assert.Null (mapping.EvolvedSchema["Valve"]);

            XmlDocument document = new XmlDocument ();
            document.LoadXml ("<PublishDgnSettings />");
            MapSchemaSettings.SerializeMapSchemaSettings (document, settings.CurrentTransformSettings.MapSchemaSettingsList, false);
            List<MapSchemaSettings> read = new List<MapSchemaSettings> ();
            bool hide = true;
            Assert.True (MapSchemaSettings.LoadMapSchemaSettings (document, read, new List<IECSchema> { PlantStrategy.Schema }, ref hide));
            Assert.Same (PlantStrategy.Schema, read.Single ().SourceSchema);
            Assert.Equal ("Centrifugal Pump", read.Single ().EvolvedSchema["Pump"].DisplayLabel);
            Assert.Null (read.Single ().EvolvedSchema["Valve"]);
        }
    }
}
