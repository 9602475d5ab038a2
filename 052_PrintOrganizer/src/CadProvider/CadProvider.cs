/*
 * Supplies the print organizer UI with everything specific to CAD print definitions: the file
 * types it can open, the grid columns it shows, text values for each column, the allowed choices
 * for in-place editors, and the property sheets used for editing and for creating print styles. A
 * single shared instance, reached through GetInstance, holds the creation flags that
 * SetCreationOptions copies onto each new CAD print definition. Column reads and writes go through
 * a matching pair of methods keyed by CadColumnIds. GetColumnValue turns definition properties
 * into display strings, and SetColumnValue parses the same strings back, comparing against the
 * current display text first so that unchanged values are left alone. The static helpers at the
 * end handle the conversions between these strings and numbers: scale ratios, degrees and radians,
 * and working units and UORs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Bentley.Print;
using Bentley.MicroStation.Print;
using System.Globalization;
using Bentley.Internal.MicroStation;

namespace PrintOrganizer.CadProvider
{
	/// <summary>
	/// Provides all Cad specific information and functionality.
	/// </summary>
	internal sealed class CadProvider : IUiDataProvider
	{
    /// <summary>
    /// Shared instance returned by GetInstance. Every constructor call overwrites it, and Close
    /// clears it so that the next GetInstance builds a fresh provider.
    /// </summary>
    static private CadProvider s_this;

    /// <summary>
    /// Creation flags copied onto each new CAD print definition by SetCreationOptions. The
    /// constructor sets them, and nothing else in this class changes them afterwards.
    /// </summary>
    bool m_dgnStateStoreLevels;
    bool m_dgnStateStoreFullLevels;
    bool m_dgnStateStoreColorTable;
    bool m_dgnStateStoreNamedViews;
    bool m_dgnStateStoreInactiveData;
    bool m_dgnStateStoreRasterReferences;
    bool m_dgnStateStoreReferences;

    /// <summary>
    /// Cached workspace path arrays. While one of them is null, its getter asks the session again
    /// on every call instead of returning a stored list.
    /// </summary>
    static private string[] s_userWorkspaces;
    static private string[] s_projectWorkspaces;

    internal CadProvider()
    {
      // Registering here means any directly constructed provider also becomes the instance that
      // GetInstance hands out.
      s_this = this;

      s_userWorkspaces = null;
      s_projectWorkspaces = null;

      m_dgnStateStoreNamedViews = true;
      m_dgnStateStoreColorTable = false;
      m_dgnStateStoreLevels = false;
      m_dgnStateStoreFullLevels = false;
      m_dgnStateStoreRasterReferences = false;
      m_dgnStateStoreReferences = false;

      // Inactive data is stored by default. An environment override can turn it off, as checked
      // just below.
      m_dgnStateStoreInactiveData = true;
      string val = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PRINTORGANIZER_STORE_INACTIVE_DATA");
      // Only the exact text "0" disables the flag. An unset variable (null), an empty value or any
      // other text leaves it on.
      if (val != null && string.Compare(val, "0") == 0)
      {
        m_dgnStateStoreInactiveData = false;
      }

		}

    /// <summary>
    /// Gets the one and only instance of this provider.
    /// </summary>
    static public IUiDataProvider GetInstance()
    {
      // Lazily creates the provider on first use or after Close. There is no locking, so two
      // threads calling at once could each build an instance.
      if (s_this == null)
      {
        // Create a new instance.
        s_this = new CadProvider();
      }
      return s_this;
    }

    /// <summary>
    /// Returns an array where each string contains the path to a directory that contains user workspace data.
    /// This only includes those directories that already exist within the installation.
    /// </summary>
    static public String[] GetUserWorkspaceList()
    {
      // Returns the cached array when one exists, including an empty one.
      if (s_userWorkspaces != null)
      {
        return s_userWorkspaces;
      }
      // Without a cache the session is queried each time. GetColumnValueRange treats a null result
      // as "no list available".
      return Bentley.Internal.MicroStation.Session.GetWorkspaceList(true, false, false);
    }

    /// <summary>
    /// Returns an array where each string contains the path to a directory that contains project workspace data.
    /// This only includes those directories that already exist within the installation.
    /// </summary>
    static public String[] GetProjectWorkspaceList()
    {
      if (s_projectWorkspaces != null)
      {
        return s_projectWorkspaces;
      }
      // Same lookup as the user list, but with the flag pattern that asks for project workspaces.
      return Bentley.Internal.MicroStation.Session.GetWorkspaceList(false, true, false);
    }

    /// <summary>
    /// Returns the display names of all levels in the active model.
    /// </summary>
    /// <param name="includeLibraryLevels"></param>
    /// <param name="useActiveFilter"></param>
    /// <returns></returns>
    static public IList<string> GetLevelNamesForActiveModel(bool includeLibraryLevels, bool useActiveFilter)
    {
      // Collects display names in the order the enumerator yields them. An active model with no
      // matching levels gives an empty list.
      IList<string> levels = new List<string>();
      // The two flags pass straight through to the enumerator, which decides whether library
      // levels and the active level filter apply.
      LevelEnumerator levelEnum = new LevelEnumerator(Bentley.Internal.MicroStation.ModelReference.Active, includeLibraryLevels, useActiveFilter);

      while (levelEnum.MoveNext())
      {
        Level curLevel = levelEnum.Current;
        levels.Add(curLevel.DisplayName);
      }

      // Dispose is called only after the loop completes normally.
      levelEnum.Dispose();

      return levels;
    }
		
		#region Private properties

    /// <summary>
    /// Resolves the organizer's document manager on every access, so the printer seen in
    /// GetColumnValueRange is always the current document's printer.
    /// </summary>
    private DocumentManager DocumentManager
    {
      get
      {
        return PrintOrganizer.DocumentManager.GetInstance();
      }
    }

		#endregion
		
		#region IUiDataProvider - General members

    /// <summary>
    /// This provider needs no setup or teardown, so both lifecycle hooks report success
    /// unconditionally.
    /// </summary>
    public bool Initialize()
    {
      return true;
    }

    public bool Uninitialize()
    {
      return true;
    }

    /// <summary>
    /// Only clears the shared reference. Any caller still holding this object can keep using it,
    /// while GetInstance will create a new provider that re-reads the environment variable.
    /// </summary>
    public void Close()
    {
      if (s_this != null)
      {
        s_this = null;
      }
    }

    /// <summary>
    /// Returns the PrintDefinitionType that this provider supports.
    /// </summary>
    public Bentley.MicroStation.Print.PrintDefinitionType GetSupportedType()
    {
      // SetCreationOptions checks incoming definitions against this same type before touching
      // them.
      return Bentley.MicroStation.Print.PrintDefinitionType.CadPrintDefinition;
    }

    /// <summary>
    /// Returns the startup info for the provider.
    /// </summary>
    public ProviderStartupInfo GetStartupInfo()
    {
      // Packages the provider's identity with the file filters and column set that the organizer
      // uses to build its open dialog and grid.
      ProviderStartupInfo providerInfo = new ProviderStartupInfo();

      // Fixed identifier for this provider.
      providerInfo.m_id = 1;
      providerInfo.m_name = "Cad Provider";

      // Set file type filters.
      providerInfo.m_fileTypeInfoList = GetFileTypeInfoList();
      providerInfo.m_columnInfoList = GetColumnList();

      return providerInfo;
    }

    /// <summary>
    /// Returns all of the file types supported by this provider.
    /// </summary>
    private List<FileTypeInfo> GetFileTypeInfoList()
    {
      // One entry per supported drawing format, each pairing a localized label with a
      // "*.<extension>" wildcard built from the localized extension string.
      List<FileTypeInfo> fileTypeInfoList = new List<FileTypeInfo>();

      FileTypeInfo fileTypeInfo;

      fileTypeInfo = new FileTypeInfo();
      fileTypeInfo.m_type = LocalizableStrings.LABEL_CadFileDgnType;
      // The wildcard prefix turns a bare extension into a filter pattern, so an extension "abc"
      // would become "*.abc".
      fileTypeInfo.m_extension = String.Format("*.{0}", LocalizableStrings.FPEXT_DgnFile);
      fileTypeInfoList.Add(fileTypeInfo);

      fileTypeInfo = new FileTypeInfo();
      fileTypeInfo.m_type = LocalizableStrings.LABEL_CadFileDwgType;
      fileTypeInfo.m_extension = String.Format("*.{0}", LocalizableStrings.FPEXT_DwgFile);
      fileTypeInfoList.Add(fileTypeInfo);

      return fileTypeInfoList;
    }

    /// <summary>
    /// Returns a list of all the columns supported by this provider.
    /// </summary>
    public List<ColumnInfo> GetColumnList()
    {
      // List order is the default column order. PrintSetName is not offered here, although
      // GetColumnValue and SetColumnValue both handle it.
      List<ColumnInfo> columnInfoList = new List<ColumnInfo>();

      ColumnInfo columnInfo;

      // The file name column starts at 110 pixels; every other column starts at 100. All columns
      // are left aligned.
      columnInfo = new ColumnInfo((int)CadColumnIds.FileName,
                                  LocalizableStrings.LABEL_ColumnHeaderFilename,
                                  110,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.MasterModelName,
                                  LocalizableStrings.LABEL_ColumnHeaderModel,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.ViewgroupName,
                                  LocalizableStrings.LABEL_ColumnHeaderViewgroup,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.ViewName,
                                  LocalizableStrings.LABEL_ColumnHeaderView,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.DesignAreaMode,
                                  LocalizableStrings.LABEL_ColumnHeaderPrintArea,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.PenTable,
                                  LocalizableStrings.LABEL_ColumnHeaderPenTable,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.DesignScript,
                                  LocalizableStrings.LABEL_ColumnHeaderDesignScript,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.PrinterForm,
                                  LocalizableStrings.LABEL_ColumnHeaderPaperSize,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.Scale,
                                  LocalizableStrings.LABEL_ColumnHeaderScale,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.SizeX,
                                  LocalizableStrings.LABEL_ColumnHeaderSizeX,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.SizeY,
                                  LocalizableStrings.LABEL_ColumnHeaderSizeY,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.OriginX,
                                  LocalizableStrings.LABEL_ColumnHeaderOriginX,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.OriginY,
                                  LocalizableStrings.LABEL_ColumnHeaderOriginY,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.Rotation,
                                  LocalizableStrings.LABEL_ColumnHeaderRotation,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.Mirror,
                                  LocalizableStrings.LABEL_ColumnHeaderMirror,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.Rasterized,
                                  LocalizableStrings.LABEL_ColumnHeaderRasterized,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.UserWorkspace,
                                  LocalizableStrings.LABEL_ColumnHeaderUserWorkspace,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.ProjectWorkspace,
                                  LocalizableStrings.LABEL_ColumnHeaderProjectWorkspace,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      columnInfo = new ColumnInfo((int)CadColumnIds.Units,
                                  LocalizableStrings.LABEL_ColumnHeaderUnits,
                                  100,
                                  HorizontalAlignment.Left);
      columnInfoList.Add(columnInfo);

      return columnInfoList;
    }

    /// <summary>
    /// Applies the provider's storage flags to a newly created definition. Non-CAD definitions are
    /// rejected with false and left untouched. The source file spec argument is not used.
    /// </summary>
    public bool SetCreationOptions(Bentley.MicroStation.Print.IPrintDefinition printDef, Bentley.Print.FileSpec sourceFspec)
    {
      // The type check comes before the cast on the next line, so the cast cannot fail for a
      // mismatched definition type.
      if (printDef.PrintDefinitionType != Bentley.MicroStation.Print.PrintDefinitionType.CadPrintDefinition)
      {
        return false;
      }

      Bentley.MicroStation.Print.ICadPrintDefinition cadPrintDef = (Bentley.MicroStation.Print.ICadPrintDefinition)printDef;

      // With the constructor defaults, only named views and inactive data are stored; levels, full
      // levels, color table, raster references and references are not.
      cadPrintDef.DgnStateStoreLevels = m_dgnStateStoreLevels;
      cadPrintDef.DgnStateStoreFullLevels = m_dgnStateStoreFullLevels;
      cadPrintDef.DgnStateStoreColorTable = m_dgnStateStoreColorTable;
      cadPrintDef.DgnStateStoreNamedViews = m_dgnStateStoreNamedViews;
      cadPrintDef.DgnStateStoreInactiveData = m_dgnStateStoreInactiveData;
      cadPrintDef.DgnStateStoreRasterReferences = m_dgnStateStoreRasterReferences;
      cadPrintDef.DgnStateStoreReferences = m_dgnStateStoreReferences;

      return true;
    }

    #endregion

    #region IUiDataProvider - Column Data

    /// <summary>
    /// Returns the column data item for the column with the specified Id.
    /// </summary>
    public string GetColumnValue(Bentley.MicroStation.Print.IPrintDefinition psPrintDef, int id)
    {
      // Valid return values...
      string value = null;

      // A null definition, or an id this switch does not handle, yields null rather than an empty
      // string.
      if (psPrintDef != null)
      {
        // The 'as' cast yields null for a non-CAD definition, and the cases below dereference the
        // result directly.
        Bentley.MicroStation.Print.ICadPrintDefinition cadDef = psPrintDef as Bentley.MicroStation.Print.ICadPrintDefinition;

        switch (id)
        {
          case (int)CadColumnIds.PrintSetName:
            {
              value = cadDef.Name;
              break;
            }
          case (int)CadColumnIds.FileName:
            {
              value = GetFileName(cadDef.SourceFspec);
              break;
            }
          case (int)CadColumnIds.DesignAreaMode:
            {
              // Sheet and Fence map to their own labels. Every other mode, including View,
              // displays as the View label.
              switch (cadDef.DesignAreaMode)
              {
                case Bentley.MicroStation.Print.DesignAreaMode.Sheet:
                  {
                    value = LocalizableStrings.LABEL_PrintAreaSheet;
                    break;
                  }
                case Bentley.MicroStation.Print.DesignAreaMode.Fence:
                  {
                    value = LocalizableStrings.LABEL_PrintAreaFence;
                    break;
                  }
                // SetColumnValue maps any unrecognized text back to View mode, so this fallback
                // and the setter agree.
                default:
                  {
                    value = LocalizableStrings.LABEL_PrintAreaView;
                    break;
                  }
              }
              break;
            }
          case (int)CadColumnIds.Units:
            {
              // Only six unit values have labels. Any other unit leaves value as null, and the
              // grid then shows nothing for that cell.
              if (cadDef.Units == Bentley.Print.Units.Meters)
              {
                value = LocalizableStrings.LABEL_UnitsMeters;
              }
              else if (cadDef.Units == Bentley.Print.Units.Decimeters)
              {
                value = LocalizableStrings.LABEL_UnitsDecimeters;
              }
              else if (cadDef.Units == Bentley.Print.Units.Centimeters)
              {
                value = LocalizableStrings.LABEL_UnitsCentimeters;
              }
              else if (cadDef.Units == Bentley.Print.Units.Millimeters)
              {
                value = LocalizableStrings.LABEL_UnitsMillimeters;
              }
              else if (cadDef.Units == Bentley.Print.Units.Feet)
              {
                value = LocalizableStrings.LABEL_UnitsFeet;
              }
              else if (cadDef.Units == Bentley.Print.Units.Inches)
              {
                value = LocalizableStrings.LABEL_UnitsInches;
              }
              break;
            }
          case (int)CadColumnIds.PrinterForm:
            {
              // Shows only the form's name. SetColumnValue matches names case-insensitively
              // against the current printer's forms to reverse this.
              Bentley.MicroStation.Print.IPrinterForm form = cadDef.PrinterForm;
              value = form.Name;
              break;
            }
          case (int)CadColumnIds.Scale:
            {
              // Formatted with four decimals under the invariant culture. For example, ScaleMU 1
              // and ScalePU 48 give "1.0000:48.0000", which IsScale can parse back.
              value = GetFormattedScale(cadDef.ScaleMU, cadDef.ScalePU);
              break;
            }
          case (int)CadColumnIds.SizeX:
            {
              // Sizes and origins use three-decimal invariant formatting, so 12.5 shows as
              // "12.500".
              value = GetFormattedDouble(cadDef.SizeX);
              break;
            }
          case (int)CadColumnIds.SizeY:
            {
              value = GetFormattedDouble(cadDef.SizeY);
              break;
            }
          case (int)CadColumnIds.OriginX:
            {
              value = GetFormattedDouble(cadDef.OriginX);
              break;
            }
          case (int)CadColumnIds.OriginY:
            {
              value = GetFormattedDouble(cadDef.OriginY);
              break;
            }
          case (int)CadColumnIds.Rotation:
            {
              // Stored in radians and shown in degrees within [0, 360), so -π/2 displays as
              // "270.000".
              value = GetFormattedRotation(cadDef.Rotation);
              break;
            }
          case (int)CadColumnIds.Mirror:
            {
              // Both flags set takes priority over either one alone. The four labels here are the
              // same four that SetColumnValue and GetColumnValueRange use.
              if (cadDef.IsMirrorAboutX && cadDef.IsMirrorAboutY)
              {
                value = LocalizableStrings.LABEL_MirrorBoth;
              }
              else if (cadDef.IsMirrorAboutX)
              {
                value = LocalizableStrings.LABEL_MirrorX;
              }
              else if (cadDef.IsMirrorAboutY)
              {
                value = LocalizableStrings.LABEL_MirrorY;
              }
              else
              {
                value = LocalizableStrings.LABEL_MirrorNone;
              }
              break;
            }
          case (int)CadColumnIds.MasterModelName:
            {
              value = cadDef.MasterModelName;
              break;
            }
          case (int)CadColumnIds.ViewgroupName:
            {
              value = cadDef.ViewGroupName;
              break;
            }
          case (int)CadColumnIds.ViewName:
            {
              // A non-negative ViewIndex means a numbered view; a negative index means the
              // definition refers to a view by name.
              if (cadDef.ViewIndex >= 0)
              {
                // The label is one-based while the index is zero-based, so ViewIndex 0 shows as
                // the "LABEL_NumberedView" text formatted with 1. SetColumnValue subtracts one
                // again by matching this same text.
                value = Utilities.FormatString("LABEL_NumberedView", cadDef.ViewIndex + 1);
              }
              else
              {
                value = cadDef.ViewName;
              }
              break;
            }
          case (int)CadColumnIds.Rasterized:
            {
              if (cadDef.IsRasterized)
              {
                value = LocalizableStrings.LABEL_True;
              }
              else
              {
                value = LocalizableStrings.LABEL_False;
              }
              break;
            }
          case (int)CadColumnIds.DesignScript:
            {
              // File spec columns show only the name and extension; a null spec shows as an empty
              // string, per GetFileName.
              value = GetFileName(cadDef.DesignScriptFspec);
              break;
            }
          case (int)CadColumnIds.PenTable:
            {
              value = GetFileName(cadDef.PenTableFspec);
              break;
            }
          case (int)CadColumnIds.UserWorkspace:
            {
              value = cadDef.UserWorkspace;
              break;
            }
          case (int)CadColumnIds.ProjectWorkspace:
            {
              value = cadDef.ProjectWorkspace;
              break;
            }
          // Unknown ids leave value null.
          default:
            {
              break;
            }
        }
      }
      // The result is the display text for the cell, or null when nothing applies.
      return value;
    }

    /// <summary>
    /// Sets the column data on the specified print definition.
    /// The actual work is done here.
    /// </summary>
    /// <param name="psPrintDef">The print definition being changed.</param>
    /// <param name="id">The ColumnId.</param>
    /// <param name="value">Value to use when setting the specified property for the specified printDef</param>
    public bool SetColumnValue(Bentley.MicroStation.Print.IPrintDefinition psPrintDef, int id, string value)
    {
      // If value is null or empty, we have no where to go so just give it back as a failure...
      if (id != (int)CadColumnIds.PenTable &&
          id != (int)CadColumnIds.ProjectWorkspace &&
          id != (int)CadColumnIds.UserWorkspace)
      {
        // No empty/blank values for these columns
        if (string.IsNullOrEmpty(value))
        {
          // Every column except pen table and the two workspaces rejects null or empty text up
          // front with false. Those three columns treat empty as "clear the setting".
          return false;
        }
      }
      // Assume success...
      bool returnVal = true;

      // Past the emptiness check the method returns true whether or not the value was accepted.
      // Text that fails to parse or match is silently ignored.
      if (psPrintDef != null)
      {
        // Get the existing value (for comparison later - to know if there was a change or not.
        string existingVal = GetColumnValue(psPrintDef, id);

        // The existing display text from GetColumnValue is the baseline for each case's
        // case-insensitive "did it change" test. The print set is captured for the pen table
        // search path.
        IPrintSet printset = psPrintDef.PrintSet;
        Bentley.MicroStation.Print.ICadPrintDefinition cadDef = psPrintDef as Bentley.MicroStation.Print.ICadPrintDefinition;

        // Start "set" processing...
        switch (id)
        {
          // Names that differ only by letter case count as unchanged and are not reassigned.
          case (int)CadColumnIds.PrintSetName:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                cadDef.Name = value;
              }
              break;
            }
          case (int)CadColumnIds.FileName:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // CheckForDefault lets the spec resolve even when the exact file is not present,
                // as the inline note says.
                FileSpec designFileSpec = new FileSpec(value);
                designFileSpec.AccessMode = FileGetMode.CheckForDefault; // CheckForDefault will try to find it even if it doesn't exist...

                // The source spec is replaced only when the definition can locate the file.
                // Otherwise the old source remains and the call still returns true.
                if (cadDef.FindSourceHfs(designFileSpec))
                {
                  cadDef.SourceFspec = designFileSpec;
                }
              }
              break;
            }
          case (int)CadColumnIds.DesignAreaMode:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // Fence and Sheet are applied only when the design actually defines one. Asking
                // for an undefined fence or sheet keeps the current mode.
                if (string.Compare(value, LocalizableStrings.LABEL_PrintAreaFence, true) == 0)
                {
                  if (cadDef.IsFenceDefined)
                  {
                    cadDef.DesignAreaMode = Bentley.MicroStation.Print.DesignAreaMode.Fence;
                  }
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_PrintAreaSheet, true) == 0)
                {
                  if (cadDef.IsSheetDefined)
                  {
                    cadDef.DesignAreaMode = Bentley.MicroStation.Print.DesignAreaMode.Sheet;
                  }
                }
                else
                {
                  // Any text that is neither the Fence nor the Sheet label, including the View
                  // label, selects View mode.
                  cadDef.DesignAreaMode = Bentley.MicroStation.Print.DesignAreaMode.View;
                }
              }
              break;
            }
          case (int)CadColumnIds.Units:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // Matching is case-insensitive against the same six labels GetColumnValue
                // produces. Unrecognized text leaves the units unchanged.
                if (string.Compare(value, LocalizableStrings.LABEL_UnitsMeters, true) == 0)
                {
                  cadDef.Units = Bentley.Print.Units.Meters;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_UnitsDecimeters, true) == 0)
                {
                  cadDef.Units = Bentley.Print.Units.Decimeters;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_UnitsCentimeters, true) == 0)
                {
                  cadDef.Units = Bentley.Print.Units.Centimeters;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_UnitsMillimeters, true) == 0)
                {
                  cadDef.Units = Bentley.Print.Units.Millimeters;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_UnitsFeet, true) == 0)
                {
                  cadDef.Units = Bentley.Print.Units.Feet;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_UnitsInches, true) == 0)
                {
                  cadDef.Units = Bentley.Print.Units.Inches;
                }
              }
              break;
            }
          case (int)CadColumnIds.PrinterForm:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // Looks up forms on the current document's printer. The first case-insensitive
                // name match wins; with no match the form is left as it was.
                IPrinter printer = PrintOrganizer.DocumentManager.GetInstance().GetDocument().Printer;
                foreach (IPrinterForm form in printer.Forms)
                {
                  if (string.Compare(value, form.Name, true) == 0)
                  {
                    cadDef.PrinterForm = form;
                    break;
                  }
                }
              }
              break;
            }
          case (int)CadColumnIds.Scale:
            {
              double component1, component2;
              // Both parts must parse and be positive. For "1:48" the parts are 1 and 48, and a
              // single number such as "2" means "2:1".
              if (IsScale(value, out component1, out component2))
              {
                if (component1 > 0 && component2 > 0)
                {
                  // Compared as text, "1:48" differs from the stored "1.0000:48.0000", so SetScale
                  // still runs even when the numbers are equal. This is harmless because the
                  // values are the same.
                  if (string.Compare(existingVal, value, true) != 0)
                  {
                    cadDef.SetScale(component1, component2);
                  }
                }
              }
              break;
            }
          case (int)CadColumnIds.SizeX:
            {
              double sizeX;
              // Sizes must be strictly positive, while origins below accept zero. Parsing goes
              // through Utilities.IsDouble.
              if (Utilities.IsDouble(value, out sizeX))
              {
                if (sizeX > 0)
                {
                  if (string.Compare(existingVal, value, true) != 0)
                  {
                    cadDef.SizeX = sizeX;
                  }
                }
              }
              break;
            }
          case (int)CadColumnIds.SizeY:
            {
              double sizeY;
              if (Utilities.IsDouble(value, out sizeY))
              {
                if (sizeY > 0)
                {
                  if (string.Compare(existingVal, value, true) != 0)
                  {
                    cadDef.SizeY = sizeY;
                  }
                }
              }
              break;
            }
          case (int)CadColumnIds.OriginX:
            {
              double originX;
              if (Utilities.IsDouble(value, out originX))
              {
                // Origins may be zero but not negative.
                if (originX >= 0)
                {
                  if (string.Compare(existingVal, value, true) != 0)
                  {
                    cadDef.OriginX = originX;
                  }
                }
              }
              break;
            }
          case (int)CadColumnIds.OriginY:
            {
              double originY;
              if (Utilities.IsDouble(value, out originY))
              {
                if (originY >= 0)
                {
                  if (string.Compare(existingVal, value, true) != 0)
                  {
                    cadDef.OriginY = originY;
                  }
                }
              }
              break;
            }
          case (int)CadColumnIds.Rotation:
            {
              double rotationValDegs;
              // Any parseable number is accepted. DegreesToRadians folds it into (-180, 180], so
              // entering 270 stores -π/2, which then displays as "270.000" again.
              if (Utilities.IsDouble(value, out rotationValDegs))
              {
                if (string.Compare(existingVal, value, true) != 0)
                {
                  // Convert to rads.
                  double rotationValRads = DegreesToRadians(rotationValDegs);
                  cadDef.Rotation = rotationValRads;
                }
              }
              break;
            }
          case (int)CadColumnIds.Mirror:
            {
              // Each label sets both mirror flags explicitly, so switching from Both to X also
              // clears Y. Unrecognized text changes nothing.
              if (string.Compare(existingVal, value, true) != 0)
              {
                if (string.Compare(value, LocalizableStrings.LABEL_MirrorBoth, true) == 0)
                {
                  cadDef.IsMirrorAboutX = true;
                  cadDef.IsMirrorAboutY = true;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_MirrorX, true) == 0)
                {
                  cadDef.IsMirrorAboutX = true;
                  cadDef.IsMirrorAboutY = false;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_MirrorY, true) == 0)
                {
                  cadDef.IsMirrorAboutX = false;
                  cadDef.IsMirrorAboutY = true;
                }
                else if (string.Compare(value, LocalizableStrings.LABEL_MirrorNone, true) == 0)
                {
                  cadDef.IsMirrorAboutX = false;
                  cadDef.IsMirrorAboutY = false;
                }
              }
              break;
            }
          case (int)CadColumnIds.MasterModelName:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                cadDef.MasterModelName = value;
              }
              break;
            }
          case (int)CadColumnIds.ViewgroupName:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                cadDef.ViewGroupName = value;
              }
              break;
            }
          case (int)CadColumnIds.ViewName:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // Because of how we display the numbered views, need to check for those first...
                bool[] validNumberedViews = cadDef.GetDgnStateValidViewIndices();
                bool foundNumberedView = false;
                // Numbered views are tried first, over the fixed eight slots of the validity
                // array, so text that matches an enabled numbered-view label selects it by index
                // instead of being treated as a view name.
                for (int c = 0; c < 8; c++)
                {
                  if (validNumberedViews[c])
                  {
                    // This comparison is case-sensitive, unlike the change test above. A
                    // differently cased label therefore falls through and is stored as a view
                    // name.
                    string viewName = Utilities.FormatString("LABEL_NumberedView", c + 1);
                    // watch out for case here...
                    if (string.Compare(value, viewName, false) == 0)
                    {
                      cadDef.ViewIndex = c;
                      foundNumberedView = true;
                      break;
                    }
                  }
                } // For

                // Text that matches no enabled numbered view is stored as a named view, without
                // checking it against the design's view names.
                if (!foundNumberedView)
                {
                  cadDef.ViewName = value;
                } // if
              } // if
              break;
            }
          case (int)CadColumnIds.Rasterized:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // Only the True label turns rasterizing on; any other non-empty text turns it off.
                if (string.Compare(value, LocalizableStrings.LABEL_True, true) == 0)
                {
                  cadDef.IsRasterized = true;
                }
                else
                {
                  cadDef.IsRasterized = false;
                }
              }
              break;
            }
          case (int)CadColumnIds.DesignScript:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // The design script spec is assigned directly from the text, without a search or
                // existence check.
                FileSpec designFileSpec = new FileSpec(value);
                cadDef.DesignScriptFspec = designFileSpec;
              }
              break;
            }
          case (int)CadColumnIds.PenTable:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // Empty text clears the pen table. Otherwise the spec must be found first, or the
                // previous pen table stays.
                if (string.IsNullOrEmpty(value))
                {
                  cadDef.PenTableFspec = null;
                }
                else
                {
                  FileSpec penTableFileSpec = new FileSpec(value);
                  // The search path comes from the MS_PENTABLE configuration variable and is used
                  // together with the print set's file manager.
                  string searchPath = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PENTABLE");
                  penTableFileSpec.AccessMode = FileGetMode.CheckForDefault; // CheckForDefault will try to find it even if it doesn't exist...
                  
                  if (printset.FileManager.SearchForHfs(penTableFileSpec, searchPath))
                  {
                    cadDef.PenTableFspec = penTableFileSpec;
                  }
                }
              }
              break;
            }
          case (int)CadColumnIds.UserWorkspace:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                // Null and empty both store String.Empty, so clearing a workspace never stores
                // null.
                cadDef.UserWorkspace = string.IsNullOrEmpty(value) ? String.Empty : value;
              }
              break;
            }
          case (int)CadColumnIds.ProjectWorkspace:
            {
              if (string.Compare(existingVal, value, true) != 0)
              {
                cadDef.ProjectWorkspace = string.IsNullOrEmpty(value) ? String.Empty : value;
              }
              break;
            }
          default:
            {
              break;
            }
        } // Switch
      }

      // The result is false only for rejected empty text; everything else returns true.
      return returnVal;
    }

    /// <summary>
    /// Called when the grip is clicked in a column to populate the inplace editor.
    /// </summary>
    /// <param name="psPrintDef"></param>
    /// <param name="id"></param>
    public List<string> GetColumnValueRange(Bentley.MicroStation.Print.IPrintDefinition psPrintDef, int id, out PreferredInplaceEditor inplaceEditor)
    {
      // Builds the choices for an in-place editor. Columns not given a list here fall back to
      // their current value alone.
      List<string> values = new List<string>();
      // By default this is None. If a certain column needs one of the other two, than it needs to be set below.
      inplaceEditor = PreferredInplaceEditor.None;

      // A null definition returns an empty list with the editor set to None.
      if (psPrintDef != null)
      {
        Bentley.MicroStation.Print.ICadPrintDefinition cadDef = psPrintDef as Bentley.MicroStation.Print.ICadPrintDefinition;
        switch (id)
        {
          case (int)CadColumnIds.DesignAreaMode:
            {
              // View is always offered; Sheet and Fence are offered only when the design defines
              // them, matching the guards in SetColumnValue.
              values.Add(LocalizableStrings.LABEL_PrintAreaView);
              // also need to check the design file...
              if (cadDef.IsSheetDefined)
              {
                values.Add(LocalizableStrings.LABEL_PrintAreaSheet);
              }
              if (cadDef.IsFenceDefined)
              {
                values.Add(LocalizableStrings.LABEL_PrintAreaFence);
              }
              inplaceEditor = PreferredInplaceEditor.ComboBox;
              break;
            }
          case (int)CadColumnIds.Units:
            {
              // Fixed unit list in display order. The editor hint is not set, so it stays None.
              values.Add(LocalizableStrings.LABEL_UnitsFeet);
              values.Add(LocalizableStrings.LABEL_UnitsInches);
              values.Add(LocalizableStrings.LABEL_UnitsMeters);
              values.Add(LocalizableStrings.LABEL_UnitsDecimeters);
              values.Add(LocalizableStrings.LABEL_UnitsCentimeters);
              values.Add(LocalizableStrings.LABEL_UnitsMillimeters);
              break;
            }
          case (int)CadColumnIds.PrinterForm:
            {
              // Form names come from the current document's printer and are sorted ordinally by
              // List.Sort's default string comparer.
              IPrinter printer = this.DocumentManager.GetDocument().Printer;
              foreach (IPrinterForm form in printer.Forms)
              {
                values.Add(form.Name);
              }
              
              // Alphabeticize!!!
              if (values.Count > 0)
              {
                // The Count check skips sorting only when the list is empty.
                values.Sort();
              }
              inplaceEditor = PreferredInplaceEditor.ComboBox;
              break;
            }
          case (int)CadColumnIds.Mirror:
            {
              // Same four labels SetColumnValue recognizes. The editor hint stays None.
              values.Add(LocalizableStrings.LABEL_MirrorNone);
              values.Add(LocalizableStrings.LABEL_MirrorX);
              values.Add(LocalizableStrings.LABEL_MirrorY);
              values.Add(LocalizableStrings.LABEL_MirrorBoth);
              break;
            }
          case (int)CadColumnIds.MasterModelName:
            {
              // This should add model names in both the design and reference files.
              foreach (string modelName in cadDef.GetDgnStateMasterModelNames())
              {
                // Model names come from the definition's stored state and are sorted before
                // display.
                values.Add(modelName);
              }
              // Alphabetize
              if (values.Count > 0)
              {
                values.Sort();
              }
              inplaceEditor = PreferredInplaceEditor.ComboBox;
              break;
            }
          case (int)CadColumnIds.ViewgroupName:
            {
              // This should add view group names in both design and reference files.
              foreach (string viewgroupName in cadDef.GetDgnStateViewGroupNames())
              {
                // View group names are gathered and sorted the same way as model names.
                values.Add(viewgroupName);
              }
              // Alphabetize!
              if (values.Count > 0)
              {
                values.Sort();
              }
              inplaceEditor = PreferredInplaceEditor.ComboBox;
              break;
            }
          case (int)CadColumnIds.ViewName:
            {
              // Numbered views come first in slot order and are not sorted; named views from the
              // definition are appended after them.
              bool[] validViews = cadDef.GetDgnStateValidViewIndices();
              // first add the indexed view names (if any are valid)
              for (int c = 0; c < 8; c++)
              {
                if (validViews[c])
                {
                  // these are localized strings...
                  values.Add(Utilities.FormatString("LABEL_NumberedView", c + 1));
                }
              }
              // then add the view names from the design file.
              foreach (string viewName in cadDef.GetDgnStateViewNames())
              {
                // Named views are added unsorted after the numbered labels, in the order the
                // definition returns them.
                values.Add(viewName);
              }
              inplaceEditor = PreferredInplaceEditor.ComboBox;
              break;
            }
          case (int)CadColumnIds.Rasterized:
            {
              // True is listed before False. The editor hint stays None.
              values.Add(LocalizableStrings.LABEL_True);
              values.Add(LocalizableStrings.LABEL_False);
              break;
            }
          case (int)CadColumnIds.UserWorkspace:
            {
              // A null list means no workspaces could be found. In that case the only choice
              // offered is the current value.
              String[] workspaces = GetUserWorkspaceList();
              if (workspaces != null)
              {
                // No Values is allowable...
                values.Add(String.Empty);
                foreach (String workspace in workspaces)
                {
                  // Each path is reduced to its name part through GetUfsName, so the choices are
                  // workspace names rather than full paths. The leading empty entry allows
                  // clearing.
                  values.Add(Bentley.Print.FUTools.GetUfsName(workspace));
                }
              }
              else
              {
                // use current value if no list could be retrieved.
                String curValue = GetColumnValue(psPrintDef, id);
                // The current value may itself be null here, and it is added even then.
                values.Add(curValue);
              }
              break;
            }
          case (int)CadColumnIds.ProjectWorkspace:
            {
              String[] workspaces = GetProjectWorkspaceList();
              if (workspaces != null)
              {
                // No Values is allowable...
                values.Add(String.Empty);
                foreach (String workspace in workspaces)
                {
                  values.Add(Bentley.Print.FUTools.GetUfsName(workspace));
                }
              }
              else
              {
                // use current value if no list could be retrieved.
                String curValue = GetColumnValue(psPrintDef, id);
                values.Add(curValue);
              }
              break;
            }
          default:
            {
              // Null current values are skipped, so unknown ids and unset cells give an empty
              // list.
              string curValue = GetColumnValue(psPrintDef, id);
              if (curValue != null)
              {
                values.Add(curValue);
              }
              break;
            }
        }
      }

      return values;
    }

    #endregion

    #region IUiDataProvider - EditProeprties

    /// <summary>
    /// Open the property sheet to edit the properties of the specified print definition.
    /// </summary>
    /// <param name="psPrintDef">The print defintion.</param>
    public bool EditProperties(
      Bentley.MicroStation.Print.IPrinter psPrinter,
      Bentley.MicroStation.Print.IPrintDefinition psPrintDef,
      EditPropertiesDialogContext context)
    {

      // A null printer or definition falls through to the final false without showing anything.
      if (psPrinter != null && psPrintDef != null)
      {
        if (psPrintDef is ICadPrintDefinition)
        {
          // Only CAD definitions get the single-edit sheet; other definition types return false
          // immediately.
          SingleEditPropertySheet propSheet = new SingleEditPropertySheet(psPrinter,
                                                                          (psPrintDef as ICadPrintDefinition),
                                                                          context
                                                                          );
          propSheet.StartPosition = FormStartPosition.CenterParent;
          // Want this to be a MODAL dialog.
          propSheet.ShowDialog(App.Form);

          // Cancelling always reports no change. OK reports whatever the sheet recorded as
          // modified.
          if (propSheet.DialogResult == DialogResult.OK)
          {
            // The caller uses this result to decide whether anything was altered.
            return propSheet.PropertiesModified;
          }
        }
        else
        {
          // Unsupported print definition type.  For example, you may be trying to edit sheetinfo print defs with this dialog.
          return false;
        }
      }

      // Indicated we did not alter properties.
      return false;
    }

    #endregion

    #region IUiDataProvider - Create Print Style

    /// <summary>
    /// Create a print style based on the current property sheet values.
    /// </summary>
    public Bentley.MicroStation.Print.IPrintStyle CreatePrintStyle(CreatePrintStyleContext context,
                                                                   CreatePrintStyleDialogContext dialogContext,
                                                                   Bentley.MicroStation.Print.IPrinter psPrinter,
                                                                   List<Bentley.MicroStation.Print.IPrintDefinition> psPrintDefList,
                                                                   Bentley.MicroStation.Print.IPrintStyle currentPrintStyle)
    {

      // Gag - we need to crawl the list and pull out the cad print definitions to pass to the sheet...
      List<ICadPrintDefinition> cadPrintDefList = new List<ICadPrintDefinition>();
      // Non-CAD entries and a null list are tolerated. The sheet receives only the CAD
      // definitions, possibly none.
      if (psPrintDefList != null)
      {
        ICadPrintDefinition cadDef;
        foreach (IPrintDefinition printDef in psPrintDefList)
        {
          cadDef = printDef as ICadPrintDefinition;
          if (cadDef != null)
          {
            cadPrintDefList.Add(cadDef);
          }
        }
      }

      // The sheet is built in every case. Its title changes only when it is being used to modify
      // existing definitions.
      MultiEditPropertySheet propSheet = new MultiEditPropertySheet(psPrinter, cadPrintDefList, currentPrintStyle, context, dialogContext);
      // The ModifyPrintDefinitions context relabels the sheet; other contexts keep its default
      // title.
      if (context == CreatePrintStyleContext.ModifyPrintDefinitions)
      {
        propSheet.Text = LocalizableStrings.LABEL_ModifyProperties;
      }
      
      // Only the organizer form context waits for the user. Other contexts open a top-level form
      // and return at once.
      if (dialogContext == CreatePrintStyleDialogContext.PrintOrganizerForm)
      {
        propSheet.StartPosition = FormStartPosition.CenterParent;
        // Want this to be a MODAL dialog.
        propSheet.ShowDialog(App.Form);

        // A style is returned only when the modal sheet closes with OK.
        if (propSheet.DialogResult == DialogResult.OK)
        {
          return propSheet.PrintStyle;
        }
      }
      else
      {
        // The non-modal path always returns null, so any style produced there reaches the caller
        // by other means.
        propSheet.ShowAsTopLevelForm();
      }

      // Null means no style was created by this call.
      return null;
    }

    #endregion

    #region IUiDataProvider - Thumbnail Preview

    /// <summary>
    /// Create a CAD-specific Thumbnail Preview Control for this provider.
    /// </summary>
    /// <returns></returns>
    public IThumbnailPreviewControl CreateThumbnailPreviewControl(
      string elemName, 
      System.ComponentModel.ComponentResourceManager resources, 
      System.Drawing.Point location,
      System.Drawing.Size size)
    {

      // A new preview control is created per call and initialized with the caller's resources,
      // position and size before being returned.
      ThumbnailPreviewControl thumbnailPreview = new ThumbnailPreviewControl();
      thumbnailPreview.InitializeResources(elemName, resources, location, size);

      return thumbnailPreview;
    }

    #endregion

    #region IUiDataProvider - UI Info

    /// <summary>
    /// Returns the preferred index to insert a particular column into a list of currently displayed columns.
    /// </summary>
    /// <param name="column"></param>
    /// <returns></returns>
    public int GetPreferredColumnIndex(ColumnInfo column)
    {
      // -1 Implies no perferred location.
      return -1;
    }

    #endregion

    #region Public static utility methods - Files

    /// <summary>
    /// Gets the full file path from the specified file specification.
    /// </summary>
    /// <param name="fileFspec">The file specification.</param>
    /// <returns>The correctly formatted file specification path.</returns>
    static public string GetFileFullPath(Bentley.Print.FileSpec fileFspec)
    {
      // Null specs map to an empty string so callers can display the result directly.
      if (fileFspec == null)
      {
        return string.Empty;
      }

      // Returns the spec's full path text.
      return fileFspec.Ufs;
    }

    /// <summary>
    /// Gets just the file name and extension from the specified file specification.
    /// </summary>
    /// <param name="fileFspec">The file specification.</param>
    /// <returns>The name and extension from the specified file specification.</returns>
    static public string GetFileName(Bentley.Print.FileSpec fileFspec)
    {
      if (fileFspec == null)
      {
        return string.Empty;
      }

      // Strips the directory and keeps the name with its extension via FUTools.
      return Bentley.Print.FUTools.GetUfsNameExt(fileFspec.Ufs);
    }

    #endregion

    #region Public static utility methods - Print Settings


    /// <summary>
    /// Gets the formatted scale string for the current print settings.
    /// </summary>
    /// <param name="masterUnits">The master unit value in the scale.</param>
    /// <param name="plotUnits">The plot unit value in the scale.</param>
    /// <returns>The formatted scale string.</returns>
    static public string GetFormattedScale(double masterUnits, double plotUnits)
    {
      // Uses invariant formatting so that IsScale, which parses with invariant info, reads the
      // result back regardless of the user's culture.
      return string.Format(CultureInfo.InvariantCulture, "{0:0.0000}:{1:0.0000}", masterUnits, plotUnits);
    }

    /// <summary>
    /// Gets the formatted Rescale string for the current print settings.
    /// </summary>
    /// <param name="xFactor">The X factor in the Rescale.</param>
    /// <param name="yFactor">The Y factor in the Rescale.</param>
    /// <returns>The formatted scale string.</returns>
    static public string GetFormattedRescale(double xFactor, double yFactor)
    {
      // Uses the current culture's separators. For example, 1.5 and 2 under an invariant-style
      // culture give "1.5000,2.0000".
      return string.Format("{0:0.0000},{1:0.0000}", xFactor, yFactor);
    }

    /// <summary>
    /// Formats a double (up to three decimals places).
    /// </summary>
    /// <param name="dbl">The value to round</param>
    static public string GetFormattedDouble(double dbl)
    {
      // Rounds to three places for display, so 0.12345 gives "0.123".
      return string.Format(CultureInfo.InvariantCulture, "{0:0.000}", dbl);
    }

    /// <summary>
    /// Get the formatted rotation from radians to degrees...
    /// </summary>
    /// <param name="rotationRads">The rotation angle in radians.</param>
    /// <returns>The formatted rotation angle in degrees.</returns>
    static public string GetFormattedRotation(double rotationRads)
    {
      // Converts radians to degrees and then folds negatives into the positive range, so -π/2
      // becomes -90 and then 270.
      double rotationDegs = rotationRads * (180.0 / Math.PI);

      // Make sure it is between 0 and 360 for display purposes.
      if (rotationDegs < 0)
      {
        // A single addition of 360 suffices only for values down to -360; anything below that
        // stays negative.
        rotationDegs = rotationDegs + 360;
      }

      return string.Format(CultureInfo.InvariantCulture, "{0:0.000}", rotationDegs);
    }

    /// <summary>
    /// Determines if the specified string contains scale data; the value may contain
    /// two components for a single scale value (1:1); however, if no colon is
    /// present in the specified string, only one value is returned, which means the 
    /// second component will be set to 1.
    /// </summary>
    /// <param name="str">The scale to check.</param>
    /// <param name="component1">The first component of a scale.</param>
    /// <param name="component2">The second component of a scale.</param>
    /// <returns>True if everything went better than expected.</returns>
    static public bool IsScale(
      string str,
      out double component1,
      out double component2
      )
    {
      // Assume failure...
      component1 = -1;
      // Both outputs start at -1, so callers checking for positive parts reject any failure path
      // that does not overwrite them.
      component2 = -1;

      // Null or empty text is not a scale.
      if (string.IsNullOrEmpty(str))
      {
        return false;
      }

      // More than one colon, as in "1:2:3", fails. No colon gives a single part, treated as "n:1".
      string[] components = str.Split(':');
      // 1 is valid (-1 will be set from above)
      if (components.GetLength(0) > 2)
      {
        return false;
      }

      components[0].Trim();
      // NumberStyles.Float accepts leading and trailing white space, so " 1 : 48 " parses as 1 and
      // 48. A failed TryParse leaves component1 at 0.
      if (!double.TryParse(components[0], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out component1))
      {
        return false;
      }

      if (components.GetLength(0) == 2)
      {
        components[1].Trim();
        // A bad second part, as in "1:x", fails after component1 has already been set.
        if (!double.TryParse(components[1], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out component2))
        {
          return false;
        }
      }
      else
      {
        // A lone number such as "2.5" yields 2.5 and 1.
        component2 = 1;
      }

      return true;
    }

    /// <summary>
    /// Converts the angle in degrees to radians.
    /// </summary>
    /// <param name="degrees">The angle (in degrees) to convert.</param>
    /// <returns>The converted radian angle.</returns>
    static public double DegreesToRadians(double degrees)
    {
      // Normalize... just in case.
      while (degrees > 360)
      {
        // The loops bring values into [-360, 360], so 450 becomes 90 and 720 becomes 360.
        degrees -= 360;
      }
      while (degrees < -360)
      {
        degrees += 360;
      }
      // The final range is (-180, 180]: -180 maps to 180, 270 to -90, -270 to 90, and 360 to 0.
      if (degrees == -180)
      {
        degrees = 180;
      }
      else if (degrees > 180)
      {
        // return correct angle here...  say, a negative number...
        degrees = -(360 - degrees);
      }
      else if (degrees < -180)
      {
        // correct angle here...
        degrees = 360 + degrees;
      }

      // Converts the folded degrees to radians, so 90 gives π/2.
      return degrees * (Math.PI / 180.0);
    }

    /// <summary>
    /// Converts from UORs to valid working units composed of master units, sub units and positional units.
    /// </summary> 
    static public bool UorsToWorkingUnits(double uors, double subPerMas, double posPerSub, out double masUnits, out double subUnits, out double posUnits)
    {
      // The sign is handled separately and the absolute value is split. The outputs are whole
      // numbers, with any fractional UOR remainder dropped.
      double sign = uors < 0 ? -1 : 1;
      uors = Math.Abs(uors);

      //  set corresponding units in diff. categories.
      double divisor = posPerSub * subPerMas;
      // The 1e-8 nudge keeps quotients such as 2.9999999999 from flooring to 2. With 10 sub per
      // master and 100 positional per sub, 2550 UORs gives 2 master units and leaves 550.
      masUnits = Math.Floor(uors / divisor + 1e-8);
      uors -= masUnits * divisor;

      // Continuing the example, 550 / 100 gives 5 sub units, and the remaining 50 becomes the
      // positional units.
      subUnits = Math.Floor(uors / posPerSub + 1e-8);

      posUnits = uors - subUnits * posPerSub;
      // Fractional positional units are truncated, so 50.7 becomes 50.
      posUnits = Math.Floor(posUnits);

      // make sure the highest value gets the sign.
      if (masUnits != 0)
      {
        // Only the largest non-zero part carries the sign, so -2550 gives -2, 5, 50 rather than
        // -2, -5, -50.
        masUnits = sign * masUnits;
      }
      else if (subUnits != 0)
      {
        subUnits = sign * subUnits;
      }
      else if (posUnits != 0)
      {
        posUnits = sign * posUnits;
      }

      // Always reports success. A zero subPerMas or posPerSub is not guarded, and the divisions
      // then yield infinity or NaN.
      return true;
    }

    /// <summary>
    /// Converts from current working units (master, sub and positional) to UORs.
    /// </summary>
    static public bool WorkingUnitsToUors(double masterUnits, double subUnits, double posUnits, double subPerMas, double posPerSub, out double uors)
    {
      // make unitVal values positive to simplify equation below.
      uors = Math.Abs(masterUnits) * subPerMas * posPerSub + Math.Abs(subUnits) * posPerSub + Math.Abs(posUnits);
      // Any negative part makes the whole result negative, which reverses the sign convention
      // above: -2, 5, 50 with 10 and 100 gives -(2000 + 500 + 50) = -2550.
      if (masterUnits < 0 || subUnits < 0 || posUnits < 0)
      {
        uors = -1 * uors;
      }

      // Always reports success.
      return true;
    }
    #endregion
	}
}
