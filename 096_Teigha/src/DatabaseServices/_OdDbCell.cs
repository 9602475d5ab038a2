using System;
using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
	/// <summary>
	/// Content type for cell
	/// </summary>
	public enum CellContentTypes
	{
		/// <summary>
		/// Undefined
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Content is field
		/// </summary>
		Field = 2,
		/// <summary>
		/// Content is value
		/// </summary>
		Value = 1,
		/// <summary>
		/// Content is block
		/// </summary>
		Block = 4,
	}

  /// <summary>
  /// Possible values of cell type
  /// </summary>
  public enum CellType : int
  {
      /// <summary>
      /// Unknown, can not be used during changing
      /// </summary>
    Unknown = 0,
    /// <summary>
    /// Integer value. CellType members are plain sequential codes from 0 to 11, not bits, so they
    /// cannot be combined.
    /// </summary>
    Integer = 1,
    /// <summary>
    /// Double value.
    /// </summary>
    Double = 2,
      /// <summary>
      /// CharPtr -> String
      /// </summary>
    CharPtr = 3,
      /// <summary>
      /// WithPoint -> Point3d
      /// </summary>
    Point = 4,
    /// <summary>
    /// Object id value. Codes 5 to 9 are the five id kinds: plain, hard owner, soft owner, hard
    /// pointer and soft pointer.
    /// </summary>
    ObjectId = 5,
    /// <summary>
    /// Hard owner id.
    /// </summary>
    HardOwnerId = 6,
    /// <summary>
    /// Soft owner id.
    /// </summary>
    SoftOwnerId = 7,
    /// <summary>
    /// Hard pointer id.
    /// </summary>
    HardPtrId = 8,
    /// <summary>
    /// Soft pointer id.
    /// </summary>
    SoftPtrId = 9,
      /// <summary>
      /// Can not be used during data changing
      /// </summary>
    Bool = 10,
      /// <summary>
      /// Can not be used during data changing
      /// </summary>
    Vector = 11,
  }

  /// <summary>
  /// Bitmasks that refer to the edges of a cell border.
  /// </summary>
  public enum CellEdgeMasks : int
  {
    /// <summary>
    /// Mask refers to the top edge.
    /// </summary>
    TopMask = 0x01,
    /// <summary>
    /// Mask refers to the right edge.
    /// </summary>
    RightMask = 0x02,
    /// <summary>
    /// Mask refers to the bottom edge.
    /// </summary>
    BottomMask = 0x04,
    /// <summary>
    /// Mask refers to the left edge.
    /// </summary>
    LeftMask = 0x08,
  }

  /// <summary>
  /// Values that indicate the manner in which content is aligned in a cell.
  /// </summary>
  public enum CellAlignment : int
  {
    /// <summary>
    /// Align the top-left corner of the content with the top-left corner of the cell.
    /// </summary>
    TopLeft = 1,
    /// <summary>
    /// Align the top center of the content at the cell top center.
    /// </summary>
    TopCenter = 2,
    /// <summary>
    /// Align the top-right corner of the content with the top-right corner of the cell.
    /// </summary>
    TopRight = 3,
    /// <summary>
    /// Align the middle center of the content at the cell middle left.
    /// </summary>
    MiddleLeft = 4,
    /// <summary>
    /// Align the middle center of the content at the cell middle center.
    /// </summary>
    MiddleCenter = 5,
    /// <summary>
    /// Align the middle center of the content at the cell middle right.
    /// </summary>
    MiddleRight = 6,
    /// <summary>
    /// Align the bottom-left corner of the content with the bottom-left corner of the cell.
    /// </summary>
    BottomLeft = 7,
    /// <summary>
    /// Align the bottom center of the content at the cell bottom center.
    /// </summary>
    BottomCenter = 8,
    /// <summary>
    /// Align the bottom-right corner of the content with the bottom-right corner of the cell.
    /// </summary>
    BottomRight = 9,
  }

  /// <summary>
  /// Enumerates the cell margins.
  /// </summary>
  public enum CellMargins : int
  {
    /// <summary>
    /// Top margin.
    /// </summary>
    Top = 0x01,
    /// <summary>
    /// Left margin.
    /// </summary>
    Left = 0x02,
    /// <summary>
    /// Bottom margin.
    /// </summary>
    Bottom = 0x04,
    /// <summary>
    /// Right margin.
    /// </summary>
    Right = 0x08,
  }

  /// <summary>
  /// Options that are used when setting a cell value, to to specify whether new cell
  /// content should be overridden.
  /// </summary>
  public enum CellOption : int
  {
    /// <summary>
    /// Use this flag to specify that the new cell value is to be created.
    /// </summary>
    None = 0,
    /// <summary>
    /// Use this flag to specify that the new cell value is to specify that existing
    /// formatting is preserved. Otherwise, the formatting is reset to the default.
    /// </summary>
    InheritCellFormat = 0x01,
  }

  /// <summary>
  /// Values that indicate whether a cell contains values used for labeling,
  /// or data.
  /// </summary>
  [Flags]
  public enum CellClass : int
  {
    /// <summary>
    /// The cell contains neither data nor a label.
    /// </summary>
    None = 0,

    /// <summary>
    /// The cell contains a label.
    /// </summary>
    Label = 0x1,

    /// <summary>
    /// The cell contains data.
    /// </summary>
    Data = 0x2,
  }

  /// <summary>
  /// Defines how cell content is arranged in a cell.
  /// </summary>
  public enum CellContentLayout : int
  {
    /// <summary>
    /// Stack the content of the cell horizontally.
    /// </summary>
    StackedHorizontal = 2,
    /// <summary>
    /// Stack the content of the cell vertically.
    /// </summary>
    StackedVertical = 4,
    /// <summary>
    /// Arrange the cell content in text lines, based on the contents.
    /// </summary>
    Flow = 1,
  }

  /// <summary>
  /// Enumerates event properties for a cell or cell style
  /// </summary>
  public enum CellProperties : int
  {
    /// <summary>
    /// Failure or uninitialized. 
    /// </summary>
    Invalid = 0,
    /// <summary>
    /// Type of cell data. 
    /// </summary>
    DataType = 0x000000001,
    /// <summary>
    /// Format of the cell data. 
    /// </summary>
    DataFormat = 0x000000002,
    /// <summary>
    /// Cell content rotation. 
    /// </summary>
    Rotation = 0x000000004,
    /// <summary>
    /// Content scale. Each CellProperties member is a single bit, and the declaration order differs
    /// from the bit order: Alignment 0x10, ContentColor 0x20, TextStyle 0x40, TextHeight 0x80. Bits
    /// 0x1 through 0x40000 are all used, so every property together is 0x7FFFF. Invalid (0) matches
    /// no property bit.
    /// </summary>
    Scale = 0x000000008,
    /// <summary>
    /// Color of the cell content. 
    /// </summary>
    ContentColor = 0x000000020,
    /// <summary>
    /// Automatic scaling of the content. It is declared after ContentColor but uses bit 0x100,
    /// between TextHeight (0x80) and BackgroundColor (0x200).
    /// </summary>
    AutoScale = 0x000000100,
    /// <summary>
    /// Cell background color. 
    /// </summary>
    BackgroundColor = 0x000000200,
    /// <summary>
    /// Content alignment within the cell. 
    /// </summary>
    Alignment = 0x000000010,
    /// <summary>
    /// Left cell margin.
    /// </summary>
    MarginLeft = 0x0000000400,
    /// <summary>
    /// Top cell margin.
    /// </summary>
    MarginTop = 0x0000000800,
    /// <summary>
    /// Right cell margin. 
    /// </summary>
    MarginRight = 0x0000001000,
    /// <summary>
    /// Bottom cell margin. 
    /// </summary>
    MarginBottom = 0x0000002000,
    /// <summary>
    /// Layout style of the cell. 
    /// </summary>
    ContentLayout = 0x000004000,
    /// <summary>
    /// Cell merging is applied. 
    /// </summary>
    MergeAll = 0x000008000,
    /// <summary>
    /// Text flow direction and its orientation. 
    /// </summary>
    FlowDirBtoT = 0x000010000,
    /// <summary>
    /// Horizontal space between nested cell contents.
    /// </summary>
    MarginHorzSpacing = 0x000020000,
    /// <summary>
    /// Vertical space between nested cell contents. 
    /// </summary>
    MarginVertSpacing = 0x000040000,
    /// <summary>
    /// Height or size of the text in the cell. 
    /// </summary>
    TextHeight = 0x000000080,
    /// <summary>
    /// Style that is applied to text in the cell. 
    /// </summary>
    TextStyle = 0x000000040,
  }
  
  /// <summary>
  /// Bitmasks that indicate whether a cell has been edited,
  /// has options or properties that differ from their settings set by the
  /// cell style, or are in use.
  /// </summary>
  public enum CellStates : int
  {
      /// <summary>
      /// None (cell is not in edited state).  
      /// </summary>
    None = 0,
      /// <summary>
      /// Cell content is not in edited state.  
      /// </summary>
    ContentLocked = 0x000000001,
      /// <summary>
      /// Cell content is read-only.  
      /// </summary>
    ContentReadOnly = 0x000000002,
      /// <summary>
      /// Cell content is linked in OLE.  
      /// </summary>
    Linked = 0x000000004,
      /// <summary>
      /// Cell content is out of date. 
      /// </summary>
    ContentModifiedAfterUpdate = 0x000000008,
      /// <summary>
      /// Cell format is not in edited state.  
      /// </summary>
    FormatLocked = 0x000000010,
      /// <summary>
      /// Cell format is read-only.  
      /// </summary>
    FormatReadOnly = 0x000000020,
      /// <summary>
      /// Cell format is out of date. 
      /// </summary>
    FormatModifiedAfterUpdate = 0x000000040,
  }
}
