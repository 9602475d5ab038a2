using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.UI.Controls.WinForms.TabControl;
using Bentley.Windowing;
using Xunit;

namespace TabBasedModels.Tests
{
    public class TabBasedModelsTests
    {
        private static readonly Assembly s_part = typeof (Bentley.TabBasedModels.Keyins).Assembly;

        static TabBasedModelsTests ()
        {
            HostSession.LoadAddIn (s_part.Location);
        }

        private static T Field<T> (object form, string name)
        {
            return (T)form.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue (form);
        }

        private static void Mouse (Control control, string what, MouseButtons button, System.Drawing.Point at)
        {
            typeof (Control).GetMethod ("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke (control, new object[] { new MouseEventArgs (button, 1, at.X, at.Y, 0) });
        }

        [Fact]
        public void KeyinsManageViewGroupsAndReportFailuresToTheMessageCenter ()
        {
            string start = Path.GetFullPath (Path.Combine (Path.GetDirectoryName (s_part.Location), "../../../start.sh"));
            ProcessStartInfo info = new ProcessStartInfo ("bash", "\"" + start + "\" -n -k \"tabbasedmodels open\" -k \"tabbasedmodels create Plan\""
                + " -k \"tabbasedmodels create Plan\" -k \"tabbasedmodels apply Plan\" -k \"tabbasedmodels apply Section\""
                + " -k \"tabbasedmodels apply\" -k \"tabbasedmodels delete Plan\" -k \"tabbasedmodels apply Plan\" -k \"tabbasedmodels close\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start (info))
            {
                string[] lines = process.StandardOutput.ReadToEnd ().Split ('\n').Where (l => l.StartsWith ("Error:")).ToArray ();
                process.WaitForExit ();
                Assert.Equal (new[] { "Error: Cannot create view group Plan", "Error: View group not found: Section", "Error: Apply failed",
                                      "Error: View group not found: Plan" }, lines);
            }
        }

        [Fact]
        public void DockedDialogShowsTabsThatReorderWhenDragged ()
        {
            HostSession.ProcessKeyin ("tabbasedmodels open");
            foreach (string name in new[] { "Tab1", "Tab2", "Tab3" })
                HostSession.ProcessKeyin ("tabbasedmodels create " + name);
            Form form = (Form)s_part.GetType ("Bentley.TabBasedModels.TabBasedModelsForm").GetMethod ("Get").Invoke (null, null);
            DataGridView grid = Field<DataGridView> (form, "m_viewGroupDataGrid");
            TabCtl tabs = Field<TabCtl> (form, "m_tabCollection");
            Assert.Equal (new[] { "Tab1", "Tab2", "Tab3" }, grid.Rows.Cast<DataGridViewRow> ().Take (3).Select (r => (string)r.Cells[0].Value));

            WindowManager.GetForMicroStation ().DockPanel (form, "View Groups", "View Groups", DockLocation.Top);
            Assert.True (form.Controls.Contains (tabs));
            Assert.False (form.Controls.Contains (grid));
            Assert.Equal (new[] { "Tab1", "Tab2", "Tab3" }, tabs.Tabs.Select (t => t.Text));

            Mouse (tabs, "Down", MouseButtons.Left, tabs.GetTabBounds (tabs.Tabs[2]).Location + new System.Drawing.Size (2, 2));
            Mouse (tabs, "Move", MouseButtons.Left, tabs.GetTabBounds (tabs.Tabs[1]).Location + new System.Drawing.Size (12, 2));
            Mouse (tabs, "Up", MouseButtons.Left, System.Drawing.Point.Empty);
            Assert.Equal (new[] { "Tab1", "Tab3", "Tab2" }, tabs.Tabs.Select (t => t.Text));
            Assert.Equal (new object[] { "Tab1", "Tab3", "Tab2" }, Field<System.Collections.ArrayList> (form, "m_viewGroupList").ToArray ());

            WindowManager.GetForMicroStation ().DockPanel (form, "View Groups", "View Groups", DockLocation.Floating);
            Assert.True (form.Controls.Contains (grid));
            Assert.False (form.Controls.Contains (tabs));
            HostSession.ProcessKeyin ("tabbasedmodels close");
        }

        [Fact]
        public void OpeningTheDialogAgainListsEachViewGroupOnce ()
        {
            HostSession.ProcessKeyin ("tabbasedmodels open");
            HostSession.ProcessKeyin ("tabbasedmodels create North");
            HostSession.ProcessKeyin ("tabbasedmodels create South");
            HostSession.ProcessKeyin ("tabbasedmodels open");
            Form form = (Form)s_part.GetType ("Bentley.TabBasedModels.TabBasedModelsForm").GetMethod ("Get").Invoke (null, null);
            string[] rows = Field<DataGridView> (form, "m_viewGroupDataGrid").Rows.Cast<DataGridViewRow> ().Select (r => (string)r.Cells[0].Value).ToArray ();
            string[] tabs = Field<TabCtl> (form, "m_tabCollection").Tabs.Select (t => t.Text).ToArray ();
            HostSession.ProcessKeyin ("tabbasedmodels close");
            Assert.Equal (new[] { "North", "South" }, rows.Where (n => "North" == n || "South" == n));
            Assert.Equal (new[] { "North", "South" }, tabs.Where (n => "North" == n || "South" == n));
        }

        [Fact]
        public void DialogClosedWithItsFloatingWindowOpensAgainWithItsGroups ()
        {
            HostSession.ProcessKeyin ("tabbasedmodels open");
            HostSession.ProcessKeyin ("tabbasedmodels create East");
            MethodInfo get = s_part.GetType ("Bentley.TabBasedModels.TabBasedModelsForm").GetMethod ("Get");
            WindowManager.GetForMicroStation ().FindWindowContentFromControl ((Form)get.Invoke (null, null)).FloatingHostForm.Close ();
            HostSession.ProcessKeyin ("tabbasedmodels open");
            Form form = (Form)get.Invoke (null, null);
            bool disposed = form.IsDisposed;
            string[] rows = Field<DataGridView> (form, "m_viewGroupDataGrid").Rows.Cast<DataGridViewRow> ().Select (r => (string)r.Cells[0].Value).ToArray ();
            HostSession.ProcessKeyin ("tabbasedmodels delete East");
            HostSession.ProcessKeyin ("tabbasedmodels close");
            Assert.False (disposed);
            Assert.Contains ("East", rows);
        }
    }
}
