namespace Bentley.ViewAttributesDialog.Core
{
    /// <summary>
    /// Functions on the native editing context of the dialog.
    /// </summary>
    internal static unsafe class EditingContext
    {
        /// <summary>
        /// A context that names no view is used to gather the dialog's content without showing it.
        /// </summary>
        public static bool IsForImplicitContentGathering(VADEditingContext* editingContext)
        {
            return editingContext->ViewIndex < 0;
        }
    }
}
