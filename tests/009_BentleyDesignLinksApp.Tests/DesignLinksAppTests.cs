using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.DesignLinks;
using Bentley.DesignLinksApp;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace DesignLinksApp.Tests
{
    public class DesignLinksAppTests
    {
        private static readonly Assembly s_part = typeof (ProjectExplorerDialog).Assembly;

        static DesignLinksAppTests ()
        {
            HostSession.LoadAddIn (s_part.Location);
        }

        private static ILinkManager Manager
        {
            get { return Bentley.DesignLinks.DesignLinks.GetManager (); }
        }

        /// <summary>
        /// Runs the keyins as typed, each followed by the work its windows posted (as the host's message loop runs it
        /// between keyins), and gives back what the message center printed.
        /// </summary>
        private static string[] Keyin (params string[] keyins)
        {
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            try
            {
                foreach (string keyin in keyins)
                {
                    Assert.True (HostSession.ProcessKeyin (keyin), keyin);
                    Application.DoEvents ();
                }
            }
            finally
            {
                Console.SetOut (saved);
            }
            return output.ToString ().Split (new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select (l => l.TrimEnd ('\r'))
                .Where (l => l.StartsWith ("Info:") || l.StartsWith ("Error:")).ToArray ();
        }

        /// <summary>The panel open on the active file's link sets, with a new link set of the name made active.</summary>
        private static ILinkTree ActiveLinkSet (string name)
        {
            Keyin ("DIALOG PROJECT OPEN", "PROJECT TREESOURCE ACTIVE", "PROJECT TREE CREATE " + name);
            ILinkTreeSpec spec = Manager.ListProjectTrees (Session.Instance.GetMasterFileName ()).Cast<ILinkTreeSpec> ().Single (s => s.GetTreeName () == name);
            Keyin ("PROJECT TREE ACTIVATE \"" + spec.GetFilePath () + "\" \"" + name + "\"");
            Assert.Equal (0, spec.CompareTo (Manager.GetActiveProject ()));
            return Manager.ReadLinkTree (spec, false);
        }

        /// <summary>The active link set as the panel holds it.</summary>
        private static ILinkTree ProjectTree ()
        {
            Type app = s_part.GetType ("Bentley.DesignLinksApp.DesignLinksApp");
            return (ILinkTree)app.GetProperty ("ProjectTree").GetValue (app.GetMethod ("Get").Invoke (null, null));
        }

        private static string[] TreeNames ()
        {
            return Manager.ListProjectTrees (Session.Instance.GetMasterFileName ()).Cast<ILinkTreeSpec> ().Select (s => s.GetTreeName ()).ToArray ();
        }

        private static bool IsCommandAllowed (string keyin)
        {
            Type context = s_part.GetType ("Bentley.DesignLinksApp.CommandAllowedContext");
            return (bool)context.GetMethod ("IsCommandAllowed").Invoke (Activator.CreateInstance (context, new object[] { null }), new object[] { keyin });
        }

        [Fact]
        public void DocumentCommandsRunOnTheSourcesFileButNotTheActiveOne ()
        {
            string active = Path.GetTempFileName ();
            string other = Path.GetTempFileName ();
            Keyin ("rd=" + active, "DIALOG PROJECT OPEN", "PROJECT TREESOURCE ACTIVE");
            try
            {
                Assert.False (IsCommandAllowed ("PROJECT DOCUMENT CHECKOUT"));

                Keyin ("PROJECT TREESOURCE SELECT \"" + other + "\"");
                Assert.True (IsCommandAllowed ("PROJECT DOCUMENT CHECKOUT") && IsCommandAllowed ("PROJECT DOCUMENT CHECKIN"));
                Assert.False (IsCommandAllowed ("PROJECT DOCUMENT UPDATESERVER") || IsCommandAllowed ("PROJECT DOCUMENT REFRESHLOCAL"));
                Assert.Empty (Keyin ("PROJECT DOCUMENT CHECKOUT", "PROJECT DOCUMENT CHECKIN"));

                File.SetAttributes (other, FileAttributes.ReadOnly);
                Assert.False (IsCommandAllowed ("PROJECT DOCUMENT CHECKOUT") || IsCommandAllowed ("PROJECT DOCUMENT CHECKIN"));
            }
            finally
            {
                Keyin ("PROJECT TREESOURCE ACTIVE");
            }
        }

        /// <summary>Runs the keyin; when the property form shows, sets the values in its pane and closes it with result.</summary>
        private static void AnswerPropertyForm (string keyin, DialogResult result, params string[] nameValues)
        {
            bool shown = false;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.OfType<Bentley.Properties.GenericPropertyForm> ().FirstOrDefault (f => f.Visible);
                    if (null == form)
                        return;
                    timer.Stop ();
                    shown = true;
                    PropertyGrid grid = Descendants (form).OfType<PropertyGrid> ().Single ();
                    PropertyDescriptorCollection rows = TypeDescriptor.GetProperties (grid.SelectedObject);
                    for (int i = 0; i < nameValues.Length; i += 2)
                        rows[nameValues[i]].SetValue (grid.SelectedObject, nameValues[i + 1]);
                    form.DialogResult = result;
                };
                timer.Start ();
                Assert.Empty (Keyin (keyin));
            }
            Assert.True (shown, "no property form");
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants (Control control)
        {
            return control.Controls.Cast<Control> ().SelectMany (c => new[] { c }.Concat (Descendants (c)));
        }

        [Fact]
        public void PropertiesFormEditsTheSelectedLinkAndCancelPutsItBack ()
        {
            ActiveLinkSet ("Properties");
            Keyin ("PROJECT CREATE LINK URL http://example.com/old");
            Func<IURLLink> link = () => (IURLLink)((ILinkTreeLeaf)Manager.ReadLinkTree (Manager.GetActiveProject (), false).GetRoot ().GetChild (0)).GetLink ();

            AnswerPropertyForm ("PROJECT PROPERTIES", DialogResult.OK, "Address", "http://example.com/new");
            Assert.Equal ("http://example.com/new", link ().GetAddress ());

            Keyin ("PROJECT SELECTION ADD \\http://example.com/old");
            AnswerPropertyForm ("PROJECT PROPERTIES", DialogResult.Cancel, "Address", "http://example.com/dropped");
            Assert.Equal ("http://example.com/new", link ().GetAddress ());
            Assert.Equal ("http://example.com/new", ((IURLLink)((ILinkTreeLeaf)ProjectTree ().GetRoot ().GetChild (0)).GetLink ()).GetAddress ());
        }

        [Fact]
        public void CancelInAFileLinksPropertiesKeepsItsFile ()
        {
            ActiveLinkSet ("Kept");
            string file = Path.GetTempFileName ();
            Keyin ("PROJECT CREATE LINK FILE \"" + file + "\"", "PROJECT SELECTION CLEAR", "PROJECT SELECTION ADD \\" + Path.GetFileName (file));

            AnswerPropertyForm ("PROJECT PROPERTIES", DialogResult.Cancel);
            Assert.Equal (file, ((IFileDescriptor)((ILinkTreeLeaf)ProjectTree ().GetRoot ().GetChild (0)).GetLink ()).GetPath ());
            Assert.Equal (new[] { "Info: 1 links validated, 0 invalid" }, Keyin ("PROJECT SELECTION CLEAR", "PROJECT VALIDATE"));
        }

        [Fact]
        public void ViewAndDrawingTitleLinksAreMadeAndValidated ()
        {
            ActiveLinkSet ("Regions");
            string file = Path.GetTempFileName ();
            Assert.Empty (Keyin ("PROJECT CREATE LINK DGNVIEW " + file + " Default 1", "PROJECT CREATE LINK DRAWINGTITLE " + file + " Default T1"));

            ILinkTreeBranch root = ProjectTree ().GetRoot ();
            IRegionLink[] links = Enumerable.Range (0, root.GetChildCount ()).Select (i => (IRegionLink)((ILinkTreeLeaf)root.GetChild (i)).GetLink ()).ToArray ();
            Assert.Equal (new[] { RegionType.View, RegionType.DRAWING }, links.Select (l => l.GetTargetType ()).OrderBy (t => t).ToArray ());
            Assert.Equal (new[] { "Info: 2 links validated, 0 invalid" }, Keyin ("PROJECT SELECTION CLEAR", "PROJECT VALIDATE"));
        }

        [Fact]
        public void FollowOpensTheSelectedLinksFile ()
        {
            ActiveLinkSet ("Follow");
            string file = Path.GetTempFileName ();
            Assert.Empty (Keyin ("PROJECT CREATE LINK FILE \"" + file + "\"", "PROJECT SELECTION CLEAR", "PROJECT SELECTION ADD \\" + Path.GetFileName (file), "PROJECT FOLLOW"));
            Assert.Equal (file, Session.Instance.GetActiveFileName ());
        }

        [Fact]
        public void ExplorerPanelOpensClosesAndToggles ()
        {
            Keyin ("DIALOG PROJECT OPEN");
            Assert.True (ProjectExplorerDialog.Get ().IsDisplayed ());

            Keyin ("DIALOG PROJECT CLOSE");
            Assert.Null (ProjectExplorerDialog.Get ());

            Keyin ("DIALOG PROJECT TOGGLE");
            Assert.True (ProjectExplorerDialog.Get ().IsDisplayed ());
            Keyin ("DIALOG PROJECT TOGGLE");
            Assert.Null (ProjectExplorerDialog.Get ());
        }

        [Fact]
        public void CreatedLinksGoUnderTheSelectedFolder ()
        {
            ActiveLinkSet ("Drawings");
            string file = Path.GetTempFileName ();
            Assert.Empty (Keyin ("PROJECT CREATE LINKFOLDER Sheets", "PROJECT SELECTION ADD \\Sheets",
                                 "PROJECT CREATE LINK URL http://example.com/plans", "PROJECT CREATE LINK FILE \"" + file + "\""));

            ILinkTreeBranch sheets = (ILinkTreeBranch)Manager.ReadLinkTree (Manager.GetActiveProject (), false).FindNode ("\\Sheets", false);
            ILink[] links = Enumerable.Range (0, sheets.GetChildCount ()).Select (i => ((ILinkTreeLeaf)sheets.GetChild (i)).GetLink ()).ToArray ();
            Assert.Equal ("http://example.com/plans", links.OfType<IURLLink> ().Single ().GetAddress ());
            Assert.Equal (file, links.OfType<IFileDescriptor> ().Single ().GetPath ());
        }

        [Fact]
        public void LinksFromPickedFilesAreMadeWithThePanelClosed ()
        {
            ActiveLinkSet ("Picked");
            Keyin ("DIALOG PROJECT CLOSE");
            string file = Path.GetTempFileName ();
            MSDocumentManager.AnswerFileName = file;
            Assert.Empty (Keyin ("PROJECT CREATE LINK FROMFILE"));
            Assert.Equal (file, ((IFileDescriptor)((ILinkTreeLeaf)ProjectTree ().GetRoot ().GetChild (0)).GetLink ()).GetPath ());
        }

        [Fact]
        public void LinkSetsAreCreatedRenamedAndDeletedByName ()
        {
            ActiveLinkSet ("Survey");
            Assert.Equal (new[] { "Error: ERROR_LinkSetExists" }, Keyin ("PROJECT TREE CREATE Survey"));

            Keyin ("PROJECT TREE RENAME Survey Survey2019");
            Assert.Contains ("Survey2019", TreeNames ());
            Assert.DoesNotContain ("Survey", TreeNames ());
            Assert.Equal ("Survey2019", Manager.GetActiveProject ().GetTreeName ());

            Keyin ("PROJECT TREE DELETE Survey2019");
            Assert.DoesNotContain ("Survey2019", TreeNames ());
            Assert.Equal (new[] { "Error: ERROR_LinkSetNotFound" }, Keyin ("PROJECT TREE DELETE Survey2019"));
        }

        [Fact]
        public void ValidateMarksLinksWhoseTargetIsGone ()
        {
            ActiveLinkSet ("Checked");
            string there = Path.GetTempFileName ();
            string gone = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".dgn");
            Keyin ("PROJECT CREATE LINK FILE \"" + there + "\" \"" + gone + "\"");

            Assert.Equal (new[] { "Info: 2 links validated, 1 invalid" }, Keyin ("PROJECT SELECTION CLEAR", "PROJECT VALIDATE"));
            ILinkTreeBranch root = ProjectTree ().GetRoot ();
            ILinkTreeLeaf[] leaves = Enumerable.Range (0, root.GetChildCount ()).Select (i => (ILinkTreeLeaf)root.GetChild (i)).ToArray ();
            Assert.Equal ("The link target cannot be found",
                          Manager.GetLeafPropertyString (leaves.Single (l => ((IFileDescriptor)l.GetLink ()).GetPath () == gone), LeafPropertyID.ERRORMESSAGE));
            Assert.Null (Manager.GetLeafPropertyString (leaves.Single (l => ((IFileDescriptor)l.GetLink ()).GetPath () == there), LeafPropertyID.ERRORMESSAGE));
        }

        [Fact]
        public void SelectLinksSelectsTheElementsCarryingLinksByValidity ()
        {
            Element linked = new Element (ModelReference.Active, Element.ElementType.LINE);
            Element plain = new Element (ModelReference.Active, Element.ElementType.LINE);
            SelectionSet.Clear ();
            Assert.Equal (new[] { "Error: No element is selected" }, Keyin ("LINKS CREATE ELEMENT URL http://example.com"));

            SelectionSet.Add (linked);
            Keyin ("LINKS CREATE ELEMENT URL http://example.com");
            SelectionSet.Clear ();

            Keyin ("LINKS SELECT INVALID");
            Assert.Empty (SelectionSet.Elements);
            Keyin ("LINKS SELECT VALID");
            Assert.Contains (linked, SelectionSet.Elements);
            Assert.DoesNotContain (plain, SelectionSet.Elements);
        }

        [Fact]
        public void LinkCommandsNeedAnActiveLinkSetThatMayBeChanged ()
        {
            Keyin ("rd=" + Path.GetTempFileName (), "DIALOG PROJECT OPEN", "PROJECT TREESOURCE ACTIVE");
            Assert.Equal (new[] { "Error: ERROR_LinkSetNotActive" }, Keyin ("PROJECT CREATE LINK FILE /tmp"));

            ILinkTree library = ActiveLinkSet ("Library");
            Keyin ("PROJECT TREESOURCE LIBRARY");
            Keyin ("PROJECT CREATE LINKFOLDER Refused");
            Assert.Null (Manager.ReadLinkTree (library.GetTreeSpec (), false).FindNode ("\\Refused", false));
            Keyin ("PROJECT TREESOURCE ACTIVE");
        }

        [Fact]
        public void ManageDialogListsTheSourcesLinkSetsAndToggles ()
        {
            Type dialogType = s_part.GetType ("Bentley.DesignLinksApp.ManageLinkSetsDialog");
            Func<object> dialog = () => dialogType.GetMethod ("Get").Invoke (null, null);
            Keyin ("DIALOG PROJECT OPEN", "PROJECT TREESOURCE ACTIVE", "DIALOG PROJECT MANAGE OPEN", "PROJECT TREE CREATE Roads");
            System.Collections.ArrayList listed = (System.Collections.ArrayList)dialogType.GetMethod ("GetTrees").Invoke (dialog (), null);
            Assert.Contains ("Roads", listed.Cast<ILinkTreeSpec> ().Select (s => s.GetTreeName ()));

            Keyin ("DIALOG PROJECT MANAGE TOGGLE");
            Assert.Null (dialog ());
            Keyin ("DIALOG PROJECT MANAGE TOGGLE");
            Assert.NotNull (dialog ());
            Keyin ("DIALOG PROJECT MANAGE CLOSE");
            Assert.Null (dialog ());
        }

        [Fact]
        public void SelectingAnotherFileListsThatFilesLinkSets ()
        {
            Type dialogType = s_part.GetType ("Bentley.DesignLinksApp.ManageLinkSetsDialog");
            string first = Path.GetTempFileName ();
            string second = Path.GetTempFileName ();
            Keyin ("DIALOG PROJECT OPEN", "PROJECT TREESOURCE ACTIVE", "DIALOG PROJECT MANAGE OPEN", "PROJECT TREESOURCE SELECT \"" + first + "\"", "PROJECT TREE CREATE Bridges");
            try
            {
                Keyin ("PROJECT TREESOURCE SELECT \"" + second + "\"");
                Assert.Null (dialogType.GetMethod ("GetTrees").Invoke (dialogType.GetMethod ("Get").Invoke (null, null), null));
            }
            finally
            {
                Keyin ("DIALOG PROJECT MANAGE CLOSE", "PROJECT TREESOURCE ACTIVE");
            }
        }

        [Fact]
        public void SelectedPanelLinksGoOnTheSelectedElements ()
        {
            ActiveLinkSet ("ForElements");
            string file = Path.GetTempFileName ();
            Keyin ("PROJECT CREATE LINK FILE \"" + file + "\"", "PROJECT SELECTION CLEAR", "PROJECT SELECTION ADD \\" + Path.GetFileName (file));
            Element element = new Element (ModelReference.Active, Element.ElementType.LINE);
            SelectionSet.Clear ();
            SelectionSet.Add (element);

            Keyin ("LINKS ADD ELEMENT BYSELECTEDNODES", "LINKS ADD ELEMENT BYSELECTEDNODES");
            ILinkTreeBranch root = Manager.GetElementLinkTree (element.ElementId, false).GetRoot ();
            Assert.Equal (1, root.GetChildCount ());
            Assert.Equal (file, ((IFileDescriptor)((ILinkTreeLeaf)root.GetChild (0)).GetLink ()).GetPath ());
        }

        [Fact]
        public void LibrarySourceOffersTheLinkSetsOfTheLibraryFiles ()
        {
            string libraryFile = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".dgnlib");
            HostSession.DefineConfigurationVariable ("MS_DESIGNLINKS_LIBRARY", libraryFile);
            Bentley.DesignLinks.Adapter.LinkTree standards = new Bentley.DesignLinks.Adapter.LinkTree (LinkTreeKey.Project, "Standards", libraryFile);
            ILinkTreeBranch folder = Manager.CreateLinkSet (Bentley.DesignLinks.DesignLinks.LINKSET_TYPEKEY_Folder);
            standards.SetRoot (standards.CreateBranch (folder.GetLinkSet (), folder.GetHandler (), null));
            Manager.WriteLinkTree (standards);
            try
            {
                Keyin ("DIALOG PROJECT OPEN", "PROJECT TREESOURCE LIBRARY", "PROJECT TREE ACTIVATE Standards");
                Assert.Equal (libraryFile, Manager.GetActiveProject ().GetFilePath ());
                Assert.Equal (new[] { "Error: ERROR_LinkSetNotFound" }, Keyin ("PROJECT TREE ACTIVATE Drawings"));
            }
            finally
            {
                Keyin ("PROJECT TREESOURCE ACTIVE");
            }
        }

        [Fact]
        public void ALinksContextMenuOffersItsActionsAndDeleteRemovesIt ()
        {
            ActiveLinkSet ("Menu");
            string file = Path.GetTempFileName ();
            Keyin ("PROJECT CREATE LINK FILE \"" + file + "\"");
            object projectDialog = typeof (ProjectExplorerDialog).GetProperty ("ProjectLinkDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (ProjectExplorerDialog.Get ());
            Bentley.DesignExplorer.AbstractTreeProvider provider = (Bentley.DesignExplorer.AbstractTreeProvider)projectDialog.GetType ().GetProperty ("LinkTreeProvider").GetValue (projectDialog);
            Bentley.DesignExplorer.NavigatorNode node = provider.NavigatorTree.GetSelectedNavigatorNodes ().Single ();

            System.Collections.Generic.List<Bentley.DesignExplorer.Action> actions = new System.Collections.Generic.List<Bentley.DesignExplorer.Action> ();
            provider.ActionGeneratorManager.GetActionList (node, actions);
            Assert.True (actions.Single (a => a.Name == "FollowLink").IsEnabled);
            Bentley.DesignExplorer.Action delete = actions.Single (a => a.Name == "Delete");
            Assert.True (delete.IsEnabled);

            delete.Execute (new System.Collections.Generic.List<Bentley.DesignExplorer.NavigatorNode> { node });
            Assert.Equal (0, Manager.ReadLinkTree (Manager.GetActiveProject (), false).GetRoot ().GetChildCount ());
        }

        [Fact]
        public void OrganizerHandsTheSelectedFileLinksToThePrintOrganizersSet ()
        {
            // As the host's config lists them: the expression evaluator (the set's definition names), then the organizer
            // and the default printer configuration beside it.
            HostSession.DefineConfigurationVariable ("MS_PLTCFG_DEFAULT", Path.Combine (Path.GetDirectoryName (s_part.Location), "printorganizer.pltcfg"));
            HostSession.LoadAddIn (Path.Combine (Path.GetDirectoryName (s_part.Location), "Bentley.Expressions.dll"));
            Assembly organizer = HostSession.LoadAddIn (Path.Combine (Path.GetDirectoryName (s_part.Location), "PrintOrganizer.dll")).GetType ().Assembly;
            ActiveLinkSet ("Plots");
            string[] files = { Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".dgn"), Path.Combine (Path.GetTempPath (), Guid.NewGuid () + " sheet.dgn") };
            Array.ForEach (files, f => File.WriteAllText (f, ""));
            Keyin ("PROJECT CREATE LINK FILE \"" + files[0] + "\" \"" + files[1] + "\"", "PROJECT SELECTION CLEAR",
                   "PROJECT SELECTION ADD \\" + Path.GetFileName (files[0]), "PROJECT SELECTION ADD \\" + Path.GetFileName (files[1]));
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.Visible && f.GetType ().Name == "CreatePrintDefsDialog");
                    if (null != form)
                        form.DialogResult = DialogResult.OK;
                };
                timer.Start ();
                Assert.Empty (Keyin ("PROJECT ORGANIZER"));
            }

            Type manager = organizer.GetType ("PrintOrganizer.DocumentManager");
            Bentley.MicroStation.Print.IPrintSet set = (Bentley.MicroStation.Print.IPrintSet)manager.GetMethod ("GetDocument").Invoke (manager.GetMethod ("GetInstance").Invoke (null, null), null);
            Assert.Equal (files, set.GetPrintDefinitionList (null, true).Select (d => d.SourceFspec.Ufs).Distinct ().OrderBy (f => Array.IndexOf (files, f)));
            Keyin ("PRINTORGANIZER EXIT");
        }
    }
}
