// Stand-in for the EC reporting framework: the parts import the namespace Bentley.EC.ReportingServices.UI and call
// none of its members here; this type only makes the namespace exist.
namespace Bentley.EC.ReportingServices.UI
{
    public static class ReportingServicesUINamespace
    {
    }
}
