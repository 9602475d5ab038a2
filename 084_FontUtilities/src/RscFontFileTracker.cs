/*
 * Declares a progress callback taking an Int32, plus a class pairing a resource file name with a
 * font name.
 */
using System;
using Bentley.MicroStation.General;

internal delegate void ReportProgressCallBack(Int32 progress);

class FontClipBoardValue
    {
    #region Public data members
    /// <summary>
    /// The constructor overwrites both empty defaults with what it is given, null included.
    /// </summary>
    public string m_rscFile = string.Empty;
    public string m_fontName = string.Empty;
    #endregion

    #region Methods
    public FontClipBoardValue(string file, string font)
        {
        m_rscFile = file;
        m_fontName = font;
        }
    #endregion
    }
