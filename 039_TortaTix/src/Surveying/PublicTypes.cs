/*
 * Survey field data options: equipment, fieldbook, flag, reading and sight types, and the vertical
 * angle origin.
 */
namespace TortaTix.Surveying
{
    /// <summary>
    /// Unknown is 4, not 0, so an unset EquipmentType reads as TotalStation. FieldbookType and
    /// SightType instead start with Unknown at 0.
    /// </summary>
    public enum EquipmentType
    {
        TotalStation,
        Theodolite,
        DistanceMeter,
        GNSS,
        Unknown,
        ExternalEquipment
    }

    public enum FieldbookType
    {
        Unknown,
        Complete,
        Reducted
    }

    public enum FlagType
    {
        Unused,
        Used
    }

    public enum ReadingType
    {
        Clockwise,
        Counterclockwise,
        Azimuth
    }

    public enum SightType
   {
        Unknown,
       BackSight,
        ForeSight,
        RadialShot,
        Auxiliary,
        Intersection
    }

    public enum VerticalAngleOrigin
    {
        Zenithal,
       Nadiral
    }
}
