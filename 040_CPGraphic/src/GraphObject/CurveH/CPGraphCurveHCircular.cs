/*
 * Graphic wrapper for a horizontal circular curve. The constructor links the curve and this object
 * in both directions. CalculateBlips returns three snap markers taken from the curve's arc: its
 * center, start point and end point, each with the arc point's X, Y and Z.
 */
using System.Collections.Generic;
using System.Drawing;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.GraphObject.CurveH
{
    public class CPGraphCurveHCircular : CPGraphCurveH
    {
        public CPGraphCurveHCircular(CPLayer layer, CPStyle style, CPCurveHCircular curve, bool bAddToLayer) :
            base(layer, style, GraphType.CurveHCircular, bAddToLayer)
        {
            Curve = curve;
            // Back-link from the curve to its graphic; Curve must be assigned first because this
            // line reads it.
            Curve.GraphicObject = this;
        }

        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            // The direct cast throws InvalidCastException if Curve is not a CPCurveHCircular.
            CPCurveHCircular circular = (CPCurveHCircular)Curve;

            // Only the center blip passes the extra -1 and Color.Red arguments; the start and end
            // blips use the shorter constructor overload.
            List<CPBlip> list = new List<CPBlip>
            {
                new CPBlip(this, circular.Arc.Center.X, circular.Arc.Center.Y, circular.Arc.Center.Z, CPBlipType.Center, -1, Color.Red),
                new CPBlip(this, circular.Arc.StartPoint.X, circular.Arc.StartPoint.Y, circular.Arc.StartPoint.Z, CPBlipType.StartPoint),
                new CPBlip(this, circular.Arc.EndPoint.X, circular.Arc.EndPoint.Y, circular.Arc.EndPoint.Z, CPBlipType.EndPoint)
            };

            return list;
        }

    }
}
