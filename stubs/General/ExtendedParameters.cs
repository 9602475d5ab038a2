// Stand-in for the EC object framework: extended parameters kept in a dictionary.
using System.Collections;
using System.Collections.Generic;
using Bentley.Collections;

namespace Bentley.EC.Persistence
{
    public class ExtendedParameters : IExtendedParameters
    {
        private readonly OptimizedDictionary<object> m_values = new OptimizedDictionary<object> ();

        /// <summary>Parameters holding the one value under the name.</summary>
        public static IExtendedParameters Create (string name, object value)
        {
            IExtendedParameters parameters = Create ();
            parameters.Add (name, value);
            return parameters;
        }

        public static IExtendedParameters Create ()
        {
            return new ExtendedParameters ();
        }

        public object this[string name]
        {
            get { return m_values[name]; }
            set { m_values[name] = value; }
        }

        public int Count { get { return m_values.Count; } }

        public void Add (string name, object value) { m_values.Add (name, value); }

        public bool ContainsKey (string name) { return m_values.ContainsKey (name); }

        public bool Remove (string name) { return m_values.Remove (name); }

        public bool TryGetValueAs<TValue> (string name, out TValue value) { return m_values.TryGetValueAs (name, out value); }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator () { return m_values.GetEnumerator (); }

        IEnumerator IEnumerable.GetEnumerator () { return GetEnumerator (); }
    }
}
