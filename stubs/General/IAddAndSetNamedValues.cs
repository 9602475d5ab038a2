// Stand-in for the framework's general library: add and set access to named values.
namespace Bentley.Collections
{
    public interface IAddAndSetNamedValues<T>
    {
        T this[string name] { set; }
        void Add (string name, T value);
    }
}
