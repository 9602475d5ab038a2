// Stand-in for the EC object framework's expressions: a named entry of an ECContext.
namespace Bentley.ECObjects.Expressions
{
    public abstract class Symbol
    {
        protected Symbol (string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
