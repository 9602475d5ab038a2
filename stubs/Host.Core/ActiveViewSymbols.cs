// Stand-in for the host program: the active view's expression symbols (namespace ActiveView): the model it shows.
using Bentley.ECObjects.Expressions;

namespace Bentley.Internal.MicroStation
{
    public static class ActiveViewSymbols
    {
        public static void PublishSymbols (ref ECContext context)
        {
            ECContext view = new ECContext ();
            context.AddSymbol (new NamespaceSymbol ("ActiveView", view));
            view.AddSymbol (new ValueSymbol ("ModelName", ModelReference.Active.Name));
        }
    }
}
