// Stand-in for the host program: how an element is highlighted in the views.
public enum ElementHiliteState
{
    None = 0,
    Selected = 1,
    Bold = 2,
    ComponentsSelected = 4,
    ComponentsOnly = 5,
}
