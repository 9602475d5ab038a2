using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  /// <summary>
  /// The Annotation type of this leader.
  /// </summary>
	[Wrapper("OdDbLeader::AnnoType")]
  public enum AnnotationType : int
  {
    /// <summary>
    /// Multiline text.
    /// </summary>
    MText = 0,
    /// <summary>
    /// Feature control frame - Tolerance.
    /// </summary>
    FeatureControlFrame = 1,
    /// <summary>
    /// Block reference.
    /// </summary>
    BlockRef = 2,
    /// <summary>
    /// No annotation specified.
    /// </summary>
    NoAnnotation = 3
  }
}
