namespace Bentley.DgnReport
{
    /// <summary>
    /// A report drawn into the design file as a table.
    /// </summary>
    public interface IECDgnReport
    {
        /// <summary>
        /// Queries the report's rows and places them as a table; false when nothing was drawn.
        /// </summary>
        bool InitializeReportStructure(string templateID);
    }
}
