// Stand-in for the design-explorer framework: the action generators a tree provider asks for the actions of a node.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public class ActionGeneratorManager
    {
        private readonly List<IActionGenerator> m_generators = new List<IActionGenerator> ();

        public void AddActionGenerator (IActionGenerator generator)
        {
            if (!m_generators.Contains (generator))
                m_generators.Add (generator);
        }

        public void RemoveActionGenerator (IActionGenerator generator)
        {
            m_generators.Remove (generator);
        }

        /// <summary>The actions every generator gives for the node; returns how many.</summary>
        public int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            int count = 0;
            foreach (IActionGenerator generator in m_generators)
                count += generator.GetActionList (nodeIn, actionListOut);
            return count;
        }
    }
}
