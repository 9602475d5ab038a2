using System;
using System.Windows.Forms;

namespace PrintOrganizer.Controls
{
  //
  // Enum types to refer to the editor types available
  // in the ExtendedListView's inplace editors.
  //
  internal struct ELVEditorType
  {
    /// <summary>
    /// Integer codes for the in-place editors; kept as constants, so they can be compared with
    /// plain int values.
    /// </summary>
    public const int TextBox = 0;
    public const int ComboBox = 1;
    public const int SeparatorComboBox = 2;
  }

  //
  // Enum types to refer to the in-place editors by column type; the values are the editor indices.
  //
  internal enum ELVColumnType
  {
    TextBox = ELVEditorType.TextBox,
    ComboBox = ELVEditorType.ComboBox,
    SepComboBox = ELVEditorType.SeparatorComboBox
  }

  //
  // Enum types to refer to the first sub items of a row and the first columns.
  //
  internal enum ELVSubItemIndex
  {
    Zero,
    One
  }

  internal enum ELVColumnIndex
  {
    First,
    Second
  }

  //
  // Enum types for the in-place editor's margins in a cell and a column's default width (the list view's own).
  //
  internal enum ELVCellMargin
  {
    Left = 0,
    Top = 0
  }

  internal enum ELVColumnWidth
  {
    Default = 60
  }
}
