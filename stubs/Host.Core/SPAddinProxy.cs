// Stand-in for the host program: the proxy of the document-library add-in. The stand-in host is never run captive
// by a document manager.
namespace Bentley.DesignIntegration
{
    public static class SPAddinProxy
    {
        public static bool InCaptiveEnvironment ()
        {
            return false;
        }
    }
}
