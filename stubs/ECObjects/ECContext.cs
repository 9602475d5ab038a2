// Stand-in for the EC object framework's expressions: the symbols an expression can name. A name is looked up
// ignoring case; a symbol added later under the same name hides the earlier one.
using System;
using System.Collections.Generic;

namespace Bentley.ECObjects.Expressions
{
    public class ECContext
    {
        private readonly List<Symbol> m_symbols = new List<Symbol> ();

        private static readonly ECContext s_globals = new ECContext ();
        private readonly ECContext m_parent;

        public ECContext ()
        {
        }

        /// <summary>A context whose names not found in it are looked up in the parent.</summary>
        public ECContext (ECContext parent)
        {
            m_parent = parent;
        }

        /// <summary>The context shared by the whole session.</summary>
        public static ECContext Globals
        {
            get { return s_globals; }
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
            return m_symbols.FindLast (s => string.Equals (s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? (null == m_parent ? null : m_parent.FindSymbol (name));
        }
    }
}
