/*
 * Describes value encodings as a label with a minimum and a maximum. It keeps two lazily created
 * shared lists of them, one for RGB colour components and one for intensity. RGBUnitTypeConverter
 * and IntensityUnitTypeConverter number these entries by position, so an entry's index in its list
 * is the value stored for it.
 */
using System.Collections.Generic;

namespace Bentley.PointCloud
{
    public class ImportUnit
{
    #region Variables

    private double                      m_MinValue;
    private double                      m_MaxValue;
    private string                      m_Label;

    #endregion

    public ImportUnit( string label, double minValue, double maxValue )
    {
        m_MinValue      = minValue;
        m_MaxValue      = maxValue;
        m_Label         = label;
    }

    public double MinValue
    {
        get { return m_MinValue; }
    }

    public double MaxValue
    {
        get { return m_MaxValue; }
    }

    public string Label
    {
        get { return m_Label; }
    }
}

// Implement a singleton pattern to create only
// one instance of the list.
[System.Reflection.DefaultMemberAttribute("Item")]
public class ImportRGBUnitList : List<ImportUnit>
{
    #region Variables

    /// <summary>
    /// Built on the first read of Instance and reused afterwards; the labels are localized at that
    /// moment.
    /// </summary>
    private static  ImportRGBUnitList           s_ImportList;

    #endregion

    public static ImportRGBUnitList Instance
    {
        get
        {
            if ( s_ImportList == null )
                s_ImportList = new ImportRGBUnitList();

            return s_ImportList;
        }
    }

    private ImportRGBUnitList()
    {
        // As RGB values, 0 is the 0 to 255 byte range and 1 is the 0.0 to 1.0 floating-point
        // range.
        Add( new ImportUnit( Utilities.GetLocalizedString("0 to 255 byte"),              0,          255 ) );
        Add( new ImportUnit( Utilities.GetLocalizedString("0.0 to 1.0 floating point"),  0,            1 ) );
    }
}

// Implement a singleton pattern to create only
// one instance of the list.
[System.Reflection.DefaultMemberAttribute("Item")]
public class ImportIntensityUnitList : List<ImportUnit>
{
    #region Variables

    private static  ImportIntensityUnitList           s_ImportList;

    #endregion

    public static ImportIntensityUnitList Instance
    {
        get
        {
            if ( s_ImportList == null )
                s_ImportList = new ImportIntensityUnitList();

            return s_ImportList;
        }
    }

    private ImportIntensityUnitList()
    {
        // As intensity values, 0 is byte, 1 float, 2 unsigned short and 3 signed short. This order
        // differs from PointChannelTypeConverter's list, where 1 is the short range and 3 the
        // floating-point range.
        Add( new ImportUnit( Utilities.GetLocalizedString("0 to 255 byte"),              0,        255 ) ); 
        Add( new ImportUnit( Utilities.GetLocalizedString("0.0 to 1.0 floating point"),  0,          1 ) ); 
        Add( new ImportUnit( Utilities.GetLocalizedString("0 to 65535 unsigned short"), 0,      65535 ) ); 
        Add( new ImportUnit( Utilities.GetLocalizedString("-32767 to 32767 short"),  -32767,     32767 ) ); 
    }
}
}
