// The add-in's data model namespace, which Keyins imports; none of its types is used here.
namespace Bentley.StartPoint.DataModel
{
    internal static class DataModelNamespace
    {
    }
}
