using Bentley.DesignLinks;

internal partial class Module1
{
    /// <summary>
    /// The module's start entry for its link data: registers the view-proxy handler with the design-links registry
    /// (the native start-up did this when the module loaded). Registering twice keeps one.
    /// </summary>
    internal static void detailingSymbol_registerUserDataHandlers()
    {
        UserDataHandlerRegistry.Register(ViewProxyDataHandler.Get());
    }
}
