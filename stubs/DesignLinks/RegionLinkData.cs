// Stand-in for the design-links framework's native layer: the data of a region link, a native block.
public struct RegionLinkData
{
}
