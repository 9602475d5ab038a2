using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  // Enums for OdDbBlockTableRecord

  [Wrapper("OdDbBlockTableRecord::BlockScaling")]
  public enum BlockScaling : int
  {
  /// <summary>
  /// Examines the Dependent Elements and Partial properties to determine how to scale block. (Default)
  /// </summary>
    Any = 0,
  /// <summary>
  /// Scales block uniformly for x, y, and z.    
  /// </summary>
    Uniform = 1,
  }

  // Enums for OdDbDynBlockReferenceProperty

  /// <summary>
  /// Values to indicate the units type for a BlockReferenceProperty.
  /// </summary>
	[Wrapper("OdDbDynBlockReferenceProperty::UnitsType")]
  public enum DynamicBlockReferencePropertyUnitsType
  {
    /// <summary>
    /// No units are specified.
    /// </summary>
    NoUnits = 0,
    /// <summary>
    /// Angular units.
    /// </summary>
    Angular = 1,
    /// <summary>
    /// Distance units.
    /// </summary>
    Distance = 2,
    /// <summary>
    /// Area units.
    /// </summary>
    Area = 3
  }

  /// <summary>
  /// Values to indicate whether a property is a collision property.
  /// </summary>
  public enum CollisionType
  {
    /// <summary>
    /// No collision detection.
    /// </summary>
    None = 0,
    /// <summary>
    /// Check collisions between solid objects.
    /// </summary>
    Solid = 1
  }

  /// <summary>
  /// Values to indicate the organization of a dynamic block reference property value.
  /// </summary>
  public enum ColumnType
  {
    /// <summary>
    /// No tables are shown.
    /// </summary>
    NoColumns = 0,
    /// <summary>
    /// Static columns width shown in table.    
    /// </summary>
    StaticColumns = 1,
    /// <summary>
    /// Dynamic columns width shown in table
    /// </summary>
    DynamicColumns = 2
  }
}
