using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Expressions;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Templates.Support;
using Bentley.TaskNavigation;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.Windowing;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace TaskNavigation.Tests
{
    public class TaskToolBoxTests : IDisposable
    {
        private static readonly object s_load = new object ();
        private readonly StringWriter m_output = new StringWriter ();
        private readonly TextWriter m_console = Console.Out;

        public TaskToolBoxTests ()
        {
            lock (s_load)
            {
                if (!HostSession.IsAddInLoaded ("TaskToolBox"))
                {
                    HostSession.DefineConfigurationVariable (TemplateExtensionManager.DataFileConfigVar, "TemplateData.xml");
                    TemplateExtensionManager.ReloadTrees ();
                    // The symbol provider joins the evaluator when the add-in starts: 045 loads first.
                    HostSession.LoadAddIn (typeof (ExpressionEvaluatorApp).Assembly.Location);
                    HostSession.LoadAddIn (typeof (TaskToolBoxApp).Assembly.Location);
                }
            }
            Console.SetOut (m_output);
        }

        public void Dispose ()
        {
            Console.SetOut (m_console);
            HostSession.ProcessKeyin ("tasktoolbox close");
        }

        private static object[] OpenTaskDialogs ()
        {
            return WindowManager.GetForMicroStation ().Windows.Values.Cast<WindowContent> ()
                .Select (w => w.Content).Where (c => "TaskToolBox" == c.GetType ().Name && !c.IsDisposed).ToArray ();
        }

        private static object Member (object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType ();
            object target = owner is Type ? null : owner;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo property = type.GetProperty (name, all);
            return null != property ? property.GetValue (target) : type.GetField (name, all).GetValue (target);
        }

        [Fact]
        public void OpenDocksOneDialogPerRootPathAndCloseRemovesIt ()
        {
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox open \\Drawing"));
            object dialog = Assert.Single (OpenTaskDialogs ());
            // Opening the same root again brings the open dialog forward instead of docking a second one.
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox open \\Drawing"));
            Assert.Same (dialog, Assert.Single (OpenTaskDialogs ()));

            Assert.True (HostSession.ProcessKeyin ("tasktoolbox close \\Drawing"));
            Assert.Empty (OpenTaskDialogs ());
        }

        [Fact]
        public void ViewModeSetsEveryGroupOfTheActiveDialogAndIgnoresUnknownNames ()
        {
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox open"));
            object dialog = Assert.Single (OpenTaskDialogs ());
            GroupPanel[] groups = ((GroupPanelContainer)Member (dialog, "TaskGroupContainer")).GroupPanels.ToArray ();
            Assert.NotEmpty (groups);

            Assert.True (HostSession.ProcessKeyin ("tasktoolbox viewmode list"));
            Assert.All (groups, g => Assert.Equal ("List", Member (g, "TaskLayoutMode").ToString ()));
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox viewmode sideways"));
            Assert.All (groups, g => Assert.Equal ("List", Member (g, "TaskLayoutMode").ToString ()));
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox viewmode ICONS"));
            Assert.All (groups, g => Assert.Equal ("Icon", Member (g, "TaskLayoutMode").ToString ()));
        }

        [Fact]
        public void ClickingAToolItemStartsItsToolAndTheTaskChangeReachesTheHost ()
        {
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox open"));
            object dialog = Assert.Single (OpenTaskDialogs ());
            GroupPanel drawing = ((GroupPanelContainer)Member (dialog, "TaskGroupContainer")).GroupPanels.Single (g => "Drawing" == g.Title);
            ((GroupPanelContainer)Member (dialog, "TaskGroupContainer")).ActivateGroup (drawing);
            Assert.Equal ("\\Drawing", HostSession.ActiveTaskPath);

            Control item = ((IEnumerable)Member (drawing, "TaskItems")).Cast<Control> ().First (i => "Place Mark" == (string)Member (i, "ButtonText"));
            List<string> started = new List<string> ();
            ToolActivatedEventHandler onActivate = (path, type) => started.Add (type + " " + path);
            TemplateExtensionManager.Instance.OnActivateTool += onActivate;
            try
            {
                typeof (Control).GetMethod ("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke (item, new object[] { new MouseEventArgs (MouseButtons.Left, 1, 2, 2, 0) });
            }
            finally
            {
                TemplateExtensionManager.Instance.OnActivateTool -= onActivate;
            }
            Assert.Equal (new[] { "ToolActivationType_StartCommandProcessing \\Drawing\\Place Mark", "ToolActivationType_EndCommandProcessing \\Drawing\\Place Mark" }, started);
        }

        [Fact]
        public void HostProviderOpensTogglesAndClosesTheTaskDialog ()
        {
            ITaskNavigation provider = UMTaskNavigation.Provider;
            Assert.NotNull (provider);
            Assert.Equal (0, provider.IsDialogOpen ());
            provider.OpenDialog ();
            Assert.Equal (1, provider.IsDialogOpen ());
            provider.CloseDialog ();
            Assert.Equal (0, provider.IsDialogOpen ());
            // Toggling a closed dialog opens it.
            provider.ToggleDialog ();
            Assert.Equal (1, provider.IsDialogOpen ());
        }

        [Fact]
        public void StateSavedUnderTaskNavigationIsReadBackByTheNextSession ()
        {
            string folder = Path.Combine (Path.GetTempPath (), "tasknav-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (folder);
            string previous = Directory.GetCurrentDirectory ();
            Directory.SetCurrentDirectory (folder);
            try
            {
                Type stateType = typeof (TaskToolBoxApp).Assembly.GetType ("Bentley.TaskNavigation.TaskNavigationState");
                object state = Activator.CreateInstance (stateType, true);
                stateType.GetMethod ("AddTaskDialogPath").Invoke (state, new object[] { "\\Drawing" });
                stateType.GetMethod ("SetDialogAutoOpenOption").Invoke (state, new object[] { "\\Drawing", true });
                stateType.GetMethod ("AddTaskDialogPath").Invoke (state, new object[] { "\\Survey" });
                stateType.GetMethod ("SetLayoutMode").Invoke (state, new object[] { "Drawing", Enum.Parse (typeof (TaskToolBoxApp).Assembly.GetType ("Bentley.TaskNavigation.TaskLayoutMode"), "Panel") });
                stateType.GetMethod ("Save").Invoke (state, null);
                Assert.True (File.Exists (Path.Combine (folder, "TaskNavigation.xml")));

                object read = Activator.CreateInstance (stateType, true);
                // Only the dialog marked to open again comes back as one to open.
                Assert.Equal (new[] { "\\Drawing" }, ((IEnumerable)stateType.GetMethod ("FindAutoOpenDialogPaths").Invoke (read, null)).Cast<string> ());
                Assert.Equal ("Panel", stateType.GetMethod ("GetLayoutMode").Invoke (read, new object[] { "Drawing" }).ToString ());
                Assert.Null (stateType.GetMethod ("GetLayoutMode").Invoke (read, new object[] { "Survey" }));
            }
            finally
            {
                Directory.SetCurrentDirectory (previous);
                Directory.Delete (folder, true);
            }
        }

        [Fact]
        public void TaskDialogSymbolsTellWhetherADialogIsOpenAndWhichIsActive ()
        {
            Assert.True (HostSession.ProcessKeyin ("expression evaluate TaskDialog.IsTaskDialogOpen(\"Drawing\")"));
            Assert.Contains ("TaskDialog.IsTaskDialogOpen(\"Drawing\") = False", m_output.ToString ());
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox open"));
            m_output.GetStringBuilder ().Clear ();
            Assert.True (HostSession.ProcessKeyin ("expression evaluate TaskDialog.IsTaskDialogOpen(\"Drawing\")"));
            Assert.True (HostSession.ProcessKeyin ("expression evaluate TaskDialog.ActiveTaskGroup"));
            Assert.Contains ("TaskDialog.IsTaskDialogOpen(\"Drawing\") = True", m_output.ToString ());
            Assert.Contains ("TaskDialog.ActiveTaskGroup = Drawing", m_output.ToString ());
        }

        // The main task group takes its column's width (an AutoSize group in a container), right below the history
        // tabs, which are as high as their tabs.
        [Fact]
        public void TheMainTaskGroupIsAsWideAsItsColumnBelowTheHistoryTabs ()
        {
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox open"));
            object dialog = OpenTaskDialogs ().Single ();
            Control main = (Control)Member (dialog, "MainTaskGroup");
            Control column = main.Parent;
            Assert.Equal (column.ClientSize.Width - column.Padding.Horizontal - main.Margin.Horizontal, main.Width);
            Control history = (Control)Member (dialog, "m_historyTabs");
            Assert.Equal (history.PreferredSize.Height, history.Height);
        }

        // A second panel docks beside the first as a tab and shows, the first kept behind it; setactive brings a tab
        // forward as the active task dialog; close reaches both panels alike, so initialize reopens neither.
        [Fact]
        public void ASecondPanelShowsAsATabBesideTheFirstAndSetActiveBringsATabForward ()
        {
            string file = Path.Combine (Path.GetTempPath (), "tasks-" + Guid.NewGuid ().ToString ("N") + ".xml");
            Func<string, string> task = name => "<Node name=\"" + name + "\"><Instances><BaseUIExtender><UIType>ToolContainer</UIType></BaseUIExtender></Instances></Node>";
            File.WriteAllText (file, "<TemplateData><Tree name=\"Tasks\"><File name=\"Tasks.xml\" active=\"true\">" + task ("Drawing") + task ("Survey") + "</File></Tree></TemplateData>");
            HostSession.DefineConfigurationVariable (TemplateExtensionManager.DataFileConfigVar, file);
            TemplateExtensionManager.ReloadTrees ();
            try
            {
                Assert.True (HostSession.ProcessKeyin ("tasktoolbox open \\Survey"));
                Assert.True (HostSession.ProcessKeyin ("tasktoolbox open \\Drawing"));
                Control[] dialogs = OpenTaskDialogs ().Cast<Control> ().OrderBy (d => (string)Member (d, "DialogRootPath")).ToArray ();
                Assert.Equal (new[] { true, false }, dialogs.Select (d => d.Visible));
                Assert.True (HostSession.ProcessKeyin ("tasktoolbox setactive \\Survey"));
                Assert.Equal (new[] { false, true }, dialogs.Select (d => d.Visible));
                Assert.True (HostSession.ProcessKeyin ("expression evaluate TaskDialog.ActiveTaskDialog"));
                Assert.Contains ("TaskDialog.ActiveTaskDialog = Survey", m_output.ToString ());

                Assert.True (HostSession.ProcessKeyin ("tasktoolbox close"));
                Assert.True (HostSession.ProcessKeyin ("tasktoolbox initialize"));
                Assert.DoesNotContain (OpenTaskDialogs (), d => ((string)Member (d, "DialogRootPath")).Length > 1);
            }
            finally
            {
                HostSession.ProcessKeyin ("tasktoolbox close");
                HostSession.DefineConfigurationVariable (TemplateExtensionManager.DataFileConfigVar, "TemplateData.xml");
                TemplateExtensionManager.ReloadTrees ();
                File.Delete (file);
            }
        }
    }
}
