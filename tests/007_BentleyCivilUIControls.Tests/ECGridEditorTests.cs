using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.Civil.UI.Controls;
using Bentley.EC.Controls;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Xunit;

namespace CivilControls.Tests
{
    public class ECGridEditorTests
    {
        class Road
        {
            public string Name;
        }

        /// <summary>The caller's side: roads shown through lightweight instances, the commands recorded.</summary>
        class Roads : IECGridPropertyEditorController
        {
            static readonly LightweightClass s_class = CreateClass ();
            public readonly List<string> Calls = new List<string> ();
            public object[] Pasted;
            public List<object> Deleted;
            public Road NewRoad;

            static LightweightClass CreateClass ()
            {
                LightweightClass roadClass = new LightweightClass ("Road");
                roadClass.Add (new LightweightProperty ("Name", new LightweightStringType ((d, p, i, v) => ((Road)d).Name, (d, p, i, v, value) => ((Road)d).Name = value), null));
                return roadClass;
            }

            public event ObjectSpaceChangedHandler ObjectSpaceChanged;

            public void RaiseObjectSpaceChanged ()
            {
                ObjectSpaceChanged (this, EventArgs.Empty);
            }

            public IECInstance GetPropertiesForECGrid (object ecObject, IList<IECClass> ecClasses, out ECInstanceList ecInstanceList)
            {
                ecClasses.Add (s_class);
                IECInstance instance = s_class.CreateInstance (ecObject);
                instance.InstanceId = ((Road)ecObject).GetHashCode ().ToString ();
                ecInstanceList = new ECInstanceList { instance };
                return instance;
            }

            public object GetObject (LightweightInstance instance) { return instance.InstanceData; }
            public Bentley.ECSystem.Session.ECSession GetECSession () { return new Bentley.ECSystem.Session.ECSession (); }
            public IECInstance OnNewItemSelected ()
            {
                Calls.Add ("New");
                IList<IECClass> classes = new List<IECClass> ();
                ECInstanceList all;
                return GetPropertiesForECGrid (NewRoad, classes, out all);
            }
            public void DeleteItems (List<object> objects) { Deleted = objects; }
            public void OnPaste (object[] copiedObjects) { Pasted = copiedObjects; }
            public void OnInteractiveSelectionClick (string columnName, LightweightInstance instance) { Calls.Add ("Interactive " + columnName + " " + ((Road)instance.InstanceData).Name); }
            public void OnInstantUpdatesClick (bool instantUpdates, IList<ECInstanceList> allInstances, IList<bool> parentInstanceIsDirty) { Calls.Add ("Instant " + instantUpdates + " " + string.Join (",", parentInstanceIsDirty)); }
            public bool OnActiveDeactivateRuleClick () { Calls.Add ("Rules"); return true; }
            public void OnGridItemsReloaded () { }
            public PresentationFilterReturnValue FilterProperty (string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet) { return PresentationFilterReturnValue.UnDefined; }
            public PresentationFilterReturnValue ShouldDisplayProperty (IECPropertyValue propertyValue, ECInstanceListSet instanceListSet) { return PresentationFilterReturnValue.ShowEditable; }
        }

        [Fact]
        public void GridEditorShowsObjectsWritesEditsAndRunsItsToolbar ()
        {
            Road main = new Road { Name = "Main" }, side = new Road { Name = "Side" };
            Roads roads = new Roads { NewRoad = new Road { Name = "Ring" } };
            using (Form form = new Form { Width = 900, Height = 300 })
            {
                ECGridPropertyEditor editor = new ECGridPropertyEditor (roads, ECGridPropertyEditor.ToolButtonFlags.All) { Dock = DockStyle.Fill };
                List<string> events = new List<string> ();
                editor.ShowHideProperties += (s, e) => events.Add ("Properties " + e.Show);
                editor.ActivateDeactivateRule += (s, e) => events.Add ("Rules " + e.Active);
                form.Controls.Add (editor);
                form.Show ();
                editor.AddItem (main);
                editor.AddItem (side);
                editor.AddItem (main);
                ECEditorTests.Pump (() => editor.GetRowCount () == 2);
                Assert.Equal (new object[] { main, side }, editor.GetVisibleObjects ().ToArray ());
                Assert.Equal (0, editor.GetColIndexFromName ("Name"));

                // An edit in the grid is written to the object; the selected row's instance shows in the pane.
                DataGridView grid = ECEditorTests.All<ECGridControl> (editor).Single ().Grid;
                grid.Rows[1].Cells[0].Value = "Side Street";
                Assert.Equal ("Side Street", side.Name);
                Assert.Equal ("Main", ECEditorTests.All<Bentley.Civil.UI.Controls.TypeEditorControl> (editor).Single ().Text);

                ToolStrip toolbar = (ToolStrip)editor.Controls.Find ("toolStripButtons", true).Single ();
                Func<string, ToolStripItem> button = name => toolbar.Items[name];
                Assert.False (button ("toolStripButtonPaste").Enabled);
                grid.ClearSelection ();
                grid.CurrentCell = grid[0, 0];
                grid.Rows[0].Selected = true;
                button ("toolStripButtonCopy").PerformClick ();
                button ("toolStripButtonPaste").PerformClick ();
                Assert.Equal (new object[] { main }, roads.Pasted);
                Assert.False (button ("toolStripButtonPaste").Enabled);

                button ("toolStripButtonInteractiveSelection").PerformClick ();
                button ("toolStripButtonInstantUpdates").PerformClick ();
                button ("toolStripButtonShowHideProperties").PerformClick ();
                button ("toolStripButtonActivateDeactivate").PerformClick ();
                Assert.Equal (new[] { "Interactive Name Main", "Instant False False,False", "Rules" }, roads.Calls);
                Assert.Equal (new[] { "Properties False", "Rules True" }, events);

                button ("toolStripButtonDelete").PerformClick ();
                Assert.Equal (new object[] { main }, roads.Deleted);
                ECEditorTests.Pump (() => editor.GetRowCount () == 1);
                Assert.Equal (new object[] { side }, editor.GetAllObjects ().ToArray ());

                button ("toolStripButtonNew").PerformClick ();
                ECEditorTests.Pump (() => editor.GetRowCount () == 2);
                Assert.Equal (new object[] { side, roads.NewRoad }, editor.GetVisibleObjects ().ToArray ());
                Assert.True (form.Visible);
            }
        }
    }
}
