using Teigha.Runtime;


namespace Teigha.Colors
{
  // Enums for OdCmTransparency

  /// <summary>Transparency methods</summary>
	[Wrapper("OdCmTransparency::transparencyMethod")]
  public enum TransparencyMethod : int
  {
	  /// <summary>Color is determined by block reference.</summary>
    ByBlock = 1,
	  /// <summary>Color is neutral (this is the default color)</summary>
    ByLayer = 0,
	  /// <summary>From 0(invisible to 100%(opaque)</summary>
    ByAlpha = 2,
    /// <summary>Return errors or unknow</summary>
    ErrorValue = 3,
  }
}

namespace Teigha.Colors
{
  // Enums for OdCmEntityColor

  /// <summary>
  /// Publishing method for an entity color.
  /// </summary>
	[Wrapper("OdCmEntityColor::ColorMethod")]
public enum ColorMethod : int
  {
	/// <summary>
	/// None.
	/// </summary>
	None = 200,
	/// <summary>
	/// Layer is frozen.
	/// </summary>
	LayerFrozen = 199,
	/// <summary>
	/// Layer is off.
	/// </summary>
	LayerOff = 198,
	/// <summary>
	/// Foreground color.
	/// </summary>
	Foreground = 197,
	/// <summary>
	/// Color by pen number.
	/// </summary>
	ByPen = 196,
	/// <summary>
	/// ByColor by AutoCAD color index.
	/// </summary>
	ByAci = 195,
	/// <summary>
	/// By color-value identifier (RGB, HSL or CMYK).
	/// </summary>
	ByColor = 194,
	/// <summary>
	/// By entity color.
	/// </summary>
	ByBlock = 193,
	/// <summary>
	/// By layer color.
	/// </summary>
	ByLayer = 192,
  }
}
