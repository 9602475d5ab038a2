// Stand-in for the EC object framework: options for how query results are loaded.
using System;

namespace Bentley.EC.Persistence
{
    [Flags]
    public enum LoadModifiers
    {
        None = 0,
        LocalCopies = 1,
        BackingFiles = 2,
    }
}
