// Stand-in for the host program's C API: an element descriptor, a native block managed code only points at.
public unsafe struct msElementDescr
{
    /// <summary>The descriptor's header: the chain it is part of and the element it holds.</summary>
    public struct Header
    {
        public msElementDescr* firstElem;
        public msElementDescr* next;
        public Bentley.Ustn.DgnModelRef* dgnModelRef;
        public IElementRef* elementRef;
    }

    /// <summary>The element's own header: its type.</summary>
    public struct ElementHeader
    {
        public int type;
    }

    /// <summary>The element itself, as far as the parts read it.</summary>
    public struct Element
    {
        public ElementHeader Header;
    }

    public Header h;
    public Element el;
}
