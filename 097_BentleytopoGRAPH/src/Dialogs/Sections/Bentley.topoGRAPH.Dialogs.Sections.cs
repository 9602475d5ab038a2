/*
 * Two volume kinds; Cut is 0, so an unset value reads as Cut.
 */
namespace Bentley.topoGRAPH.Dialogs.Sections {
    public enum VolumeType {
        Cut = 0,
        Fill = 1,
    }
}
