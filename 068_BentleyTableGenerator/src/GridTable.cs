/*
 * Builds a grid table from header names and rows of strings, for placement through TableAPI.
 * Callers set the layout properties, call AddHeader for each column and then call AddRow, whose
 * row lengths must match the header count. OnInitialize then validates the sizing settings and
 * turns the title, header and data text styles into run properties. It also copies headers and
 * rows into a two-dimensional string array oriented by IsHorizontal and works out column widths
 * and row heights. The placement callbacks draw through CreateElements, and Dispose releases the
 * native text properties and styles.
 */
using System;
using System.Collections.Generic;
using Bentley.MicroStation.Elements;
using Bentley.MicroStation.Elements.Tables;
using Bentley.Ustn.Text;

namespace Bentley.TableGenerator
{
  public partial class GridTable : TableAPI, IDisposable
  {
    // specify settings for the table
    private string m_title;
    private bool m_isHorizontal;
    private double m_columnWidth;
    private bool m_adjustColumnWidth;
    private double m_rowHeight;
    private bool m_wrapText;
    private double m_cellPadding;
    private int m_justification;
    /// <summary>
    /// Per-column widths and per-row heights, summed by GetTableWidth and GetTableHeight.
    /// </summary>
    private List<double> m_columnWidths;
    private List<double> m_rowHeights;
    private List<string> m_headers;
    private List<IList<string>> m_rows;
    /// <summary>
    /// String grid filled by OnInitialize, with headers at index 0 along the record axis and row y
    /// at index y + 1; which array dimension is that axis depends on IsHorizontal.
    /// </summary>
    private System.Array m_dataArray;

    // the text styles to be applied
    private unsafe NativeStyle* m_titleTextStyle;
    private unsafe NativeStyle* m_headerTextStyle;
    private unsafe NativeStyle* m_dataTextStyle;

    // the text properties to be applied
    private unsafe RunProperties* m_titleTextProperties;
    /// <summary>
    /// Set by OnInitialize only when the matching style is present, and deleted in Dispose.
    /// </summary>
    private unsafe RunProperties* m_headerTextProperties;
    private unsafe RunProperties* m_dataTextProperties;

    #region Public Properties
    public string Title
    {
      get { return m_title; }
      set { m_title = value; }
    }

    public bool IsHorizontal
    {
      get { return m_isHorizontal; }
      set { m_isHorizontal = value; }
    }

    public double ColumnWidth
    {
      get { return m_columnWidth; }
      set { m_columnWidth = value; }
    }

    public bool AdjustColumnWidth
    {
      get { return m_adjustColumnWidth; }
      set { m_adjustColumnWidth = value; }
    }

    public double RowHeight
    {
      get { return m_rowHeight; }
      set { m_rowHeight = value; }
    }

    public bool WrapText
    {
      get { return m_wrapText; }
      set { m_wrapText = value; }
    }

    public double CellPadding
    {
      get { return m_cellPadding; }
      set { m_cellPadding = value; }
    }

    public int Justification
    {
      get { return m_justification; }
      set { m_justification = value; }
    }
    #endregion

    /// <summary>
    /// The header list is created on the first call; headers accumulate in call order and fix the
    /// column count that AddRow checks.
    /// </summary>
    public void AddHeader(string header)
    {
      if (null == m_headers)
      {
        m_headers = new List<string>();
      }

      m_headers.Add(header);
    }

    public void AddRow(IList<string> columnValues)
    {
      if (null == columnValues)
      {
        string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_InvalidTableSettings);
        MicroStation.Application.MessageCenter.ShowErrorMessage(title, title, false);
        throw new ArgumentNullException("columnValues");
      }

      // Every row must carry exactly one value per header, so headers must be added before rows; a
      // mismatch shows the localized error and throws.
      if (columnValues.Count != m_headers.Count)
      {
        string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_InvalidTableSettings);
        MicroStation.Application.MessageCenter.ShowErrorMessage(title, title, false);
        throw new ArgumentException(title, "columnValues");
      }
      m_rows.Add(columnValues);
    }

    #region Overriden Methods

    public override bool OnInitialize()
    {
      unsafe
      {
        // Wrapping text and fitting columns to content cannot both be on; having both set rejects
        // initialization.
        if (m_wrapText == true && m_adjustColumnWidth == true)
        {
          string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_InvalidTableSettings);
          MicroStation.Application.MessageCenter.ShowErrorMessage(title, title, false);
          return false;
        }

        // A fixed column width must be positive unless widths are adjusted, and the next check
        // likewise requires a positive row height unless text wraps.
        if (!m_adjustColumnWidth && m_columnWidth <= 0.0)
        {
          string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_InvalidTableSettings);
          MicroStation.Application.MessageCenter.ShowErrorMessage(title, title, false);
          return false;
        }

        if (!m_wrapText && m_rowHeight <= 0.0)
        {
          string title = ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_InvalidTableSettings);
          MicroStation.Application.MessageCenter.ShowErrorMessage(title, title, false);
          return false;
        }

        // A style is converted only when both the NativeStyle pointer and the DgnTextStyle pointer
        // read from its start are non-null; otherwise the matching run properties stay unset.
        RunPropertiesSettings defaultSettings = RunPropertiesSettings.FromDefaultFile();

        // convert the header, title and data text styles to run time properties using the default settings
        if (null != m_titleTextStyle && null != *(DgnTextStyle**)m_titleTextStyle)
        {
          m_titleTextProperties = RunProperties.FromDgnTextStyle(*(DgnTextStyle**)m_titleTextStyle, defaultSettings);
        }
        if (null != m_headerTextStyle && null != *(DgnTextStyle**)m_headerTextStyle)
        {
          m_headerTextProperties = RunProperties.FromDgnTextStyle(*(DgnTextStyle**)m_headerTextStyle, defaultSettings);
        }
        if (null != m_dataTextStyle && null != *(DgnTextStyle**)m_dataTextStyle)
        {
          m_dataTextProperties = RunProperties.FromDgnTextStyle(*(DgnTextStyle**)m_dataTextStyle, defaultSettings);
        }
      }

      int x;
      int y;
      int headerColumnCount = m_headers.Count;
   
      // build the data array
      if (m_isHorizontal)
      {
        // Horizontal layout: the first dimension is the column and the second the record, e.g. 3
        // headers and 4 rows give a 3 by 5 array with headers at [x, 0].
        m_dataArray = System.Array.CreateInstance(typeof(System.String), headerColumnCount, m_rows.Count + 1);

        // header values
        for (x = 0; x < m_headers.Count; x++)
        {
          m_dataArray.SetValue(m_headers[x], x, 0);
        }

        // data values
        for (y = 0; y < m_rows.Count; y++)
        {
          IList<string> rowData = m_rows[y];
          for (x = 0; x < m_headers.Count; x++)
          {
            m_dataArray.SetValue(rowData[x], x, y + 1);
          }
        }
      }
      else
      {
        // Vertical layout: the dimensions swap, so 3 headers and 4 rows give a 5 by 3 array with
        // headers at [0, x] and row y at [y + 1, x].
        m_dataArray = System.Array.CreateInstance(typeof(System.String), m_rows.Count + 1, headerColumnCount);

        // header values
        for (x = 0; x < m_headers.Count; x++)
        {
          m_dataArray.SetValue(m_headers[x], 0, x);
        }

        // data values
        for (y = 0; y < m_rows.Count; y++)
        {
          IList<string> rowData = m_rows[y];
          for (x = 0; x < m_headers.Count; x++)
          {
            m_dataArray.SetValue(rowData[x], y+1, x);
          }
        }
      }

      DetermineColumnWidths();
      DetermineRowHeights();

      // Without an explicit title, the table's name from TableAPI is used.
      if (null == m_title)
      {
        m_title = m_name;
      }

      return true;
    }

    public override unsafe bool OnDynamics(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle)
    {
      // False marks a dynamics pass; OnDatapoint passes true for the accepted point.
      return CreateElements(point, elementHandle, false);
    }

    public override unsafe bool OnDatapoint(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle)
    {
      return CreateElements(point, elementHandle, true);
    }

    #endregion

    #region Implementation Methods

    private double GetTableHeight()
    {
      int id;
      double tableHeight = 0.0;
      // Total height is the sum of the row heights, and 0.0 when there are none.
      for (id = 0; id < m_rowHeights.Count; id++)
      {
        tableHeight += m_rowHeights[id];
      }
      return tableHeight;
    }

    private double GetTableWidth()
    {
      int id;
      double tableWidth = 0.0;
      // Total width sums the column widths, e.g. 1.5, 2.0 and 2.5 give 6.0.
      for (id = 0; id < m_columnWidths.Count; id++)
      {
        tableWidth += m_columnWidths[id];
      }
      return tableWidth;
    }

    #endregion

    #region IDisposable Members

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        unsafe
        {
          // Run properties are deleted first; then each non-null style is destroyed and its
          // storage deleted, in that order.
          RunProperties.Delete(m_headerTextProperties);
          RunProperties.Delete(m_titleTextProperties);
          RunProperties.Delete(m_dataTextProperties);

          if (m_headerTextStyle != null)
          {
            NativeStyle.Destroy(m_headerTextStyle);
            DgnTextStyle.Delete(m_headerTextStyle);
          }
          if (m_titleTextStyle != null)
          {
            NativeStyle.Destroy(m_titleTextStyle);
            DgnTextStyle.Delete(m_titleTextStyle);
          }
          if (m_dataTextStyle != null)
          {
            NativeStyle.Destroy(m_dataTextStyle);
            DgnTextStyle.Delete(m_dataTextStyle);
          }
        }
      }
    }

    public void Dispose()
    {
      // Releases the native resources and skips finalization for this object.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
