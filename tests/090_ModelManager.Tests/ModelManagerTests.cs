using System.Collections.Generic;
using System.IO;
using Bentley.DesignLinks;
using Bentley.DesignLinks.Adapter;
using Bentley.Internal.MicroStation;
using ModelManager;
using Xunit;

public class ModelManagerTests
{
    private static ILinkTreeBranch Folder (LinkTree tree, ILinkTreeBranch parent, string name)
    {
        ILinkHandler handler = DesignLinks.GetManager ().CreateLinkSet (DesignLinks.LINKSET_TYPEKEY_Folder);
        ILinkTreeBranch branch = tree.CreateBranch (handler.GetLinkSet (), handler.GetHandler (), parent);
        branch.SetName (name);
        return branch;
    }

    private static IModelLink Model (string path, string model)
    {
        ModelLink link = (ModelLink)DesignLinks.GetManager ().CreateLink (DesignLinks.LINK_TYPEKEY_Model).GetLink ();
        link.SetTarget (path, model);
        return link;
    }

    [Fact]
    public void LinkTreeHoldsActiveFileThenProjectFoldersInOrder ()
    {
        ILinkManager manager = DesignLinks.GetManager ();
        manager.SetProjectLinkTree (null);
        ILinkTreeBranch root = new ModelManagerLinkTreeCreator ().LinkTree.GetRoot ();
        Assert.Equal (1, root.GetChildCount ());
        Assert.Equal (Path.GetFileName (Session.Instance.GetActiveFileName ()), root.GetChild (0).GetName ());

        LinkTree project = new LinkTree ((LinkTreeKey)3, "Project", "project.dgn");
        project.SetRoot (Folder (project, null, "root"));
        Folder (project, project.GetRoot (), "Templates");
        project.CreateLeaf (Model ("a.dgn", "Default"), null, project.GetRoot ());
        Folder (project, Folder (project, project.GetRoot (), "Sheets"), "Issued");
        manager.SetProjectLinkTree (project);
        try
        {
            root = new ModelManagerLinkTreeCreator ().LinkTree.GetRoot ();
            Assert.Equal (2, root.GetChildCount ());
            ILinkTreeBranch folders = (ILinkTreeBranch)root.GetChild (1);
            Assert.Equal ("Project", folders.GetName ());
            Assert.Equal (2, folders.GetChildCount ());
            Assert.Equal ("Templates", folders.GetChild (0).GetName ());
            Assert.Equal ("Sheets", folders.GetChild (1).GetName ());
            Assert.Equal ("Issued", ((ILinkTreeBranch)folders.GetChild (1)).GetChild (0).GetName ());
        }
        finally
        {
            manager.SetProjectLinkTree (null);
        }
    }

    [Fact]
    public void CollectorKeepsOneModelPerLowerCasePathAndModel ()
    {
        LinkTree tree = new LinkTree ((LinkTreeKey)4, "t", "t.dgn");
        tree.SetRoot (Folder (tree, null, "root"));
        IModelLink first = Model ("/a/B.dgn", "Sheet");
        IModelLink second = Model ("/a/b.dgn", "SHEET");
        IModelLink other = Model ("/a/b.dgn", "Design");
        ModelTypeLinkCollector collector = new ModelTypeLinkCollector ();
        foreach (IModelLink link in new[] { first, second, other })
        {
            tree.CreateLeaf (link, null, tree.GetRoot ());
            Assert.Null (collector.Collect (link, null, null, null));
        }
        List<IModelLink> models = new List<IModelLink> ();
        IEnumerator<IModelLink> e = collector.Models;
        while (e.MoveNext ())
            models.Add (e.Current);
        Assert.Equal (new[] { second, other }, models);
    }

    private class BookmarkLink : FolderLinkSet, IBookmarkProvider
    {
        public string Identifier;
        public LinkTree Tree;
        public int Loads;
        public bool IsBookmarkTreeVisibleFolder () { return true; }
        public string GetBookmarkTreeIdentifier () { return Identifier; }
        public ILinkTree LoadBookmarkTree () { Loads++; return Tree; }
    }

    [Fact]
    public void VirtualFolderHandlerLoadsEachFolderOnceAndWalksItsTree ()
    {
        LinkTree nested = new LinkTree ((LinkTreeKey)5, "nested", "n.dgn");
        nested.SetRoot (Folder (nested, null, "root"));
        BookmarkLink inner = new BookmarkLink { Identifier = "inner" };
        nested.CreateLeaf (inner, null, nested.GetRoot ());

        LinkTree tree = new LinkTree ((LinkTreeKey)6, "t", "t.dgn");
        tree.SetRoot (Folder (tree, null, "root"));
        BookmarkLink outer = new BookmarkLink { Identifier = "outer", Tree = nested };
        BookmarkLink again = new BookmarkLink { Identifier = "outer", Tree = nested };
        tree.CreateLeaf (outer, null, tree.GetRoot ());
        tree.CreateLeaf (again, null, tree.GetRoot ());
        Folder (tree, tree.GetRoot (), "plain");

        VirtualFolderHandler handler = new VirtualFolderHandler ();
        LinkTreeTransformer transformer = new LinkTreeTransformer ();
        transformer.AddTemplate (handler, handler);
        transformer.ApplyAll (tree);

        Assert.Equal (1, outer.Loads);
        Assert.Equal (0, again.Loads);
        Assert.Equal (1, inner.Loads);
        Assert.Equal (new[] { "outer", "inner" }, new List<string> (handler.m_foldersSeen.Keys));
    }

    private class ChangeEvent : IProjectChangeEvent
    {
        public ProjectChangeType Type;
        public ProjectChangeType GetChangeType () { return Type; }
    }

    [Theory]
    [InlineData (ProjectChangeType.ProjectChangeType_CoreLinkModified, 2, 1, 0)]
    [InlineData (ProjectChangeType.ProjectChangeType_CoreLinkModified, 3, 3, 0)]
    [InlineData (ProjectChangeType.ProjectChangeType_ProjectOpened, 2, 2, 5)]
    public unsafe void ProjectChangeClearsCachesAndDropsConnectedToLoaded (ProjectChangeType type, int before, int after, int collected)
    {
        ModelManagerData data = new ModelManagerData { state = (ModelManagerState)before, collectedModelCount = 5 };
        new ProjectChangeListener (&data).OnProjectChange (new ChangeEvent { Type = type });
        Assert.Equal ((ModelManagerState)after, data.state);
        Assert.Equal (collected, data.collectedModelCount);
    }
}
