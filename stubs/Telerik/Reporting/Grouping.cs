// Stand-in for the Telerik reporting library: the expression a table group groups rows by (null: one group per row).
namespace Telerik.Reporting
{
    public class Grouping
    {
        public Grouping(string expression) { Expression = expression; }

        public string Expression { get; set; }
    }
}
