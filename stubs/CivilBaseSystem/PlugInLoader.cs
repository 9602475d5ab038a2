// Stand-in for the civil base system: finds plug-in classes; a derived loader says where to look.
using System;

namespace Bentley.Civil.BCSystem
{
    public abstract class PlugInLoader
    {
        /// <summary>Replaces configuration variables embedded in a search path.</summary>
        protected abstract string ExpandEmbeddedVariables (string inString);

        /// <summary>The classes marked with the attribute in the assemblies this loader searches.</summary>
        protected abstract Type[] LocatePlugInsInAssemblies (Type plugInAttribute);

        internal Type[] Locate (Type plugInAttribute)
        {
            return LocatePlugInsInAssemblies (plugInAttribute) ?? new Type[0];
        }
    }
}
