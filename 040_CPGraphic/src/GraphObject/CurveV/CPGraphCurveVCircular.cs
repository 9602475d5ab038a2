/*
 * Graphic wrapper for a circular vertical curve. The constructor sets Curve and its back-link to
 * this graphic, and CollectionOfDrawableLabels returns a new label collection that this code adds
 * nothing to.
 */
using SysaNix;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.GraphObject.CurveV
{
    public class CPGraphCurveVCircular : CPGraphCurveV
    {
        public CPGraphCurveVCircular(CPLayer layer, CPStyle style,CPCurveVCircular curve, bool bAddToLayer) :
            base(layer, style,GraphType.CurveVCircular, bAddToLayer)
        {
            Curve = curve;
            Curve.GraphicObject = this;
        }

        public override CPGraphObjCollection CollectionOfDrawableLabels()
        {
            CPGraphObjCollection labels = new CPGraphObjCollection(null, 1);

            // The direct cast throws InvalidCastException when Curve is a different curve type.
            CPCurveVCircular vCurveHCircular = (CPCurveVCircular)Curve;

            return labels;
        }
    }
}
