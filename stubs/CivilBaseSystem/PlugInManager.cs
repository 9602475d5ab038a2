// Stand-in for the civil base system: the one plug-in manager of the process; it asks its loader for the classes
// marked with a plug-in attribute and creates one object of each.
using System;
using System.Collections.Generic;

namespace Bentley.Civil.BCSystem
{
    public class PlugInManager
    {
        private static PlugInManager s_instance;
        private readonly PlugInLoader m_loader;
        private readonly Dictionary<Type, List<object>> m_plugIns = new Dictionary<Type, List<object>> ();

        private PlugInManager (PlugInLoader loader)
        {
            m_loader = loader;
        }

        /// <summary>The manager; InvalidOperationException until Initialize has run.</summary>
        public static PlugInManager Instance
        {
            get
            {
                if (null == s_instance)
                    throw new InvalidOperationException ("PlugInManager is not initialized");
                return s_instance;
            }
        }

        public static void Initialize (PlugInLoader loader)
        {
            if (null == loader)
                throw new ArgumentNullException ("loader");
            s_instance = new PlugInManager (loader);
        }

        /// <summary>Creates each class the loader finds for the attribute (once per class) and returns the objects.</summary>
        public object[] InstantiatePlugIns (Type plugInAttribute)
        {
            List<object> plugIns;
            if (!m_plugIns.TryGetValue (plugInAttribute, out plugIns))
            {
                plugIns = new List<object> ();
                m_plugIns[plugInAttribute] = plugIns;
                foreach (Type type in m_loader.Locate (plugInAttribute))
                    if (!type.IsAbstract && null != type.GetConstructor (Type.EmptyTypes))
                        plugIns.Add (Activator.CreateInstance (type));
            }
            return plugIns.ToArray ();
        }
    }
}
