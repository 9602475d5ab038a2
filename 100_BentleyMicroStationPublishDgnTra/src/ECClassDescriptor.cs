using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.PublishDgn.Common
    {
    /// <summary>
    /// A class as ECSchemaAnalyzer sees it: the class and the analyzed classes derived from it.
    /// </summary>
    public class ECClassDescriptor
        {
        private readonly List<ECClassDescriptor> m_directlyDerived = new List<ECClassDescriptor> ();

        public ECClassDescriptor (IECClass ecClass)
            {
            Class = ecClass;
            }

        public IECClass Class { get; private set; }

        internal List<ECClassDescriptor> DirectlyDerived
            {
            get { return m_directlyDerived; }
            }

        /// <summary>
        /// Every class derived from this one, directly or through others, nearest first.
        /// </summary>
        public List<IECClass> GetDerivedClasses ()
            {
            List<IECClass> derived = new List<IECClass> ();
            List<ECClassDescriptor> pending = new List<ECClassDescriptor> (m_directlyDerived);
            for (int i = 0; i < pending.Count; i++)
                {
                if (derived.Contains (pending[i].Class))
                    continue;
                derived.Add (pending[i].Class);
                pending.AddRange (pending[i].m_directlyDerived);
                }
            return derived;
            }
        }
    }
