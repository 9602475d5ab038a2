using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Specifies the type of helix constraint.
  /// </summary>
	[Wrapper("OdDbHelix::ConstrainType")]
  public enum ConstrainType : int
  {
    /// <summary>
    /// Constrain on turn height.
    /// </summary>
    TurnHeight = 0,
    /// <summary>
    /// Constrain on number of turns.
    /// </summary>
    Turns = 1,
    /// <summary>
    /// Constrain on height.
    /// </summary>
    Height = 2
  }
}
