// Stand-in for the host program's COM-style object model: the active workspace's configuration variables (the
// session's, else the environment's).
namespace Bentley.Interop.MicroStationDGN
{
    public class Workspace
    {
        public bool IsConfigurationVariableDefined (string name)
        {
            return null != Bentley.Internal.MicroStation.HostSession.GetConfigurationVariable (name);
        }

        /// <summary>The variable's value; empty when it is not defined.</summary>
        public string ConfigurationVariableValue (string name, bool expand = true)
        {
            return Bentley.Internal.MicroStation.HostSession.GetConfigurationVariable (name) ?? "";
        }
    }
}
