using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Drag status values. Passed to postDraggingModified().
  /// </summary>
	[Wrapper("OdDb::DragStatus")]
  public enum DragStatus : int
  {
    /// <summary>
    /// Start dragging the object.
    /// </summary>
    DragStart = 0,
    /// <summary>
    /// Stop dragging the object.
    /// </summary>
    DragEnd = 1,
    /// <summary>
    /// Abort the dragging.
    /// </summary>
    DragAbort = 2
  }
}
