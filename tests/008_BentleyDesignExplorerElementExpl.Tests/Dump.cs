using System;
using System.Collections.Generic;
using System.Text;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Xunit;

public class DumpTests
{
    private sealed class App : AddIn, IStringLocalizer
    {
        public App () : base (IntPtr.Zero) { }
        protected override int Run (string[] commandLine) { return 0; }
        public string GetLocalizedString (string s) { return s; }
    }

    static void Dump (NavigatorNode node, int depth, StringBuilder sb)
    {
        if (null == node) { sb.AppendLine ("(null)"); return; }
        string name;
        try { name = node.DomainAdapter is IGetNameHandler ? ((IGetNameHandler) node.DomainAdapter).GetName (node) : "?"; } catch (Exception e) { name = "!" + e.GetType ().Name + " " + e.Message; }
        sb.AppendLine (new string (' ', depth * 2) + node.DomainAdapter.GetType ().Name + ":" + name);
        if (depth > 4) return;
        IChildHandler ch = node.DomainAdapter as IChildHandler;
        if (null == ch) return;
        try
        {
            List<NavigatorNode> kids = ch.GetChildren (node, ChildrenType.All);
            if (null != kids) foreach (NavigatorNode k in kids) { if (null == k.Parent) k.Parent = node; Dump (k, depth + 1, sb); }
        }
        catch (Exception e) { sb.AppendLine (new string (' ', depth * 2 + 2) + "!" + e.GetType ().Name + " " + e.Message + e.StackTrace.Split ('\n')[0]); }
    }

    [Fact]
    public void DumpFileTree ()
    {
        ElementExplorer.Get ();
        ModelReference m = ModelReference.Active;
        m.AddLevel ("Walls", (LevelID) 2);
        new Bentley.Internal.MicroStation.Elements.Element (m, Bentley.Internal.MicroStation.Elements.Element.ElementType.LINE);
        App app = new App ();
        StringBuilder sb = new StringBuilder ();
        DgnFileProvider provider = new DgnFileProvider (app, "File", app, DgnFileObject.GetMasterFile ());
        Dump (provider.CreateRoot (), 0, sb);
        DgnModelProvider mp = new DgnModelProvider (app, "Model", app, null);
        Dump (mp.CreateRoot (), 0, sb);
        throw new Exception (sb.ToString ());
    }
}
