// Stand-in for the design-explorer framework: what turns a resource key into text.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IStringLocalizer
    {
        string GetLocalizedString (string resourceStringIn);
    }
}
