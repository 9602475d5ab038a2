namespace Bentley.Civil.CadSystem
{
        /// <summary>
    /// A Enumeration indicating the filtering outcome
    /// </summary>
    public enum LocateFilterResponse
    {
        /// <summary>
        /// Response is neutral
        /// </summary>
        Neutral = 0,
        /// <summary>
        /// HitPath is accepted
        /// </summary>
        Accept = 1,

        /// <summary>
        /// HitPath should be rejected
        /// </summary>
        Reject = 2
    }
                                                              
}
