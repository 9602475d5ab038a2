// Stand-in for the EC object framework: options for how changes are written.
using System;

namespace Bentley.EC.Persistence
{
    [Flags]
    public enum WriteModifiers
    {
        None = 0,
        BackupCopies = 1,
    }
}
