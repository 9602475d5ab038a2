// Stand-in for the host program: the native processor that reprojects reference attachments, opaque to managed code.
namespace Bentley.Ustn
{
    public struct IGeoCoordinateReferenceProcessor
    {
    }
}
