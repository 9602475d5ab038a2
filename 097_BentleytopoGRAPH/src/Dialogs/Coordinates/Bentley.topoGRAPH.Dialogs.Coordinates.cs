/*
 * A two-value choice between importing points (0) and exporting points (1).
 */
namespace Bentley.topoGRAPH.Dialogs.Coordinates {
    public enum ImportExportCoordinates {
        ImportPoints = 0,
        ExportPoints = 1,
    }
}
