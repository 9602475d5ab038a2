/*
 * Two template kinds; TypeII is 0, so an unset value reads as TypeII.
 */
namespace Bentley.topoGRAPH.EngineViewer.Managers.GeoReference {
    public enum MBTemplateType {
        TypeII = 0,
        TypeX = 1,
    }
}
