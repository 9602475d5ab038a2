/*
 * Georeference style adding nothing to the base style beyond its StyleType, blank name and
 * description.
 */
using CPGraphic.Document.Settings;

namespace CPGraphic.Style
{
    public class CPStyleGeoReferenceStyle : CPStyle
    {
        public CPStyleGeoReferenceStyle(CPDrawingSettings drawingSettings)
            : base(StyleType.GeoReferenceStyle, "", "", drawingSettings)
        {

        }
    }
}
