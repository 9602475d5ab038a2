using System;
using System.Windows.Forms;
using System.Globalization;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.MicroStation.Templates.Support;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

using System.Drawing;

namespace Bentley.DTM.Commands
{
  // A DataGridViewComboBoxCell extension for ElementTemplate selection.
  class DataGridViewElementTemplateCell : DataGridViewComboBoxCell
    {
    public enum ELMTEMPLSelection
      {
      SEL_None,
      SEL_Active,
      SEL_Custom
      }

    private ELMTEMPLSelection m_selection;
    public ELMTEMPLSelection Selection { 
      get 
        { 
        return m_selection; 
        } 
      set
        {
        m_selection = value;
        }
      }

    // Constructor - no selection
    public DataGridViewElementTemplateCell()
      {
      m_selection = ELMTEMPLSelection.SEL_None;
      }

    // This override ensures that we keep our current selection
    public override object Clone()
      {
      // The grid clones cells, and base.Clone does not know about m_selection, so it is copied
      // here by hand.
      DataGridViewElementTemplateCell cell = (DataGridViewElementTemplateCell)base.Clone();
      cell.m_selection = m_selection;
      return cell;
      }

    // Returns the type of the control that will be used when this cell is in edit mode
    public override Type EditType
      {
      get
        {
        return typeof(DataGridViewElementTemplateCellEditingControl); 
        }
      }

    // Returns a description of this cell
    public override string ToString()
      {
      return "DataGridViewElementTemplateCellEditingControl { ColumnIndex=" +
          this.ColumnIndex.ToString(CultureInfo.CurrentCulture) + ",  RowIndex=" +
          this.RowIndex.ToString(CultureInfo.CurrentCulture) + " }";
      }

    // Sets the value of the editing control to the current cell value.
    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
        DataGridViewCellStyle dataGridViewCellStyle)
      {
      // Set the value of the editing control to the current cell value.
      base.InitializeEditingControl(rowIndex, initialFormattedValue,
          dataGridViewCellStyle);
      // The result is discarded. The cast only throws if the grid's editing control is not the
      // template tree.
      _ = (DataGridViewElementTemplateCellEditingControl)this.DataGridView.EditingControl;
      }

    // Position the editing control
    public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds,
      Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded,
      bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
      {
      Size ourSize = this.DataGridView.ClientSize;

      // The editing control is five rows tall so the tree has room; a 20-pixel row gives 100
      // pixels.
      cellBounds.Height *= 5;
      cellClip.Height *= 5;
      // A control that runs past the bottom is moved up, but never above the top. With top 300,
      // bottom 400 and a client height of 350, it is shifted by -50. If the top would go below 0,
      // it is pinned at 0.
      if (cellBounds.Bottom > ourSize.Height)
        {
        int shiftUp = ourSize.Height - cellBounds.Bottom;
        if (cellBounds.Top + shiftUp < 0)
          shiftUp = -cellBounds.Top;

        cellBounds.Offset(0, shiftUp);
        cellClip.Offset(0, shiftUp);
        }
      // This is the same rule applied horizontally against the right edge.
      if (cellBounds.Right > ourSize.Width)
        {
        int shiftLeft = ourSize.Width - cellBounds.Right;
        if (cellBounds.Left + shiftLeft < 0)
          shiftLeft = -cellBounds.Left;

        cellBounds.Offset(shiftLeft, 0);
        cellClip.Offset(shiftLeft, 0);
        }

      base.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle,
        singleVerticalBorderAdded, singleHorizontalBorderAdded,
        isFirstDisplayedColumn, isFirstDisplayedRow);
      }
    }
}
