// The native glue's root of a managed string: the handle of a GCHandle whose target is the string.
public struct StringRoot
{
    public int handle;
}
