namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// A progress bar that is shown and then stepped. The title can be a managed string or a raw
    /// sbyte pointer, and Done ends the display.
    /// </summary>
    public interface ITGProgressBar
    {
        // Summary:
        //     Show this progress bar.
        //
        // Parameters:
        //   taskTitle:
        //     A text header to appear above progress bar.
        unsafe bool Show(sbyte* taskTitle);
        //
        // Summary:
        //     Show this progress bar.
        //
        // Parameters:
        //   taskTitle:
        //     A text header to appear above progress bar.
        bool Show(string taskTitle);

        //
        // Summary:
        //     Finish a progress bar display.
        void Done();

        //
        // Summary:
        //     Sets the progress bar message.
        //
        // Parameters:
        //   message:
        //     current progress message
        void SetMessage(string message);

        //
        // Summary:
        //     Step the progress bar with a message
        void Step(string message);

        //
        // Summary:
        //     Step the progress bar with the default message
         void Step();

        //
        // Summary:
        //     Step the progress bar with a message
        void SetProgress(int newStep, string message);

        //
        // Summary:
        //     Step the progress bar without a message
        void SetProgress(int newStep);

    }
}
