using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Templates.Support;
using Bentley.TaskNavigation.TaskCombo;
using Bentley.UI.Controls.WinForms;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace TaskCombo.Tests
{
    public class TaskComboTests
    {
        private static readonly object s_load = new object ();

        public TaskComboTests ()
        {
            lock (s_load)
            {
                if (!HostSession.IsAddInLoaded ("TaskCombo"))
                {
                    HostSession.DefineConfigurationVariable (TemplateExtensionManager.DataFileConfigVar, "TemplateData.xml");
                    TemplateExtensionManager.ReloadTrees ();
                    HostSession.LoadAddIn (typeof (TaskComboApp).Assembly.Location);
                }
            }
        }

        private static T Field<T> (object owner, string name)
        {
            return (T)owner.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (owner);
        }

        [Fact]
        public void OpenFillsTheBarFromTheTaskTreeAndRunStartsTheTool ()
        {
            Assert.True (HostSession.ProcessKeyin ("taskcombo open"));
            TaskComboDialog bar = TaskComboDialog.Dialog;
            Assert.NotNull (bar);
            Assert.Equal ("Drawing", Field<TaskComboControl> (bar, "TaskSelectorCombo").SelectedNode.Text);
            // The task's tools: tool containers and task references are not tools; the criteria of each tool hold.
            Assert.Equal (new[] { "Place Mark", "Coordinate Settings" }, Field<TaskComboControl> (bar, "ToolBoxComboBox").Nodes.Cast<TreeNode> ().Select (n => n.Text));

            List<string> started = new List<string> ();
            ToolActivatedEventHandler onActivate = (path, type) => started.Add (type + " " + path);
            TemplateExtensionManager.Instance.OnActivateTool += onActivate;
            try
            {
                Control run = Field<Control> (bar, "RunToolButton");
                typeof (Control).GetMethod ("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (run, new object[] { EventArgs.Empty });
            }
            finally
            {
                TemplateExtensionManager.Instance.OnActivateTool -= onActivate;
            }
            Assert.Contains ("ToolActivationType_StartCommandProcessing \\Drawing\\Place Mark", started);

            Assert.True (HostSession.ProcessKeyin ("taskcombo close"));
            Assert.Null (TaskComboDialog.Dialog);
        }

        [Fact]
        public void FindNodeByPathWalksExactTextsLevelByLevel ()
        {
            using (TaskComboControl combo = new TaskComboControl ())
            {
                combo.PathDelimiter = "\\";
                TreeNode task = combo.Nodes.Add ("Drawing");
                TreeNode tool = task.Nodes.Add ("Place Mark");
                Assert.Same (tool, combo.FindNodeByPath ("Drawing\\Place Mark"));
                Assert.Same (task, combo.FindNodeByPath ("Drawing"));
                Assert.Null (combo.FindNodeByPath ("drawing\\Place Mark"));
                Assert.Null (combo.FindNodeByPath ("Place Mark"));
            }
        }
    }
}
