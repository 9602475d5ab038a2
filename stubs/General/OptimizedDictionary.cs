// Stand-in for the framework's general library: a named-value dictionary created only when something is stored.
using System.Collections.Generic;

namespace Bentley.Collections
{
    public class OptimizedDictionary<T> : IReadAndRemoveNamedValues<T>, IAddAndSetNamedValues<T>
    {
        private static readonly OptimizedDictionary<T> s_empty = new OptimizedDictionary<T> ();
        private readonly Dictionary<string, T> m_values = new Dictionary<string, T> ();

        /// <summary>Read access; a dictionary not yet created reads as empty.</summary>
        public static IReadAndRemoveNamedValues<T> GetToReadAndRemoveNamedValues (OptimizedDictionary<T> dictionary)
        {
            return dictionary ?? s_empty;
        }

        /// <summary>Write access; creates the dictionary on first use.</summary>
        public static IAddAndSetNamedValues<T> GetToAddAndSetNamedValues (ref OptimizedDictionary<T> dictionary)
        {
            if (dictionary == null)
                dictionary = new OptimizedDictionary<T> ();
            return dictionary;
        }

        public int Count { get { return m_values.Count; } }

        public T this[string name]
        {
            get { return m_values[name]; }
            set { m_values[name] = value; }
        }

        public void Add (string name, T value) { m_values.Add (name, value); }

        public bool ContainsKey (string name) { return m_values.ContainsKey (name); }

        public bool Remove (string name) { return m_values.Remove (name); }

        public IEnumerator<KeyValuePair<string, T>> GetEnumerator () { return m_values.GetEnumerator (); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () { return GetEnumerator (); }

        public bool TryGetValueAs<TValue> (string name, out TValue value)
        {
            T stored;
            if (m_values.TryGetValue (name, out stored) && stored is TValue)
            {
                value = (TValue)(object)stored;
                return true;
            }
            value = default (TValue);
            return false;
        }
    }
}
