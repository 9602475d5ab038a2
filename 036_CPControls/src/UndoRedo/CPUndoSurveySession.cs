/*
 * Records one survey session change for CPUndoBasicManager: the session, an operation code, the
 * station that was added, deleted or modified, and that station's index. The manager re-inserts
 * the station at the index, or appends it when the index is negative.
 */
using System;
using TortaTix.Surveying;

namespace CPControls.UndoRedo
{
    public class CPUndoSurveySession : CPUndoBasic
    {
        public CPSurveySession Session { get; private set; }
        public SurveySessionUndoOpCode OpeCode { get; private set; }
        public CPSurveyStation AffectedStation { get; private set; }
        public int AffectedStationIndex { get; private set; }
        /// <summary>
        /// AffectedStationIndex keeps its default of 0, so a re-insert puts the station first.
        /// </summary>
        public CPUndoSurveySession()
        {
            Session = null;
            OpeCode = SurveySessionUndoOpCode.None;
            AffectedStation = null;
        }
        public CPUndoSurveySession(CPUndoSurveySession undo)
        {
            Session = undo.Session;
            OpeCode = undo.OpeCode;
            AffectedStation = undo.AffectedStation;
            AffectedStationIndex = undo.AffectedStationIndex;
            this.UndoManager = undo.UndoManager;
        }
        /// <summary>
        /// UndoManager is left unset here; CPUndoBasicManager.Push fills it in.
        /// </summary>
        public CPUndoSurveySession(CPSurveySession trackedObj, SurveySessionUndoOpCode opeCode, CPSurveyStation affectedStation, int stationIndex)
        {
            this.Session = trackedObj;
            this.OpeCode = opeCode;
            this.AffectedStation = affectedStation;
            this.AffectedStationIndex = stationIndex;
        }
        /// <summary>
        /// Returns the other action's hash code minus this action's, so two references to the same
        /// object compare as 0.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is CPUndoSurveySession)
            {
                CPUndoSurveySession arg = obj as CPUndoSurveySession;
                return arg.GetHashCode() - this.GetHashCode();
            }
            else
            {
                throw new ArgumentException("Both objects must be of type CPUndo");
            }
        }
    }
}
