using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Dimension arrow flag values.
  /// </summary>
	[Wrapper("DimArrowFlags")]
public enum DimArrowFlag : int
  {
    /// <summary>
    /// FirstArrow is 0, so it cannot be found by masking. Compare for equality instead.
    /// </summary>
    FirstArrow = 0x00000000,
    SecondArrow = 0x00000001
  }
  
	[Wrapper("OdDbDimAssocEnums.h:OdDbDimAssocAssociativeType")]
		public enum OdDbDimAssocAssociativeType : int
		{
			kNotAssociative = 0,
			kFirstPointAssociative = 0x1,
			kSecondPointAssociative = 0x2,
			/// <summary>
			/// Both point bits set: 0x1 | 0x2 = 0x3.
			/// </summary>
			kFirstAndSecondPointAssociative = 0x3,
		}
		
	[Wrapper("OdDbDimAssocEnums.h:OdDbDimAssocRotatedType")]
		public enum OdDbDimAssocRotatedType : int
		{
			kRotatedHorizontal = 0,
			kRotatedVertical = 1,
			kRotatedAligned = 2,
		}
}

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Values that specify the type of center mark.
  /// </summary>
  public enum DimensionCenterMarkType : int
  {
    /// <summary>
    /// A mark.
    /// </summary>
    Mark = 0,
    /// <summary>
    /// A line.
    /// </summary>
    Line = 1,
    /// <summary>
    /// No center mark.
    /// </summary>
    None = 2,
  }
}
