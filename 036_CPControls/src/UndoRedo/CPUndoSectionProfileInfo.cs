/*
 * Undo entry for a CPSectionProfileInfo that keeps the tracked object, a previous profile info and
 * a ProfileInfoUndoOperation kind.
 */
using TortaTix.Roads;
using CPControls.UndoRedo;
using TortaTix.Roads.Sections;

namespace CPControls.UndoRedo
{
    public class CPUndoSectionProfileInfo : CPUndoBasic
    {
        //Properties
        public CPSectionProfileInfo TrackedProfileInfo { get; private set; }
        public CPSectionProfileInfo PreviousProfileInfo { get; set; }
        public ProfileInfoUndoOperation OperationType { get; set; }

        //Constructors
        public CPUndoSectionProfileInfo()
        {
        }

        public CPUndoSectionProfileInfo(CPSectionProfileInfo profileInfo)
        {
            // Only the tracked object is set here; PreviousProfileInfo, OperationType and
            // UndoManager must be assigned through their properties.
            this.TrackedProfileInfo = profileInfo;
        }

    }
}
