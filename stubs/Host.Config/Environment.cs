// Stand-in for the host program: its configuration variables, expanded (a variable the host config does not
// define is taken from the process environment).
namespace Bentley.Internal.MicroStation
{
    public static class Environment
    {
        /// <summary>The expanded value of the configuration variable; null when it is not defined.</summary>
        public static string ExpandVariable (string name)
        {
            return Interop.MdlConfigVar.GetExpandedConfigVar (name);
        }

        public static bool IsVariableDefined (string name)
        {
            return null != ExpandVariable (name);
        }
    }
}
