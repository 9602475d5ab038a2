// Stand-in for the host program: what every property enabler the property manager holds has.
namespace Bentley.Properties
{
    public interface IPropertyEnabler
    {
        string Name { get; set; }
        string DisplayLabel { get; set; }
        Bentley.ECObjects.Schema.IECSchema Schema { get; }
    }
}
