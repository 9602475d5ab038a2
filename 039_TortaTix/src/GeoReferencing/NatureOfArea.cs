/*
 * Lists the kinds of area, with NotDefined as the zero value of the enum.
 */
namespace TortaTix.GeoReferencing
{
    public enum NatureOfArea
    {
        NotDefined, Settlement, Road, Railway, PublicForest, PublicTract, Particular, 
        UrbanPerimeter, IndianProperty, MarineProperty, MarginalTerrain, QuilombolaTerrain, 
        ConservationUnit
    }
}
