// Stand-in for the host program: the native descriptor of a loaded application, opaque to managed code.
public struct mdlDesc
{
}
