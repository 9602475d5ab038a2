using System;
using System.IO;
using Bentley.Internal.MicroStation;

partial class FontFinder
    {
    /// <summary>
    /// Fills the three lists with the font files the host has for the package's file: resource (.rsc), shape (.shx)
    /// and TrueType (.ttf) fonts, told apart by extension without case. Each list is filled anew.
    /// </summary>
    void FindUsedFontFiles()
        {
        m_usedRscFontFilesList.Clear();
        m_usedShxFontFilesList.Clear();
        m_usedTTFFontFilesList.Clear();

        foreach (String fontFile in DgnFontManager.GetUsedFontFiles(m_packageFileName))
            {
            String extension = Path.GetExtension(fontFile);
            if (String.Equals(extension, ".rsc", StringComparison.OrdinalIgnoreCase))
                m_usedRscFontFilesList.Add(fontFile);
            else if (String.Equals(extension, ".shx", StringComparison.OrdinalIgnoreCase))
                m_usedShxFontFilesList.Add(fontFile);
            else if (String.Equals(extension, ".ttf", StringComparison.OrdinalIgnoreCase))
                m_usedTTFFontFilesList.Add(fontFile);
            }
        }
    }
