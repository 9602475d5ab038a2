using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

        /// <summary>Runs the keyins as typed and gives back what the message center printed.</summary>
        private static string[] Keyin (params string[] keyins)
        {
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            try
            {
                foreach (string keyin in keyins)
                    Assert.True (HostSession.ProcessKeyin (keyin), keyin);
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

        private static string NavPaths ()
        {
            object pd = typeof (ProjectExplorerDialog).GetProperty ("ProjectLinkDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (ProjectExplorerDialog.Get ());
            Bentley.UI.Controls.WinForms.NavigatorTree nav = (Bentley.UI.Controls.WinForms.NavigatorTree)pd.GetType ().GetProperty ("NavTree").GetValue (pd);
            object prov = pd.GetType ().GetProperty ("LinkTreeProvider").GetValue (pd);
            ILinkTree provTree = (ILinkTree)prov.GetType ().GetProperty ("LinkTree").GetValue (prov);
            object hdr = nav.Root.DomainAdapter;
            ILinkTree hdrTree = (ILinkTree)hdr.GetType ().GetProperty ("LinkTree").GetValue (hdr);
            return (null == provTree ? "null" : provTree.GetRoot ().GetChildCount ().ToString ()) + "|" + (hdrTree == provTree) + "|" + hdr.GetType ().Name + "|" + nav.Root.Children.Count + "|" + ((Bentley.DesignExplorer.IChildHandler)hdr).GetChildren (nav.Root, Bentley.DesignExplorer.ChildrenType.All).Count + "|" + nav.Root.AreChildrenFilled + "|" + nav.Root.ProxyChildHints + "|" + (nav.Root.ProxyDomainAdapter ?? "none") + "|" + string.Join (",", nav.Root.Children.Select (c => c.PathName));
        }

        private static string[] TreeNames ()
        {
            return Manager.ListProjectTrees (Session.Instance.GetMasterFileName ()).Cast<ILinkTreeSpec> ().Select (s => s.GetTreeName ()).ToArray ();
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
            Assert.Empty (Keyin ("PROJECT CREATE LINKFOLDER Sheets", "PROJECT SELECTION ADD \\Drawings\\Sheets",
                                 "PROJECT CREATE LINK URL http://example.com/plans", "PROJECT CREATE LINK FILE \"" + file + "\""));

            ILinkTreeBranch sheets = (ILinkTreeBranch)Manager.ReadLinkTree (Manager.GetActiveProject (), false).FindNode ("\\Sheets", false);
            ILinkTreeBranch r = Manager.ReadLinkTree (Manager.GetActiveProject (), false).GetRoot ();
            Assert.True (false, string.Join (",", Enumerable.Range (0, r.GetChildCount ()).Select (i => r.GetChild (i).GetPathName ())) + "|" + sheets.GetChildCount () + "|" + NavPaths ());
            ILink[] links = Enumerable.Range (0, sheets.GetChildCount ()).Select (i => ((ILinkTreeLeaf)sheets.GetChild (i)).GetLink ()).ToArray ();
            Assert.Equal ("http://example.com/plans", links.OfType<IURLLink> ().Single ().GetAddress ());
            Assert.Equal (file, links.OfType<IFileDescriptor> ().Single ().GetPath ());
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

            Assert.Equal (new[] { "Info: 2 links validated, 1 invalid" }, Keyin ("PROJECT VALIDATE"));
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
            Keyin ("DIALOG PROJECT OPEN", "PROJECT TREESOURCE ACTIVE");
            Manager.SetActiveProject (null);
            Assert.Equal (new[] { "Error: ERROR_LinkSetNotActive" }, Keyin ("PROJECT CREATE LINK FILE /tmp"));

            ILinkTree library = ActiveLinkSet ("Library");
            Keyin ("PROJECT TREESOURCE LIBRARY");
            Keyin ("PROJECT CREATE LINKFOLDER Refused");
            Assert.Null (Manager.ReadLinkTree (library.GetTreeSpec (), false).FindNode ("\\Refused", false));
            Keyin ("PROJECT TREESOURCE ACTIVE");
        }
    }
}
