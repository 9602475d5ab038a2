/*
 * Four enumerations of property grid kinds. None of them has a None member, so each one's unset
 * value is its first member: Layer, Generic, General or Angle.
 */
namespace Bentley.topoGRAPH.PropertyGrids.PropertyTypes {
    public enum GuidListType {
        Layer = 0,
        Style = 1,
        Equipment = 2,
    }
    public enum PropertyButtonType {
        Generic = 0,
        Folder = 1,
        Points = 2,
    }
    public enum PropertyListType {
        General = 0,
        Styles = 1,
        Layers = 2,
        Patterns = 3,
        Fonts = 4,
    }
    /// <summary>
    /// Values run unbroken from 0 to 16, so a new kind needs a value of 17 or above.
    /// </summary>
    public enum PropertyType {
        Angle = 0,
        Point2D = 1,
        Point3D = 2,
        IntUpDown = 3,
        Bool = 4,
        Dimension = 5,
        Thickness = 6,
        Color = 7,
        Button = 8,
        GuidList = 9,
        Double = 10,
        Int = 11,
        List = 12,
        String = 13,
        Date = 14,
        Symbol = 15,
        Pattern = 16,
    }
}
