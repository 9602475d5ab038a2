/*
 * A separator choice between space and hyphen, and vertex kinds with Unknown at 0.
 */
namespace Bentley.topoGRAPH.Dialogs.LandLot {
    public enum SeparatorType {
        Space = 0,
        Hyphen = 1,
    }
    public enum VertexType {
        Unknown = 0,
        M = 1,
        O = 2,
        P = 3,
        V = 4,
    }
}
