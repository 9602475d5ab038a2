/*
 * Kinds of document information, nineteen members numbered from 0 in declared order, so Project is
 * the default; inserting a member shifts every later value.
 */
namespace CPGraphic.Document
{
    public enum DocInfoType
    {
        Project,
        Fieldbook,
        Traverse,
        RadialShots,
        Topographic,
        UTM,
        Cartesian,
        Geodetic,
        Roads,
        Stakeout,
        Vertical,
        Sections,
        PointsCloud,
        Drawing,
        Volumes,
        Earthworks,
        DTM,
        Leveling,
        Alignment
    }
}
