/*
 * Undo entry for a UIComboBox that keeps the control with its previous and current values; it has
 * no method to write a value back.
 */
using Janus.Windows.EditControls;
using CPControls.UndoRedo;

namespace CPControls.UndoRedo
{
    public class CPUndoComboBox : CPUndoBasic
    {
        //Properties
        public UIComboBox TrackedComboBox { get; private set; }
        public object CurrentValue { get; set; }
        public object PreviousValue { get; set; }

        //Constructors
        public CPUndoComboBox()
        {
        }

        public CPUndoComboBox(UIComboBox comboBox)
        {
            // UndoManager is not set here and must be assigned through its property.
            this.TrackedComboBox = comboBox;
        }


    }
}
