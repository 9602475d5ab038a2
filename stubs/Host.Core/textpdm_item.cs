// Stand-in for the host program's C API: a text pull-down menu item's record, a native block read by offset.
public struct textpdm_item
{
}
