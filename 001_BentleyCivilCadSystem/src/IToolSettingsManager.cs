using System.Windows.Forms;
using Bentley.ResourceManagement;

namespace Bentley.Civil.CadSystem
{
    #region IToolSettingsManager
    /// <summary>
    /// This is the interface for tool settings manager to attach an outside control.
    /// </summary>
    public interface IToolSettingsManager
    {
        /// <summary>
        /// This method is called to attach a new control to the tool settings dialog.
        /// The title is the title of the dialog that will contain the.
        /// control, it is required that corresponding title text be provided 
        /// by the caller.
        /// If the addin is null then the default InstanceId of the assembly will 
        /// be used.
        /// </summary>
        void AttachControl(string title, Control control, IMatchLifetime addin);

        /// <summary>
        /// This method is called in case a control has already been
        /// attached to the properties dialog but there is a need to
        /// update the title.
        /// </summary>
        void TitleText(string title);

        /// <summary>
        /// This method is called to detach control from the tool
        /// settings dialog.
        /// </summary>
        void Detach();

        /// <summary>
        /// This method is called to retrieve the current status text
        /// from the tool settings dialog.
        /// </summary>
        string GetCurrentStatusText();
    }
    #endregion
}
