// Stand-in for the host program: how a level mask filters one reference attachment.
namespace Bentley.Internal.MicroStation
{
    public enum LMReferenceState
    {
        NoFilterExists = 0,
        On = 1,
        Off = 2,
    }
}
