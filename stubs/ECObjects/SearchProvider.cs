// Stand-in for the extension discovery library: a source the framework asks for the extensions of a category.
using System.Collections.Generic;

namespace Bentley.ExtensionDiscovery
{
    public abstract class SearchProvider
    {
        public abstract IList<ExtensionDescriptor> FindExtensions (string category, string compatibility);
    }
}
