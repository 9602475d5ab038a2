// Stand-in for the print API: file-name tools over portable (Ufs) and host (Hfs) names.
using System;
using System.IO;

namespace Bentley.Print
{
    public static class FUTools
    {
        /// <summary>The mark after a file name that names an item embedded in that file ("file.dgn&lt;5&gt;").</summary>
        private const char EmbeddedOpen = '<';

        public static string BuildLfs(string device, string directory, string name, string extension, string version)
        {
            string file = name ?? string.Empty;
            if (!string.IsNullOrEmpty(extension))
                file = Path.ChangeExtension(file, extension.TrimStart('.'));
            // A name that carries its own folder (a definition named after its source's path) still goes in the folder given.
            string path = string.IsNullOrEmpty(directory) ? file : Path.Combine(directory, Path.IsPathRooted(file) ? Path.GetFileName(file) : file);
            return string.IsNullOrEmpty(device) ? path : device + path;
        }

        public static string FindCreateHfs(string ufs, string defaultName, string defaultExt, string searchPath, string configVar)
        {
            return string.IsNullOrEmpty(ufs) ? ufs : Path.GetFullPath(RemoveEmbeddedSuffix(ufs));
        }

        public static string FindFullHfs(string ufs)
        {
            if (string.IsNullOrEmpty(ufs))
                return null;
            string hfs = Path.GetFullPath(RemoveEmbeddedSuffix(ufs));
            return File.Exists(hfs) || Directory.Exists(hfs) ? hfs : null;
        }

        public static string GetUfsDevDir(string ufs)
        {
            string dir = string.IsNullOrEmpty(ufs) ? null : Path.GetDirectoryName(RemoveEmbeddedSuffix(ufs));
            return string.IsNullOrEmpty(dir) ? string.Empty : dir + Path.DirectorySeparatorChar;
        }

        public static string GetUfsName(string ufs)
        {
            return string.IsNullOrEmpty(ufs) ? string.Empty : Path.GetFileNameWithoutExtension(RemoveEmbeddedSuffix(ufs));
        }

        public static string GetUfsNameExt(string ufs)
        {
            return string.IsNullOrEmpty(ufs) ? string.Empty : Path.GetFileName(RemoveEmbeddedSuffix(ufs));
        }

        public static string GetUniversalName(string hfs)
        {
            return hfs;
        }

        /// <summary>A printer port name: LPTn, COMn (a trailing colon allowed), PRN or NUL.</summary>
        public static bool IsPortName(string name)
        {
            return !string.IsNullOrEmpty(name) && System.Text.RegularExpressions.Regex.IsMatch(name, @"^((LPT|COM)\d+|PRN|NUL):?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /// <summary>A network share: \\server\share.</summary>
        public static bool IsUncShare(string name)
        {
            return !string.IsNullOrEmpty(name) && (name.StartsWith(@"\\") || name.StartsWith("//"));
        }

        /// <summary>A dotted IPv4 address.</summary>
        public static bool IsIPAddress(string name)
        {
            System.Net.IPAddress address;
            return !string.IsNullOrEmpty(name) && 3 == name.Split('.').Length - 1 && System.Net.IPAddress.TryParse(name, out address);
        }

        /// <summary>Whether the name is a document management system's moniker (pw:// style); plain paths are not.</summary>
        public static bool IsDmsDocument(string ufs)
        {
            return !string.IsNullOrEmpty(ufs) && ufs.StartsWith("pw:", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The first folder of the search path (';'-separated) holding the file; null when none does.</summary>
        public static string SearchUfs(string ufs, string searchPath, string defaultName, string defaultExt)
        {
            if (string.IsNullOrEmpty(ufs))
                return null;
            if (System.IO.Path.IsPathRooted(ufs))
                return System.IO.File.Exists(ufs) ? ufs : null;
            foreach (string folder in (searchPath ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string candidate = System.IO.Path.Combine(folder.Trim(), ufs);
                if (System.IO.File.Exists(candidate))
                    return System.IO.Path.GetFullPath(candidate);
            }
            return System.IO.File.Exists(ufs) ? System.IO.Path.GetFullPath(ufs) : null;
        }

        /// <summary>Splits a name into device (root), directory, name, extension (with its dot) and version (none here).</summary>
        public static void ParseUfs(string ufs, out string device, out string directory, out string name, out string extension, out string version)
        {
            device = System.IO.Path.GetPathRoot(ufs) ?? string.Empty;
            string folder = System.IO.Path.GetDirectoryName(ufs) ?? string.Empty;
            directory = folder.Length >= device.Length ? folder.Substring(device.Length) : string.Empty;
            name = System.IO.Path.GetFileNameWithoutExtension(ufs);
            extension = System.IO.Path.GetExtension(ufs);
            version = string.Empty;
        }

        /// <summary>Whether the host name is a full (rooted) path.</summary>
        public static bool IsFullHfs(string hfs)
        {
            return !string.IsNullOrEmpty(hfs) && System.IO.Path.IsPathRooted(hfs);
        }

        public static bool IsEmbedded(string ufs)
        {
            return !string.IsNullOrEmpty(ufs) && ufs.EndsWith(">") && ufs.LastIndexOf(EmbeddedOpen) > 0;
        }

        public static string GetEmbeddedSuffix(string ufs)
        {
            return IsEmbedded(ufs) ? ufs.Substring(ufs.LastIndexOf(EmbeddedOpen)) : string.Empty;
        }

        public static string RemoveEmbeddedSuffix(string ufs)
        {
            return IsEmbedded(ufs) ? ufs.Substring(0, ufs.LastIndexOf(EmbeddedOpen)) : ufs;
        }

        /// <summary>A pseudo file is a device or a printer port rather than a file on disk ("PRN:", "LPT1:").</summary>
        public static bool IsPseudoFile(string ufs)
        {
            return !string.IsNullOrEmpty(ufs) && ufs.EndsWith(":");
        }

        public static string ReplaceString(string source, string oldValue, string newValue)
        {
            if (source == null || string.IsNullOrEmpty(oldValue))
                return source;
            int index = source.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
            return index < 0 ? source : source.Substring(0, index) + newValue + source.Substring(index + oldValue.Length);
        }
    }
}
