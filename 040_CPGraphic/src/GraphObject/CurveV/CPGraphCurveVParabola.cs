/*
 * Graphic wrapper for a parabolic vertical curve. The constructor sets Curve and its back-link to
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
    public class CPGraphCurveVParabola : CPGraphCurveV
    {
        public CPGraphCurveVParabola(CPLayer layer, CPStyle style, CPCurveVParabola curve, bool bAddToLayer) :
            base(layer, style,GraphType.CurveVParabole, bAddToLayer)
        {
            Curve = curve;
            Curve.GraphicObject = this;
        }

       
        public override CPGraphObjCollection CollectionOfDrawableLabels()
        {
            CPGraphObjCollection labels = new CPGraphObjCollection(null, 1);

            // The direct cast throws InvalidCastException when Curve is not a CPCurveVParabola.
            CPCurveVParabola vCurveHParabola = (CPCurveVParabola)Curve;


            return labels;
        }
    }
}
