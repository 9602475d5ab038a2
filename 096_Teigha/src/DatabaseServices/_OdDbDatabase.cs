using System;
using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  // Enums for OdDb

  /// <summary>
  /// Defines end caps on the ends of drawn lines.
  /// </summary>
	[Wrapper("OdDb::EndCaps")]
public enum EndCap : int
  {
    /// <summary>
    /// No endcap.
    /// </summary>
    None = 0,
    /// <summary>
    /// Round endcap.
    /// </summary>
    Round = 1,
    /// <summary>
    /// Angle endcap.
    /// </summary>
    Angle = 2,
    /// <summary>
    /// Square endcap.
    /// </summary>
    Square = 3,
  }


  // Enums for OdDbDatabase

  /// <summary>
  /// Which set of lights to use by default when rendering.
  /// </summary>
  public enum DefaultLightingType
  {
    /// <summary>
    /// OneDistantLight - One distant light with the default intensity (1.0) that casts light from the front of a model to a point 45
    /// degrees above the XY plane and halfway between the X and Y axes.
    /// </summary>
    OneDistantLight = 0,
    /// <summary>
    /// TwoDistantLights - Two distant lights, each with an intensity of 0.5 that cast light from the front of a model to a point 45
    /// degree above the XY plane and halfway between the X and Y axes.
    /// </summary>
    TwoDistantLights = 1
  }

  /// <summary>
  /// Visual style types applied to an entity.
  /// </summary>
	[Wrapper("AcDbEntity::VisualStyleType")]
  public enum EntityVisualStyleType : int
  {
    /// <summary>
    /// Display the full Visual Style.
    /// </summary>
    FullVisualStyle = 0,
    /// <summary>
    /// Display the Visual Style face quality.
    /// </summary>
    FaceVisualStyle = 1,
    /// <summary>
    /// Display the Visual Style edge quality.
    /// </summary>
    EdgeVisualStyle = 2,
  }

  /// <summary>
  /// Erase options.
  /// </summary>
  [FlagsAttribute]
public enum EraseFlags : int
  {
    /// <summary>
    /// Erase zero length curve.
    /// </summary>
    ZeroLengthCurve = 1,
    /// <summary>
    /// Erase empty text.
    /// </summary>
    EmptyText = 2,
    /// <summary>        
    /// Erase empty objects.
    /// </summary>
    AllEmptyObj = -1,
  }

}
