/*
 * Both entry points forward to Loader.Terminate; the parameterless one leaves the AppDomain
 * loaded.
 */
namespace Bentley.MicroStation.Hosting
    {
    internal static class AddInLoaderCode
        {
        internal static void Bentley_LittleForker_Terminate (bool unloadAppDomain)
            {
            Bentley.MicroStation.Hosting.Loader.Terminate (unloadAppDomain);
            }

        internal static void Bentley_LittleForker_Terminate ()
            {
            Bentley.MicroStation.Hosting.Loader.Terminate (false);
            }
        }
    }
