using System;
using System.Collections.Generic;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Xunit;

/// <summary>An add-in that is its own string localizer, as 009's is.</summary>
internal sealed class App : AddIn, IStringLocalizer
{
    public App () : base (IntPtr.Zero)
    {
    }

    protected override int Run (string[] commandLine)
    {
        return 0;
    }

    public string GetLocalizedString (string resourceStringIn)
    {
        return resourceStringIn;
    }
}

public class ProviderTests
{
    private static List<NavigatorNode> Children (NavigatorNode node)
    {
        return ((IChildHandler) node.DomainAdapter).GetChildren (node, ChildrenType.All) ?? new List<NavigatorNode> ();
    }

    /// <summary>The child whose adapter is of that class.</summary>
    private static NavigatorNode Child<T> (NavigatorNode node)
    {
        return Children (node).Find (child => child.DomainAdapter is T);
    }

    private static List<string> Names (NavigatorNode node)
    {
        return Children (node).ConvertAll (child => child.DomainAdapter.GetType ().Name + ":" + ((IGetNameHandler) child.DomainAdapter).GetName (child));
    }

    [Fact]
    public void FileAndModelTreesShowTheDesignFileByNodeClass ()
    {
        Explorer.Get ();
        App app = new App ();
        ModelReference model = ModelReference.Active;
        model.AddLevel ("Roof", (LevelID) 41);
        new View (model, Element.ElementType.SavedView, "Plan");
        new Bentley.Internal.MicroStation.NamedGroup (model, "Doors");
        model.AttachReference ("site.dgn");

        DgnFileProvider fileProvider = new DgnFileProvider (app, "File", app, DgnFileObject.GetMasterFile ());
        NavigatorNode file = fileProvider.CreateRoot ();
        Assert.IsType<NavFileObj> (file.DomainAdapter);
        Assert.Contains ("NavLevel:Roof", Names (Child<NavLevelHeader> (file)));
        Assert.Contains ("NavModelItem:" + model.Name, Names (Child<NavModelHeader> (file)));

        DgnModelProvider modelProvider = new DgnModelProvider (app, "Model", app, null);
        modelProvider.ModelHandle = new ModelHandle (model);
        NavigatorNode root = modelProvider.CreateRoot ();
        Assert.IsType<NavRootModel> (root.DomainAdapter);
        Assert.Contains ("NavView:Plan", Names (Child<NavSavedViewHeader> (root)));
        Assert.Contains ("NavNamedGroup:Doors", Names (Child<NavNamedGroupHeader> (root)));
        Assert.Contains ("NavAttachment:site.dgn,site.dgn", Names (Child<NavReferenceHeader> (root)));
    }

    [Fact]
    public void ModelTreeWithNoModelHandleShowsTheActiveModel ()
    {
        Explorer.Get ();
        App app = new App ();
        new Element (ModelReference.Active, Element.ElementType.SHAPE);

        // As 009's project explorer makes its Model tab: no handle, it follows the active model.
        DgnModelProvider modelProvider = new DgnModelProvider (app, "Model", app, null);
        modelProvider.OrganizeModelLevelsByHeader = false;
        modelProvider.ShowElements = false;
        modelProvider.ShowUsedModelLevelsOnly = true;
        Assert.Contains ("NavLevel:Default", Names (modelProvider.CreateRoot ()));
    }

    [Fact]
    public void ListsHoldTheRowsOfTheFileAndToolActionsSendTheirKeyins ()
    {
        Explorer.Get ();
        App app = new App ();
        ModelReference model = ModelReference.Active;
        model.AddLevel ("Fence", (LevelID) 42);
        new View (model, Element.ElementType.SavedView, "Section A");
        ModelHandle handle = new ModelHandle (model);

        Assert.Contains ("NavLevel:Fence", Names (new DgnLevelListProvider (app, "Levels", app, handle).CreateRoot ()));
        Assert.Contains ("NavView:Section A", Names (new SavedViewListProvider (app, "SavedViews", app, handle).CreateRoot ()));
        Assert.Contains ("NavModelItem:" + model.Name, Names (new DgnModelListProvider (app, "Models", app).CreateRoot ()));

        KeyinMenuAction action = new KeyinMenuAction ("Activate", "ACTION_Activate", null, "TASK ACTIVE Drawing\\Annotate", Bentley.DesignExplorer.Action.ACTION_GROUP_1, 1, null);
        Assert.Equal (0, action.Execute (new List<NavigatorNode> ()));
        Assert.Equal ("Drawing\\Annotate", HostSession.ActiveTaskPath);

        // A toolbox button's action, as 009 makes them.
        KeyinAction toolAction = new KeyinAction ("", "TOOLTIP_Refresh", "Refresh", "TASK ACTIVE Drawing\\Dimension", app);
        Assert.Equal (0, toolAction.Execute (new List<NavigatorNode> ()));
        Assert.Equal ("Drawing\\Dimension", HostSession.ActiveTaskPath);
    }
}

public class SelectionTests
{
    [Fact]
    public void SelectionViewShowsTheSelectionSetAndHilitesAPickedNode ()
    {
        Explorer.Get ();
        App app = new App ();
        Element line = new Element (ModelReference.Active, Element.ElementType.LINE);
        SelectionSet.Clear ();
        SelectionSet.Add (line);

        SelectionProvider provider = new SelectionProvider (app, "Selection", app);
        NavigatorNode root = provider.CreateRoot ();
        List<NavigatorNode> children = ((IChildHandler) root.DomainAdapter).GetChildren (root, ChildrenType.All);
        NavigatorNode node = Assert.Single (children);
        Assert.Same (line, ((NavElement) node.DomainAdapter).Element);

        Assert.False (line.IsHilited);
        provider.AddToSelection (provider.NavigatorTree, children);
        Assert.True (line.IsHilited);
        provider.RemoveFromSelection (provider.NavigatorTree, children);
        Assert.False (line.IsHilited);
        SelectionSet.Clear ();
    }
}

public class PropertiesTests
{
    [Fact]
    public void ProviderPropertiesShowTheLayoutAndSetItOnTheProvider ()
    {
        Explorer.Get ();
        App app = new App ();
        DgnLevelListProvider provider = new DgnLevelListProvider (app, "Levels", app, new ModelHandle (ModelReference.Active));
        ProviderPropertyEnabler enabler = new ProviderPropertyEnabler ();
        enabler.SetSourceObject (provider);
        Bentley.ECObjects.Instance.ECInstanceList list = new Bentley.ECObjects.Instance.ECInstanceList ();

        Assert.Equal (Bentley.Properties.PropertyStatus.SourceObjectNotSupported, enabler.GetProperties (list, "no provider"));
        Assert.Empty (list);
        Assert.Equal (Bentley.Properties.PropertyStatus.Success, enabler.GetProperties (list, provider));
        Bentley.ECObjects.Instance.IECInstance instance = Assert.Single (list);
        Assert.Equal ((int) provider.Layout, instance[ProviderPropertyEnabler.NAVIGATORVIEWTYPE].IntValue);

        instance[ProviderPropertyEnabler.NAVIGATORVIEWTYPE].IntValue = (int) NavigatorTreeLayout.TwoColumn;
        Assert.Equal (NavigatorTreeLayout.TwoColumn, provider.Layout);
    }

    [Fact]
    public void PropertyDialogPutsTheValuesBackWhenCancelled ()
    {
        Explorer.Get ();
        App app = new App ();
        DgnLevelListProvider provider = new DgnLevelListProvider (app, "Levels", app, new ModelHandle (ModelReference.Active));
        provider.Layout = NavigatorTreeLayout.OneColumn;
        ProviderPropertyEnabler enabler = new ProviderPropertyEnabler ();
        enabler.SetSourceObject (provider);
        Bentley.ECObjects.Instance.ECInstanceList list = new Bentley.ECObjects.Instance.ECInstanceList ();
        enabler.GetProperties (list, provider);
        Bentley.ECObjects.Instance.ECInstanceListSet set = new Bentley.ECObjects.Instance.ECInstanceListSet ();
        set.Add (list);

        using (ModalPropertyDialog dialog = new ModalPropertyDialog (app, "Properties"))
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                timer.Stop ();
                // The user changes the layout in the dialog, then cancels.
                list[0][ProviderPropertyEnabler.NAVIGATORVIEWTYPE].IntValue = (int) NavigatorTreeLayout.TwoColumn;
                Assert.Equal (NavigatorTreeLayout.TwoColumn, provider.Layout);
                dialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            };
            timer.Start ();
            Assert.Equal (System.Windows.Forms.DialogResult.Cancel, dialog.ShowProperties (set));
        }
        Assert.Equal (NavigatorTreeLayout.OneColumn, provider.Layout);
    }
}

public class LinkTreeTests
{
    private static List<string> Names (NavigatorNode node)
    {
        List<NavigatorNode> children = ((IChildHandler) node.DomainAdapter).GetChildren (node, ChildrenType.All) ?? new List<NavigatorNode> ();
        return children.ConvertAll (child => child.DomainAdapter.GetType ().Name + ":" + ((IGetNameHandler) child.DomainAdapter).GetName (child));
    }

    [Fact]
    public void LinkTreeShowsTheLinksAndThePickerTakesAPickedLeaf ()
    {
        Explorer.Get ();
        App app = new App ();
        Bentley.DesignLinks.ILinkManager manager = Bentley.DesignLinks.DesignLinks.GetManager ();
        Bentley.DesignLinks.Adapter.LinkTree tree = new Bentley.DesignLinks.Adapter.LinkTree ((Bentley.DesignLinks.LinkTreeKey) 3, "Project", "project.dgn");
        Bentley.DesignLinks.ILinkHandler folder = manager.CreateLinkSet (Bentley.DesignLinks.DesignLinks.LINKSET_TYPEKEY_Folder);
        Bentley.DesignLinks.ILinkTreeBranch root = tree.CreateBranch (folder.GetLinkSet (), folder.GetHandler (), null);
        root.SetName ("root");
        tree.SetRoot (root);
        Bentley.DesignLinks.ModelLink link = (Bentley.DesignLinks.ModelLink) manager.CreateLink (Bentley.DesignLinks.DesignLinks.LINK_TYPEKEY_Model).GetLink ();
        link.SetTarget ("site.dgn", "Default");
        tree.CreateLeaf (link, null, root).SetName ("Site plan");

        DgnLinkTreeProvider provider = new DgnLinkTreeProvider (app, "DgnLinkTree", app, tree);
        NavigatorNode header = provider.CreateRoot ();
        Assert.IsType<NavDgnLinkHeader> (header.DomainAdapter);
        Assert.Equal (new[] { "NavDgnLinkLeaf:Site plan" }, Names (header));

        // The picker takes the leaf the user selects as its target.
        using (DesignLinksDialog picker = new DesignLinksDialog (tree, DialogType.ProjectIndex, null))
        {
            NavigatorNode leaf = ((IChildHandler) header.DomainAdapter).GetChildren (header, ChildrenType.All)[0];
            picker.SelectChangeCallback (null, new NavigatorTreeEventArgs (new List<NavigatorNode> { header }));
            Assert.Null (picker.SelectedNavNode);
            picker.SelectChangeCallback (null, new NavigatorTreeEventArgs (new List<NavigatorNode> { leaf }));
            Assert.Same (leaf, picker.SelectedNavNode);
        }
    }

    [Fact]
    public void FindUsesShowsNothingWhenTheVariableNamesNoBookmarkTree ()
    {
        Explorer.Get ();
        Assert.False (FindUsesForm.Process ("site.dgn", "Default", "Plan", "FINDUSES_TEST_UNDEFINED"));
    }
}

public class DropTests
{
    /// <summary>The model tree as 009 makes it, with the change tracking of a drop reachable.</summary>
    private sealed class ModelTree : DgnModelProvider
    {
        public ModelTree (App app) : base (app, "Model", app, null)
        {
        }

        public unsafe void Drop (msElementDescr* newElem, msElementDescr* oldElem)
        {
            ChangeTrackUpdateForDropAction (newElem, oldElem);
        }
    }

    /// <summary>A descriptor chain of the one element.</summary>
    private static unsafe void Describe (msElementDescr* descr, Element element)
    {
        descr->h.firstElem = descr;
        descr->h.dgnModelRef = (Bentley.Ustn.DgnModelRef*) element.ModelRef.ToPointer ();
        descr->h.elementRef = (IElementRef*) element.ElemRef.ToPointer ();
    }

    [Fact]
    public unsafe void DropTakesTheReplacedElementOutOfTheTree ()
    {
        Explorer.Get ();
        App app = new App ();
        Element shape = new Element (ModelReference.Active, Element.ElementType.SHAPE);
        ModelTree provider = new ModelTree (app);
        provider.ModelHandle = new ModelHandle (ModelReference.Active);
        NavigatorNode elements = provider.CreateRoot ().Children.Find (child => child.DomainAdapter is NavElementHeader);
        Assert.Contains (elements.Children, child => shape == (child.DomainAdapter as NavElement)?.Element);

        // The shape is dropped to a line, which replaces it.
        Element line = new Element (ModelReference.Active, Element.ElementType.LINE);
        msElementDescr dropped = new msElementDescr (), replaced = new msElementDescr ();
        Describe (&dropped, line);
        Describe (&replaced, shape);
        provider.Drop (&dropped, &replaced);

        Assert.DoesNotContain (elements.Children, child => shape == (child.DomainAdapter as NavElement)?.Element);
    }
}
