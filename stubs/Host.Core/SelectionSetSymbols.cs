// Stand-in for the host program: the selection set's expression symbols (namespace Selection) and the list of the
// element handlers (the element types the host knows).
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Expressions;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation
{
    public static class SelectionSetSymbols
    {
        /// <summary>Selection.Count: how many elements are selected.</summary>
        public static void PublishSymbols (ref ECContext context)
        {
            ECContext selection = new ECContext ();
            context.AddSymbol (new NamespaceSymbol ("Selection", selection));
            selection.AddSymbol (new ValueSymbol ("Count", SelectionSet.Elements.Count));
        }

        public static void ShowAllAvailableHandlers (string title)
        {
            List<string> names = new List<string> (Enum.GetNames (typeof (Element.ElementType)));
            names.Sort ();
            ListDialog.ShowList (title, names, "");
        }
    }
}
