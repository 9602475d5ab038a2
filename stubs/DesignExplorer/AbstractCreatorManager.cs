// Stand-in for the design-explorer framework: the base of a manager that keeps the node creators registered with it.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public abstract class AbstractCreatorManager
    {
        private readonly List<INavigatorNodeCreator> m_creators = new List<INavigatorNodeCreator> ();

        /// <summary>The creators, the one added last first.</summary>
        protected IEnumerable<INavigatorNodeCreator> NavigatorNodeCreators
        {
            get
            {
                for (int i = m_creators.Count - 1; i >= 0; i--)
                    yield return m_creators[i];
            }
        }

        /// <summary>Registers a creator; one already registered is not added twice.</summary>
        public void AddNavigatorNodeCreator (INavigatorNodeCreator creator)
        {
            if (null != creator && !m_creators.Contains (creator))
                m_creators.Add (creator);
        }

        public void RemoveNavigatorNodeCreator (INavigatorNodeCreator creator)
        {
            m_creators.Remove (creator);
        }
    }
}
