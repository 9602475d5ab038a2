// Stand-in for the EC object framework's expressions: a symbol that stands for a fixed value.
namespace Bentley.ECObjects.Expressions
{
    public class ValueSymbol : Symbol
    {
        public ValueSymbol (string name, object value)
            : base (name)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
