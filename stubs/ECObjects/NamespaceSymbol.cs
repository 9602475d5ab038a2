// Stand-in for the EC object framework's expressions: a symbol that holds a context of further symbols, reached as
// Namespace.Member.
namespace Bentley.ECObjects.Expressions
{
    public class NamespaceSymbol : Symbol
    {
        public NamespaceSymbol (string name, ECContext context)
            : base (name)
        {
            Context = context;
        }

        public ECContext Context { get; private set; }
    }
}
