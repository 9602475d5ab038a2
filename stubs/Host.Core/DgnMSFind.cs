// Stand-in for the host program: asks whether an element (IElementRef*: its id) is in the session's selection set.
namespace Bentley.MicroStation
{
    public static class DgnMSFind
    {
        public static unsafe int IsInSelectionSet (IElementRef* elementRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
            foreach (Bentley.Internal.MicroStation.Elements.Element element in Bentley.Internal.MicroStation.SelectionSet.Elements)
                if (element.ElementId == (long) elementRef)
                    return 1;
            return 0;
        }
    }
}
