namespace Bentley.topoGRAPH.Reporting.Filters
{
    /// <summary>
    /// Options of the staking-grade filters' choice combo: by id (the name combos) or by stake
    /// (the numbered combos).
    /// </summary>
    public enum ReportFilterStakingGradeTypes
    {
        ID = 1,
        Stake = 2,
    }
}
