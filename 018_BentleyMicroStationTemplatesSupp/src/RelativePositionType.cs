namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The relative position of an entry.
    /// </summary>
    public enum RelativePositionType
    {
    /// <summary>
    /// Before is zero, so an unset position means Before.
    /// </summary>
    Before=0,
    After = 1,
    }
    }
