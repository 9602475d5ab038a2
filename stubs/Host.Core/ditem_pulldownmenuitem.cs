// Stand-in for the host program's C API: a pull-down menu item, a native block read by offset.
public struct ditem_pulldownmenuitem
{
}
