// Stand-in for the host program: the host's dialog manager, which sends its docked-dialog requests to the provider
// that registered last.
namespace Bentley.Internal.MicroStation
{
    public static class UMDialogManager
    {
        public static IDialogManager Provider { get; private set; }

        public static void RegisterProvider (IDialogManager provider)
        {
            Provider = provider;
        }
    }
}
