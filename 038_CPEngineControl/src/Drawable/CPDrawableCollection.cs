/*
 * Builds and edits a list of drawables: each Add method constructs one concrete drawable and hands
 * it to a private check that appends it only when IsValid holds, returning a CPStatus. The
 * drawable constructors run first, so some bad input throws instead of returning
 * Invalid_parameter. Scale and Translate change coordinates in place, and GetFirstPoint finds a
 * starting position.
 */
using SysaNix;
using CPEngineControl.Drawable;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CPEngineControl.Drawable
{
    public class CPDrawableCollection : List<CPDrawable>
    {
        public CPDrawableCollection() : base()
        {
        }

        /// <summary>
        /// An invalid item is not thrown. It is reported as Invalid_parameter and the list is
        /// left unchanged.
        /// </summary>
        private CPStatus AddDrawable(CPDrawable inputObject)
        {
            if (!inputObject.IsValid())
                return CPStatus.Invalid_parameter;

            Add(inputObject);

            return CPStatus.OK;
        }

        /// <summary>
        /// Multiplies X, Y and Z of entries whose type is exactly Point; Text, Symbol, Mark,
        /// point-cloud translations and arrays keep their coordinates. A point at (2, -1, 3) with
        /// scale 0.5 becomes (1, -0.5, 1.5).
        /// </summary>
        public void Scale(double scale)
        {
            CPDrawablePoint p;

            foreach (CPDrawable d in this)
            {
                if (d.DrawableType == DrawableType.Point)
                {
                    p = d as CPDrawablePoint;

                    p.X *= scale;
                    p.Y *= scale;
                    p.Z *= scale;
                }
            }
        }

        /// <summary>
        /// Adds the offset to entries of type Point only, with the same filter as Scale.
        /// </summary>
        public void Translate(double x, double y, double z)
        {
            CPDrawablePoint p;

            foreach (CPDrawable d in this)
            {
                if (d.DrawableType == DrawableType.Point)
                {
                    p = d as CPDrawablePoint;

                    p.X += x;
                    p.Y += y;
                    p.Z += z;
                }
            }
        }

        /// <summary>
        /// Scans in list order and returns true with the coordinates of the first entry that has a
        /// position; if none qualifies, it returns false and all three outputs stay at positive
        /// infinity.
        /// </summary>
        public bool GetFirstPoint(out double x, out double y, out double z)
        {
            const bool valid = true;
            const bool invalid = false;

            x = Double.PositiveInfinity;
            y = Double.PositiveInfinity;
            z = Double.PositiveInfinity;

            foreach (CPDrawable entity in this)
            {
                switch (entity.DrawableType)
                {
                    case DrawableType.Text:
                        CPDrawableText text = entity as CPDrawableText;
                        x = text.X;
                        y = text.Y;
                        z = text.Z;
                        return valid;
                    case DrawableType.Point:
                        CPDrawablePoint point = entity as CPDrawablePoint;
                        x = point.X;
                        y = point.Y;
                        z = point.Z;
                        return valid;
                    case DrawableType.Symbol:
                        CPDrawableSymbol symbol = entity as CPDrawableSymbol;
                        x = symbol.X;
                        y = symbol.Y;
                        z = symbol.Z;
                        return valid;
                    case DrawableType.VertexArray:
                        CPDrawableDoubleArray da = entity as CPDrawableDoubleArray;
                        // A vertex array needs at least three values to yield a point; a shorter
                        // one is skipped and the scan goes on, so for entries [Mark, VertexArray
                        // {1, 2}, Point (5, 6, 7)] the result is (5, 6, 7).
                        if (da.DoubleArray.Count > 2)
                        {
                            x = da.DoubleArray[0];
                            y = da.DoubleArray[1];
                            z = da.DoubleArray[2];
                            return valid;
                        }
                        break;
                }
            }

            return invalid;
        }

        /// <summary>
        /// Appends each entry's text in braces after the list's type name, for example "
        /// Collection:{DrawableType[Point] Valid[True] X=[1] Y=[2] Z=[0]}"; an empty list gives the
        /// type name alone.
        /// </summary>
        public override string ToString()
        {
            if (this.Count > 0)
            {
                string entities = " Collection:";

                foreach (CPDrawable d in this)
                {
                    entities += "{" + d.ToString() + "}";
                }
                return base.ToString() + entities;
            }
            else
                return base.ToString();
        }

        /// <summary>
        /// A plain CPDrawable is always valid, so this always appends and returns OK.
        /// </summary>
        public CPStatus AddDrawable(DrawableType type)
        {
            return AddDrawable(new CPDrawable(type));
        }

        /// <summary>
        /// An empty or null text throws ArgumentException from the CPDrawableText constructor
        /// before any status is produced.
        /// </summary>
        public CPStatus AddDrawableLabel(string text, double x, double y, double z)
        {
            return AddDrawable(new CPDrawableText(text, x, y, z));
        }

        /// <summary>
        /// This constructor does no checks, so an x or y of +infinity produces Invalid_parameter
        /// rather than an exception.
        /// </summary>
        public CPStatus AddDrawablePoint(double x, double y, double z = 0)
        {
            return AddDrawable(new CPDrawablePoint(x, y, z));
        }

        public CPStatus AddDrawableSymbol(string name, double x, double y, double z, double scale, double rotation)
        {
            return AddDrawable(new CPDrawableSymbol(name, x, y, z, scale, rotation));
        }

        public CPStatus AddDrawableMark(double x, double y, double z, string name, Color MarkColor, int markSize, Color NumberColor, Font textFont, Boolean ShowNumber)
        {
            CPDrawableMark drawableMark = new CPDrawableMark(x, y, z, name, MarkColor, markSize, NumberColor, textFont, ShowNumber);

            return AddDrawable(drawableMark);
        }

        /// <summary>
        /// Only the types accepted by CPDrawableFormat get through; any other type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public CPStatus AddDrawableFormat(DrawableType type, Object info = null)
        {
            return AddDrawable(new CPDrawableFormat(type, info));
        }

        /// <summary>
        /// A null list throws ArgumentNullException in the drawable's constructor; otherwise the
        /// array is added whatever its length.
        /// </summary>
        public CPStatus AddDrawableDoubleArray(CPMultiList<double> pointsDouble)
        {
            return AddDrawable(new CPDrawableDoubleArray(ref pointsDouble));
        }

        public CPStatus AddDrawableTriangleArray(CPMultiList<UInt32> triangleInteger)
        {
            return AddDrawable(new CPDrawableMesh(DrawableType.TriangleArray, triangleInteger));
        }

        public CPStatus AddDrawableQuadArray(CPMultiList<UInt32> quadIndexes)
        {
            return AddDrawable(new CPDrawableMesh(DrawableType.QuadArray, quadIndexes));
        }

        public CPStatus AddDrawableColorArray(CPMultiList<Byte> colors)
        {
            return AddDrawable(new CPDrawableColorArray(ref colors));
        }

        /// <summary>
        /// Uses the checking CPDrawablePoint constructor, so a positive-infinity x or y throws here
        /// instead of returning Invalid_parameter, and the PointCloudTranslation type keeps the
        /// entry out of Scale and Translate.
        /// </summary>
        public CPStatus AddPointCloudTranslation(double x, double y, double z)
        {
            return AddDrawable(new CPDrawablePoint(x, y, z, DrawableType.PointCloudTranslation));
        }

    }
}
