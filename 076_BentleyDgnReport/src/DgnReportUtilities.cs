namespace Bentley.DgnReport
{
    using System;

    /// <summary>
    /// This class contains functions that were found to be necessary for certain Add-in functionality.
    /// </summary>
    public static class DgnReportUtilities
    {
        /// <summary>
        /// The loading form currently shown.
        /// </summary>
        private static ShowProgress showProgress;

        /// <summary>
        /// Shows Custom Progress bar as form is loaded.
        /// </summary>
        /// <param name="formCaption">Caption of Form that appears while Progress bar window appears.</param>
        /// <param name="labelCaption">Caption of Progress bar.</param>
        public static void ShowLoadingForm(string formCaption, string labelCaption)
        {
            // Only one form is tracked. Calling this again replaces the reference and does not
            // close the earlier form.
            showProgress = new ShowProgress(formCaption, labelCaption);
            showProgress.ShowForm();
            // Refresh paints the form right away, because the work that follows on the same thread
            // would otherwise keep it from drawing.
            showProgress.Refresh();
        }

        /// <summary>
        /// Close Loading Form
        /// </summary>
        public static void CloseLoadingForm()
        {
            // This needs a prior ShowLoadingForm call, or showProgress is null here.
            showProgress.CloseForm();
            showProgress = null;
        }
    }
}
