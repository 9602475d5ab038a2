namespace TortaTix
{
    /// <summary>
    /// Reason added to CPStatus.SearchItem when a search finds nothing.
    /// </summary>
    public enum CPTerm
    {
        CPProgNotFound = 1,
        CPNotFoundCurveInAlignment = 2
    }
}
