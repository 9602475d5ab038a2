// Stand-in for the host program: an element made of component elements (a cell, a complex chain), kept in memory.
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation.Elements
{
    public class ComplexElement : Element
    {
        private readonly List<Element> m_components = new List<Element> ();

        public ComplexElement (ModelReference model, ElementType type) : base (model, type)
        {
        }

        public IList<Element> Components
        {
            get { return m_components; }
        }
    }
}
