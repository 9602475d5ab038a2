// Stand-in for the VisualHint smart property grid: a handle on one row of the grid and its place in the tree.
using System.Collections.Generic;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyEnumerator
    {
        private readonly List<PropertyEnumerator> children = new List<PropertyEnumerator>();

        internal PropertyEnumerator(Property property, PropertyEnumerator parent)
        {
            Property = property;
            Parent = parent;
            if (parent != null)
                parent.children.Add(this);
        }

        public Property Property { get; private set; }

        /// <summary>Null for a root category.</summary>
        public PropertyEnumerator Parent { get; private set; }

        public IList<PropertyEnumerator> Children { get { return children.AsReadOnly(); } }

        public int Depth { get { return Parent == null ? 0 : Parent.Depth + 1; } }
    }
}
