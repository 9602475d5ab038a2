/*
 * Places a table built from the cells of a cell library. Callers set the library path and the
 * names of the title, header and data cells through the properties. OnInitialize checks that a
 * library is set and attaches it when it is not already attached. Both placement callbacks hand
 * the point to CreateElements and differ only in the final flag.
 */
using System;
using System.Collections.Generic;
using Bentley.MicroStation.Elements;
using Bentley.MicroStation.Elements.Tables;
using Bentley.Ustn;
using Bentley.TableGenerator;
using Bentley.MicroStation.Application;

namespace Bentley.TableGenerator
{
  public partial class CellTable : TableAPI, IDisposable
  {
    #region Public Properties
    public string CellLibrary
    {
      get { return m_cellLibrary; }
      set { m_cellLibrary = value; }
    }
    
    public string TitleCell
    {
      get { return m_titleCellName; }
      set { m_titleCellName = value; }
    }

    public string HeaderCell
    {
      get { return m_headerCellName; }
      set { m_headerCellName = value; }
    }

    public string DataCell
    {
      get { return m_dataCellName; }
      set { m_dataCellName = value; }
    }

    #endregion

    private string m_cellLibrary = null;
    private string m_titleCellName = null;
    private string m_headerCellName = null;
    private string m_dataCellName = null;
    private List<Dictionary<string, string>> m_rows = null;

    #region Overridden Methods

    public override bool OnInitialize()
    {
      // A missing library path stops placement with a localized error before any attach is tried.
      if (null == m_cellLibrary)
      {
        string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_CellLibraryUndefined);
        MicroStation.Application.MessageCenter.ShowErrorMessage(title, title, false);
        return false;
      }

      // Attaching is skipped when the library is already attached, and a failed attach returns
      // false so Create never starts placement.
      if (!IsCellLibraryAttached())
      {
        if (!AttachCellLibrary())
        {
          return false;
        }
      }

      return true;
    }

    public override unsafe bool OnDynamics(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle)
    {
      // False marks a dynamics pass while the pointer moves; OnDatapoint passes true for the
      // accepted point.
      return CreateElements(point, elementHandle, false);
    }

    public override unsafe bool OnDatapoint(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle)
    {
      return CreateElements(point, elementHandle, true);
    }

    #endregion

    #region Public methods

    public void AddRow(Dictionary<string, string> row)
    {
      m_rows.Add(row);
    }

    #endregion

    #region IDisposable Members

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
