// Stand-in for the host program: its HTML help calls. No help viewer is here: a lookup tells the message center.
namespace Bentley.Internal.MicroStation
{
    public static class HHInterop
    {
        public static int HtmlHelp_ALINK_Lookup (int windowHandle, string helpFile, string keyword)
        {
            Bentley.MicroStation.AddIn.HostMessageCenter.ShowInfoMessage ("Help: " + keyword, helpFile, false);
            return 0;
        }
    }
}
