namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The return status code used by the many functions in the code base.
    /// </summary>
    public enum ReturnStatus
        {
        /// <summary>
        /// Cancel is negative and apart from Error, so test for Success rather than for a non-zero
        /// value.
        /// </summary>
        Cancel = -1,
        Success = 0,
        Error = 1,
        }
    }
