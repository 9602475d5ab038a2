// Stand-in for the host program's C API: the base of the tools that work on a located element set, a native block managed code only points at.
public struct MstnElementSetTool
{
    public enum UsesSelection
    {
        USES_SS_None = 0,
        USES_SS_Check = 1,
        USES_SS_Required = 2,
        NoSelection = USES_SS_None,
    }

    public enum UsesDragSelect
    {
        No = 0,
        Yes = 1,
    }

    public enum UsesFence
    {
        No = 0,
        Check = 1,
        Required = 2,
    }

    public enum RefLocateOption
    {
        None = 0,
        ModelRefHighlight = 1,
    }

    public enum ClipResult
    {
        NotClipped = 0,
        Original = 1,
        Clipped = 2,
    }

    public enum ElemSource
    {
        SOURCE_Pick = 0,
        SOURCE_Fence = 1,
        SOURCE_SelectionSet = 2,
    }
}
