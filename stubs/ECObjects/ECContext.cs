// Stand-in for the EC object framework's expressions: the symbols an expression can name. A name is looked up
// ignoring case; a symbol added later under the same name hides the earlier one.
using System;
using System.Collections.Generic;

namespace Bentley.ECObjects.Expressions
{
    public class ECContext
    {
        private readonly List<Symbol> m_symbols = new List<Symbol> ();

        public ECContext ()
        {
        }

        public void AddSymbol (Symbol symbol)
        {
            m_symbols.Add (symbol);
        }

        public IList<Symbol> Symbols
        {
            get { return m_symbols.AsReadOnly (); }
        }

        /// <summary>The symbol of that name; null when there is none.</summary>
        public Symbol FindSymbol (string name)
        {
            return m_symbols.FindLast (s => string.Equals (s.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
