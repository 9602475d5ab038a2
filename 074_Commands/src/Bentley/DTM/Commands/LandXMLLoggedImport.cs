using System;
using System.Xml;
using System.Collections.Generic;

namespace Bentley.DTM.Commands
{
  /// <summary>
  /// Parses an imported LandXML, so a previously imported LandXML DTM file can
  /// be tracked and imported again.
  /// </summary>
  internal class LandXMLLoggedImport
    {
    private string m_fileName;

    // Parsed surfaces
    private List<LandXMLImportForm.SurfaceData> m_surfaces;

    private LandXMLLoggedImport()
      {
      m_fileName = null;
      m_surfaces = null;
      }

    /// <summary>
    /// Create surface information from parsing a LandXML file.
    /// </summary>
    internal static LandXMLLoggedImport CreateParsed(string inputFile)
      {
      // Returns null on any exception, such as a missing file or malformed XML.
      XmlTextReader reader = null;
      try
        {
        LandXMLLoggedImport result = new LandXMLLoggedImport();
        using (reader = new XmlTextReader(inputFile))
          {
          // With no resolver set, external DTDs and entities are not fetched.
          reader.XmlResolver = null;
          reader.ReadToFollowing("LandXMLFile");
          reader.MoveToFirstAttribute();
          // The Path attribute of the LandXMLFile element becomes FileName.
          result.m_fileName = reader.GetAttribute("Path");
          // Visits every later Surface element in document order, at any depth.
          while (reader.ReadToFollowing("Surface"))
            {
            reader.MoveToFirstAttribute();

            string name = reader.GetAttribute("Name");
            // Surfaces without a Name attribute are skipped.
            if (null == name)
              continue;

            string elemtemplname = reader.GetAttribute("ElementTemplate");

            // A missing template falls back to the same localized None item the form uses by
            // default.
            if (null == elemtemplname)
                elemtemplname = StringLocalizer.Instance.GetLocalizedString("ITEM_None");

            // The list is created on the first surface, so Surfaces returns null rather than an
            // empty array when none is found.
            if (null == result.m_surfaces)
              result.m_surfaces = new List<LandXMLImportForm.SurfaceData>();
            // The parsed name is used for both the displayed name and the original name.
            result.m_surfaces.Add(new LandXMLImportForm.SurfaceData(name, name, elemtemplname));
            }
          return result;
          }
        }
      catch (Exception)
        {
        }
      return null;
      }

    /// <summary>
    /// Return the surface information.
    /// </summary>
    internal LandXMLImportForm.SurfaceData[] Surfaces 
      { 
      get 
        {
        List<LandXMLImportForm.SurfaceData> surfaces = m_surfaces;
        if (null == surfaces)
          return null;
        return surfaces.ToArray();
        } 
      }

    /// <summary>
    /// Return the filename information.
    /// </summary>
    internal string FileName
      {
      get
        {
        return m_fileName;
        }
      }
    }
}
