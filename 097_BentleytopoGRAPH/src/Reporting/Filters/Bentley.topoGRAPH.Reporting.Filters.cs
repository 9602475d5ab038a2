/*
 * IReportFilter supplies a DelegateFilter that maps one object to another.
 */
namespace Bentley.topoGRAPH.Reporting.Filters {
    public delegate object DelegateFilter(object o);
    public interface IReportFilter {
        DelegateFilter GetDelegateFilter();
    }
}
