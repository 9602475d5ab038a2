// Stand-in for the EC object framework's expressions: a named set of instances whose property values an expression
// reads as Name.Property (the first instance that has the property gives its value).
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Expressions
{
    public class InstanceListSymbol : Symbol
    {
        public InstanceListSymbol (string name, ECInstanceList instances) : base (name)
        {
            Instances = instances;
        }

        public ECInstanceList Instances { get; private set; }
    }
}
