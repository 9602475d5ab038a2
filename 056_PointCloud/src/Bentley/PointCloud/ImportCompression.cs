/*
 * Pairs a display label with a compression value and keeps the four import compression choices in
 * one lazily created shared list.
 */
using System.Collections.Generic;

namespace Bentley.PointCloud
{
    public class ImportCompression
{
    #region Variables

    private double  m_Compression;
    private string  m_Label;

    #endregion

    public ImportCompression( string label, double value )
    {
        m_Compression   = value;
        m_Label         = label;
    }

    public double Compression
    {
        get { return m_Compression; }
    }

    public string Label
    {
        get { return m_Label; }
    }
}
// Implement a singleton pattern to create only
// one instance of the list.
[System.Reflection.DefaultMemberAttribute("Item")]
public class ImportCompressionList : List<ImportCompression>
{
    #region Variables

    /// <summary>
    /// Created on the first read of Instance and reused afterwards, so the labels are localized
    /// once and keep that language.
    /// </summary>
    private static ImportCompressionList s_ImportCompressionList;

    #endregion

    public static ImportCompressionList Instance
    {
        get
        {
            if ( s_ImportCompressionList == null )
                s_ImportCompressionList = new ImportCompressionList();

            return s_ImportCompressionList;
        }
    }

    /// <summary>
    /// Order matters: CompressionTypeConverter numbers the offered entries by position and treats
    /// the 0.0 entry specially, so that entry must keep Compression 0.
    /// </summary>
    private ImportCompressionList()
    {
        Add( new ImportCompression(Utilities.GetLocalizedString("Automatic"), 0.0) );
        Add( new ImportCompression(Utilities.GetLocalizedString("Terrestrial Scan Data"), 0.001) );
        Add( new ImportCompression(Utilities.GetLocalizedString("Aerial LIDAR data"), 0.05) );
        Add( new ImportCompression(Utilities.GetLocalizedString("Mobile Mapping data"), 0.0075) );
    }
}
}
