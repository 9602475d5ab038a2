// Stand-in for the EC object framework: copies a repository file into the working directory.
using Bentley.ECSystem.Operations;

namespace Bentley.EC.Persistence.Operations
{
    public class RetrieveBackingFileOperation : ECOperation
    {
        public RetrieveBackingFileOperation (object conflictHandler, bool overwriteLocal, bool skipWhenSame)
        {
            OverwriteLocal = overwriteLocal;
            if (conflictHandler is ResourceConflictHandling)
                ConflictHandling = (ResourceConflictHandling)conflictHandler;
        }

        public bool OverwriteLocal { get; private set; }

        /// <summary>What a working copy that differs from the repository's file gets: with none chosen (Prompt), the
        /// retrieval fails with FileRetrievalConflictException so that the caller can ask.</summary>
        public ResourceConflictHandling ConflictHandling { get; private set; }
    }
}
