/*
 * Nine operation ids numbered 0 to 8. There is no None member, so an unset value is
 * ParceSheetCreation.
 */
namespace Bentley.topoGRAPH.GeoReferencing {
    public enum TgGeoOperationId {
        ParceSheetCreation = 0,
        InsertAzimDistance = 1,
        InsertAzimDistTable = 2,
        InsertOrientation = 3,
        CreateMetesAndBounds = 4,
        CreateDataSheet = 5,
        CreateMonograph = 6,
        CreateCartographicSheet = 7,
        CreateOdsSheet = 8,
    }
}
