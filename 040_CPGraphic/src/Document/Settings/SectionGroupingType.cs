/*
 * Three section grouping choices; AllTogether is 0 and thus the default.
 */
namespace CPGraphic.Document.Settings
{
    public enum SectionGroupingType
    {
        AllTogether,
        OnePerLayer,
        SheetDivision
    }
}
