using System.Windows.Forms;

namespace Bentley.DTM.Commands
{
  /// <summary>
  /// Use to make a smarter CheckBoxCell - one where we can raise an event
  /// when the formattedvalue changes.
  /// </summary>
  class MyDataGridViewCheckBoxCell : DataGridViewCheckBoxCell
    {
    internal delegate void EditedFormattedValueChangedEventHandler(DataGridViewCheckBoxCell sender);
    internal event EditedFormattedValueChangedEventHandler EditedFormattedValueChangedEvent;

    internal MyDataGridViewCheckBoxCell(bool threeState) :
      base(threeState)
      {
      }

    // Overridden to raise an event when the edited value changes.
    protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
        // The value is read before and after the base click, so the event fires only when the
        // click actually changed it.
        object editedValue = this.EditedFormattedValue;
        base.OnContentClick(e);
        if (!object.Equals(this.EditedFormattedValue, editedValue))
          {
          EditedFormattedValueChangedEventHandler handler = EditedFormattedValueChangedEvent;
          if (handler != null)
            handler(this);
          }
        }
    }
}
