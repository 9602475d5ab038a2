/*
 * Graphic wrapper for a straight vertical grade line in a profile view. The constructor links
 * curve and graphic both ways. PopulateDrawableCollection takes a vertical distortion factor and a
 * reference elevation from the filter's main object, draws the line from start to end with each
 * elevation stretched about that reference, and then requests label drawables.
 */
using System.Drawing;
using SysaNix;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Attribute;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.GraphObject.CurveV
{
    public class CPGraphCurveVGradient : CPGraphCurveV
    {
        public CPGraphCurveVGradient(CPLayer layer, CPStyle style, CPCurveVGradient curve, bool bAddToLayer) :
            base(layer, style,GraphType.CurveVTangent, bAddToLayer)
        {
            Curve = curve;
            Curve.GraphicObject = this;
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();

            CPAttributeLine att = GetLineAttribute(0);
            Color color = att.Color;
            // Factor 1 around elevation 0 would leave elevations unchanged, but both branches
            // below overwrite these starting values.
            double distortFactor = 1;
            double referenceZ = 0;

            // The main object must be a CPVAlignment or a CPStakeout; anything else makes the cast
            // in the else branch throw.
            if (filter.MainObject is CPVAlignment vAlignment)
            {
                distortFactor = vAlignment.DistortFactor;
                referenceZ = vAlignment.ReferenceZ;
            }
            else
            {
                distortFactor = ((TortaTix.Roads.HorizontalAlignment.CPStakeout)filter.MainObject).DistortFactor;
                referenceZ = ((TortaTix.Roads.HorizontalAlignment.CPStakeout)filter.MainObject).ReferenceZ;
            }

            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) != CPStatus.OK) return DrawableCollection;
            if (DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color) != CPStatus.OK) return DrawableCollection;
            if (DrawableCollection.AddDrawable(DrawableType.Continuous) != CPStatus.OK) return DrawableCollection;


            CPPoint2D start = (Curve as CPCurveVGradient).Line.StartPoint;
            // Profile point as (station, scaled elevation, 0) with y' = (y - referenceZ) *
            // distortFactor + referenceZ; e.g. y 105, referenceZ 100 and factor 10 give 150, while
            // a point at the reference elevation stays where it is.
            DrawableCollection.AddDrawablePoint(start.X, (start.Y - referenceZ) * distortFactor + referenceZ, 0);

            CPPoint2D end = (Curve as CPCurveVGradient).Line.EndPoint;
            DrawableCollection.AddDrawablePoint(end.X, (end.Y - referenceZ) * distortFactor + referenceZ, 0);

            DrawableCollection.AddDrawable(DrawableType.ContinuousEnd);
            if (isLink) DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
            DrawableCollection.AddDrawable(DrawableType.End);

            // Label drawables are requested only after the line block has been closed with End.
            GetLabelDrawable(filter, isLink);

            return DrawableCollection;
        }

        public override CPGraphObjCollection CollectionOfDrawableLabels()
        {

            CPGraphObjCollection labels = new CPGraphObjCollection(null, 1);
            if (Curve.HorizontalLength == 0) return labels;

            return labels;
        }
    }
}
