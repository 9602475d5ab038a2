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
            string path = string.IsNullOrEmpty(directory) ? file : Path.Combine(directory, file);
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
