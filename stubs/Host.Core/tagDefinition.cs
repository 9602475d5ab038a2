// Stand-in for the host program: the native tag definition record of a tag set, opaque to managed code.
public struct tagDefinition
{
}
