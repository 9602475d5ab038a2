using Bentley.Geometry;
namespace Bentley.Civil.CadSystem
    {
    /// <summary>
    /// Returns a new tool for each call.
    /// </summary>
    public interface IEditToolFactory
        {
        // commandName - becomes IEditTool Name property and is displayed in the MstnUI status field
        // multiSpaceMode - true to enable IEditTool to handle multiple sequential commands without restarting
        IEditTool GetNewEditTool( string commandName, bool multiSpaceMode );
        }
    }
