namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The type of the ICON, this determines the area to search the icon ID for.
    /// Normal windows icon format
    /// bitmap format
    /// MDL Resource
    /// </summary>
    public enum IconFormatType
    {
    /// <summary>
    /// The values skip 1 to 3; set them explicitly and never rely on their order.
    /// </summary>
    ICONFORMAT_MdlResource =0,
    ICONFORMAT_BitMap = 4,
    ICONFORMAT_Icon =5,
    }
    }
