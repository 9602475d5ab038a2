namespace Bentley.topoGRAPH.Reporting.Filters
{
    /// <summary>
    /// Options of the progressive (from/to) report filters' choice combo.
    /// </summary>
    public class ProgressFilter
    {
        /// <summary>
        /// 1 is the report's default option (the name combos); 2 filters by point number or stake
        /// (the numbered combos).
        /// </summary>
        public enum eTypeFilter
        {
            Default = 1,
            PointNumber = 2,
            Stake = 2,
        }
    }
}
