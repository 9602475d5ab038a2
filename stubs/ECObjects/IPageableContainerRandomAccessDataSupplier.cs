// Stand-in for the EC object framework: a source of results that knows their count and hands out any range of them.
using System;
using System.Collections.Generic;

namespace Bentley.ECSystem
{
    public interface IPageableContainerRandomAccessDataSupplier<T> : IDisposable
    {
        int Count { get; }
        IEnumerable<T> Items { get; }
        IEnumerable<T> ItemsInRange (int index, int count);
    }
}
