using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Deep clone operation types.
  /// </summary>
	[Wrapper("OdDb::DeepCloneType")]
  public enum DeepCloneType : int
  {
    Copy = 0,
    Explode = 1,
    Block = 2,
    XrefBind = 3,
    SymbolTableMerge = 4,
    /// <summary>
    /// Wblock is 7. Insert (6) is declared last, so the numeric order differs from the declaration
    /// order, and no member has the value 5.
    /// </summary>
    Wblock = 7,
    Objects = 8,
    XrefInsert = 9,
    InsertCopy = 10,
    WblockObjects = 11,
    Insert = 6,
  }

  /// <summary>
  /// Values to describe preferred duplicate name cloning and name mangling.
  /// </summary>
	[Wrapper("OdDb::DuplicateRecordCloning")]
  public enum DuplicateRecordCloning : int
  {
    /// <summary>
    /// no effect
    /// </summary>
    NotApplicable = 0,
    /// <summary>
    /// Codes 1 to 4 are plain values, not flags. NotApplicable (0) is the default.
    /// </summary>
    Ignore = 1,
    Replace = 2,
    RefMangleName = 3,
    MangleName = 4,
    /// <summary>
    /// the same as kDrcMangleName, but used for default names determination in autocad
    /// </summary>
    UnmangleName = 5,
  }

  /// <summary>
  /// Values for specifying value of $WORLDVIEW.
  /// </summary>
	[Wrapper("OdDb::WorldView")]
    
  public enum WorldView : int
  {
    /// <summary>
    /// X axis points right, and Y axis points up.
    /// </summary>
    XRightYUp = 1,
    /// <summary>
    /// X axis points into the screen, and Y axis points right.
    /// </summary>
    XInYRight = 2,
    /// <summary>
    /// Leaves UCS of an active view unchanged.
    /// </summary>
    Do_not_set = 0
  }
}
