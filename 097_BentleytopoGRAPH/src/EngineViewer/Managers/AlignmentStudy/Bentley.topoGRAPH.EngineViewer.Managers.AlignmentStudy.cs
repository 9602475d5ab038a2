/*
 * Three study phases: None at 0, then Rubberbanding and Finish.
 */
namespace Bentley.topoGRAPH.EngineViewer.Managers.AlignmentStudy {
    public enum PhaseInStudy {
        None = 0,
        Rubberbanding = 1,
        Finish = 2,
    }
}
