// Stand-in for the framework's general library: an object that carries named extended data.
namespace Bentley.Collections
{
    public interface IExtendable
    {
        IReadAndRemoveNamedValues<object> ExtendedData { get; }
        IAddAndSetNamedValues<object> ExtendedDataValueSetter { get; }
    }
}
