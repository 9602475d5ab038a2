// Stand-in for the EC object framework: a source of results that knows their count and is walked once in order.
using System.Collections.Generic;

namespace Bentley.ECSystem
{
    public interface IPageableContainerDataSupplier<T> : IEnumerable<T>, IEnumerator<T>
    {
        int Count { get; }
        IEnumerable<T> Items { get; }
    }
}
