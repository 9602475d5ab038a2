// Stand-in for the host program: configuration variables, expanded ($(NAME) replaced by its value).
using System.Text.RegularExpressions;

namespace Bentley.Internal.MicroStation.Interop
{
    public static class MdlConfigVar
    {
        /// <summary>The expanded value; null when the variable is not defined.</summary>
        public static string GetExpandedConfigVar (string name)
        {
            string value = HostSession.GetConfigurationVariable (name);
            if (null == value)
                return null;
            return Regex.Replace (value, @"\$\(([^)]+)\)", m => GetExpandedConfigVar (m.Groups[1].Value) ?? "");
        }
    }
}
