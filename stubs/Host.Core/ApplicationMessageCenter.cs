// Stand-in for the host program: the message center reached through the application's namespace, printed on standard
// output like the add-ins' message center.
namespace Bentley.MicroStation.Application
{
    public static class MessageCenter
    {
        public static void ShowInfoMessage (string brief, string detailed, bool alert)
        {
            Bentley.MicroStation.AddIn.HostMessageCenter.ShowInfoMessage (brief, detailed, alert);
        }

        public static void ShowErrorMessage (string brief, string detailed, bool alert)
        {
            Bentley.MicroStation.AddIn.HostMessageCenter.ShowErrorMessage (brief, detailed, alert);
        }
    }
}
