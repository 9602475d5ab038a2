using Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface to extend UI template instance customization
    /// It is usually used to customize the buttons, dialogs, tasks and tools
    /// </summary>
    public interface IUIExtender  : ICustomizeExtender
        {
        #region template plugin handling routines
        /// <summary>
        /// Activate the UI template values from a template, this can be used to customize the UI.
        /// </summary>
        /// <param name="postQueingCommand"> true to post ACTIVATETOOL command using keyin function, false to terminate current command and activate it directly</param>
        void ActivateTool(ECXDataTreeNode toolToActivate, bool postQueingCommand);

        /// <summary>
        /// Activate the UI template values from a template, this method is always called
        /// when ACTIVATETASK command is processed.
        /// </summary>
        void ActivateTask(ECXDataTreeNode taskToActivate);
        #endregion
        }
    }
