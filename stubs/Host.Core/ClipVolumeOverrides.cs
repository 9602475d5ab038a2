// Stand-in for the host program's view-attributes plug-in interface: what a view shows of one clip-volume section:
// flags (1 displayed, 2 not locatable, 4 not snappable) and its display style (negative: the view's own).
public struct ClipVolumeOverrides
{
    public int flags;
    public int displayStyleId;
}
