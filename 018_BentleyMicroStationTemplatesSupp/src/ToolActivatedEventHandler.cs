#region using
using System;
#endregion

namespace Bentley.MicroStation.Templates.Support
    {
    #region enumerations
    /// <summary>
    /// an enumeration defining the types of tool activation indicated by the tool activated event. In many cases the register user code
    /// may not want to process the event until the second pass. During the first pass, the event call occurs much as with an OnStartTool
    /// event, but currently within MicroStation the task that is responsible for queuing the posted command back to MicroStation is running
    /// asynchronously to that. So, in the below event handler code, the task has to wait for a response to be returned in order to properly
    /// continue processing its tasks. On that second pass, to give exsiting plugin code its best chance of interacting with the tool
    /// since in all normal respects (TO MicroStation) the tool in question has already been activated.
    /// </summary>
    public enum ToolActivationType
        {
        /// <summary>
        /// indicates the tool is just about to activate and your custom command handling can be handled now
        /// </summary>
        ToolActivationType_StartCommandProcessing = 0,

        /// <summary>
        /// indicates the tool is currently in its first cycle of processing all non-queued activities like element highlighting. Your custom command handling should
        /// probably wait until the second pass when the tool is already in the MicroStation command adapter state. It is the users choice. switch what you do completly
        /// with aspectCommandNumber to prevent sections of this code from executing multiple times.
        /// </summary>
        ToolActivationType_EndCommandProcessing = 1,
        }
    #endregion

    #region delegates
    /// <summary>
    /// An event handler for the tool activated event. This event is raised when a tool
    /// matching the UI template specifications of a plugin is started.
    /// </summary>
    /// <param name="toolPath"> the name of the Tool being invoked. </param>
    /// <param name="activationType">The type of activation event being raised. second call sequence can be used to program UI items that occur during tool activation </param>
    public delegate void ToolActivatedEventHandler(String toolPath, ToolActivationType activationType);
    #endregion
    }
