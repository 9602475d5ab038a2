// Stand-in for the framework's general library: read and remove access to named values.
using System.Collections.Generic;

namespace Bentley.Collections
{
    public interface IReadAndRemoveNamedValues<T> : IEnumerable<KeyValuePair<string, T>>
    {
        int Count { get; }
        T this[string name] { get; }
        bool ContainsKey (string name);
        bool TryGetValueAs<TValue> (string name, out TValue value);
        bool Remove (string name);
    }
}
