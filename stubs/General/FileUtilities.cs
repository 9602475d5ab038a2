// Stand-in for the general library: file helpers.
using System;
using System.Reflection;

namespace Bentley.General
{
    public static class FileUtilities
    {
        /// <summary>The full path of the file the assembly was loaded from.</summary>
        public static string FilePathOfAssembly (Assembly assembly)
        {
            return new Uri (assembly.EscapedCodeBase).LocalPath;
        }
    }
}
