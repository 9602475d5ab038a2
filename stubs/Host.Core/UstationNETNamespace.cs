// Stand-in for the host program: part 008 imports the namespace ustationNET and calls none of its members here; this type only
// makes the namespace exist.
namespace ustationNET
{
    public static class UstationNETNamespace
    {
    }
}
