/*
 * Maps an elevation to a color through a list of bands, each pairing a color with an elevation. A
 * lookup finds the two bands around the elevation and blends their RGB channels linearly, and it
 * clamps to the end colors outside the range. The list can be filled with five default bands
 * spread over an elevation range or copied band by band. It is stored as an Int32 count followed
 * by each band's own binary form.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using SysaNix;

namespace CPGraphic.Document.Settings
{
    public class CPColorBand : CPObject
    {
        public Color Color { get; set; }
        public double Elevation { get; set; }

        /// <summary>
        /// The default elevation is positive infinity until it is set or read from a stream.
        /// </summary>
        public CPColorBand() : base()
        {
            Color = Color.White;
            Elevation = Double.PositiveInfinity;
        }

        public CPColorBand(Color color, double z) : base()
        {
            Color = color;
            Elevation = z;
        }

        public CPColorBand(CPColorBand band) : base(band)
        {
            Color = band.Color;
            Elevation = band.Elevation;
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            Color = SerializeColorIn(binStream);
            Elevation = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            SerializeColorOut(binStream, Color);
            binStream.Write(Elevation);
        }
    }

    public class CPColorBandCollection : List<CPColorBand>
    {
        public CPColorBandCollection() : base() { }

        public CPColorBandCollection(CPColorBandCollection bands)
        {
            foreach (CPColorBand band in bands)
                Add(new CPColorBand(band));
        }

        /// <summary>
        /// Assumes the bands are sorted by ascending elevation. Fewer than two bands, or a NaN
        /// elevation that fails every comparison, end in the exception.
        /// </summary>
        public Color GetColor(double elevation)
        {
            if(this.Count >= 2)
            {
                if(elevation == Double.PositiveInfinity || elevation <= this[0].Elevation) return this[0].Color;
                else if(elevation >= this[this.Count-1].Elevation) return this[this.Count-1].Color;
                else
                {
                    for(int i=0;i<this.Count-1;i++)
                    {
                        // Each pass tests the slice above band i up to and including band i+1, and
                        // the upper band supplies the max color.
                        if(elevation > this[i].Elevation && elevation <= this[i+1].Elevation)
                            return CalculateColor(elevation, this[i+1].Elevation, this[i].Elevation, this[i+1].Color, this[i].Color);
                    }
                }
            }
            throw new Exception("Color bands not defined");
        }

        /// <summary>
        /// Example: min Blue (0,0,255) at 0, max Red (255,0,0) at 10 and elevation 2.5 give perc
        /// 0.25, red 63.75 and blue 191.25, which truncate to (63,0,191) with alpha 255.
        /// </summary>
        public static Color CalculateColor(double elevation, double maxElevation, double minElevation, Color maxColor, Color minColor)
        {
            var diff = maxElevation - minElevation;
            // Equal elevations would divide by zero, so they return the min color.
            if (diff == 0.0 || elevation <= minElevation) return minColor;
            else if (elevation >= maxElevation) return maxColor;
            else
            {
                var perc = (elevation - minElevation) / diff;
                var diffR = maxColor.R - minColor.R;
                var diffG = maxColor.G - minColor.G;
                var diffB = maxColor.B - minColor.B;

                var red = minColor.R + diffR * perc;
                var green = minColor.G + diffG * perc;
                var blue = minColor.B + diffB * perc;

                var newColor = Color.FromArgb(255, (int)red, (int)green, (int)blue);
                return newColor;
            }
        }

        public void CreateDefault(double maxZ, double minZ)
        {
            Clear();
            // Splits the range into five equal slices and places a band at the midpoint of each.
            // Min 0 and max 100 give 10, 30, 50, 70 and 90 before CPMath.Fix.
            var h = (maxZ - minZ) / 5;
            var z = minZ + (h / 2);
            Add(new CPColorBand(Color.Magenta, CPMath.Fix(z, 1)));
            Add(new CPColorBand(Color.Cyan, CPMath.Fix(z + h, 1)));
            Add(new CPColorBand(Color.Yellow, CPMath.Fix(z + 2 * h, 1)));
            Add(new CPColorBand(Color.Red, CPMath.Fix(z + 3 * h, 1)));
            Add(new CPColorBand(Color.White, CPMath.Fix(z + 4 * h, 1)));
        }

        public void SerializeIn(BinaryReader binStream)
        {
            Clear();
            var bandCount = binStream.ReadInt32();
            for(int i=0;i<bandCount;i++)
            {
                var band = new CPColorBand();
                band.SerializeIn(binStream);
                Add(band);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Count);
            foreach(var band in this)
                band.SerializeOut(binStream);
        }
    }
}
