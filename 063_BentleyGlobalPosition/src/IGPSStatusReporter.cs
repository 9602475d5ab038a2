namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Interface for reporting back string status to the user
  /// </summary>
  public interface IGPSStatusReporter
    {
    /// <summary>
    /// Provide a user recognizable string describing a driver action or problem.
    /// </summary>
    /// <param name="status">Status text to show to the user</param>
    void ShowStatus(string status);
    }
  }
