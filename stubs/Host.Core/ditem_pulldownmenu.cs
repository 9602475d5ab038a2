// Stand-in for the host program: the native ditem_pulldownmenu record, opaque to managed code.
public struct ditem_pulldownmenu
{
}
