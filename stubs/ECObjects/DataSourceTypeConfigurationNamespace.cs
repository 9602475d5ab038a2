// Stand-in for the EC object framework: the parts import the namespace Bentley.EC.Persistence.DataSourceTypeConfiguration and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.EC.Persistence.DataSourceTypeConfiguration
{
    public static class DataSourceTypeConfigurationNamespace
    {
    }
}
