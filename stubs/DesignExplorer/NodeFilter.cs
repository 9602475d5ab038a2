// Stand-in for the design-explorer framework: decides which nodes a view shows; the result can be negated.
namespace Bentley.DesignExplorer
{
    public abstract class NodeFilter
    {
        private readonly bool m_doNotNegate;

        protected NodeFilter ()
            : this (true)
        {
        }

        protected NodeFilter (bool doNotNegateIn)
        {
            m_doNotNegate = doNotNegateIn;
        }

        protected abstract bool FilterNode (NavigatorNode nodeIn);

        /// <summary>Whether the node is shown: the filter's answer, negated when the filter was made so.</summary>
        public bool PassesFilter (NavigatorNode nodeIn)
        {
            return m_doNotNegate == FilterNode (nodeIn);
        }
    }
}
