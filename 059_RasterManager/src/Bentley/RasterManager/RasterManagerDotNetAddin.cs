namespace Bentley.RasterManager
    {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native publishing-dialog settings the attach dialogs keep (whether the multi-page form previews pages).
    /// </summary>
    internal static class RasterManagerDotNetAddin
        {
        [DllImport ("ustation.dll")]
        internal static extern int pubDlgSettings_getRasterPreview ();

        [DllImport ("ustation.dll")]
        internal static extern void pubDlgSettings_setRasterPreview (int preview);
        }
    }
