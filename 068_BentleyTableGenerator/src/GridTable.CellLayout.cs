using System;
using System.Collections.Generic;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Text;

namespace Bentley.TableGenerator
{
  public partial class GridTable
  {
    private string m_headerTextStyleName;
    private string m_dataTextStyleName;
    private string m_titleTextStyleName;

    public unsafe GridTable(string name)
    {
      m_name = name;
      m_headers = new List<string>();
      m_rows = new List<IList<string>>();
      m_columnWidths = new List<double>();
      m_rowHeights = new List<double>();
      m_titleTextStyle = NativeStyle.FromName(null);
      m_headerTextStyle = NativeStyle.FromName(null);
      m_dataTextStyle = NativeStyle.FromName(null);
    }

    /// <summary>
    /// Name of the design file's text style for the header cells; a name the file lacks leaves the
    /// default text settings.
    /// </summary>
    public unsafe string HeaderTextStyle
    {
      get { return m_headerTextStyleName; }
      set { m_headerTextStyleName = value; m_headerTextStyle = ReplaceStyle(m_headerTextStyle, value); }
    }

    public unsafe string DataTextStyle
    {
      get { return m_dataTextStyleName; }
      set { m_dataTextStyleName = value; m_dataTextStyle = ReplaceStyle(m_dataTextStyle, value); }
    }

    public unsafe string TitleTextStyle
    {
      get { return m_titleTextStyleName; }
      set { m_titleTextStyleName = value; m_titleTextStyle = ReplaceStyle(m_titleTextStyle, value); }
    }

    private static unsafe NativeStyle* ReplaceStyle(NativeStyle* oldStyle, string name)
    {
      if (oldStyle != null)
      {
        NativeStyle.Destroy(oldStyle);
        DgnTextStyle.Delete(oldStyle);
      }
      return NativeStyle.FromName(name);
    }

    /// <summary>
    /// Character height and width of a cell's text: header cells (first row, or first column when
    /// horizontal) use the header style, the others the data style.
    /// </summary>
    private unsafe void GetCharacterSize(int row, int column, out double height, out double width)
    {
      bool isHeader = m_isHorizontal ? (0 == column) : (0 == row);
      RunProperties* properties = isHeader ? m_headerTextProperties : m_dataTextProperties;
      GetCharacterSize(properties, out height, out width);
    }

    private static unsafe void GetCharacterSize(RunProperties* properties, out double height, out double width)
    {
      if (null == properties)
      {
        RunPropertiesSettings defaults = RunPropertiesSettings.FromDefaultFile();
        height = defaults.Height;
        width = defaults.Width;
        return;
      }
      height = properties->Height;
      width = properties->Width;
    }

    private string CellText(int row, int column)
    {
      return (string)m_dataArray.GetValue(row, column) ?? string.Empty;
    }

    /// <summary>
    /// Lines of a cell's text: the whole text, or with WrapText as many characters a line as the
    /// column width leaves room for inside the padding.
    /// </summary>
    private List<string> CellLines(int row, int column)
    {
      string text = CellText(row, column);
      List<string> lines = new List<string>();
      double height, width;
      GetCharacterSize(row, column, out height, out width);
      int perLine = m_wrapText ? Math.Max(1, (int)((m_columnWidths[column] - 2.0 * m_cellPadding) / width)) : Math.Max(1, text.Length);
      for (int start = 0; start < text.Length; start += perLine)
      {
        lines.Add(text.Substring(start, Math.Min(perLine, text.Length - start)));
      }
      if (0 == lines.Count)
      {
        lines.Add(string.Empty);
      }
      return lines;
    }

    /// <summary>
    /// Fixed widths use ColumnWidth; AdjustColumnWidth fits each column to its longest text plus the
    /// padding on both sides.
    /// </summary>
    private void DetermineColumnWidths()
    {
      m_columnWidths.Clear();
      for (int column = 0; column < m_dataArray.GetLength(1); column++)
      {
        double columnWidth = m_columnWidth;
        if (m_adjustColumnWidth)
        {
          columnWidth = 0.0;
          for (int row = 0; row < m_dataArray.GetLength(0); row++)
          {
            double height, width;
            GetCharacterSize(row, column, out height, out width);
            columnWidth = Math.Max(columnWidth, CellText(row, column).Length * width + 2.0 * m_cellPadding);
          }
        }
        m_columnWidths.Add(columnWidth);
      }
    }

    /// <summary>
    /// Fixed heights use RowHeight; WrapText fits each row to its tallest wrapped cell (lines a
    /// character height and a half apart) plus the padding above and below.
    /// </summary>
    private void DetermineRowHeights()
    {
      m_rowHeights.Clear();
      for (int row = 0; row < m_dataArray.GetLength(0); row++)
      {
        double rowHeight = m_rowHeight;
        if (m_wrapText)
        {
          rowHeight = 0.0;
          for (int column = 0; column < m_dataArray.GetLength(1); column++)
          {
            double height, width;
            GetCharacterSize(row, column, out height, out width);
            int lineCount = CellLines(row, column).Count;
            rowHeight = Math.Max(rowHeight, (1.5 * lineCount - 0.5) * height + 2.0 * m_cellPadding);
          }
        }
        m_rowHeights.Add(rowHeight);
      }
    }

    /// <summary>
    /// Lays the table out with its top left corner at the point: the title above the grid, the grid
    /// lines, and each cell's text inside the padding as the justification places it. Elements are
    /// added to the active model only when place is true (the data point); dynamics only lays it out.
    /// </summary>
    private unsafe bool CreateElements(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle, bool place)
    {
      if (null == m_dataArray)
      {
        return false;
      }
      if (!place)
      {
        return true;
      }

      ModelReference model = ModelReference.Active;
      double uors = model.UORsPerMasterUnit;
      double left = point.x / uors;
      double top = point.y / uors;
      double tableWidth = GetTableWidth();
      double tableTop = top;
      Element first = null;

      if (!string.IsNullOrEmpty(m_title))
      {
        double titleHeight, titleWidth;
        GetCharacterSize(m_titleTextProperties, out titleHeight, out titleWidth);
        first = AddText(model, m_title, left + m_cellPadding, top - m_cellPadding - titleHeight, point.z, uors);
        top -= titleHeight + 2.0 * m_cellPadding;
        AddLine(model, left, tableTop, left + tableWidth, tableTop, point.z, uors);
      }

      double bottom = top - GetTableHeight();
      Element topLine = AddLine(model, left, top, left + tableWidth, top, point.z, uors);
      first = first ?? topLine;

      // vertical lines: the outer ones run up through the title row
      double x = left;
      for (int column = 0; column <= m_columnWidths.Count; column++)
      {
        bool outer = 0 == column || m_columnWidths.Count == column;
        AddLine(model, x, outer ? tableTop : top, x, bottom, point.z, uors);
        if (column < m_columnWidths.Count)
        {
          x += m_columnWidths[column];
        }
      }

      double rowTop = top;
      for (int row = 0; row < m_rowHeights.Count; row++)
      {
        double rowBottom = rowTop - m_rowHeights[row];
        AddLine(model, left, rowBottom, left + tableWidth, rowBottom, point.z, uors);
        double cellLeft = left;
        for (int column = 0; column < m_columnWidths.Count; column++)
        {
          double height, width;
          GetCharacterSize(row, column, out height, out width);
          List<string> lines = CellLines(row, column);
          // Justification is MsdTextJustification: 0-2 left, 6-8 center, 12-14 right; within each, top, center, bottom
          int horizontal = m_justification / 6, vertical = m_justification % 3;
          double blockHeight = (1.5 * lines.Count - 0.5) * height;
          double blockTop = 0 == vertical ? rowTop - m_cellPadding : 1 == vertical ? rowTop - (m_rowHeights[row] - blockHeight) / 2.0 : rowBottom + m_cellPadding + blockHeight;
          for (int line = 0; line < lines.Count; line++)
          {
            if (lines[line].Length > 0)
            {
              double lineWidth = lines[line].Length * width;
              double textLeft = 0 == horizontal ? cellLeft + m_cellPadding : 1 == horizontal ? cellLeft + (m_columnWidths[column] - lineWidth) / 2.0 : cellLeft + m_columnWidths[column] - m_cellPadding - lineWidth;
              AddText(model, lines[line], textLeft, blockTop - height - 1.5 * line * height, point.z, uors);
            }
          }
          cellLeft += m_columnWidths[column];
        }
        rowTop = rowBottom;
      }

      elementHandle->ElementId = first.ElementId;
      return true;
    }

    private static Element AddLine(ModelReference model, double x0, double y0, double x1, double y1, double z, double uors)
    {
      Element line = new Element(model, Element.ElementType.LINE);
      line.Points.Add(new Bentley.Geometry.DPoint3d(x0 * uors, y0 * uors, z));
      line.Points.Add(new Bentley.Geometry.DPoint3d(x1 * uors, y1 * uors, z));
      return line;
    }

    private static Element AddText(ModelReference model, string text, double x, double y, double z, double uors)
    {
      Element textElement = new Element(model, Element.ElementType.TEXT);
      textElement.Text = text;
      textElement.Points.Add(new Bentley.Geometry.DPoint3d(x * uors, y * uors, z));
      return textElement;
    }
  }
}
