// Stand-in for the host program: the native dgndimstyle record, opaque to managed code.
public struct dgndimstyle
{
}
