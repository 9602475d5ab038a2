/*
 * Draws a vertical curve in a profile view as a polyline sampled at every unit of station, with
 * elevations exaggerated about a reference level. The exaggeration factor and reference level come
 * from the filter's main object, which is a vertical alignment or a stakeout.
 * PopulateDrawableCollection rebuilds the shared DrawableCollection with the curve's points and
 * then appends each label's drawables. GetDistortedPoints returns the same sampled points as a
 * point collection. CalculateBlips places the start and end points under the same exaggeration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using CPEngineControl;
using TortaTix;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Point;

using CPGraphic.Style;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using CPGraphic.Attribute;
using TortaTix.Roads.HorizontalAlignment;


namespace CPGraphic.GraphObject.CurveV
{
    public class CPGraphCurveV : CPExtendedGraphObject
    {
        public CPCurveV Curve { get; set; }

        /// <summary>
        /// Protected, so only subclasses create it; all arguments go unchanged to the base
        /// constructor.
        /// </summary>
        protected CPGraphCurveV(CPGraphic.Layer.CPLayer layer, CPStyle style, GraphType type, bool bAddToLayer)
            : base(layer, style, type, bAddToLayer)
        {
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, Boolean isLink)
        {
            // Clearing first keeps repeated calls from stacking drawables from earlier passes.
            DrawableCollection.Clear();
            Double distance = Curve.StartStation;
            Double elevation = Curve.StartElevation;
            Double maxDistance = distance + Curve.HorizontalLength;
            Double dSampleDistance = 1;

            // Elevations map as (z - referenceZ) * distort + referenceZ. For example, with
            // referenceZ 100 and distort 10, z 102 becomes 120, while z 100 stays 100. Any main
            // object that is not a CPVAlignment is cast to CPStakeout.
            Double distort = 1;
            Double referenceZ = 0;
            if (filter.MainObject is CPVAlignment)
            {
                distort = ((CPVAlignment)filter.MainObject).DistortFactor;
                referenceZ = ((CPVAlignment)filter.MainObject).ReferenceZ;
            }
            else
            {
                distort = ((CPStakeout)filter.MainObject).DistortFactor;
                referenceZ = ((CPStakeout)filter.MainObject).ReferenceZ;
            }

            CPAttributeLine lineAttribute = GetLineAttribute(0);
            Color color = lineAttribute.Color;

            // Points are added only when all three header drawables succeed; otherwise the
            // collection is returned with just the headers that were added.
            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) == CPStatus.OK
                && DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color) == CPStatus.OK
                && DrawableCollection.AddDrawable(DrawableType.Continuous) == CPStatus.OK)
            {
                // Samples StartStation, StartStation+1 and so on while below the end. With start
                // 100 and length 2.5, the samples are 100, 101 and 102, and distance leaves the
                // loop at 103.
                while (distance < maxDistance)
                {
                    elevation = (Curve.GetElevationAt(distance) - referenceZ) * distort + referenceZ;
                    DrawableCollection.AddDrawablePoint(distance, elevation, 0);
                    distance += dSampleDistance;
                }

                // distance - 1 is the last sampled station, so this adds the exact end station
                // unless it was already sampled. In the example, 102 < 102.5, so a point at 102.5
                // is added using EndElevation.
                if (distance - dSampleDistance < maxDistance)
                    DrawableCollection.AddDrawablePoint(maxDistance, (Curve.EndElevation - referenceZ) * distort + referenceZ, 0);

                DrawableCollection.AddDrawable(DrawableType.ContinuousEnd);

                // The link tint goes after ContinuousEnd and before End, so it stays inside this
                // object's Begin/End block.
                if (isLink)
                    DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);

                DrawableCollection.AddDrawable(DrawableType.End);

                // Label drawables are appended after End, outside the curve's own block.
                GetLabelDrawable(filter, isLink);
            }

            return DrawableCollection;
        }
        /// <summary>
        /// Uses the same sampling and exaggeration as PopulateDrawableCollection but leaves
        /// DrawableCollection untouched; filter and its MainObject must not be null here.
        /// </summary>
        public CPPoint3DCollection GetDistortedPoints(CPObjectFilter filter)
        {
            CPPoint3DCollection points = new CPPoint3DCollection();
            Double distance = Curve.StartStation;
            Double elevation = Curve.StartElevation;
            Double maxDistance = distance + Curve.HorizontalLength;
            Double dSampleDistance = 1;


            Double distort = 1;
            Double referenceZ = 0;
            if (filter.MainObject is CPVAlignment)
            {
                distort = ((CPVAlignment)filter.MainObject).DistortFactor;
                referenceZ = ((CPVAlignment)filter.MainObject).ReferenceZ;
            }
            else
            {
                distort = ((CPStakeout)filter.MainObject).DistortFactor;
                referenceZ = ((CPStakeout)filter.MainObject).ReferenceZ;
            }


            while (distance < maxDistance)
            {
                elevation = (Curve.GetElevationAt(distance) - referenceZ) * distort + referenceZ;
                points.Add(new CPPoint3D(distance, elevation, 0));
                distance += dSampleDistance;
            }

            if (distance - dSampleDistance < maxDistance)
            {
                // The final point's elevation comes from GetElevationAt(maxDistance), whereas the
                // drawn polyline uses Curve.EndElevation.
                elevation = (Curve.GetElevationAt(maxDistance) - referenceZ) * distort + referenceZ;
                points.Add(new CPPoint3D(maxDistance, elevation, 0));
            }

            return points;
        }

        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            Double distort = 1;
            Double referenceZ = 0;
            // A null filter leaves the blips unexaggerated, and a non-null one must hold a
            // CPVAlignment or a CPStakeout.
            if (filter != null)
            {
                if (filter.MainObject is CPVAlignment)
                {
                    distort = ((CPVAlignment)filter.MainObject).DistortFactor;
                    referenceZ = ((CPVAlignment)filter.MainObject).ReferenceZ;
                }
                else
                {
                    distort = ((CPStakeout)filter.MainObject).DistortFactor;
                    referenceZ = ((CPStakeout)filter.MainObject).ReferenceZ;
                }
            }

            // Blip X is the station and Y the exaggerated elevation, matching the drawn polyline's
            // coordinates.
            return new List<CPBlip>()
            {
                new CPBlip(
                    this, 
                    Curve.StartPoint.X, 
                    (Curve.StartPoint.Y - referenceZ) * distort + referenceZ, 
                    0, 
                    CPBlipType.StartPoint, 
                    -1, 
                    null),
                new CPBlip(
                    this, 
                    Curve.EndPoint.X, 
                    (Curve.EndPoint.Y - referenceZ) * distort + referenceZ, 
                    0, 
                    CPBlipType.EndPoint, 
                    -1, 
                    null)
            };
        }

        /// <summary>
        /// Each label rebuilds its own collection before its drawables are copied onto this one;
        /// the result is CPStatus.OK in every case.
        /// </summary>
        protected CPStatus GetLabelDrawable(CPObjectFilter filter, Boolean isLink)
        {
            CPGraphObjCollection labels = CollectionOfDrawableLabels();
            foreach (CPGraphLabel label in labels)
            {
                label.PopulateDrawableCollection(filter, isLink);
                DrawableCollection.AddRange(label.DrawableCollection);
            }

            return CPStatus.OK;
        }

        /// <summary>
        /// Subclasses override this to supply their labels.
        /// </summary>
        public virtual CPGraphObjCollection CollectionOfDrawableLabels() { return null; }
    }
}
