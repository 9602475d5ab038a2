// Stand-in for the extension discovery library: what a search provider reports of one extension assembly.
using System;

namespace Bentley.ExtensionDiscovery
{
    public class ExtensionDescriptor
    {
        public ExtensionDescriptor (string category, string name, string compatibility, string description, Guid id, string assemblyPath)
        {
            Category = category;
            Name = name;
            Compatibility = compatibility;
            Description = description;
            Id = id;
            AssemblyPath = assemblyPath;
        }

        public string Category { get; private set; }

        public string Name { get; private set; }

        public string Compatibility { get; private set; }

        public string Description { get; private set; }

        public Guid Id { get; private set; }

        public string AssemblyPath { get; private set; }
    }
}
