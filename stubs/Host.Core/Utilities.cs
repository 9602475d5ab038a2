// Stand-in for the host program: the interop utilities; ComApp is the session's application object.
namespace Bentley.MicroStation.InteropServices
{
    public static class Utilities
    {
        private static readonly Bentley.Interop.MicroStationDGN.Application s_comApp = new Bentley.Interop.MicroStationDGN.ApplicationClass ();

        public static Bentley.Interop.MicroStationDGN.Application ComApp
        {
            get { return s_comApp; }
        }
    }
}
