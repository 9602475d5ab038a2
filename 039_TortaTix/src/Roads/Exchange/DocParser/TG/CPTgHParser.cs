namespace TortaTix.Roads.Exchange.DocParser.TG
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using TortaTix;
    using TortaTix.Point;
    using TortaTix.General;
    using TortaTix.Roads.Exchange.Document;
    using TortaTix.Roads.HorizontalAlignment;

    /// <summary>
    /// Line parsed structure
    /// </summary>
    internal class CPTgHLineInfo : CPTgLineInfo
    {
        #region Fields declaration

        /// <summary>
        /// Element azimuth
        /// </summary>
        public double Azimuth { get; set; }

        /// <summary>
        /// Element type
        /// </summary>
        public TghElementType ElementType { get; set; }

        /// <summary>
        /// Element length
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// Horizontal curve type
        /// </summary>
        public TghCurveType CurveType { get; set; }

        /// <summary>
        /// Defining parameter
        /// </summary>
        public double Parameter { get; set; }

        /// <summary>
        /// Element progressive starting point
        /// </summary>
        public double Progressive { get; set; }
        
        /// <summary>
        /// Ending point radius
        /// </summary>
        public double RadiusEnd { get; set; }

        /// <summary>
        /// Starting point radius
        /// </summary>
        public double RadiusStart { get; set; }
        
        /// <summary>
        /// Starting point X
        /// </summary>
        public double X { get; set; }
        
        /// <summary>
        /// Starting point Y
        /// </summary>
        public double Y { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgHLineInfo"/> class.
        /// </summary>
        public CPTgHLineInfo()
        {
            // Set default values
            this.X = 0;
            this.Y = 0;
            this.Azimuth = 0;
            this.Length = 0;
            this.RadiusEnd = 0;
            this.RadiusStart = 0;
            this.Parameter = 0;
            this.Progressive = 0;
            this.LineNumber = 0;
            this.CurveType = TghCurveType.Tangent;
            this.ElementType = TghElementType.Tangent;
        }

        public int LineNumber
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Parser which extracts info from .H files
    /// </summary>
    public class CPTgHParser : CPTgParser
    {
        #region Fields declaration

        /// <summary>
        /// List of parsed lines
        /// </summary>
        private List<CPTgHLineInfo> parsedLines = new List<CPTgHLineInfo>();
        #endregion

       /// <summary>
        /// Initializes a new instance of the <see cref="CPTgHParser"/> class.
        /// </summary>
        public CPTgHParser()
        {
        }
        #region CPDocParser Members

        /// <summary>
        /// Parses the specified document and builds a result object.
        /// </summary>
        /// <returns>Object built from the parsed document.</returns>
        public override object Parse()
        {
            if (this.Document == null)
            {
                return null;
            }

            if (!this.Document.IsLoaded)
            {
                this.Document.Load();
            }

            if (((CPPlainDocument)this.Document).FileLines.Count == 0)
            {
                return null;
            }

            // Parse lines
            this.ParseLines((CPPlainDocument)this.Document);

            // The collection gets curves in file order. Lines that build null, such as auxiliary
            // lines, are left out.
            CPCurveHCollection horCurves = new CPCurveHCollection(null);

            // Parse selected group
            for (int i = 0; i < this.parsedLines.Count; i++)
            {
                CPCurveH curve = this.BuildObject(i);
                if (curve != null)
                {
                    horCurves.Add(curve);
                }
            }

            this.Result = horCurves;
            return this.Result;
        }

        #endregion

        /// <summary>
        /// Parses a .h line
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns>Structure representing line info</returns>
        internal override CPTgLineInfo ParseLine(string line, string lineNext)
        {
            // Regular expression which matches a TG float
            string floatRegExp = @"\-?\d+\.?\d*";
            // Each number must follow at least one whitespace character, which keeps adjacent
            // fields from merging.
            string floatRegExpWithBlanks = string.Format(@"\s+({0})", floatRegExp);
            // The pattern needs a word (only its first letter is captured), an integer curve type
            // and exactly eight numbers. A line with any other shape gives null and is dropped.
            string regExp = string.Format(@"^\s*(\w)\w*\s+(\d+){0}{0}{0}{0}{0}{0}{0}{0}\s*$", floatRegExpWithBlanks);
            CPTgHLineInfo lineInfo = null;
            Regex regEx = new Regex(regExp);
            if (regEx.IsMatch(line))
            {
                Match match = regEx.Match(line);
                lineInfo = new CPTgHLineInfo();
                // Extract info from matches
                lineInfo.ElementType = (TghElementType)match.Groups[1].Value.ToUpper()[0];
                // Int32.Parse cannot fail here, because the group only matches digits. A value
                // with no enum member is still cast without a check.
                lineInfo.CurveType = (TghCurveType)Int32.Parse(match.Groups[2].Value);
                lineInfo.Progressive = ConvertToDouble(match.Groups[3].Value);
                lineInfo.X = ConvertToDouble(match.Groups[4].Value);
                lineInfo.Y = ConvertToDouble(match.Groups[5].Value);
                lineInfo.Azimuth = ConvertToDouble(match.Groups[6].Value);
                lineInfo.Length = ConvertToDouble(match.Groups[7].Value);
                lineInfo.RadiusStart = ConvertToDouble(match.Groups[8].Value);
                lineInfo.RadiusEnd = ConvertToDouble(match.Groups[9].Value);
                lineInfo.Parameter = ConvertToDouble(match.Groups[10].Value);
            }

            return lineInfo;
        }

        /// <summary>
        /// Builds the horizontal curve object
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Returns the parsedLine as a CPCurveH.</returns>
        private CPCurveH BuildObject(int index)
        {
            // The length read from the file is overwritten with the station difference to the next
            // parsed line. For stations 100 and 250 the length is 150. The last line keeps its
            // parsed length.
            if (index < this.parsedLines.Count - 1)
            {
                this.parsedLines[index].Length = this.parsedLines[index + 1].Progressive -
                                                 this.parsedLines[index].Progressive;
            }

            switch (this.parsedLines[index].ElementType)
            {
                case TghElementType.Arc:
                    return this.BuildArc(index);
                case TghElementType.Tangent:
                    // Is it a final point
                    if (this.parsedLines[index].CurveType == TghCurveType.FinalPoint)
                    {
                        return this.BuildEndPoint(index);
                    }

                    return this.BuildTangent(index);
                case TghElementType.Spiral:
                    return this.BuildSpiral(index);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the arc.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Returns the parsedLine at the index as CPCurveHCircular </returns>
        private CPCurveHCircular BuildArc(int index)
        {
            CPTgHLineInfo lineInfo = this.parsedLines[index];
            CurveHSense sense = lineInfo.CurveType == TghCurveType.CircularToLeft
                                    ? CurveHSense.Left
                                    : CurveHSense.Right;
            // Azimuths in the file are in grads and are converted to radians. For example, 100
            // grads is π/2.
            CPAzimuth azimuth = new CPAzimuth(CPAngle.GradeToRadian(lineInfo.Azimuth));
            // The radius sign is dropped. The turn direction comes from the curve type alone.
            return new CPCurveHCircular(lineInfo.X, lineInfo.Y, sense, azimuth, Math.Abs(lineInfo.RadiusStart),
                                        lineInfo.Length, null)
            {StartProgressive = lineInfo.Progressive};
        }

        /// <summary>
        /// Builds the tangent.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Parsed line at index as a CPCurveHTangent</returns>
        /// <exception cref="Exception">adds line number to the exception</exception>
        private CPCurveHTangent BuildTangent(int index)
        {
            CPTgHLineInfo lineInfo = this.parsedLines[index];
            // Auxiliary lines produce no curve. Because BuildObject returns null for them, Parse
            // leaves them out.
            if (lineInfo.CurveType == TghCurveType.AuxiliarLine)
            {
                return null;
            }

            // A tangent ends at the next line's coordinates, so it cannot be the last parsed line.
            if (index >= this.parsedLines.Count - 1)
            {
                throw new Exception(string.Format("Error line {0}: Cannot find end point", lineInfo.LineNumber));
            }

            CPTgHLineInfo nextLineInfo = this.parsedLines[index + 1];
            return new CPCurveHTangent(lineInfo.X, lineInfo.Y, nextLineInfo.X, nextLineInfo.Y, null)
                       {StartProgressive = lineInfo.Progressive};
        }

        /// <summary>
        /// Builds the endpoint.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Parsed line at the index as a CPCurveHEndPoint</returns>
        private CPCurveHEndPoint BuildEndPoint(int index)
        {
            CPTgHLineInfo lineInfo = this.parsedLines[index];
            return new CPCurveHEndPoint(lineInfo.X, lineInfo.Y, null) {StartProgressive = lineInfo.Progressive};
        }

        /// <summary>
        /// Builds the spiral.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Parsed line at the index as a CPCurveHSpiral</returns>
        private CPCurveHSpiral BuildSpiral(int index)
        {
            CPTgHLineInfo lineInfo = this.parsedLines[index];
            CPCurveHSpiral hSpiral = null;
            switch (lineInfo.CurveType)
            {
                case TghCurveType.IncomingSpiralToRight:
                case TghCurveType.OutgoingSpiralToRight:
                case TghCurveType.IncomingSpiralToLeft:
                case TghCurveType.OutgoingSpiralToLeft:
                    // Type i sensor are included in lineInfo.CurveType
                    CPPoint3D startPoint = new CPPoint3D(lineInfo.X, lineInfo.Y);
                    CPAzimuth azimuth = new CPAzimuth(CPAngle.GradeToRadian(lineInfo.Azimuth));
                    CurveHType type = lineInfo.CurveType == TghCurveType.IncomingSpiralToLeft ||
                                      lineInfo.CurveType == TghCurveType.IncomingSpiralToRight
                                          ? CurveHType.IncomingSpiral
                                          : CurveHType.OutgoingSpiral;
                    CurveHSense sense = lineInfo.CurveType == TghCurveType.IncomingSpiralToLeft ||
                                        lineInfo.CurveType == TghCurveType.OutgoingSpiralToLeft
                                            ? CurveHSense.Left
                                            : CurveHSense.Right;
                    // For entry and exit spirals, the absolute start radius is used as the radius
                    // and Parameter is passed as the second value.
                    double param = Math.Abs(lineInfo.RadiusStart);
                    double param1 = lineInfo.Parameter;

                    hSpiral = new CPCurveHSpiral(type, startPoint, azimuth, sense, param, param1, null);
                    break;
                case TghCurveType.MiddleSpiralToLeft:
                case TghCurveType.MiddleSpiralToRight:
                    // Type and sensor are calculated using radius and previous line
                    CPPoint3D startPoint1 = new CPPoint3D(lineInfo.X, lineInfo.Y);
                    CPAzimuth azimuth1 = new CPAzimuth(CPAngle.GradeToRadian(lineInfo.Azimuth));
                    ClothoidType type1;
                    // A spiral whose radius gets smaller along its length is treated as incoming;
                    // when the radii are equal it is outgoing.
                    if (Math.Abs(lineInfo.RadiusStart) > Math.Abs(lineInfo.RadiusEnd))
                    {
                        type1 = ClothoidType.Incoming;
                    }
                    else
                    {
                        type1 = ClothoidType.Outgoing;
                    }

                    CurveHSense sense1 = CurveHSense.Aligned;
                    // Check sense
                    if (index > 0)
                    {
                        CPTgHLineInfo prior = this.parsedLines[index - 1];
                        // Check sense using the previous element (must be an arc)
                        if (prior.ElementType == TghElementType.Arc)
                        {
                            if (prior.CurveType == TghCurveType.CircularToLeft)
                            {
                                sense1 = CurveHSense.Left;
                            }
                            else
                            {
                                sense1 = CurveHSense.Right;
                            }
                        }
                    }

                    if (sense1 != CurveHSense.Aligned)
                    {
                        // Parameter
                        double secondRadius = Math.Min(Math.Abs(lineInfo.RadiusStart), Math.Abs(lineInfo.RadiusEnd));
                        double lenght = lineInfo.Parameter;
                        // Parameter is read as a length. Its square over the smaller radius is
                        // fixed to 3 decimals and the length is then rebuilt from it. For example,
                        // with L=60 and R=300, the offset is 12 and the length is 60 again.
                        double lenghtOffset = SysaNix.CPMath.Fix((lenght * lenght) / secondRadius, 3);
                        lenght = Math.Sqrt(secondRadius * lenghtOffset);
                        // Side offset (bottom)
                        double firstRadius = Math.Max(Math.Abs(lineInfo.RadiusStart), Math.Abs(lineInfo.RadiusEnd));
                        // The offset against the larger radius. For example, with L=60 and R=600
                        // it is 6.
                        double bottom = (lenght * lenght) / firstRadius;
                        
                        hSpiral = new CPCurveHSpiral(startPoint1, azimuth1, type1, sense1, secondRadius, lenght, bottom, null);
                    }

                    break;
            }

            if (hSpiral != null)
            {
                // Only built spirals get a station. A middle spiral with no direction returns null
                // and is left out.
                hSpiral.StartProgressive = lineInfo.Progressive;
            }

            return hSpiral;
        }

        /// <summary>
        /// Parses the specified document.
        /// </summary>
        /// <param name="document">Document to be parsed.</param>
        private void ParseLines(CPPlainDocument document)
        {
            CPTgHLineInfo lineInfo = null;
            // The list is an instance field and is cleared here, so a second Parse starts fresh.
            this.parsedLines.Clear();
            for (int lineNumber = 0; lineNumber < document.FileLines.Count; lineNumber++)
            {
                string line = document.FileLines[lineNumber];
                if (!line.StartsWith(this.CommentMarker))
                {
                    // Basic parse
                    lineInfo = (CPTgHLineInfo)this.ParseLine(line, "");
                    if (lineInfo != null)
                    {
                        // Line number (1 based)
                        lineInfo.LineNumber = lineNumber + 1;
                        this.parsedLines.Add(lineInfo);
                    }
                }
            }
        }
    }
}
