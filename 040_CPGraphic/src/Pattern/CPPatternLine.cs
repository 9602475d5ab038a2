/*
 * Turns a polyline into drawable primitives by repeating a sequence of pattern items (dashes,
 * gaps, dots and symbols) along it. A caller first runs SizeWorld to give each item a world
 * length, then PopulateDrawableCollection. That method resets the per-run point lists held in
 * fields, stores the vertices and calls DrawPattern. DrawPattern walks the segments through
 * DecodePattern, carrying the active item and any unfinished length from one segment to the next,
 * then packs the gathered lines, strips, pixels and symbols into a CPDrawableCollection. Because
 * these lists live on the instance, one pattern object builds one collection at a time.
 */
using System;
using System.Collections.Generic;

using CPGraphic;
using CPGraphic.Document;
using TortaTix.Point;
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix;
using TortaTix.General;
using CPDrawable = CPEngineControl.Drawable;
using System.ComponentModel;
using CPGraphic.Document.Settings;

namespace CPGraphic.Pattern
{
    /// <summary>
    /// The Editor attribute lets a PropertyGrid edit this type through CPPatternLineTypeEditor.
    /// </summary>
    [Editor(typeof(CPPatternLineTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class CPPatternLine : CPNameable
    {
        #region Data Members
        /// <summary>
        /// The ordered pattern; DecodePattern cycles through it and wraps to the first item after
        /// the last.
        /// </summary>
        private List<CPPatternLineObject> items = new List<CPPatternLineObject>();
        /// <summary>
        /// Vertices of the current run, replaced on each call to PopulateDrawableCollection.
        /// </summary>
        private CPPoint3DCollection vertexPoints = new CPPoint3DCollection();
        #endregion

        #region Private Util Functions
        /// <summary>
        /// Parallel lists: index i in names, rotations and positions together describes one symbol
        /// placement.
        /// </summary>
        private List<string> symbolNames = null;
        private List<double> symbolRotations = null;
        private List<CPPoint3D> symbolPositions = null;

        /// <summary>
        /// Output buffers for one run, created anew by PopulateDrawableCollection. Lines is filled
        /// only on DrawPattern's fixed-guid path, lineStrips holds dash start and end pairs, and
        /// pixels holds dot positions.
        /// </summary>
        private List<CPPoint3D> lines = null;
        private List<CPPoint3D> lineStrips = null;
        private List<CPPoint3D> pixels = null;
        #endregion

        #region Properties
        /// <summary>
        /// Stored as the base Parent; reads back as null when Parent is not a CPDrawingSettings,
        /// because of the as cast.
        /// </summary>
        public CPDrawingSettings DrawingSettings
        {
            get
            {
                return this.Parent as CPDrawingSettings;
            }
            set
            {
                this.Parent = value;
            }
        }

        public List<CPPatternLineObject> Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// A null number is streamed as -1.
        /// </summary>
        public uint? Number
        {
            get;
            set;
        }


        public bool Reserved
        {
            get;
            set;
        }


        #endregion

        #region Constructors And Destructors
        public CPPatternLine(string name, string description, CPDrawingSettings drawingSettings)
            : base(ObjectType.Pattern, name, description)
        {
            DrawingSettings = drawingSettings;
            Reserved = false;
            Number = null;
        }

        /// <summary>
        /// Each item is rebuilt through CPPatternLineObject's copy constructor against the new
        /// settings, then Reserved and Number are copied.
        /// </summary>
        public CPPatternLine(CPPatternLine patternLine, CPDrawingSettings drawingSettings)
            : base(patternLine)
        {
            DrawingSettings = drawingSettings;

            foreach (CPPatternLineObject patternLineObject in patternLine.Items)
            {
                Items.Add(new CPPatternLineObject(patternLineObject, DrawingSettings));
            }
            this.Reserved = patternLine.Reserved;
            this.Number = patternLine.Number;

        }
        #endregion

        #region Painting Operations

        /// <summary>
        /// Must run before PopulateDrawableCollection, because DecodePattern advances by
        /// LengthWorld. Symbol items take their symbol's width, and the others scale Length.
        /// Anything under 0.001, zero or negative included, becomes 1.0. Example: Length 4 at scale
        /// 0.5 gives 2.0, while Length 0.001 at 0.5 gives 0.0005, which is replaced by 1.0.
        /// </summary>
        public void SizeWorld(double scale)
        {
            foreach (CPPatternLineObject item in Items)
            {
                if (item.PatternLineObjectType == PatternLineObjectType.Symbol)
                {
                    item.LengthWorld = item.Symbol.GetGraphSymbol().Width;
                }
                else
                {
                    item.LengthWorld = item.Length * scale;
                }

                if (item.LengthWorld < 0.001)
                {
                    item.LengthWorld = 1.0;
                }
            }
        }

        /// <summary>
        /// Expands one segment. Delta is the plan distance walked from FirstPoint. Rest and
        /// currentPattern are passed by ref so that an item cut off at the segment end resumes on
        /// the next segment.
        /// </summary>
        private void DecodePattern(CPPoint3D FirstPoint, CPPoint3D SecondPoint, ref double rest,ref int currentPattern)
        {
            CPLine line = new CPLine(FirstPoint, SecondPoint);
            CPAzimuth azimuth = new CPAzimuth(FirstPoint, SecondPoint);
            
            double delta = 0;
            CPPoint3D point = new CPPoint3D(FirstPoint);
            double angle = 0;
            double sinus = 0;
            // The slope is computed only when neither end has a Z of PositiveInfinity; otherwise
            // sinus stays 0 and symbols get a flat Z.
            if (SecondPoint.Z != Double.PositiveInfinity && FirstPoint.Z != Double.PositiveInfinity)
            {
                angle = Math.Atan2(SecondPoint.Z - FirstPoint.Z, line.Length2D);
                sinus = Math.Sin(angle);
            }
            bool advances = Items.Exists(item => item.PatternLineObjectType != PatternLineObjectType.Point);
            // An empty pattern draws nothing for the segment.
            if (Items.Count > 0 && advances)
            {
                while (delta < line.Length2D)
                {
                    switch (Items[currentPattern].PatternLineObjectType)
                    {
                        case PatternLineObjectType.Line:
                            // A dash's start and end are appended as a pair, which DrawPattern
                            // relies on when it reads lineStrips two points at a time.
                            point = line.LocateStart(-delta);
                            lineStrips.Add(point);
                            // A pending rest is the remaining length of an item cut off on the
                            // previous segment. It can only exist at a segment start, because rest
                            // is set only when the walk passes the end. Example: with segment
                            // length 5, delta 4 and dash 3, delta becomes 7, so rest is 2 and the
                            // dash stops at 5; on the next segment the same dash runs from 0 to 2.
                            if (rest == 0.0)
                            {
                                delta += Items[currentPattern].LengthWorld;
                            }
                            else
                            {
                                delta = rest;
                                rest = 0;
                            }
                            if (delta > line.Length2D)
                            {
                                rest = delta - line.Length2D;
                                delta = line.Length2D;
                            }
                            point = line.LocateStart(-delta);
                            lineStrips.Add(point);
                            break;
                        // Records a dot at the current position without moving delta.
                        case PatternLineObjectType.Point:
                            point = line.LocateStart(-delta);
                            pixels.Add(point);
                            break;
                        case PatternLineObjectType.Space:
                            if (rest == 0.0)
                            {
                                delta += Items[currentPattern].LengthWorld;
                            }
                            else
                            {
                                delta = rest;
                                rest = 0;
                            }
                            if (delta > line.Length2D)
                            {
                                rest = delta - line.Length2D;
                                delta = line.Length2D;
                            }
                            break;
                        case PatternLineObjectType.Symbol:
                            // The symbol is centred half its width past delta, and its Z rises
                            // along the slope. Example: FirstPoint.Z 10, delta 2, width 2 and a
                            // sine of 0.5 give Z = 10 + 3 × 0.5 = 11.5.
                            double half_width = Items[currentPattern].LengthWorld / 2;
                            double locateLength = delta + half_width;
                            point = line.LocateStart(-locateLength);
                            point.Z = (FirstPoint.Z != Double.PositiveInfinity ? FirstPoint.Z : 0) + (delta + half_width) * sinus;

                            if (rest == 0.0)
                            {
                                delta += Items[currentPattern].LengthWorld;
                            }
                            else
                            {
                                delta = rest;
                                rest = 0;
                            }
                            // Unlike dashes and gaps, a symbol that runs past the segment end
                            // leaves no rest, so the next segment starts with the following item.
                            if (delta > line.Length2D)
                            {
                                delta = line.Length2D;
                            }

                            symbolNames.Add(Items[currentPattern].Symbol.Name);
                            symbolPositions.Add(point);
                            // Rotation is the segment's azimuth in decimal degrees.
                            symbolRotations.Add(azimuth.ToAngle().DecimalDegree);

                            break;

                    }

                    // The next item starts only when the current one finished in this segment; a
                    // pending rest resumes it on the next segment. Point items do not advance
                    // delta, so a pattern of only points is not expanded.
                    if (rest == 0.0)
                    {
                        currentPattern++;
                        if (currentPattern == Items.Count)
                        {
                            currentPattern = 0;
                        }
                    }
                }
            }
        }
        private CPDrawable.CPDrawableCollection DrawPattern(PolylineType polylineType)
        {
            // For this one fixed pattern guid the vertices are copied as they are instead of
            // expanded: to lines for a Polyline, to lineStrips otherwise.
            if (this.Guid.ToString() == "2933fdf4-2a38-102f-8ea9-9b54d11b1517")
            {
                if (polylineType == PolylineType.Polyline)
                {
                    foreach (CPPoint3D point in vertexPoints)
                    {
                        lines.Add(point);
                    }
                }
                else
                {
                    foreach (CPPoint3D point in vertexPoints)
                    {
                        lineStrips.Add(point);
                    }
                }
            }
            else
            {
                // A Polyline steps one vertex, so segments share ends (4 vertices give 0-1, 1-2,
                // 2-3). Other types step two, so vertex pairs form separate segments (0-1, 2-3).
                int nPoints = polylineType == PolylineType.Polyline ? 1 : 2;
                double rest = 0.0;
                int currentPattern = 0; 

                for (int i = 0; i < vertexPoints.Count - 1; i += nPoints)
                {
                    DecodePattern(vertexPoints[i], vertexPoints[i + 1], ref rest, ref currentPattern);
                    // Multiline segments are independent, so an item cut off at the end of one is
                    // not resumed on the next.
                    if (polylineType == PolylineType.Multiline)
                    {
                        rest = 0;
                    }
                }

            }

            CPDrawable.CPDrawableCollection collection = new CPDrawable.CPDrawableCollection();

            if (lines.Count > 1)
            {
                collection.AddDrawable(CPDrawable.DrawableType.Pair);
                foreach (CPPoint3D point in lines)
                {
                    collection.AddDrawablePoint(point.X, point.Y, point.Z);
                }
                collection.AddDrawable(CPDrawable.DrawableType.PairEnd);
            }

            // Strip points are emitted in pairs; a last point without a partner is left out.
            if (lineStrips.Count > 1)
            {
                collection.AddDrawable(CPDrawable.DrawableType.Continuous);

                for (int i = 0; i < lineStrips.Count - 1; i += 2)
                {
                    collection.AddDrawablePoint(lineStrips[i].X, lineStrips[i].Y,lineStrips[i].Z);
                    collection.AddDrawablePoint(lineStrips[i + 1].X, lineStrips[i + 1].Y, lineStrips[i + 1].Z);
                }

                collection.AddDrawable(CPDrawable.DrawableType.ContinuousEnd);
            }

            if (pixels.Count > 0)
            {
                collection.AddDrawable(CPDrawable.DrawableType.Pixel);
                
                foreach (CPPoint3D point in pixels)
                {
                    collection.AddDrawablePoint(point.X, point.Y, point.Z);
                }

                collection.AddDrawable(CPDrawable.DrawableType.PixelEnd);
            }

            // Each symbol is added at scale 1.0 with its recorded rotation.
            if (symbolNames.Count > 0)
            {
                for (int i = 0; i < symbolNames.Count; i++)
                {
                    collection.AddDrawableSymbol(symbolNames[i], symbolPositions[i].X, symbolPositions[i].Y, symbolPositions[i].Z, 1.0, symbolRotations[i]);
                }
            }

            return collection;
        }
        #endregion

        /// <summary>
        /// Every call gets fresh buffers, so output from an earlier call is not carried over.
        /// </summary>
        public CPDrawable.CPDrawableCollection PopulateDrawableCollection(CPPoint3DCollection vertexPoints, PolylineType polylineType = PolylineType.Polyline)
        {
            this.vertexPoints = vertexPoints;

            this.symbolNames = new List<string>();
            this.symbolRotations = new List<double>();
            this.symbolPositions = new List<CPPoint3D>();

            lines = new List<CPPoint3D>();
            lineStrips = new List<CPPoint3D>();
            pixels = new List<CPPoint3D>();

            CPDrawable.CPDrawableCollection collection = DrawPattern(polylineType);

            return collection;
        }


        #region Equals&GetHashCode, ToString
        /// <summary>
        /// Equality compares names only, and anything that is not a CPPatternLine is not equal;
        /// the hash code uses the name as well.
        /// </summary>
        public override bool Equals(object external)
        {
            CPPatternLine other = external as CPPatternLine;
            return other != null && this.Name == other.Name;
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Stream Operations
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (this.Version == 1)
            {
                // Items are read only for Version 1, and they replace the current list; each new
                // item is bound to this pattern's DrawingSettings.
                int count = binStream.ReadInt32();
                items.Clear();
                for (int i = 0; i < count; i++)
                {
                    CPPatternLineObject patternObject = new CPPatternLineObject(DrawingSettings);
                    patternObject.SerializeIn(binStream);
                    items.Add(patternObject);
                }

                // The number is read as a signed Int32; any negative value, including the -1
                // written for null, gives back null.
                int num = binStream.ReadInt32();
                if (num < 0)
                {
                    Number = null;
                }
                else
                {
                    Number = (uint)num;
                }
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(items.Count);

            foreach (CPPatternLineObject patternObject in items)
            {
                patternObject.SerializeOut(binStream);
            }


            if (Number == null)
            {
                binStream.Write(-1);
            }
            else
            {
                // Number.Value is a uint written as four bytes, so SerializeIn reads the same bits
                // back as a signed Int32.
                binStream.Write(Number.Value);
            }
        }
        #endregion
    }
}
