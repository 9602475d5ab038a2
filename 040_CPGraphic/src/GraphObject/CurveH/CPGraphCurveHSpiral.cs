/*
 * Graphic wrapper for a horizontal spiral curve. After the constructor links curve and graphic
 * both ways, CalculateBlips returns two snap markers, at the spiral's start and end points, with
 * no center or middle marker.
 */
using System.Collections.Generic;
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
    public class CPGraphCurveHSpiral : CPGraphCurveH
    {
        public CPGraphCurveHSpiral(CPLayer layer, CPStyle style, CPCurveHSpiral curve, bool bAddToLayer) :
            base(layer, style, GraphType.CurveHSpiral, bAddToLayer)
        {
            Curve = curve;
            // Curve is read here, so it has to be assigned on the line above before the back-link
            // is set.
            Curve.GraphicObject = this;
        }

        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPBlip> list = new List<CPBlip>();

            // With as, a Curve of another type gives null, and the next line then throws
            // NullReferenceException.
            CPCurveHSpiral spi = Curve as CPCurveHSpiral;
            list.Add(new CPBlip(this, spi.StartPoint.X, spi.StartPoint.Y, spi.StartPoint.Z, CPBlipType.StartPoint));
            list.Add(new CPBlip(this, spi.EndPoint.X, spi.EndPoint.Y, spi.EndPoint.Z, CPBlipType.EndPoint));
            return list;
        }
    }
}
