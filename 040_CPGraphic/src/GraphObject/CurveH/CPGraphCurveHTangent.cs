/*
 * Graphic wrapper for a horizontal tangent, drawn as one straight segment.
 * PopulateDrawableCollection rebuilds DrawableCollection from scratch: Begin, color and a
 * continuous run through the curve's start and end points, then its closing marker, an optional
 * link alpha and End. CalculateBlips gives start, end and midpoint snap markers.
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
using CPGraphic.Attribute;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.GraphObject.CurveH
{
    public class CPGraphCurveHTangent : CPGraphCurveH
    {
        public CPGraphCurveHTangent(CPLayer layer, CPStyle style, CPCurveHTangent curve, bool bAddToLayer) :
            base(layer, style, GraphType.CurveHTangent, bAddToLayer)
        {
            Curve = curve;
            Curve.GraphicObject = this;
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // Clearing first makes each call replace, rather than append to, the previous
            // drawables.
            DrawableCollection.Clear();
            // The color comes from the line attribute at index 0.
            CPAttributeLine att = GetLineAttribute(0);
            Color color = att.Color;

            // Each header step stops on a non-OK status and returns the collection as filled so
            // far, so a caller may get a list without Continuous or End.
            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) != CPStatus.OK) return DrawableCollection;
            if (DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color) != CPStatus.OK) return DrawableCollection;
            if (DrawableCollection.AddDrawable(DrawableType.Continuous) != CPStatus.OK) return DrawableCollection;


            CPPoint3D start = Curve.StartPoint;
            DrawableCollection.AddDrawablePoint(start.X, start.Y, start.Z);

            CPPoint3D end = Curve.EndPoint;
            DrawableCollection.AddDrawablePoint(end.X, end.Y, end.Z);

            DrawableCollection.AddDrawable(DrawableType.ContinuousEnd);
            // Only objects drawn as links get the alpha color from the document's drawing
            // settings, inserted before End.
            if (isLink) DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
            DrawableCollection.AddDrawable(DrawableType.End);

            return DrawableCollection;
        }

        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            var list = new List<CPBlip>();

            // A temporary CPLine is built here only to obtain the midpoint between the start and
            // end points.
            CPLine line = new CPLine(Curve.StartPoint, Curve.EndPoint);

            list.Add(new CPBlip(this, line.StartPoint.X, line.StartPoint.Y, line.StartPoint.Z, CPBlipType.StartPoint));
            list.Add(new CPBlip(this, line.EndPoint.X, line.EndPoint.Y, line.EndPoint.Z, CPBlipType.EndPoint));
            list.Add(new CPBlip(this, line.MiddlePoint.X, line.MiddlePoint.Y, line.MiddlePoint.Z, CPBlipType.MiddlePoint));
            return list;
        }
    }
}
