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

        /// <summary>The text with each $(NAME) replaced by the variable's expanded value (empty when not defined).</summary>
        public static string ExpandEmbeddedVariables (string text)
        {
            if (null == text)
                return null;
            return System.Text.RegularExpressions.Regex.Replace (text, @"\$\(([^)]+)\)", m => ExpandVariable (m.Groups[1].Value) ?? string.Empty);
        }

        public static bool IsVariableDefined (string name)
        {
            return null != ExpandVariable (name);
        }
    }
}
