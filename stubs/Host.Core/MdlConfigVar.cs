// Stand-in for the host program: configuration variables, expanded ($(NAME) replaced by its value).
using System.Text.RegularExpressions;

namespace Bentley.Internal.MicroStation.Interop
{
    public static class MdlConfigVar
    {
        /// <summary>The value as defined, $(NAME) references left in; null when the variable is not defined.</summary>
        public static string GetUnexpandedConfigVar (string name)
        {
            return HostSession.GetConfigurationVariable (name);
        }

        public static bool IsConfigVarDefined (string name)
        {
            return null != HostSession.GetConfigurationVariable (name);
        }

        /// <summary>The text with each $(NAME) replaced by the variable's expanded value (empty when not defined).</summary>
        public static string ExpandConfigVar (string text)
        {
            if (null == text)
                return null;
            return Regex.Replace (text, @"\$\(([^)]+)\)", m => GetExpandedConfigVar (m.Groups[1].Value) ?? "");
        }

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
