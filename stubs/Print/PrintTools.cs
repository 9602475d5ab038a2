// Stand-in for the print API: shared print tools (configuration variables, error messages).
using System;

namespace Bentley.Print
{
    public static class PrintTools
    {
        /// <summary>The value of a configuration variable, from the host's configuration, else the process environment; null when undefined.</summary>
        public static string CFGetenv(string name)
        {
            return Bentley.Internal.MicroStation.HostSession.GetConfigurationVariable(name);
        }

        /// <summary>An error message whose text is the key followed by its arguments.</summary>
        public static IUserMessage BuildErrorMessage(string key, params object[] args)
        {
            string text = args == null || args.Length == 0 ? key : key + ": " + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a)));
            return new UserMessage(UserMessageSeverity.Error, text, key);
        }
    }
}
