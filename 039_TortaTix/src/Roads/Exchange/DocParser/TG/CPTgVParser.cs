namespace TortaTix.Roads.Exchange.DocParser.TG
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using SysaNix;
    using TortaTix.BasicObjects;
    using TortaTix.Roads.Exchange.Document;
    using TortaTix.Roads.VerticalAlignment;

    /// <summary>
    /// Parser which extracts info from .V files
    /// </summary>
    public class CPTgVParser : CPTgParser
    {
        /// <summary>
        /// List of parsed lines
        /// </summary>
        private List<CPTgVLineInfo> parsedLines = new List<CPTgVLineInfo>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgVParser"/> class.
        /// </summary>
        public CPTgVParser()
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

            // Create VAlignment
            CPCurveVCollection vertCurves = new CPCurveVCollection(null);

            // Parse selected group
            for (int i = 0; i < this.parsedLines.Count; i++)
            {
                CPCurveV curve = this.BuildObject(i);
                if (curve != null)
                {
                    vertCurves.Add(curve);
                }
            }

            this.Result = vertCurves;
            return this.Result;
        }

        #endregion

        /// <summary>
        /// Parses a .V line
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns>Line parsing info</returns>
        internal override CPTgLineInfo ParseLine(string line, string lineNext)
        {
            // Regular expression which matches a TG float
            string floatRegExp = @"\-?\d+\.?\d*";
            string floatRegExpWithBlanks = string.Format(@"\s+({0})", floatRegExp);
            // Needs a word (only its first letter is captured) and exactly five numbers: station,
            // elevation, gradient, radius and length.
            string regExp = string.Format(@"^\s*(\w)\w*{0}{0}{0}{0}{0}\s*$", floatRegExpWithBlanks);
            CPTgVLineInfo lineInfo = null;
            Regex regEx = new Regex(regExp);
            if (regEx.IsMatch(line))
            {
                Match match = regEx.Match(line);
                lineInfo = new CPTgVLineInfo();
                // Extract info from matches
                lineInfo.ElementType = (CPTgVElementType)match.Groups[1].Value.ToUpper()[0];
                lineInfo.Station = this.ConvertToDouble(match.Groups[2].Value);
                lineInfo.Elevation = this.ConvertToDouble(match.Groups[3].Value);
                // The file gives gradients in percent, and the model uses fractions. For example,
                // 2.5 becomes 0.025.
                lineInfo.Gradient = this.ConvertToDouble(match.Groups[4].Value) / 100.0;
                lineInfo.Radius = this.ConvertToDouble(match.Groups[5].Value);
                lineInfo.Length = this.ConvertToDouble(match.Groups[6].Value);
                // The final elevation is read from the next raw file line. If that line does not
                // match, the group value is empty and converts to zero.
                match = regEx.Match(lineNext);
                lineInfo.finalElevation = ConvertToDouble(match.Groups[3].Value);
            }

            return lineInfo;
        }

        /// <summary>
        /// Builds the Vertical curve object
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Vertical curve object</returns>
        private CPCurveV BuildObject(int index)
        {
            // Decide which type is the element and build the curve
            switch (this.parsedLines[index].ElementType)
            {
                case CPTgVElementType.Circular:
                   return this.BuildCircular(index);
                case CPTgVElementType.Gradient:
                    return this.BuildGradient(index);
                case CPTgVElementType.Parabola:
                    return this.BuildParabola(index);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the gradient.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Gradient curve</returns>
        /// <exception cref="System.Exception">Error line {0}: Cannot find end point</exception>
          private CPCurveV BuildGradient(int index)
        {
            CPTgVLineInfo lineInfo = this.parsedLines[index];

            // If the length is 0, this is the last point
            if (lineInfo.Length == 0)
            {
                if (index == this.parsedLines.Count - 1) {
                    var endPoint = new CPCurveVEndPoint(lineInfo.Station, lineInfo.Elevation, lineInfo.Gradient, null);
                    return endPoint;
                }
                else
                {
                    throw new Exception(string.Format("Error line {0}: Gradient cannot be 0.0 length", lineInfo.LineNumber));
                }
            }

            if (index >= this.parsedLines.Count - 1)
            {
                throw new Exception(string.Format("Error line {0}: Cannot find end point", lineInfo.LineNumber));
            }

            CPTgVLineInfo nextLineInfo = this.parsedLines[index + 1];
            // A gradient runs from this station and elevation to the next line's station and
            // elevation. The length read from the file is not used.
            CPCurveVGradient newGradient = new CPCurveVGradient(lineInfo.Station, lineInfo.Elevation, nextLineInfo.Station, nextLineInfo.Elevation, null);
            return newGradient;
        }
        
        /// <summary>
        /// Builds the circular.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Circular curve</returns>
        /// <exception cref="System.Exception">Error line {0}: Cannot find end point</exception>
        private CPCurveVCircular BuildCircular(int index)
        {
            CPTgVLineInfo lineInfo = this.parsedLines[index];

            if (index >= this.parsedLines.Count - 1)
            {
                throw new Exception(string.Format("Error line {0}: Cannot find end point", lineInfo.LineNumber));
            }
            CPTgVLineInfo nextLineInfo = this.parsedLines[index + 1];
            // A circular curve needs the next gradient and the elevation from the following file
            // line.
            CPCurveVCircular circCurve = new CPCurveVCircular(lineInfo.Station, lineInfo.Elevation, lineInfo.Gradient, nextLineInfo.Gradient, Math.Abs(lineInfo.Radius), lineInfo.Length, lineInfo.finalElevation, null);
            return circCurve;
        }

        /// <summary>
        /// Builds the parabola.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Parabola curve</returns>
        /// <exception cref="System.Exception">Error line {0}: Cannot find end point</exception>
        private CPCurveVParabola BuildParabola(int index)
        {
            CPTgVLineInfo lineInfo = this.parsedLines[index];
            if (index >= this.parsedLines.Count - 1)
            {
                throw new Exception(string.Format("Error line {0}: Cannot find end point", lineInfo.LineNumber));
            }
            CPTgVLineInfo nextLineInfo = this.parsedLines[index + 1];
            // The parabola length is given as a horizontal length.
            CPParabolaParam param = new CPParabolaParam(ParabolaParamType.HorizontalLength, lineInfo.Length);
            CPCurveVParabola curve = new CPCurveVParabola(lineInfo.Station, lineInfo.Elevation, lineInfo.Gradient, nextLineInfo.Gradient, param, null);
            return curve;
        }

        /// <summary>
        /// Parses the specified document.
        /// </summary>
        /// <param name="document">Document to be parsed.</param>
        private void ParseLines(CPPlainDocument document)
        {
            CPTgVLineInfo lineInfo = null;
            this.parsedLines.Clear();
            for (int lineNumber = 0; lineNumber < document.FileLines.Count; lineNumber++)
            {
                string line = document.FileLines[lineNumber];
                string lineNext = "";
                if (!line.StartsWith(this.CommentMarker))
                {// if has another line
                    // The last line has no following line, so an empty string is passed in its
                    // place.
                    if (lineNumber < document.FileLines.Count - 1)
                        lineNext = document.FileLines[lineNumber + 1];
                    lineInfo = (CPTgVLineInfo)this.ParseLine(line, lineNext);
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
