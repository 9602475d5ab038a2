// Stand-in for the host program: what a native model reference says about itself (its design file).
namespace Bentley.Ustn
{
    public unsafe struct DgnModelRefInfo
    {
        public Bentley.DgnFile* dgnFile;
    }
}
