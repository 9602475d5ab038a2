using System.Collections.Generic;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Interop.MicroStationDGN;
using Element = Bentley.Internal.MicroStation.Elements.Element;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;

namespace Bentley.TableGenerator
{
  public partial class CellTable
  {
    private static Application s_app = new ApplicationClass();

    public CellTable(string name)
    {
      m_name = name;
      m_rows = new List<Dictionary<string, string>>();
    }

    /// <summary>
    /// True when the library the table names is the one attached now.
    /// </summary>
    private bool IsCellLibraryAttached()
    {
      return s_app.IsCellLibraryAttached &&
        string.Equals(s_app.AttachedCellLibrary.FullName, System.IO.Path.GetFullPath(m_cellLibrary), System.StringComparison.OrdinalIgnoreCase);
    }

    private bool AttachCellLibrary()
    {
      s_app.AttachCellLibrary(m_cellLibrary, MsdConversionMode.msdConversionModeAlways);
      if (!s_app.IsCellLibraryAttached)
      {
        string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_UnableToAttachCellLibrary);
        Bentley.MicroStation.Application.MessageCenter.ShowErrorMessage(title, m_cellLibrary, false);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Stacks the cells downwards from the point: the title cell, the header cell, then a data cell
    /// a row, each data cell's texts that read a column name showing the row's value for it. The
    /// cells are added to the active model only when place is true (the data point).
    /// </summary>
    private unsafe bool CreateElements(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle, bool place)
    {
      List<CellElement> cells = new List<CellElement>();
      double uors = ModelReference.Active.UORsPerMasterUnit;
      Point3d top = new Point3d { X = point.x / uors, Y = point.y / uors, Z = point.z / uors };
      if (!AddCell(cells, m_titleCellName, ref top, null) || !AddCell(cells, m_headerCellName, ref top, null))
      {
        return false;
      }
      foreach (Dictionary<string, string> row in m_rows)
      {
        if (!AddCell(cells, m_dataCellName, ref top, row))
        {
          return false;
        }
      }
      if (!place)
      {
        return true;
      }

      Element first = null;
      foreach (CellElement cell in cells)
      {
        Element added = cell.AddTo(ModelReference.Active);
        first = first ?? added;
      }
      if (null != first)
      {
        elementHandle->ElementId = first.ElementId;
      }
      return true;
    }

    /// <summary>
    /// Adds an instance of the named cell with its top left corner at top and moves top below it; an
    /// unnamed cell is left out. False (with a message) when the library lacks the cell.
    /// </summary>
    private bool AddCell(List<CellElement> cells, string cellName, ref Point3d top, Dictionary<string, string> row)
    {
      if (string.IsNullOrEmpty(cellName))
      {
        return true;
      }
      Point3d origin = new Point3d();
      CellElement cell = s_app.CreateCellElement3(cellName, ref origin, false);
      if (null == cell)
      {
        string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_UnableToCreateCell);
        Bentley.MicroStation.Application.MessageCenter.ShowErrorMessage(title, cellName, false);
        return false;
      }
      Point3d low = cell.RangeLow, high = cell.RangeHigh;
      Point3d offset = new Point3d { X = top.X - low.X, Y = top.Y - high.Y, Z = top.Z };
      cell.Move(ref offset);
      if (null != row)
      {
        foreach (KeyValuePair<string, string> value in row)
        {
          cell.ReplaceText(value.Key, value.Value ?? string.Empty);
        }
      }
      top.Y -= high.Y - low.Y;
      cells.Add(cell);
      return true;
    }
  }
}
