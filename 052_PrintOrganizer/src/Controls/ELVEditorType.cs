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
}
