/*
 * Three curve data kinds: incoming grade, outgoing grade and length.
 */
namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy {
    public enum CurveDataType {
        incomingGrade = 0,
        outgoingGrade = 1,
        length = 2,
    }
}
