// Stand-in for the EC object framework: instances to be written, each with its state (new, modified, deleted) and
// the baseline (earlier state) it was changed from.
using System.Collections;
using System.Collections.Generic;
using Bentley.ECObjects.Instance;

namespace Bentley.EC.Persistence
{
    public class ChangeSet : IEnumerable<IECInstance>, System.IDisposable
    {
        private readonly List<IECInstance> m_instances = new List<IECInstance> ();
        private readonly Dictionary<IECInstance, ChangeSetElementState> m_states = new Dictionary<IECInstance, ChangeSetElementState> ();
        private readonly Dictionary<IECInstance, IECInstance> m_baselines = new Dictionary<IECInstance, IECInstance> ();

        public void Add (IECInstance instance, ChangeSetElementState state)
        {
            Add (instance, state, null);
        }

        public void Add (IECInstance instance, ChangeSetElementState state, IECInstance baseline)
        {
            if (!m_states.ContainsKey (instance))
                m_instances.Add (instance);
            m_states[instance] = state;
            if (null != baseline)
                m_baselines[instance] = baseline;
        }

        public void Add (IEnumerable<IECInstance> instances, ChangeSetElementState state)
        {
            foreach (IECInstance instance in instances)
                Add (instance, state, null);
        }

        /// <summary>Adds the instance as modified.</summary>
        public void Add (IECInstance instance)
        {
            Add (instance, ChangeSetElementState.Modified, null);
        }

        public void MarkModified (IECInstance instance)
        {
            Add (instance, ChangeSetElementState.Modified, GetBaseline (instance));
        }

        /// <summary>The change set holds nothing to release.</summary>
        public void Dispose ()
        {
        }

        public int Count
        {
            get { return m_instances.Count; }
        }

        public ChangeSetElementState GetState (IECInstance instance)
        {
            ChangeSetElementState state;
            return m_states.TryGetValue (instance, out state) ? state : ChangeSetElementState.Unchanged;
        }

        /// <summary>The instance as it was before the change; null when none was given.</summary>
        public IECInstance GetBaseline (IECInstance instance)
        {
            IECInstance baseline;
            return m_baselines.TryGetValue (instance, out baseline) ? baseline : null;
        }

        public IEnumerator<IECInstance> GetEnumerator ()
        {
            return m_instances.GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}
