/*
 * Undo entry for an EditBox that keeps its previous and current values, and writes a stored value
 * back to the control through SetEditControlValue.
 */
using Janus.Windows.GridEX.EditControls;

namespace CPControls.UndoRedo
{
    public class CPUndoEditControl : CPUndoBasic
    {
        //Properties
        public EditBox TrackedEditControl { get; private set; }
        public object CurrentValue { get; set; }
        public object PreviousValue { get; set; }

        //Constructors
        public CPUndoEditControl()
        {
        }

        public CPUndoEditControl(EditBox editControl)
        {
            this.TrackedEditControl = editControl;
        }

        //Methods
        public void SetEditControlValue(object value)
        {
            // Angle boxes take the value through SetValue; a value that is not a CPAngle reaches
            // SetValue as null because of the `as` cast.
            if (TrackedEditControl is CPAngleEditBox)
            {
                (TrackedEditControl as CPAngleEditBox).SetValue(value as TortaTix.General.CPAngle);
            }
            else
            {
                // Null clears the box, and any other value is shown through ToString.
                this.TrackedEditControl.Text = value != null ? value.ToString() : string.Empty;
            }
        }
    }
}
