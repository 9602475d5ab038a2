// Stand-in for the OGR-to-EC mapping library: the instances a query found, read one by one.
using Bentley.ECObjects.Instance;

namespace Bentley.OgrECMapping
{
    public interface IOgrInstanceCursor
    {
        /// <summary>The next instance; null after the last.</summary>
        IECInstance Read ();

        /// <summary>How many instances the cursor holds.</summary>
        int ResultCount { get; }

        void Close ();
    }
}
