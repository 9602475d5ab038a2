/*
 * Survey configuration choices: traverse class and type codes, east or west hemisphere, and the
 * LSMethod choice. Each enumeration has Unknown or West at 0, which is the value of an unset
 * field.
 */
namespace TortaTix.Surveying.Configurations
{
    /// <summary>
    /// Values are explicit and run without gaps from 0 to 17, so a cast from any int in that range
    /// names a member and a cast from anything outside it does not.
    /// </summary>
    public enum ABNTTraverseClass
    {
        Unknown = 0,
        IPA = 1,
        IIPA = 2,
        IIIPA = 3,
        IVPA = 4,
        VPA = 5,
        VIPA = 6,
        VIIPA = 7,
        VIIIPA = 8,
        IPAC = 9,
        IIPAC = 10,
        IP = 11,
        IIP = 12,
        IIIP = 13,
        IVP = 14,
        VP = 15,
        IPRC = 16,
        IIPRC = 17
    }

    public enum ABNTTraverseType
    {
        Unknown = 0,
        Type1 = 1,
       Type2 = 2,
        Type3 = 3,
        OpenFree = 4,
        Closed = 5,
        Branched = 6,
        FreelyDisposed = 7,
        PlanialAltimetricalApproxmitaion = 8,
        transversal = 9
   }

    public enum EWHemisphere
    {
        West = 0,
        East = 1
    }

    public enum LSMethod
    {
        Unknown,
        Conditional,
        Parametric
   }
}
