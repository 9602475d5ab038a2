using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  // Enums for OdDbMLeaderStyle

  /// <summary>
  /// BlockConnectionType
  /// </summary>
	[Wrapper("OdDbMLeaderStyle::BlockConnectionType")]
  public enum BlockConnectionType
  {
      /// <summary>
      /// Connect extents of the block content
      /// </summary>
    ConnectExtents = 0,
      /// <summary>
      /// Connect base point of the block content
      /// </summary>
    ConnectBase = 1,
  }

  /// <summary>
  /// ContentType 
  /// </summary>
	[Wrapper("OdDbMLeaderStyle::ContentType")]
  public enum ContentType :int
  {
      /// <summary>
      /// None content
      /// </summary>
    NoneContent   = 0,
      /// <summary>
      /// Block content, insertion of the block
      /// </summary>
    BlockContent  = 1,
      /// <summary>
      /// MTEXT as content
      /// </summary>
    MTextContent  = 2,
      /// <summary>
      /// Tolerance content
      /// </summary>
    ToleranceContent = 3,
  }

  /// <summary>
  /// DrawLeaderOrderType
  /// </summary>
	[Wrapper("OdDbMLeaderStyle::DrawLeaderOrderType")]
  public enum DrawLeaderOrderType : int
  {
      /// <summary>
      /// Draw leader head first
      /// </summary>
    DrawLeaderHeadFirst  = 0,
      /// <summary>
      /// Draw leader tail first
      /// </summary>
    DrawLeaderTailFirst  = 1,
  }

  /// <summary>
  /// DrawMLeaderOrderType
  /// </summary>
	[Wrapper("OdDbMLeaderStyle::DrawMLeaderOrderType")]
  public enum DrawMLeaderOrderType : int
  {
      /// <summary>
      /// Draw content first
      /// </summary>
    DrawContentFirst  = 0,
      /// <summary>
      /// Draw leader first
      /// </summary>
    DrawLeaderFirst  = 1,
  }

  /// <summary>
  /// SegmentAngleType
  /// </summary>
	[Wrapper("OdDbMLeaderStyle::SegmentAngleType")]
  public enum AngleConstraint : int
  {
      /// <summary>
      /// Any angle, no restrictions
      /// </summary>
    DegreesAny = 0,
      /// <summary>
      /// Angle restrictions 15 degrees
      /// </summary>
    Degrees015 = 1,
      /// <summary>
      /// Angle restrictions 30 degrees
      /// </summary>
    Degrees030 = 2,
      /// <summary>
      /// Angle restrictions 45 degrees
      /// </summary>
    Degrees045 = 3,
      /// <summary>
      /// Angle restrictions 60 degrees
      /// </summary>
    Degrees060 = 4,
      /// <summary>
      /// Angle restrictions 90 degrees
      /// </summary>
    Degrees090 = 6,
      /// <summary>
      /// Angle restrictions horizontal angle (same as SetSetDoglegBaseDirection angle)
      /// </summary>
    DegreesHorz = 12,
  }
}
