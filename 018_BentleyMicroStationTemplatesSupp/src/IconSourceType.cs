/*
 * Gives each icon origin an explicit, distinct integer code from 0 through 9.
 */
namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Specifies where the icon was found
    /// </summary>
    public enum IconSourceType
        {
        /// <summary>
        /// Zero is this enum's default value, so an unassigned field of this type reads as
        /// ICONSOURCE_UnknownIco.
        /// </summary>
        ICONSOURCE_UnknownIco = 0,
        ICONSOURCE_UnknownBmp = 1,
        ICONSOURCE_BMP = 2,
        ICONSOURCE_MA = 3,
        ICONSOURCE_DLL = 4,
        ICONSOURCE_Application =5,
        ICONSOURCE_ICO = 6,
        ICONSOURCE_Dgnlib=7,
        ICONSOURCE_CurrentFile = 8,
        ICONSOURCE_RSC = 9,
        }
    }
