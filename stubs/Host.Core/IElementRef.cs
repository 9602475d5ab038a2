// Stand-in for the host program: the native element reference, opaque to managed code.
public struct IElementRef
{
    public long ElementId;

    /// <summary>The element the reference names: a reference pointer is the element's id.</summary>
    private unsafe Bentley.Internal.MicroStation.Elements.Element Element
    {
        get
        {
            fixed (IElementRef* self = &this)
                return Bentley.Internal.MicroStation.Elements.Element.FromElementId ((long) self);
        }
    }

    /// <summary>The element's type number; 0 for an element that is gone.</summary>
    public int GetElementType ()
    {
        Bentley.Internal.MicroStation.Elements.Element element = Element;
        return null == element ? 0 : (int) element.Type;
    }

    /// <summary>The element's level number; 0 for an element that is gone.</summary>
    public uint GetLevel ()
    {
        Bentley.Internal.MicroStation.Elements.Element element = Element;
        return null == element ? 0u : (uint) element.LevelID;
    }

    /// <summary>The handler of the element: elements of the stand-in have the plain element handler (0).</summary>
    public uint GetHandlerType ()
    {
        return 0;
    }
}
