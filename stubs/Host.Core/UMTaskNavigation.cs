// Stand-in for the host program: the host's task navigation, which calls the provider an add-in registers.
namespace Bentley.Internal.MicroStation
{
    public static class UMTaskNavigation
    {
        private static ITaskNavigation s_provider;

        /// <summary>Makes the provider the one the host calls; a later registration replaces it.</summary>
        public static void RegisterProvider (ITaskNavigation provider)
        {
            s_provider = provider;
        }

        /// <summary>The registered provider, null when none is.</summary>
        public static ITaskNavigation Provider
        {
            get { return s_provider; }
        }
    }
}
