namespace Bentley.ViewAttributesDialog.Core
{
    using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;

    /// <summary>
    /// Holds the provider of the view attributes dialog that other parts of the program reach the dialog through.
    /// </summary>
    internal static class ViewAttributesDialogManager
    {
        private static IViewAttributesDialog s_provider;

        public static IViewAttributesDialog Provider
        {
            get { return s_provider; }
        }

        public static void RegisterProvider(IViewAttributesDialog provider)
        {
            s_provider = provider;
        }

        public static void UnregisterProvider()
        {
            s_provider = null;
        }
    }
}
