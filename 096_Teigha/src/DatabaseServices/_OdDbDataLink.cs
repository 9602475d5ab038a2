using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Context in which the source of a data link is requested.
  /// </summary>
  public enum DataLinkGetSourceContext : int
  {
    /// <summary>
    /// Unknown context.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Requested by eTransmit.
    /// </summary>
    Etransmit = 1,
    /// <summary>
    /// Requested by the xref manager.
    /// </summary>
    XrefManager = 2,
    /// <summary>
    /// Requested by the file watcher.
    /// </summary>
    FileWatcher = 3,
    /// <summary>
    /// Requested in another context.
    /// </summary>
    Other = 4,
    /// <summary>
    /// Requests the original path.
    /// </summary>
    OrignalPath = 256,
  }

  /// <summary>
  /// Options of a data link.
  /// </summary>
  public enum DataLinkOption : int
  {
    /// <summary>
    /// No options.
    /// </summary>
    None = 0,
    /// <summary>
    /// Anonymous data link.
    /// </summary>
    Anonymous = 1,
    /// <summary>
    /// Keep the cached data.
    /// </summary>
    PersistCache = 2,
    /// <summary>
    /// Disabled in LT.
    /// </summary>
    DisableInLT = 4,
  }
}
