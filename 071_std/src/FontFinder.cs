/*
 * Gathers RSC, SHX and TrueType font file paths into three lists and passes them to a
 * caller-supplied environment dictionary, together with the MicroStation variables MS_SYMBRSRC and
 * MS_FONTPATH. AddFontSearchPathsEnvironmentVariables drives the flow. It calls FindUsedFontFiles,
 * then joins each list into one semicolon-separated string through the three getter methods. A key
 * is added only when the dictionary lacks it, so values the caller already set are kept.
 */
using System;
using Bentley.Internal.MicroStation;
using System.Collections.Generic;
using System.Collections.Specialized;

partial class FontFinder
    {
    /// <summary>
    /// The lists are empty after construction, so the getters return an empty string until paths
    /// are added.
    /// </summary>
    List<String> m_usedRscFontFilesList;
    List<String> m_usedShxFontFilesList;
    List<String> m_usedTTFFontFilesList;
    String m_packageFileName;

    public FontFinder (String packageFileName)
        {
        m_packageFileName = packageFileName;

        m_usedRscFontFilesList = new List<string>();
        m_usedShxFontFilesList = new List<string>();
        m_usedTTFFontFilesList = new List<string>();
        }

    public String GetUsedRscFontPaths()
        {
        int iString, cCount;
        System.Text.StringBuilder usedRSCs = new System.Text.StringBuilder();

        cCount = m_usedRscFontFilesList.Count;

        // Joins the entries with ';' and leaves no trailing separator: [a.rsc, b.rsc] gives
        // "a.rsc;b.rsc", and an empty list gives "".
        for (iString = 0; iString < cCount; ++iString)
            {
            String rscFilePath = m_usedRscFontFilesList[iString];

            usedRSCs.Append(rscFilePath);

            // The separator is skipped after the last index, cCount - 1.
            if (iString < (cCount - 1))
                usedRSCs.Append (";");
            }

        return usedRSCs.ToString();
        }

    /// <summary>
    /// Uses the same join as GetUsedRscFontPaths, applied to the SHX list.
    /// </summary>
    public String GetUsedShxFontPaths()
        {
        int iString, cCount;
        System.Text.StringBuilder usedSHXs = new System.Text.StringBuilder();

        cCount = m_usedShxFontFilesList.Count;

        for (iString = 0; iString < cCount; ++iString)
            {
            String shxFilePath = m_usedShxFontFilesList[iString];

            usedSHXs.Append(shxFilePath);

            if (iString < (cCount - 1))
                usedSHXs.Append(";");
            }

        return usedSHXs.ToString();
        }

    /// <summary>
    /// Uses the same join as GetUsedRscFontPaths, applied to the TrueType list.
    /// </summary>
    public String GetUsedTrueTypeFontPaths()
        {
        int iString, cCount;
        System.Text.StringBuilder usedTTFs = new System.Text.StringBuilder();

        cCount = m_usedTTFFontFilesList.Count;

        for (iString = 0; iString < cCount; ++iString)
            {
            String ttfFilePath = m_usedTTFFontFilesList[iString];

            usedTTFs.Append(ttfFilePath);

            if (iString < (cCount - 1))
                usedTTFs.Append(";");
            }

        return usedTTFs.ToString();
        }

    /// <summary>
    /// Always returns 0. Each Add is guarded by ContainsKey because StringDictionary.Add throws on
    /// an existing key, which is matched case-insensitively.
    /// </summary>
    public int AddFontSearchPathsEnvironmentVariables (StringDictionary envVariables)
        {
        // Runs before the getters below, so they see whatever this call adds to the lists.
        FindUsedFontFiles();

        if (!envVariables.ContainsKey("BENTLEY_DGNDBIMPORTER_SEARCH_FONTS"))
            {
            envVariables.Add("BENTLEY_DGNDBIMPORTER_SEARCH_FONTS", "1");
            }

        // The value is expanded through MicroStation configuration and is skipped when null or
        // empty, so no blank variable is exported.
        String MS_SYMBRSRC = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_SYMBRSRC");

        if (!(string.IsNullOrEmpty (MS_SYMBRSRC)) && !envVariables.ContainsKey ("MS_SYMBRSRC"))
            {
            envVariables.Add ("MS_SYMBRSRC", MS_SYMBRSRC);
            }

        String MS_FONTPATH = Bentley.Internal.MicroStation.Environment.ExpandVariable ("MS_FONTPATH");

        if (!(string.IsNullOrEmpty (MS_FONTPATH)) && !(envVariables.ContainsKey ("MS_FONTPATH")))
            {
            envVariables.Add ("MS_FONTPATH", MS_FONTPATH);
            }

        String usedRscFonts = GetUsedRscFontPaths();
        // An empty list yields "", so no variable is added for a font type with no recorded files.
        if (!string.IsNullOrEmpty (usedRscFonts) && !(envVariables.ContainsKey ("BENTLEY_DGNDBIMPORTER_RSC_FONT_PATHS")))
            {
            envVariables.Add("BENTLEY_DGNDBIMPORTER_RSC_FONT_PATHS", usedRscFonts);
            }

        String usedShxFonts = GetUsedShxFontPaths();
        if (!string.IsNullOrEmpty(usedShxFonts) && !(envVariables.ContainsKey("BENTLEY_DGNDBIMPORTER_SHX_FONT_PATHS")))
            {
            envVariables.Add ("BENTLEY_DGNDBIMPORTER_SHX_FONT_PATHS", usedShxFonts);
            }

        String usedTrueTypeFonts = GetUsedTrueTypeFontPaths();
        if (!string.IsNullOrEmpty(usedTrueTypeFonts) && !(envVariables.ContainsKey("BENTLEY_DGNDBIMPORTER_TTF_FONT_PATHS")))
            {
            envVariables.Add ("BENTLEY_DGNDBIMPORTER_TTF_FONT_PATHS", usedTrueTypeFonts);
            }

        return 0;
        }
    }
