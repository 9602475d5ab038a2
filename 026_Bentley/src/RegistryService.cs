using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Bentley.FrontPageRPC;

namespace Bentley
{
    /// <summary>
    /// Reads the registered applications and groups (HKLM\SOFTWARE\Bentley\OpenDocuments\Applications|Groups\name)
    /// and builds their command lines. A command line value is named after the action ("EditCommandLine",
    /// "ViewCommandLine", "NewCommandLine"), else "CommandLine". In a command line, [SP:Column] stands for a column
    /// value of the document, $(DefaultSaveLocation) and $(Action) for the control's, and a switch "-x" or "/x"
    /// followed by an empty "" value is removed. A value put in a command line (the document's location, a column value,
    /// the default save location) has its quotes escaped, so that it stays the one argument its quotes make.
    /// </summary>
    public static class RegistryService
    {
        private const string AppsKey = "SOFTWARE\\Bentley\\OpenDocuments\\Applications\\";
        private const string GroupsKey = "SOFTWARE\\Bentley\\OpenDocuments\\Groups\\";
        private static readonly Regex SPExpression = new Regex(@"\[SP:([^\]]+)\]");

        public static string BuildExecutablePath(string applicationKey, Action action)
        {
            string path = ReadValue(AppsKey + applicationKey, action.ToString() + "ExecutablePath") ?? ReadValue(AppsKey + applicationKey, "ExecutablePath");
            return path == null ? null : ExpandString(path);
        }

        public static string BuildCommandLineArguments(string applicationKey, Action action)
        {
            return ExpandString(ReadCommandLine(AppsKey + applicationKey, action));
        }

        public static string BuildCustomCommandLineArguments(string group, Action action, string commandLine)
        {
            string groupLine = string.IsNullOrEmpty(group) ? null : ReadCommandLine(GroupsKey + group, action);
            return ExpandString(groupLine ?? commandLine);
        }

        public static string ExpandString(string value)
        {
            return value == null ? "" : Environment.ExpandEnvironmentVariables(value);
        }

        public static NameValueCollection GetParamList(string commandLine)
        {
            NameValueCollection list = new NameValueCollection();
            foreach (Match match in SPExpression.Matches(commandLine))
            {
                list[match.Groups[1].Value] = "";
            }
            return list;
        }

        public static NameValueCollection GetSPColumnValues(NameValueCollection paramList, Dictionary<string, DocumentProperty> docMetaInfo)
        {
            foreach (string column in paramList.AllKeys)
            {
                paramList[column] = OpenDocuments.GetPropertyValue(docMetaInfo, column) ?? "";
            }
            return paramList;
        }

        public static string ReplaceSPExpression(NameValueCollection paramList, string commandLine)
        {
            return SPExpression.Replace(commandLine, m => EscapeArgument(paramList[m.Groups[1].Value] ?? ""));
        }

        public static string ReplaceSystemMacro(string commandLine, OpenDocuments control)
        {
            return commandLine.Replace("$(DefaultSaveLocation)", EscapeArgument(control.DefaultSaveLocation ?? "")).Replace("$(Action)", control.strAction);
        }

        /// <summary>A value to stand inside the quotes of a command line: its quotes, and the backslashes before them or at its end, escaped.</summary>
        public static string EscapeArgument(string value)
        {
            return Regex.Replace(Regex.Replace(value, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1");
        }

        public static string RemoveUnusedSwitch(string commandLine)
        {
            return Regex.Replace(commandLine, @"(^|\s)[-/]\w+\s*""""", "").Trim();
        }

        private static string ReadCommandLine(string key, Action action)
        {
            return ReadValue(key, action.ToString() + "CommandLine") ?? ReadValue(key, "CommandLine");
        }

        private static string ReadValue(string key, string name)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key, false))
            {
                object value = regKey == null ? null : regKey.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }
    }
}
