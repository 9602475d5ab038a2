// Stand-in for the host program: the view flags a preview draws with (only those the parts set).
namespace Bentley.MicroStation
{
    public struct ViewFlags
    {
        public bool fill;
    }
}
