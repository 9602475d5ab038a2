namespace Bentley.Civil.DTM.ECCategory
{
    /// <summary>
    /// Sort priorities of the terrain model's property categories: a higher value places the category higher.
    /// </summary>
    public enum DTMPropertySortPriority
    {
        RH_DTMPropCat_Information                = 300000 + 7,
        RH_DTMPropCat_STM                        = 300000 + 6,
        RH_DTMPropCat_EdgeMethod                 = 300000 + 5,
        RH_DTMPropCat_CalculatedFeaturesDisplay  = 300000 + 4,
        RH_DTMPropCat_SourceFeaturesDisplay      = 300000 + 3,
        RH_DTMPropCat_ReferenceCategory          = 300000 + 2,
        RH_DTMPropCat_DTMFeatureSpots            = 300000 + 1,
    }
}
