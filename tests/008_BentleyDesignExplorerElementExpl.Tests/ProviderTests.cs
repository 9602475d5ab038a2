using System;
using System.Collections.Generic;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Xunit;

public class ProviderTests
{
    /// <summary>An add-in that localizes as 009's does: the key itself.</summary>
    private sealed class App : AddIn, IStringLocalizer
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

    private static List<string> Names (NavigatorNode node)
    {
        List<string> names = new List<string> ();
        List<NavigatorNode> children = ((IChildHandler) node.DomainAdapter).GetChildren (node, ChildrenType.All);
        if (null != children)
            foreach (NavigatorNode child in children)
                names.Add (child.DomainAdapter.GetType ().Name + ":" + ((IGetNameHandler) child.DomainAdapter).GetName (child));
        return names;
    }

    [Fact]
    public void FileTreeShowsTheModelsOfTheDesignFile ()
    {
        ElementExplorer.Get ();
        App app = new App ();
        DgnFileProvider provider = new DgnFileProvider (app, "File", app, DgnFileObject.GetMasterFile ());
        NavigatorNode root = provider.CreateRoot ();
        Assert.IsType<NavFileObj> (root.DomainAdapter);
        List<string> names = Names (root);
        Assert.Contains ("NavModelHeader:NODE_NAME_ModelHeaderName", names);
    }
}
