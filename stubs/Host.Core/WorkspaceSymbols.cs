// Stand-in for the host program: the workspace's expression symbols (namespace Workspace): the user and project the
// configuration names.
using Bentley.ECObjects.Expressions;
using Bentley.Internal.MicroStation.Interop;

namespace Bentley.Internal.MicroStation
{
    public static class WorkspaceSymbols
    {
        public static void PublishSymbols (ref ECContext context)
        {
            ECContext workspace = new ECContext ();
            context.AddSymbol (new NamespaceSymbol ("Workspace", workspace));
            workspace.AddSymbol (new ValueSymbol ("UserName", MdlConfigVar.GetExpandedConfigVar ("_USTN_USERNAME") ?? System.Environment.UserName));
            workspace.AddSymbol (new ValueSymbol ("ProjectName", MdlConfigVar.GetExpandedConfigVar ("_USTN_PROJECTNAME") ?? ""));
        }
    }
}
