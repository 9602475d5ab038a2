namespace Bentley.topoGRAPH.Reporting.Filters
{
    /// <summary>
    /// Options of the offsets and PI filters' choice combo: by stake (the name combos) or by points
    /// (the numbered combos).
    /// </summary>
    public enum FilterTypeOffsets
    {
        ByStake = 1,
        ByPoints = 2,
    }
}
