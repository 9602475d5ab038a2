// Stand-in for the EC object framework: builds the ordered list of operations a batch runs on each item.
using System.Collections.Generic;
using Bentley.ECSystem.Operations;

namespace Bentley.EC.Persistence.Operations
{
    public static class OperationSequenceHelper
    {
        public static IList<ECOperation> CreateSequence (params ECOperation[] operations)
        {
            return new List<ECOperation> (operations);
        }
    }
}
